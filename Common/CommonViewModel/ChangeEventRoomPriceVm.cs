/*
 * Lets a user switch the pricing event attached to one room of an order, and reprices that room.
 * The constructor stores the room state and calls Refresh. Refresh loads the order row for that
 * state's order number and the given room, maps its market type to an archive code and a target
 * type, and fills EventRoomList with the events that apply today for the room's type; SelectEvent
 * starts on the first entry. Save compares SelectEvent with the order's current activity code,
 * prices the room through GetSkRoomPrice, writes the result back and shows a message. Refresh must
 * run before Save, because Save reads Order and SelectEvent.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Common.Command;
using Common.Event;
using Common.ViewModelBase;
using Model;
using Model.HotelService;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserService;

namespace Common.CommonViewModel
{
    public class ChangeEventRoomPriceVm : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Target type code sent with the event query: 4, 5 or 6 for the three market types Refresh
        /// recognises. For any other market type it keeps its previous value, which is 0 on a fresh
        /// instance.
        /// </summary>
        private short targetType;
        public ChangeEventRoomPriceVm(RoomMaxStateModel _maxmodel,string RoomNo)
        {
            // This must be assigned before Refresh runs, because Refresh reads its order number.
            _MaxStateModel = _maxmodel;//给订单状态赋值
            Refresh(RoomNo);
        }

        private void Refresh(string RoomNo)
        {
            string code = null;
            // Query window covering today only, from midnight to one second before the next
            // midnight (00:00:00 to 23:59:59). It asks for enabled events of type "2" and carries
            // the id -4 as given.
            THEventMain tMain = new THEventMain()
            {
                _id = -4L,
                _start_date = DateTime.Now.Date,
                _end_date = DateTime.Now.AddDays(1).Date.AddSeconds(-1),
                _event_type = "2",
                _is_enable = 1
            };
            // Takes the first order row for this order number and room. If none comes back, Order
            // is null and the switch below throws.
            Order = UserConnect.SearchUOrder(new TUOrder(){_order_no = _MaxStateModel._order_no,_room_no = RoomNo}).FirstOrDefault();
            EventRoomList.Clear();
            // Chooses which order field identifies the customer archive for the event query:
            // member account for 会员, unit account for 单位, agency code for 中介. For any other market
            // type the code stays null.
            switch (Order._market_type)
            {
                case "会员":
                    code= Order._member_acc_no;
                    targetType = 4;
                    break;
                case "单位":
                    code = Order._unit_acc_no;
                    targetType = 5;
                    break;
                case "中介":
                    code = Order._medi_code;
                    targetType = 6;
                    break;
            }
            THEventMainByRoomType mainByRoomType = new THEventMainByRoomType()
                    {
                        _market_type = Order._market_type,
                        _archives_no = code,
                        _room_type_code = Order._room_type_code,
                        _standard_type = Order._standard_type,
                        _target_type = targetType,
                        _thEventMain = tMain
                    };
            // The service's events for this market type, archive, room type, standard and target
            // are listed in the order the service returns them.
            var list = HotelConnect.SearchTHEventMainList(mainByRoomType).ToList();
            if (list.Any())
            {
                list.ForEach(x=>EventRoomList.Add(x));
            }

            if (EventRoomList.Count>0)
            {
                SelectEvent = EventRoomList[0];
            }
            else
            {
                // When no event applies, a placeholder named 无 with an empty code is added, so the
                // list is never empty and SelectEvent is never null.
                EventRoomList.Add(new THEventMain(){_event_name = "无",_event_code = string.Empty});
                SelectEvent = EventRoomList[0];
            }
        }

        /// <summary>
        /// Computes a room price from a base price and an event rule. The base is the discount
        /// price for this room type under the member type whose _system_default is "0". If that
        /// member type has no price row, the room type's individual price is used. If neither the
        /// member type nor the room type is found, the base stays 0. Pattern 1 returns value, 2
        /// multiplies the base by it, 3 adds it, 4 subtracts it, and any other pattern returns the
        /// base. For example, base 200 with value 0.8 gives 160 under pattern 2, 200.8 under
        /// pattern 3 and 199.2 under pattern 4.
        /// </summary>
        private float? GetSkRoomPrice(string roomTypeCode,int patternId,float? value )
        {
            float? price = 0;
            float? result = 0;
            TUMemberType memberType = UserConnect.SearchUMemberType(new TUMemberType() { _system_default = "0" }).FirstOrDefault();
            if (memberType!=null)
            {
                TURoomPrice uRoomPrice = UserConnect.QueryURoomPrice(new TURoomPrice() { _type_code = memberType._type_code, _roomtype_code = roomTypeCode }).FirstOrDefault();
                if (uRoomPrice != null)
                {
                    price = uRoomPrice._discount_price;
                }
                else
                {
                    var roomType = RoomConnect.SearchRRoomType(new TRRoomType() { _room_type_code = roomTypeCode }).FirstOrDefault();
                    if (roomType != null)
                    {
                        price = roomType._individual_price;
                    }
                }
            }
            switch (patternId)
            {
                case 1:
                    // Convert.ToSingle turns a null value into 0, so a missing value makes pattern
                    // 1 return 0.
                    result = Convert.ToSingle(value);
                    break;
                case 2:
                    // If the base itself is null because the stored price is null, the lifted
                    // float? arithmetic gives null here and in the two cases below.
                    result = price*Convert.ToSingle(value);
                    break;
                //调高
                case 3:
                    result = price + Convert.ToSingle(value);
                    break;
                //调底
                case 4:
                    result = price - Convert.ToSingle(value);
                    break;
                default:
                    result = price;
                    break;
            }
            return result;
        }


        /// <summary>
        /// Returns true when the update reports success or when nothing needed changing, and false
        /// otherwise; a message tells the user which. Nothing is written when the selected event
        /// code equals the order's current activity code.
        /// </summary>
        public bool Save()
        {
            bool result;
            try
            {
                string r = null;
                float? price = 0;
                if (SelectEvent._event_code != Order._activity_code)
                {
                    // An empty code means the 无 placeholder is selected. No update is sent, r
                    // stays null, and the failure branch below runs.
                    if (SelectEvent._event_code != string.Empty)
                    {
                        // Finds the selected event's price rule for the order's room type. If the
                        // event has no rule for that type, the result is null and the next line
                        // throws; the catch passes the exception on.
                        THEventRoomPrice thEventRoomPrice = SelectEvent.thEventRoomPrice.ToList().Where(x => x._room_type_code == Order._room_type_code).FirstOrDefault();
                        price = GetSkRoomPrice(Order._room_type_code, (int) thEventRoomPrice._event_pattern, Convert.ToSingle(thEventRoomPrice._value));
                        r = UserConnect.UpdateUOrder(new TUOrder()
                                        {
                                            _id = Order._id,
                                            _activity_code = SelectEvent._event_code,
                                            _price = price,
                                            _is_handprice = 2
                                        });
                    }
                    //修改成功就提示
                    if (r == Constants.SUCCESS)
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs{Message = "更改成功！"});
                        result = true;
                    }
                    else
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "更改失败！" }); 
                        result = false;
                    }
                }
                else
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "未做任何更改！" });
                    result = true;
                }
               
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        #region  绑定属性
        private THEventMain selectEvent;

        /// <summary>
        /// Event chosen in the view. Save reads its code and its price rules per room type.
        /// </summary>
        public THEventMain SelectEvent
        {
            get { return selectEvent; }
            set
            {
                selectEvent = value;
                RaisePropertyChanged("SelectEvent");
            }
        }

        private ObservableCollection<THEventMain> _EventRoomList;
        public ObservableCollection<THEventMain> EventRoomList {
            // Created on first read, so Refresh can call Clear on it before anything has been
            // bound.
            get { return _EventRoomList ?? (_EventRoomList = new ObservableCollection<THEventMain>()); }
            set
            {
                _EventRoomList = value;
                RaisePropertyChanged("EventRoomList");
            }
        }


        private TUOrder _Order;
        /// <summary>
        /// Order row loaded by Refresh. Save uses its id, its current activity code and its room
        /// type.
        /// </summary>
        public TUOrder Order
        {
            get { return _Order; }
            set
            {
                _Order = value;
                RaisePropertyChanged("Order");
            }
        }

        private RoomMaxStateModel _maxstatemodel;
        public RoomMaxStateModel _MaxStateModel
        {
            get { return _maxstatemodel; }
            set { _maxstatemodel = value;
                RaisePropertyChanged("_MaxStateModel");
            }
        }
        #endregion
    }
}
