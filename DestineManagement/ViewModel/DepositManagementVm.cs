/*
 * Manages the list of deposit records for one reservation. On construction and after each dialog
 * closes, DepositAccount reloads the records from the hotel service, selects the first one and
 * recomputes rounded per-method totals for cash, bank card and pre-authorization. Three commands
 * act on that state: one opens the payment dialog to add a deposit, one opens the adjustment
 * dialog for the selected record, and one prints a deposit slip for the selected record.
 * DestineModel must be set before DepositAccount runs, because the query uses its reservation
 * order number.
 */
using Common.Command;
using Common.ViewModelBase;
using DestineManagement.ChildWindow;
using Model.ServiceConnect;
using Model.UserModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common;
using Model.HotelService;
using Common.Event;
using Model.HotelModels;
using PrintDocument.PrintModel;
using PrintDocument;

namespace DestineManagement.ViewModel
{
    public class DepositManagementVm : BaseViewModel
    {
        public DepositManagementVm(DestineManagementBusModel model)
        {
            // The model is assigned before loading because DepositAccount reads
            // DestineModel._Reserve._order_no.
            DestineModel = model;
            DepositAccount();
        }
        private RelayCommand _CreditLimitCommand;

        public System.Windows.Input.ICommand CreditLimitCommand
        {
            get
            {
                // The command is created on first access and reused afterwards, so bindings always
                // receive the same instance.
                return _CreditLimitCommand ?? (_CreditLimitCommand = new RelayCommand(param => this._CreditLimitCom()));
            }
        }

        private void _CreditLimitCom()
        {
            PayReservationWindow pay = new PayReservationWindow(DestineModel);
            pay.ShowDialog();
            // The list and totals are reloaded after the modal dialog closes, so any deposit it
            // saved appears at once.
            DepositAccount();
        }

        private RelayCommand _RichCommand;

        public System.Windows.Input.ICommand RichCommand
        {
            get
            {
                return _RichCommand ?? (_RichCommand = new RelayCommand(param => this._RichCom()));
            }
        }

        private void _RichCom()
        {
            if (SelectDepositAccountList == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "无可冲调数据，请至少选择一项！" });
                return;
            }
            // AccattrName is never null for loaded rows because DepositAccount replaces null with
            // "正常". Rows marked "取消" or "DEL" are refused for adjustment.
            if (SelectDepositAccountList.AccattrName.Equals("取消") || SelectDepositAccountList.AccattrName.Equals("DEL"))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该数据不能冲调！" });
                return;
            }
            DepositRich depositrich = new DepositRich(SelectDepositAccountList);
            depositrich.ShowDialog();
            // The list is reloaded after the adjustment dialog closes, so the changed record and
            // totals are refreshed.
            DepositAccount();
        }

        private RelayCommand _PrintCommand;

        public System.Windows.Input.ICommand PrintCommand
        {
            get
            {
                return _PrintCommand ?? (_PrintCommand = new RelayCommand(param => this._PrintCom()));
            }
        }

        private void _PrintCom()
        {
            if (SelectDepositAccountList == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "无可打印数据，请至少选择一项！" });
                return;
            }
            // Only "DEL" blocks printing here. Unlike adjustment, a "取消" record can still be
            // printed.
            if (SelectDepositAccountList.AccattrName.Equals("DEL"))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该数据不能打印！" });
                return;
            }
            Print();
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

        private ObservableCollection<Model.HotelModels.Accounts> _depositAccountList;

        public ObservableCollection<Model.HotelModels.Accounts> DepositAccountList
        {
            get
            {
                // The collection is created lazily, so DepositAccount can call Clear on the first
                // load without a null check.
                if (_depositAccountList == null)
                {
                    _depositAccountList = new ObservableCollection<Model.HotelModels.Accounts>();
                }
                return _depositAccountList;
            }
            set
            {
                _depositAccountList = value;
                this.RaisePropertyChanged("DepositAccountList");
            }
        }
        //顯示所選帳戶
        private Model.HotelModels.Accounts _selectDepositAccountList;
        public Model.HotelModels.Accounts SelectDepositAccountList
        {
            get
            {
                return _selectDepositAccountList;
            }
            set
            {
                _selectDepositAccountList = value;
                this.RaisePropertyChanged("SelectDepositAccountList");
            }
        }
        //查找所有账户
        public void DepositAccount()
        {
            // Totals and list are reset first, so an empty query result leaves zero totals and an
            // empty grid.
            CashDeposit = 0;
            BankDeposit = 0;
            PreAuDeposit = 0;
            DepositAccountList.Clear();
            // Deposit records are matched by the reservation's order number.
            var depositaccountlist = HotelConnect.QueryHAccounts(new THAccounts { _no = DestineModel._Reserve._order_no });
            if (depositaccountlist.Any())
            {
                // Null status names are replaced with "正常" so later string comparisons on
                // AccattrName cannot fail on null.
                depositaccountlist.ToList().ForEach(x =>
                {
                    x.AccattrName = x.AccattrName ?? "正常";
                });
                // Assigning a new collection replaces the cleared one and raises the change
                // notification, so the bound grid switches to the fresh rows.
                DepositAccountList = depositaccountlist;
                // After each reload the first record is selected, so the adjust and print commands
                // always have a target when rows exist.
                SelectDepositAccountList = DepositAccountList[0];

                //现金 |银行卡|预授权
                var CashDepositTmp = DepositAccountList.ToList().Where(p => p._business_type == "YW-JS-DJ-XJ").ToList();
                CashDepositTmp.ForEach(x =>
                {
                    // _money.Value is read directly, so every summed record must carry an amount.
                    CashDeposit += x._money.Value;
                });
                var BankDepositTmp = DepositAccountList.ToList().Where(p => p._business_type == "YW-JS-DJ-YHK").ToList();
                BankDepositTmp.ForEach(x =>
                {
                    BankDeposit += x._money.Value;
                });
                var PreAuDepositTmp = DepositAccountList.ToList().Where(p => p._business_type == "YW-JS-DJ-YSQ").ToList();
                PreAuDepositTmp.ForEach(x =>
                {
                    PreAuDeposit += x._money.Value;
                });
                // The float sums are promoted to double, rounded to two decimals and narrowed
                // back. For example, 120.456 plus 30 gives 150.456, which is shown as 150.46.
                CashDeposit = Convert.ToSingle(Math.Round(CashDeposit,2));
                BankDeposit = Convert.ToSingle(Math.Round(BankDeposit, 2));
                PreAuDeposit = Convert.ToSingle(Math.Round(PreAuDeposit, 2));
            }
        }

        private float _CashDeposit;

        public float CashDeposit
        {
            get
            {
                return _CashDeposit;
            }
            set
            {
                _CashDeposit = value;
                this.RaisePropertyChanged("CashDeposit");
            }
        }

        private float _BankDeposit;

        public float BankDeposit
        {
            get
            {
                return _BankDeposit;
            }
            set
            {
                _BankDeposit = value;
                this.RaisePropertyChanged("BankDeposit");
            }
        }

        private float _PreAuDeposit;

        public float PreAuDeposit
        {
            get
            {
                return _PreAuDeposit;
            }
            set
            {
                _PreAuDeposit = value;
                this.RaisePropertyChanged("PreAuDeposit");
            }
        }

        #region 打印
        public void Print()
        {
            // Builds the deposit slip for the selected record and passes it to the common printer
            // under print code "YDJD".
            RightCircumstancesPrintModel printModel = new RightCircumstancesPrintModel();
            printModel.InvoiceName = "预订金单";
            printModel.HotelName = User.GetHotel()._name;
            // "d" is not zero-padded, so the 5th of a month prints as, for example, "2024-03-5
            // 14:30".
            printModel.PrintTime = DateTime.Now.ToString("yyyy-MM-d HH:mm");
            printModel.InvoiceNo = Model.ServiceConnect.SerialNoConnect.GetBillNo("YDJD");
            printModel.LogoSourceA4 = CommonFun.GetHotelLogo();
            printModel.SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png";
            printModel.LogoSource76 = CommonFun.GetHotelLogo();
            printModel.QRSource76 = CommonFun.GetHotelQR();
            // The price comes from the first reserved-room row. When there are no rows,
            // FirstOrDefault yields the type's default value instead of throwing.
            var price = Model.ServiceConnect.UserConnect.SearchUReserveRoom(new Model.UserService.TUReserveRoom { _main_order_no = DestineModel._Reserve._order_no }).Select(x => x._ReserveRoom._price.Value).FirstOrDefault();
            var temp = Model.ServiceConnect.UserConnect.SearchUReserveRoom(new Model.UserService.TUReserveRoom { _main_order_no = DestineModel._Reserve._order_no });
            var RoomNums = 0;
            foreach (var item in temp)
            {
                // The room count adds up _amount over all reserved-room rows. Rows with amounts 2
                // and 1 print as "3间".
                RoomNums += item._ReserveRoom._amount.Value;
            }
            // The amount, payment way and remark are taken from the selected record, not from the
            // totals.
            printModel.Deposit = Convert.ToString(SelectDepositAccountList._money);
            printModel.OrderNo = DestineModel._Reserve._order_no;
            printModel.Name = DestineModel._Reserve._name;
            printModel.RoomNo = "";
            printModel.PayWay = SelectDepositAccountList._business_detail;
            printModel.Price = price.ToString();
            printModel.IdNo = DestineModel._Reserve._cred_no;
            printModel.RoomNum = RoomNums.ToString() + "间";
            printModel.InStandard = DestineModel._Reserve._market_type;
            printModel.RoomType = "";
            printModel.Arrival = DestineModel._Reserve._in_time.Value.ToString("yyyy-MM-d HH:mm");
            printModel.Departure = DestineModel._Reserve._out_time.Value.ToString("yyyy-MM-d HH:mm");
            printModel.Phone = DestineModel._Reserve._mobile;
            printModel.Remark = SelectDepositAccountList._remark;
            printModel.Cashier = User.GetUser()._name;
            // The selected record's serial number identifies the bill being printed.
            CommonPrint.Print(PrintCode: "YDJD", PrintBills: new List<string>() { SelectDepositAccountList._serial_no }, PrintMark: false, Obj: printModel, isA4: "0");
        }
        #endregion
    }
}
