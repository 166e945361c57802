/*
 * Backs the dialog that takes a new deposit for a reservation. The user enters an amount, optional
 * manual voucher number and remark, and picks one of three mutually exclusive payment modes (cash
 * by default). OkClick validates the amount, builds and saves an account record whose business
 * type and payment method depend on the chosen mode, then prints a deposit slip, shows a success
 * message and writes a check-in log entry. It returns true only when the whole sequence completes,
 * and false on a zero amount or a failed save.
 */
using Common;
using Common.Command;
using Common.Event;
using Common.ViewModelBase;
using Model.ServiceConnect;
using Model.HotelService;
using Model.UserModels;
using Model.UserService;
using System;
using System.Linq;
namespace DestineManagement.ViewModel
{
    public class PayReservationVM : BaseViewModel
    {
        public PayReservationVM(DestineManagementBusModel model)
        {
            // The depositor name is prefilled from the reservation. Cash is preselected, which
            // also clears the other two modes through its setter.
            DestineModel = model;
            ReservePerson = DestineModel._Reserve._name;
            IsCash = true;
        }
        private DestineManagementBusModel _DestineModel;

        public DestineManagementBusModel DestineModel
        {
            get
            {
                return _DestineModel;
            }
            set
            {
                _DestineModel = value;
                this.RaisePropertyChanged("DestineModel");
            }
        }

        private string _ManualBillNo;

        public string ManualBillNo
        {
            get
            {
                return _ManualBillNo;
            }
            set
            {
                _ManualBillNo = value;
                this.RaisePropertyChanged("ManualBillNo");
            }
        }

        private float _Reservation;

        /// <summary>
        /// The deposit amount to save. OkClick rejects exactly zero.
        /// </summary>
        public float Reservation
        {
            get
            {
                return _Reservation;
            }
            set
            {
                _Reservation = value;
                this.RaisePropertyChanged("Reservation");
            }
        }

        private DateTime? _PreAuthValidity;

        public DateTime? PreAuthValidity
        {
            get
            {
                return _PreAuthValidity;
            }
            set
            {
                _PreAuthValidity = value;
                this.RaisePropertyChanged("PreAuthValidity");
            }
        }

        private string _PreAuthNo;

        public string PreAuthNo
        {
            get
            {
                return _PreAuthNo;
            }
            set
            {
                _PreAuthNo = value;
                this.RaisePropertyChanged("PreAuthNo");
            }
        }

        private string _Remark;

        public string Remark
        {
            get
            {
                return _Remark;
            }
            set
            {
                _Remark = value;
                this.RaisePropertyChanged("Remark");
            }
        }

        private string _ReservePerson;

        public string ReservePerson
        {
            get
            {
                return _ReservePerson;
            }
            set
            {
                _ReservePerson = value;
                this.RaisePropertyChanged("ReservePerson");
            }
        }

        private bool _isCash;

        public bool IsCash
        {
            get
            {
                return _isCash;
            }
            set
            {
                _isCash = value;
                this.RaisePropertyChanged("IsCash");
                // Setting one mode to true clears the other two, keeping them mutually exclusive.
                // The nested setters receive false, so they do not cascade further. Setting a mode
                // to false selects no other mode, so all three can end up false.
                if (IsCash)
                {
                    IsBCard = false;
                    IsPreAuthorization = false;
                }
            }
        }

        private bool _isBCard;

        public bool IsBCard
        {
            get
            {
                return _isBCard;
            }
            set
            {
                _isBCard = value;
                this.RaisePropertyChanged("IsBCard");
                if (IsBCard)
                {
                    IsCash = false;
                    IsPreAuthorization = false;
                }
            }
        }

        private bool _isPreAuthorization;

        public bool IsPreAuthorization
        {
            get
            {
                return _isPreAuthorization;
            }
            set
            {
                _isPreAuthorization = value;
                this.RaisePropertyChanged("IsPreAuthorization");
                 if (IsPreAuthorization)
                {
                    IsCash = false;
                    IsBCard = false;
                } 
            }
        }
        #region command事件

        /// <summary>
        /// Performs the save-print-log sequence. The caller gets false when validation or saving
        /// fails, and true after the record is saved, printed and logged.
        /// </summary>
        internal bool OkClick()
        {
            try
            {
                // Only an exact zero is rejected. Negative amounts pass this check.
                if (Reservation==0)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "预定金不能为0" });
                    return false;
                }

                // The current shift number is fetched from the hotel service and stored on the
                // record as _class_no.
                string ShiftNo = HotelConnect.SearchHShiftNo();
                string paymentmethod=null;
                // The receipt serial number is generated before saving and reused later as the
                // printed bill identifier, which ties the slip to the saved record.
                var newAccount = new THAccounts
                {   _no = DestineModel._Reserve._order_no,//订单编号
                    _room_code = null,//房间编号（没有则默认为null）
                    _room_no = null,
                    _money = Reservation,//金额
                    _voucher_no = ManualBillNo,//人工单据（没有则默认为null）
                    _class_no = ShiftNo, //班次（通过SearchHShiftNo()函数获得）
                    _archives_no = null,//散客档案号
                    _creater = User.GetUser()._user_id,//操作用户ID
                    _remark = Remark,//备注
                    _serial_no = Model.WareHouseConnect.GetSerialNo(Constants.DJ),//收据号
                    _num = 1//份数：固定为默认值1
                };
                // The business type codes set here are the same ones DepositManagementVm sums per
                // method. If no mode is selected, none of the branches runs: the type and method
                // stay unset, and paymentmethod stays null for the slip and the log.
                if (IsCash)
                {
                    var business = "现金订金";
                    newAccount._business_type  = "YW-JS-DJ-XJ";//业务code
                    newAccount._business_detail  = business; //业务Name
                    newAccount._payment_method = Constants.ZFFS_XJ;//付款方式：现金Code
                    paymentmethod = business;
                }
                else if (IsBCard)
                {
                    var business = "银行卡订金";
                    newAccount._business_type = "YW-JS-DJ-YHK";
                    newAccount._business_detail = business;
                    newAccount._payment_method = Constants.ZFFS_YHK;
                    paymentmethod = business;
                }
                else if (IsPreAuthorization)
                {
                    var business = "预授权订金";
                    newAccount._business_type = "YW-JS-DJ-YSQ";
                    newAccount._business_detail = business;
                    newAccount._payment_method = Constants.ZFFS_YSQ;
                    paymentmethod = business;
                }
                // The save must return Constants.SUCCESS. Any other value shows "保存失败" and stops
                // before printing or logging.
                var flag = HotelConnect.SaveDjAccounts(newAccount);
                if (!flag.Equals(Constants.SUCCESS))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "保存失败" });
                    return false;
                }
                PrintDocument.PrintModel.RightCircumstancesPrintModel printModel = new PrintDocument.PrintModel.RightCircumstancesPrintModel();
                printModel.InvoiceName = "预定金单";
                printModel.HotelName = User.GetHotel()._name;
                printModel.PrintTime = DateTime.Now.ToString("yyyy-MM-d HH:mm");
                printModel.InvoiceNo = Model.ServiceConnect.SerialNoConnect.GetBillNo("YDJD");
                printModel.LogoSourceA4 = CommonFun.GetHotelLogo();
                printModel.SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png";
                printModel.LogoSource76 = CommonFun.GetHotelLogo();
                printModel.QRSource76 = CommonFun.GetHotelQR();
                // Service guide lines come from the first system constant with code PRINTKNOW. Its
                // first value is split on CR and LF with empty entries dropped, so "a\r\nb"
                // becomes the two lines "a" and "b".
                printModel.ServiceGuides = HotelConnect.SearchHSysConstant(new THSysConstant() { _code = Constants.PRINTKNOW }).FirstOrDefault().
                    _first_value.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
                // First requires at least one reserved-room row for the order. Its price is
                // printed as the room price.
                var price = Model.ServiceConnect.UserConnect.SearchUReserveRoom(new Model.UserService.TUReserveRoom { _main_order_no = DestineModel._Reserve._order_no }).First()._ReserveRoom._price.Value;
                var temp = Model.ServiceConnect.UserConnect.SearchUReserveRoom(new Model.UserService.TUReserveRoom { _main_order_no = DestineModel._Reserve._order_no });
                var RoomNums = 0;
                foreach (var item in temp)
                {
                    // The room count sums _amount over every reserved-room row for the order, for
                    // example 2 + 1 prints "3间".
                    RoomNums += item._ReserveRoom._amount.Value;
                }
                // The slip shows the amount just entered and the label of the chosen mode, not a
                // stored record.
                printModel.Deposit = Convert.ToString(Reservation);
                printModel.OrderNo = DestineModel._Reserve._order_no;
                printModel.Name = DestineModel._Reserve._name;
                printModel.RoomNo = "";
                printModel.PayWay = paymentmethod;
                printModel.Price = price.ToString();
                printModel.IdNo = DestineModel._Reserve._cred_no;
                printModel.RoomNum = RoomNums.ToString() + "间";
                printModel.InStandard = DestineModel._Reserve._market_type;
                printModel.RoomType = "";
                printModel.Arrival = DestineModel._Reserve._in_time.Value.ToString("yyyy-MM-d HH:mm");
                printModel.Departure = DestineModel._Reserve._out_time.Value.ToString("yyyy-MM-d HH:mm");
                printModel.Phone = DestineModel._Reserve._mobile;
                printModel.Remark = Remark;
                printModel.Cashier = User.GetUser()._name;
                // Printing happens after the save, so an exception from here on leaves the deposit
                // already stored.
                PrintDocument.CommonPrint.Print(PrintCode: "YDJD", PrintBills: new System.Collections.Generic.List<string>() { newAccount._serial_no }, PrintMark: false, Obj: printModel, isA4: "0");
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "保存成功" });
                //记录日志
                UserConnect.SaveUCheckInLog(new TUCheckInLog
                {
                    _hotel_code = User.GetUser()._hotel_code,
                    _ip = User.GetUser()._ip,//IP
                    _creater = User.GetUser()._name,//办理人
                    _name = DestineModel._Reserve._name,//客户姓名
                    _order_no = DestineModel._Reserve._order_no,//订单号
                    _business_type = "Y1-4",//业务code
                    _business_detail = "预定日志(预订账务:/收取预定金:" + Reservation + "元/支付方式:" + paymentmethod + "/操作时间：" + DateTime.Now + ")",//业务详细
                    _bigbusiness_type = "Y1",//大类编码
                    _create_time = DateTime.Now
                }
                  );
                return true;
               
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged with its stack trace, so callers see the
                // original failure.
                throw;
            }
        }
       
        #endregion
    }
}
