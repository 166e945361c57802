/*
 * Drives a no-show settlement screen for a single reservation. The constructor loads the order's
 * existing account entries and a balance summary from the hotel service into Statistical. Other
 * code fills AddAccountsList with pending entries, and DeleteCommand removes one while undoing its
 * effect on the totals. SaveHandle converts every pending entry into a service record, submits
 * them together with the order number, and on success writes a reservation log line that
 * summarises the no-show fee, refund and receipt amounts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.ServiceConnect;
using System.Collections.ObjectModel;
using Model.UserModels;
using Model.HotelModels;
using Model.HotelService;
using Model.UserService;
using Common;
using Common.Event;

namespace Reception.ViewModel
{
    public class NoShowVM : Common.ViewModelBase.BaseViewModel
    {
        #region Model
        /// <summary>
        /// 预定人
        /// </summary>
        private String _ReservePerson;
        public String ReservePerson
        {
            get { return this._ReservePerson; }
            set
            {
                this._ReservePerson = value;
                this.RaisePropertyChanged("ReservePerson");
            }
        }

        private DestineManagementBusModel _selectOrders;
        /// <summary>
        /// 当前选择所属的订单信息
        /// </summary>
        public DestineManagementBusModel DestineModel
        {
            // Lazily created so the constructor and SaveHandle can read _Reserve fields without a
            // null check on the model itself.
            get { return this._selectOrders ?? (this._selectOrders = new DestineManagementBusModel()); }
            set
            {
                this._selectOrders = value;
                this.RaisePropertyChanged("SelectOrders");
            }
        }

        private THAccounts _addHAccounts;
        /// <summary>
        /// 当前添加的订单信息(账务)
        /// </summary>
        public THAccounts AddHAccounts
        {
            get { return this._addHAccounts ?? (this._addHAccounts = new THAccounts()); }
            set
            {
                this._addHAccounts = value;
                this.RaisePropertyChanged("AddHAccounts");
            }
        }

        private ObservableCollection<Model.HotelModels.Accounts> _accounts;
        /// <summary>
        /// 选择预定信息的账务列表
        /// </summary>
        public ObservableCollection<Model.HotelModels.Accounts> AccountsList 
        {
            get { return this._accounts ?? (this._accounts = new ObservableCollection<Model.HotelModels.Accounts>()); }
            set
            {
                this._accounts = value;
                this.RaisePropertyChanged("AccountsList");
            }
        }

        private Model.HotelModels.Accounts _selectAccounts;
        /// <summary>
        /// 账务单
        /// </summary>
        public Model.HotelModels.Accounts SelectAccounts
        {
            get { return this._selectAccounts ?? (this._selectAccounts = new Model.HotelModels.Accounts()); }
            set
            {
                this._selectAccounts = value;
                this.RaisePropertyChanged("SelectAccounts");
            }
        }

        private ObservableCollection<Model.HotelModels.Accounts> _addAccounts;
        /// <summary>
        /// 添加的账务列表
        /// </summary>
        public ObservableCollection<Model.HotelModels.Accounts> AddAccountsList
        {
            get { return this._addAccounts ?? (this._addAccounts = new ObservableCollection<Model.HotelModels.Accounts>()); }
            set
            {
                this._addAccounts = value;
                this.RaisePropertyChanged("AddAccountsList");
            }
        }

        private Model.HotelModels.Accounts _selectAddAccounts;
        /// <summary>
        /// 账务单
        /// </summary>
        public Model.HotelModels.Accounts SelectAddAccounts
        {
            get { return this._selectAddAccounts ?? (this._selectAddAccounts = new Model.HotelModels.Accounts()); }
            set
            {
                this._selectAddAccounts = value;
                this.RaisePropertyChanged("SelectAddAccounts");
            }
        }

        private AccountsOrder _statistical;
        /// <summary>
        /// 账务页面头部账户统计信息
        /// </summary>
        public AccountsOrder Statistical 
        {
            // Summary figures for the header: Xj, Yhk, Zxf (consumption), Zsk (received) and Ye
            // (balance). The constructor and DeleteCommand keep Ye equal to Zsk − Zxf.
            get { return this._statistical ?? (this._statistical = new AccountsOrder()); }
            set
            {
                this._statistical = value;
                this.RaisePropertyChanged("Statistical");
            }
        }
        #endregion

        /// <summary>
        /// Order matters here: the reserve name and order number are copied into Statistical first,
        /// then the account list and balance summary are fetched by that order number.
        /// </summary>
        public NoShowVM(DestineManagementBusModel model)
        {
            this.DestineModel = model;
            this.ReservePerson = this.DestineModel._Reserve._name;
            this.Statistical.Uname = this.ReservePerson;
            this.Statistical._order_no = this.DestineModel._Reserve._order_no;

            this.AccountsList.Clear();

            try
            {
                // Replaces the collection instance, so the Clear above only affects the previous
                // instance.
                this.AccountsList = HotelConnect.QueryHAccounts(new THAccounts { _no = model._Reserve._order_no });
                if (this.AccountsList.Count != 0)
                {
                    this.SelectAccounts = AccountsList[0];
                }

                if (this.AccountsList != null && this.AccountsList.Count > 0)
                {
                    // Only the first summary row is used. Missing components are treated as 0.
                    var yuee = HotelConnect.SelectHAccountsYuee(new THAccounts { _no = this.DestineModel._Reserve._order_no }).FirstOrDefault();
                    if (yuee != null)
                    {
                        this.Statistical.Xj = yuee.Xj == null ? 0 : (float)yuee.Xj;
                        this.Statistical.Yhk = yuee.Yhk == null ? 0 : (float)yuee.Yhk;
                        this.Statistical.Zxf = yuee.Zxf == null ? 0 : (float)yuee.Zxf;
                        this.Statistical.Zsk = yuee.Zsk == null ? 0 : (float)yuee.Zsk;
                        // Subtraction binds tighter than ??, so this is (Zsk − Zxf) ?? 0. Example:
                        // Zsk 800, Zxf 300 gives Ye 500.
                        this.Statistical.Ye = (float)Math.Round((double)(this.Statistical.Zsk - this.Statistical.Zxf ?? 0F), 2);
                    }
                    else
                    {
                        // With no summary row, every figure is reset to 0 rather than left at its
                        // previous value.
                        this.Statistical.Xj = 0;
                        this.Statistical.Yhk = 0;
                        this.Statistical.Zxf = 0;
                        this.Statistical.Zsk = 0;
                        this.Statistical.Ye = 0;
                    }
                }
            }
            catch (Exception)
            {
                // Any service failure propagates to whoever constructed the view model.
                throw;
            }
        }

        /// <summary>
        /// Returns true only when the service reports Constants.SUCCESS. An empty pending list is
        /// refused with a message before any call is made. Flag is not read.
        /// </summary>
        public bool SaveHandle(string Flag)
        {
            string noshowm = "0";
            string ocash = "0";
            string scash = "0";
            if (this.AddAccountsList.Count > 0)
            {
                // The array is sized to the list, and i advances once per item, so each slot is
                // filled in list order.
                THAccounts[] thAccounts = new THAccounts[AddAccountsList.Count];
                int i = 0;
                foreach (Model.HotelModels.Accounts item in AddAccountsList)
                {
                    THAccounts thAccounts1 = new THAccounts();
                    // Copies field by field from the client-side Accounts into the service type
                    // THAccounts, because SaveNoShow takes THAccounts.
                    thAccounts1._id = item._id;
                    thAccounts1._archives_no = item._archives_no;
                    thAccounts1._business_detail = item._business_detail;
                    thAccounts1._business_type = item._business_type;
                    thAccounts1._class_no = item._class_no;
                    thAccounts1._consume_time = item._consume_time;
                    thAccounts1._create_time = item._create_time;
                    thAccounts1._creater = item._creater;
                    thAccounts1._custom_acc_no = item._custom_acc_no;
                    thAccounts1._no = item._no;
                    thAccounts1._num = item._num;
                    thAccounts1._page = item._page;
                    thAccounts1._payment_method = item._payment_method;
                    thAccounts1._red = item._red;
                    thAccounts1._rela_code = item._rela_code;
                    thAccounts1._money = item._money;
                    thAccounts1._remark = item._remark;
                    thAccounts1._room_night_no = item._room_night_no;
                    thAccounts1._room_no = item._room_no;
                    thAccounts1._serial_no = item._serial_no;
                    thAccounts1._voucher_no = item._voucher_no;
                    thAccounts1._flag = item._flag;
                    thAccounts1._info = item._info;
                    thAccounts1._hUnitAccount = item._hUnitAccount;
                    thAccounts1._hAccounts_paid = item._hAccounts_paid;
                    thAccounts1._warehousecode = item._warehousecode;
                    thAccounts1._room_code = item._room_code;
                    thAccounts[i] = thAccounts1;

                    i++;
                }

                // The service replies with a message string rather than a bool. It is shown to the
                // user as-is and then compared with the success constant.
                var flag =
                   HotelConnect.SaveNoShow(thAccounts, this.DestineModel._Reserve._order_no);
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = flag });
                if (flag.Equals(Common.Constants.SUCCESS))
                {
                    // Each category keeps the amount of the last matching entry in list order, not
                    // a sum. Entries without an amount contribute "0".
                    this.AddAccountsList.ToList().ForEach(a =>
                    {
                        if (a._business_type == "YW-SR-FF-NOSHOW")
                        {
                            noshowm = ((a._money.HasValue) ? a._money.Value.ToString() : "0");
                        }
                        else if (a._business_type == "YW-JS-TK-XJ")
                        {
                            ocash = ((a._money.HasValue) ? a._money.Value.ToString() : "0");
                        }
                        else
                        {
                            scash = ((a._money.HasValue) ? a._money.Value.ToString() : "0");
                        }
                    }
                    );

                    //日志
                    UserConnect.SaveUCheckInLog(new Model.UserService.TUCheckInLog
                    {
                        _hotel_code = User.GetUser()._hotel_code,
                        _ip = User.GetUser()._ip,
                        _creater = User.GetUser()._name,
                        _name = this.DestineModel._Reserve._name,
                        _order_no = this.DestineModel._Reserve._order_no,
                        _business_type = "Y1-7",
                        _business_detail = "预定日志(NOSHOW" + ":/" + "NOSHOW房费:" + noshowm + "元/" + "退款:" + ocash + "元" + "/收款:" + scash + "元" + "/操作时间：" + System.DateTime.Now + ")",
                        _bigbusiness_type = "Y1",
                        _create_time = System.DateTime.Now
                    });

                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "空账务不能提交" });
                return false;
            }
            
        }

        /// <summary>
        /// Undoes a pending entry's effect on the header totals and then removes it from
        /// AddAccountsList.
        /// </summary>
        public void DeleteCommand(Model.HotelModels.Accounts obj)
        {
            this.SelectAddAccounts = obj;

            try
            {
                // Business types are matched by substring, so any type containing the consumption
                // or room-fee constant lowers Zxf.
                if (this.SelectAddAccounts._business_type.IndexOf(Constants.YYXM_SR_XF) > -1 || this.SelectAddAccounts._business_type.IndexOf(Constants.YYXM_SR_FF) > -1)
                {
                    this.Statistical.Zxf = this.Statistical.Zxf - this.SelectAddAccounts._money;
                }
                else if (this.SelectAddAccounts._business_type.IndexOf(Constants.YYXM_JS_TK_XJ) > -1 || this.SelectAddAccounts._business_type.IndexOf(Constants.YYXM_JS_TK_YHK) > -1)
                {
                    // Refund types are added back to Zsk, because a refund had lowered the amount
                    // received.
                    this.Statistical.Zsk = this.Statistical.Zsk + (this.SelectAddAccounts._money.HasValue ? (float)this.SelectAddAccounts._money : 0);
                }
                else
                {
                    // Every other type is treated as a receipt and subtracted from Zsk. A missing
                    // amount counts as 0.
                    this.Statistical.Zsk = this.Statistical.Zsk - (this.SelectAddAccounts._money.HasValue ? (float)this.SelectAddAccounts._money : 0);
                }

                // Recomputes Ye the same way as the constructor. Example: removing a 200 fee takes
                // Zxf from 500 to 300, and with Zsk 800 gives Ye 500.
                this.Statistical.Ye = (float)Math.Round((double)(this.Statistical.Zsk - this.Statistical.Zxf ?? 0F), 2);
                // Removal happens only after the totals are updated, so an exception in the
                // matching above leaves the list unchanged.
                this.AddAccountsList.Remove(this.SelectAddAccounts);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
