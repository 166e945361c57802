/*
 * View model for the store-goods form. Init resets the fields to a not-valuable item for an
 * in-house guest with everything editable, and GetGuestInfo copies room, guest and order details
 * from an order. SaveGoodsInfo validates the form, builds a new unreceived goods record and saves
 * it, showing a message for each outcome. The IsLeave, IsLive and IsOther setters switch the guest
 * fields on or off, and IsOther also clears them.
 */
using System;
using System.Linq;
using Common;
using Common.Event;
using Common.ViewModelBase;
using Model.ServiceConnect;
using Model.UserService;

namespace GuestInformation.ViewModel
{
    public class StoreGuestGoodsVM:BaseViewModel
    {    
        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // One choice in each group starts true: NotValuable, and IsLive among leave, live and
            // other.
            Valuable = false;
            NotValuable = true;
            IsLeave = false;
            IsLive = true;
            IsOther = false;
            CanClick = true;
            IsRead = true;
            // Text fields start as empty strings, which the checks in SaveGoodsInfo compare
            // against.
            GoodsName = "";
            ReferencePrice = "";
            RoomNo = "";
            OrderNo = "";
            GuestName = "";
            Phone = "";
            Remarks = "";

        }

        /// <summary>
        /// 获取客人信息
        /// </summary>
        /// <param name="order"></param>
        public void GetGuestInfo(TUOrder order)
        {
            RoomNo = order._room_no;
            GuestName = order._name;
            OrderNo = order._order_no;
            // Phone is taken from the order's _remark field.
            Phone = order._remark;
        }

        /// <summary>
        /// 保存物品信息
        /// </summary>
        public bool SaveGoodsInfo()
        {
            
            // A fresh record is built on each save, replacing any earlier _goods.
            _goods = new TUGuestsGoodsManagement();
            var storageTime = DateTime.Now;
            var user = Common.User.GetUser();
            string hotelCode = user._hotel_code;
            string storeOperator = user._user_id;

            // Valuable picks type WPLX-GZ and clears NotValuable; anything else gives WPLX-YL.
            if (Valuable)
            {
                NotValuable = false;
                _goods._googs_type ="WPLX-GZ" ;
            }
            else
            {
                Valuable = false;
                _goods._googs_type = "WPLX-YL";
            }

            // Only the empty string is rejected, here and for RoomNo and GuestName below, so a
            // value left null skips the check.
            if (GoodsName != "")
            {
                _goods._googs_name = GoodsName;
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "物品名称不能为空" });
                return false;
            }

            // Reference price is stored as entered, without validation.
            _goods._reference_price = ReferencePrice;
            if (RoomNo != "")
            {
                _goods._room_no = RoomNo;
            }
            else
            {
                CustomShowMessage.ShowMessage(null,new EventHandlerArgs{Message="房间号不能为空"});
                return false;
            }

            // Guest name is checked here but copied to the record further down.
            if (GuestName == "")
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs{Message="客人姓名不能为空"});
                return false;

            }

            // OrderNo and Phone may be empty, for example after IsOther cleared them.
            _goods._order_no = OrderNo;
            _goods._guest_name = GuestName;
            _goods._mobile = Phone;
            _goods._remark = Remarks;
            _goods._hotel_code = hotelCode;
            _goods._storage_time = storageTime;
            _goods._store_operator = storeOperator;
            // New records start unreceived; the goods list's receive button later sets _is_receive
            // to 1 with a time and operator.
            _goods._receive_time = null;
            _goods._receive_operator = null;
            _goods._is_receive = 0;
            
            //判断类型是遗留物品时，该客人是否在住
            var orders = UserConnect.SearchUOrder(new TUOrder {_order_no = OrderNo});
            // Left items (WPLX-YL) are refused when any order exists for OrderNo, and room, order
            // and guest name are then cleared; valuable items skip this check. For example, saving
            // WPLX-YL with an order number that SearchUOrder finds shows the warning and returns
            // false before anything is saved.
            if(orders.Any()&&_goods._googs_type == "WPLX-YL")
            {
                CustomShowMessage.ShowMessage(null,new EventHandlerArgs{Message="该客人在住，不能保留遗留物品！"});
                RoomNo = string.Empty;
                OrderNo=string.Empty;
                GuestName =string.Empty;
                return false;
            }

            // Returns true only when the service reports the record saved.
            var result = UserConnect.SaveGuestsGoodsInfo(_goods);
            if (result)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs {Message = Constants.SUCCESS});
                
                return true;
            }else
            {
                CustomShowMessage.ShowMessage(null,new EventHandlerArgs{Message="保存失败！"});
                return false;
            }
        }

        #region 属性
        /// <summary>
        /// CanClick and IsRead start true, matching Init.
        /// </summary>
        private bool _can_click =true;
        public bool CanClick
        {
            get { return _can_click; }
            set
            {
                _can_click = value;
                RaisePropertyChanged("CanClick");
            }
        }
        private bool _is_read = true;
        public bool IsRead
        {
            get { return _is_read; }
            set
            {
                _is_read = value;
                RaisePropertyChanged("IsRead");
            }
        }

        private bool _valuable;
        /// <summary>
        /// 是否有价
        /// </summary>
        public bool Valuable
        {
            get { return _valuable; }
            set
            {
                _valuable = value;
                RaisePropertyChanged("Valuable");
            }
        }
        private bool _not_valuable;
        /// <summary>
        /// 无价
        /// </summary>
        public bool NotValuable
        {
            get { return _not_valuable; }
            set
            {
                _not_valuable = value;
                RaisePropertyChanged("NotValuable");
            }
        }
        private bool _is_leave;
        /// <summary>
        /// 离店
        /// </summary>
        public bool IsLeave
        {
            get { return _is_leave; }
            set
            {
                _is_leave = value;
                RaisePropertyChanged("IsLeave");
                // Only a true value acts, setting CanClick and IsRead true; setting false changes
                // nothing else. IsLive below works the same way.
                if (_is_leave)
                {
                    CanClick = true;
                    IsRead = true;
                }
            }
        }
        private bool _is_live;
        /// <summary>
        /// 在住
        /// </summary>
        public bool IsLive
        {
            get { return _is_live; }
            set
            {
                _is_live = value;
                RaisePropertyChanged("IsLive");
                if (_is_live)
                {
                    CanClick = true;
                    IsRead = true;
                }
            }
        }
        private bool _is_other;
        /// <summary>
        /// 其他
        /// </summary>
        public bool IsOther
        {
            get { return _is_other; }
            set
            {
                _is_other = value;
                RaisePropertyChanged("IsOther");
                // Choosing other sets CanClick and IsRead false and empties room, order, guest
                // name and phone, so any guest details from GetGuestInfo are dropped.
                if (_is_other)
                {
                    CanClick = false;
                    IsRead = false;
                    RoomNo = "";
                    OrderNo = "";
                    GuestName = "";
                    Phone = "";
                }
            }
        }

        private string _goodsName;

        /// <summary>
        /// 物品名称
        /// </summary>
        public string GoodsName
        {
            get { return _goodsName; }
            set
            {
                _goodsName = value;
                RaisePropertyChanged("GoodsName");
            }
        }

        private string _reference_price;
        /// <summary>
        /// 参考价格
        /// </summary>
        public string ReferencePrice
        {
            get { return _reference_price; }
            set
            {
                _reference_price = value;
                RaisePropertyChanged("ReferencePrice");
            }
        }

        private string _roomNo;
        /// <summary>
        /// 房间号
        /// </summary>
        public string RoomNo
        {
            get { return _roomNo; }
            set
            {
                _roomNo = value;
                RaisePropertyChanged("RoomNo");
            }
        }

        private string _orderNo;
        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo
        {
            get { return _orderNo; }
            set
            {
                _orderNo = value;
                RaisePropertyChanged("OrderNo");
            }
        }

        private string _guestName;
        /// <summary>
        /// 客人姓名
        /// </summary>
        public string GuestName
        {
            get { return _guestName; }
            set
            {
                _guestName = value;
                RaisePropertyChanged("GuestName");
            }
        }

        private string _phone;
        /// <summary>
        /// 手机号
        /// </summary>
        public string Phone
        {
            get { return _phone; }
            set
            {
                _phone = value;
                RaisePropertyChanged("Phone");
            }
        }

        private string _remarks;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remarks
        {
            get { return _remarks; }
            set
            {
                _remarks = value;
                RaisePropertyChanged("Remarks");
            }
        }

        /// <summary>
        /// Holds the record from the last SaveGoodsInfo call.
        /// </summary>
        private TUGuestsGoodsManagement _goods;
        #endregion
    }
}
