/*
 * Builds and submits the save for an order's room from the AccountsOrder and RoomMaxStateModel
 * handed to the constructor. The constructor loads the remark options the view offers, and the
 * chosen remark ends up in `_SelectRemark`. SaveHandle copies fields into four service records:
 * order relation, order, room and history. It sends them in one HotelConnect.SaveGoInvoic call and
 * shows the returned message. It refreshes the room state only when that message equals
 * Constants.SUCCESS.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Common;
using Common.Event;
using Common.ViewModelBase;
using Model;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using TRRoom = Model.RoomService.TRRoom;

namespace Reception.ViewModel
{
    public class GoInvoicVM : BaseViewModel
    {
        /// <summary>
        /// 编辑对象
        /// </summary>
        private AccountsOrder _accountsOrders;

        /// <summary>
        /// 备注
        /// </summary>
        private string _selectremark;

        /// <summary>
        /// 编辑对象
        /// </summary>
        private THAccounts _addHAccounts;
        /// <summary>
        /// 账务备注列表
        /// </summary>
        private ObservableCollection<THBusinessRemark> _businessremarklist;
        /// <summary>
        /// 是否添加
        /// </summary>
        private bool _isAdd;
        private RoomMaxStateModel _maxstatemodel;

        /// <summary>
        /// The remark list is fetched once here, filtered by business type Constants.YWBZXX1.
        /// `_SelectRemark` starts empty, so SaveHandle sends an empty reason unless the view picks
        /// one.
        /// </summary>
        public GoInvoicVM(AccountsOrder accountsorder, THAccounts addHAccounts, RoomMaxStateModel _maxmodel)
        {
            this.AccountsOrders = accountsorder;
            // SaveHandle reads `_name` and `_room_state_code` from this model without a null
            // check, so the caller must pass a non-null model.
            this._MaxStateModel = _maxmodel;
            this._BusinessRemarkList = HotelConnect.SearchHBusinessRemark(new THBusinessRemark
            {
                _busi_type = Constants.YWBZXX1
            });
            this._SelectRemark = string.Empty;
        }

        /// <summary>
        /// 保存
        /// </summary>
        public bool SaveHandle()
        {
            var torderrela = new TUOrderRela();
            torderrela._rela_code = AccountsOrders.RelaCode;
            // The remark selected in the view travels as the order relation's `_go_why`.
            torderrela._go_why = this._SelectRemark;
            torderrela._group_mark = AccountsOrders.GroupMark;
            var torder = new Model.UserService.TUOrder();
            torder._order_no = AccountsOrders._order_no;
            torder._room_no = AccountsOrders._room_no;
            torder._room_code = AccountsOrders._room_code;
            // The guest name comes from the room state model, not from AccountsOrders.
            torder._name = _MaxStateModel._name;
            torder._order_type = AccountsOrders._order_type;
            torder._order_source = AccountsOrders._order_source;
            torder._third_order_no = AccountsOrders._third_order_no;
            torder._cancel_auto = AccountsOrders._cancel_auto;

            var troom = new TRRoom();
            // The room record sent to the service carries only the room state code taken from the
            // state model.
            troom._room_state_code = _MaxStateModel._room_state_code;
            var thhistoryorder = new TUHistoryOrder();

            thhistoryorder._roomcharge = (double?)AccountsOrders.Ff;
            // Charges are split: room charge is Ff, and other is Zxf minus Ff rounded to two
            // decimals, with a null operand giving 0. Example: Zxf 350.456 and Ff 200 give other
            // 150.46.
            thhistoryorder._other = Math.Round((double)((AccountsOrders.Zxf - AccountsOrders.Ff) ?? 0), 2);

            // The service returns a message string, which is shown to the user whatever the
            // outcome and then compared with Constants.SUCCESS.
            var a = HotelConnect.SaveGoInvoic(torderrela, torder, troom, thhistoryorder);
            CustomShowMessage.ShowMessage(null,
                new EventHandlerArgs()
                {
                    Message = a
                });
            if (a.Equals(Constants.SUCCESS))
            {
                // On success the room is refreshed by its room code, and IsVerifyPassword is set
                // to true; on failure it is set to false. Callers can read the outcome from that
                // flag as well as from the return value.
                Common.MessageEx.RefreshRoomStateEx(torder._room_code);
                AccountsOrders.IsVerifyPassword = true;
                return true;
            }
            AccountsOrders.IsVerifyPassword = false;
            return false;
        }

        /// <summary>
        /// 编辑对象
        /// </summary>

        public AccountsOrder AccountsOrders
        {
            get
            {
                // Lazy creation means the getter never returns null, so SaveHandle can read fields
                // even before a real order is assigned.
                if (_accountsOrders == null)
                {
                    _accountsOrders = new AccountsOrder();
                }
                return _accountsOrders;
            }
            set
            {
                _accountsOrders = value;
                RaisePropertyChanged("AccountsOrders");
            }
        }

        /// <summary>
        ///备注
        /// </summary>
        public string _SelectRemark
        {
            get { return _selectremark; }
            set
            {
                _selectremark = value;
                RaisePropertyChanged("_SelectRemark");
            }
        }

        public THAccounts AddHAccounts
        {
            get
            {
                if (_addHAccounts == null)
                {
                    _addHAccounts = new THAccounts();
                }
                return _addHAccounts;
            }
            set
            {
                _addHAccounts = value;
                RaisePropertyChanged("AddHAccounts");
            }
        }

        /// <summary>
        /// 账务备注列表
        /// </summary>
        public ObservableCollection<THBusinessRemark> _BusinessRemarkList
        {
            get
            {
                if (_businessremarklist == null)
                {
                    _businessremarklist = new ObservableCollection<THBusinessRemark>();
                }
                return _businessremarklist;
            }
            set
            {
                _businessremarklist = value;
                RaisePropertyChanged("_BusinessRemarkList");
            }
        }

        /// <summary>
        /// 是否添加
        /// </summary>
        public bool IsAdd
        {
            get { return _isAdd; }
            set
            {
                _isAdd = value;
                RaisePropertyChanged("IsAdd");
            }
        }

        /// <summary>
        /// 修改当前房间状态
        /// </summary>
        public RoomMaxStateModel _MaxStateModel
        {
            get
            {
                return _maxstatemodel;
            }
            set
            {
                _maxstatemodel = value;
                RaisePropertyChanged("_MaxStateModel");
            }
        }
    }
}
