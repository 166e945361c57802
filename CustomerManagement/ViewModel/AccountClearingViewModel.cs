/*
 * Settles the open charge entries of one unit (customer type 0) or intermediary (type 1) customer.
 * The constructor loads that customer's unsettled entries into _UnitAccountList, where the user
 * ticks the rows to clear. Each payment method opens a receipt dialog, and the payments come back
 * through the messenger handler, which merges them into _ReceivablesList by payment code. Save
 * refuses to run unless _Mean is zero. It then sends the ticked entries, plus one new entry per
 * payment, to the clearing service, and prints a settlement slip listing the account numbers the
 * service returns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Common;
using Common.Event;
using CustomerManagement.Bussiness;
using GalaSoft.MvvmLight.Messaging;
using Model;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserService;
using PrintDocument;
using PrintDocument.PrintModel;

namespace CustomerManagement.ViewModel
{
    /// <summary>
    /// Bindable state for the clearing window: the selectable charge rows, the running count, sum
    /// and difference, the fixed payment methods, and the payments received so far.
    /// </summary>
    public class AccountClearingViewModel : Common.ViewModelBase.BaseViewModel, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Created at declaration so Init can add rows straight away without a null check.
        /// </summary>
        private ObservableCollection<AClearingModel> unitaccountlist = new ObservableCollection<AClearingModel>();
        //model
        private UnitAccountModel _UnitAccount;
        //单位/中介
        private string name;
        //数量
        private int accountcount;
        //金额
        private decimal accountsum;
        //差额
        private decimal mean;
        //选种AClearingModel
        private AClearingModel unitaccountitem;
        //支付方式集合
        private ObservableCollection<string> _bussinesstypelist;
        //收款方式 AccountButtons
        private ObservableCollection<RebateModel> rebatelist;
        //支付方式
        private RebateModel rebateitem;
        //ReceivablesModel
        private ObservableCollection<ReceivablesModel> receivableslist = new ObservableCollection<ReceivablesModel>();
        //选择了的ReceivablesModel
        private ReceivablesModel receivablesItem = null;

        /// <summary>
        /// Registration ties this instance to every NotificationMessage&lt;ReceivablesModel&gt;
        /// sent through the default messenger, so receipts raised from the dialog reach action.
        /// Init runs after _UnitAccount is assigned because it reads that field.
        /// </summary>
        public AccountClearingViewModel(UnitAccountModel unitaccount)
        {
            //注册消息
            Messenger.Default.Register<NotificationMessage<ReceivablesModel>>(this, action);
            _UnitAccount = unitaccount;
            Init();
        }

        /// <summary>
        /// Builds the service query from the stored customer and copies each result into a fresh
        /// selectable row.
        /// </summary>
        private void Init()
        {
            // Type 0 keys on the archive number and shows the unit name; every other type keys on
            // the intermediary code and shows the intermediary name.
            string CustomAcc = "";
            if (_UnitAccount._custom_type == 0)
            {
                CustomAcc = _UnitAccount._archives_no;
                _Name = _UnitAccount._unit_name;
            }
            else
            {
                CustomAcc = _UnitAccount._medi_code;
                _Name = _UnitAccount._medi_name;
            }
            // The count, sum and difference start at zero for a new settlement session.
            _AccountCount = 0;
            _AccountSum = 0;
            _Mean = 0;
            // The query asks only for entries still marked unsettled (_is_settle = 0), with a
            // business-type code chosen by customer type.
            THUnitAccount selCondition = new THUnitAccount()
            {
                _custom_acc = CustomAcc,
                _business_type = _UnitAccount._custom_type == 0 ? "YW-JS-GZ-DW" : "YW-JS-GZ-ZJ",
                _is_settle = 0,
            };
            // The hotel filter is added only when the logged-in user has a hotel code; otherwise
            // the condition places no hotel restriction.
            if (!string.IsNullOrEmpty(User.GetUser()._hotel_code))
            {
                selCondition._hotel_code = User.GetUser()._hotel_code;
            }
            ObservableCollection<AClearingModel> dataList = HotelConnect.SelectUnitAccount(selCondition);
            foreach (var item in dataList)
            {
                // Rows are copied with _IsChecked false, so each entry starts unselected whatever
                // the service returned.
                AClearingModel model = new AClearingModel()
                {
                    _IsChecked = false,
                    _UnitAccount = item._UnitAccount,
                    _room_no = item._room_no,
                    _name = item._name
                };
                // For entries that have a source, the room column shows the business detail
                // followed directly by the order number, e.g. detail "AB" and order "123" give
                // "AB123".
                if (!string.IsNullOrEmpty(item._UnitAccount._source))
                {
                    model._room_no = item._UnitAccount._business_detail + item._UnitAccount._order_no;
                }
                _UnitAccountList.Add(model);
            }
        }

        //Messenger接收处理函数
        //接收的消息请求：收款界面中的doAdd方法
        //发送的消息：accountCB函数中的Send方法
        private void action(NotificationMessage<ReceivablesModel> obj)
        {
            // Only notifications carrying this exact text are handled; any other message of the
            // same type is ignored.
            if (obj.Notification.Equals("收款Model"))
            {
                // Payments are merged by payment code. Two cash receipts of 100 and 50 leave one
                // cash row of 150, so the list holds at most one row per method.
                var ReceivableM = _ReceivablesList.FirstOrDefault(r =>
                  r._Rebate._RebateCode == obj.Content._Rebate._RebateCode);
                if (ReceivableM == null)
                {
                    // The first receipt for a code is stored as the received object itself, so
                    // later receipts for that code add to its _Money.
                    _ReceivablesList.Add(obj.Content);
                }
                else
                {
                    ReceivableM._Money += obj.Content._Money;
                }
            }

        }

        // 收款事件
        public void AddReceivable(RebateModel rebate)
        {
            // Free-of-charge settlement needs the TSQX0020 authority; without it the method
            // returns quietly and no dialog opens.
            if (rebate._RebateCode.Equals("YW-DWJS-MD") && !User.VerifyAuthority(Common.Constants.TSQX0020))
            {
                return;
            }
            // The dialog receives the current difference and the customer. ShowDialog blocks until
            // it closes, and any receipts it sends arrive through action meanwhile.
            ChildWindow.ReceiptWnd receiptView = new ChildWindow.ReceiptWnd(rebate, _Mean, _UnitAccount);
            receiptView.ShowDialog();
        }

        /// <summary>
        /// 保存 结账
        /// </summary>
        /// <returns>true 成功  false 失败</returns>
        public bool Save()
        {
            try
            {
                //清账平衡
                if (_Mean != 0)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "所选账务未平" });
                    return false;
                }
                List<THUnitAccount> accList = new List<THUnitAccount>();//选中的账务号
                List<THUnitAccount> paList = new List<THUnitAccount>();//结算所产生的账务号
                // One payment entry is built per merged receivable, tagged with that payment's
                // code, detail and amount and with the current shift number.
                foreach (var r in _ReceivablesList)
                {

                    THUnitAccount ua = new THUnitAccount()
                    {
                        _custom_acc = _UnitAccount._custom_type == 1? _UnitAccount._medi_code : _UnitAccount._archives_no,
                        _custom_type = _UnitAccount._custom_type,//类型 单位 1 中介
                        _order_no = _UnitAccount._order_no,
                        _business_type = r._Rebate._RebateCode,
                        _business_detail = r._Rebate._RebateDetial,
                        _money = (float?)r._Money,
                        _creater = User.GetUser()._user_id,
                        _card_no = r._Rebate.RebateThirdCardID,
                        _remark = r._Rebate.Remark,
                        _class_no = HotelConnect.SearchHShiftNo()
                    };
                    //判断是否有会员卡的卡号，有则添加一个卡号为会员卡号的yw-dwjs-hyk的账务
                    if (!string.IsNullOrEmpty(r._AccNo))
                    {
                        THUnitAccount hyk = new THUnitAccount
                        {
                            _custom_type = 2,
                            _custom_acc = r._AccNo,
                            _order_no = _UnitAccount._order_no,
                            _business_type = Constants.YYXM_JS_SK_HYK,
                            _business_detail = _UnitAccount._custom_type == 1
                                ? "中介账务结算-会员卡收款"
                                : _UnitAccount._custom_type == 0 ? "单位账务结算-会员卡收款" : "账务结算-会员卡收款",
                            _money = (float?)r._Money,
                            _creater = User.GetUser()._user_id,
                            _card_no = r._CardNo,
                            _remark = r._Rebate.Remark,
                            _class_no = HotelConnect.SearchHShiftNo()
                        };
                        paList.Add(hyk);
                    }
                    paList.Add(ua);
                }

                // Only rows the user ticked are sent for clearing; unticked rows stay unsettled.
                foreach (AClearingModel item in _UnitAccountList)
                {
                    if (item._IsChecked)
                    {
                        accList.Add(item._UnitAccount);
                    }
                }
                // The service clears the selected entries and records the payment entries in one
                // call and reports back as text.
                string result = HotelConnect.AccountsClear(accList, paList);
                List<string> acc = new List<string>();
                // On failure the service text is shown as is, and nothing is printed.
                if (!result.StartsWith(Common.Constants.SUCCESS))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = result });
                    return false;
                }
                else
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "结算成功！" });
                    // On success the reply is split on commas and every field after the first is
                    // kept as an account number, e.g. a reply of "<success prefix>,101,102" yields
                    // "101" and "102" for printing.
                    string[] sArray = result.Split(',');
                    for (int i = 1; i < sArray.Length; i++)
                    {
                        acc.Add(sArray[i]);
                    }
                }

                //打印单据
                #region 打印单据
                if (result.StartsWith(Constants.SUCCESS))
                {
                    var settlementPrintModel = new SettlementPrintModel
                                                   {
                                                       HotelName = User.GetHotel()._name,
                                                       PrintTime = DateTime.Now.ToString("yyyy-MM-d HH:mm"),
                                                       LogoSourceA4 = CommonFun.GetHotelLogo(),
                                                       SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png",
                                                       LogoSource76 = CommonFun.GetHotelLogo(),
                                                       QRSource76 = CommonFun.GetHotelQR(),
                                                   };
                    // The first slip line summarises the charged entries with the current count
                    // and sum.
                    var billInfo = new BillInfo
                                       {
                                           Count = _AccountCount.ToString(),
                                           Payment = Convert.ToSingle(_AccountSum),
                                           Time = DateTime.Now.Date.ToString(),
                                       };
                    if (_UnitAccount._custom_type == 0)//单位
                    {

                        // The slip number comes from the serial service under the same key that is
                        // later passed to the print call.
                        settlementPrintModel.InvoiceNo = SerialNoConnect.GetBillNo("DWJZD");//流水号

                        settlementPrintModel.InvoiceName = "单位账务结算单";
                        billInfo.BusinessItem = "单位挂账";

                        settlementPrintModel.Name = _UnitAccount._unit_name;
                        // First throws if no protocol unit matches the archive number, which ends
                        // Save with an exception after the clearing has already succeeded.
                        var dw = UserConnect.SearchUProtocolUnit(new TUProtocolUnit() { _archives_no = _UnitAccount._archives_no }).First();
                        settlementPrintModel.Contacts = dw._link_man;
                        settlementPrintModel.Phone = dw._mobile;
                        settlementPrintModel.Address = "单位地址     Address:" + dw._addr;
                    }
                    else if (_UnitAccount._custom_type == 1)//中介
                    {

                        // The intermediary branch mirrors the unit branch but sets no address. For
                        // any other customer type neither branch runs, and the print step below
                        // also prints nothing.
                        settlementPrintModel.InvoiceNo = SerialNoConnect.GetBillNo("ZJJZD");//流水号

                        settlementPrintModel.InvoiceName = "中介账务结算单";
                        billInfo.BusinessItem = "中介挂账";

                        settlementPrintModel.Name = _UnitAccount._medi_name;
                        var zj = UserConnect.SearchUMedi(new TUMedi() { _medi_code = _UnitAccount._medi_code }).First();
                        settlementPrintModel.Contacts = zj._link_man;
                        settlementPrintModel.Phone = zj._mobile;
                    }
                    var billInfoList = new List<BillInfo>();
                    billInfoList.Add(billInfo);
                    // Each merged payment becomes its own slip line with a count of one and its
                    // amount.
                    _ReceivablesList.ToList().ForEach(a =>
                    {
                        var BillInfoItem = new BillInfo
                        {
                            BusinessItem = a._Rebate._RebateTitle + "收款",
                            Count = "1",
                            Payment = Convert.ToSingle(a._Money),
                            Time = DateTime.Now.Date.ToString()
                        };
                        billInfoList.Add(BillInfoItem);
                    });
                    settlementPrintModel.BillInfoList = billInfoList;
                    // Both the amount on account and the receivable total are printed from
                    // _AccountSum.
                    settlementPrintModel.Hang = _AccountSum.ToString();
                    settlementPrintModel.Receivable = _AccountSum.ToString();//收款总计
                    // The advance-payment balance printed is the stored balance less any amount
                    // paid by the advance method, e.g. 500 less a 200 advance payment prints 300.
                    // With no such payment the stored balance is printed unchanged.
                    var rebate =
                        _ReceivablesList.FirstOrDefault(
                            X => X._Rebate._RebateCode == "YW-DWJS-YSK");
                    if (rebate != null)
                    {
                        settlementPrintModel.PreReceivableSurplus = (_UnitAccount._yskye - rebate._Money).ToString();
                    }
                    else
                    {
                        settlementPrintModel.PreReceivableSurplus = _UnitAccount._yskye.ToString();
                    }
                    settlementPrintModel.Cashier = User.GetUser()._name;
                    //打印
                    if (_UnitAccount._custom_type == 0)//单位
                    {
                        // The print key matches the serial-number key, and the account numbers
                        // parsed from the reply are passed along with the model.
                        CommonPrint.Print("DWJZD", acc, false, settlementPrintModel, "0", 0);
                    }
                    else if (_UnitAccount._custom_type == 1)//中介
                    {
                        CommonPrint.Print("ZJJZD", acc, false, settlementPrintModel, "0", 0);
                    }
                }
                #endregion
                return true;
            }
            catch (Exception ex)
            {
                // Any exception is rethrown to the caller rather than reported here.
                throw ex;
            }
        }

        /// <summary>
        /// 当前选中账务组合的名称 = 单位名称或者中介名称
        /// </summary>
        public string _Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                // Raising the change lets the bound header update when Init sets the name.
                RaisePropertyChanged("_Name");
            }
        }
        /// <summary>
        /// 当前选中账务的数量
        /// </summary>
        public int _AccountCount
        {
            get
            {
                return accountcount;
            }
            set
            {
                accountcount = value;
                RaisePropertyChanged("_AccountCount");
            }
        }

        /// <summary>
        /// 当前选中账务组合的金额总和
        /// </summary>
        public decimal _AccountSum
        {
            get
            {
                return accountsum;
            }
            set
            {
                accountsum = value;
                RaisePropertyChanged("_AccountSum");
            }
        }

        /// <summary>
        /// The outstanding difference between the selected charges and the payments received. Save
        /// proceeds only at zero, and AddReceivable hands it to the receipt dialog.
        /// </summary>
        public decimal _Mean
        {
            get
            {
                return mean;
            }
            set
            {
                mean = value;
                RaisePropertyChanged("_Mean");
            }
        }

        /// <summary>
        /// The six method labels are built lazily on first read. A value assigned through the
        /// setter is kept, and the list is rebuilt only if it is set to null.
        /// </summary>
        public ObservableCollection<string> _BussinessTypeList
        {
            get
            {
                if (_bussinesstypelist == null)
                {
                    _bussinesstypelist = new ObservableCollection<string>();
                    _bussinesstypelist.Add("现金");
                    _bussinesstypelist.Add("银行卡");
                    _bussinesstypelist.Add("会员卡");
                    _bussinesstypelist.Add("预收款");
                    _bussinesstypelist.Add("支票");
                    _bussinesstypelist.Add("免单");
                }
                return _bussinesstypelist;
            }
            set
            {
                _bussinesstypelist = value;
                RaisePropertyChanged("_BussinessTypeList");
            }
        }

        public ObservableCollection<AClearingModel> _UnitAccountList
        {
            get
            {
                return unitaccountlist;
            }
            set
            {
                unitaccountlist = value;
                RaisePropertyChanged("_UnitAccountList");
            }
        }
        public AClearingModel _UnitAccountItem
        {
            get
            {
                return unitaccountitem;
            }
            set
            {
                unitaccountitem = value;
                RaisePropertyChanged("_UnitAccountItem");
            }
        }

        /// <summary>
        /// The six payment methods are built lazily on first read. AddReceivable checks the
        /// free-of-charge code and Save looks up the advance-payment code, so these codes must
        /// match those checks.
        /// </summary>
        public ObservableCollection<RebateModel> _ReBateList
        {
            get
            {
                if (rebatelist == null)
                {
                    rebatelist = new ObservableCollection<RebateModel>();
                    rebatelist.Add(new RebateModel() { _RebateCode = "YW-DWJS-SK-XJ", _RebateDetial = "单位结算-现金", _RebateTitle = "现金" });
                    rebatelist.Add(new RebateModel() { _RebateCode = "YW-DWJS-SK-YHK", _RebateDetial = "单位结算-银行卡", _RebateTitle = "银行卡" });
                    rebatelist.Add(new RebateModel() { _RebateCode = "YW-DWJS-HYK", _RebateDetial = "单位结算-会员卡", _RebateTitle = "会员卡" });
                    rebatelist.Add(new RebateModel() { _RebateCode = "YW-DWJS-ZP", _RebateDetial = "单位结算-支票", _RebateTitle = "支票" });
                    rebatelist.Add(new RebateModel() { _RebateCode = "YW-DWJS-YSK", _RebateDetial = "单位结算-预收款", _RebateTitle = "预收款" });
                    rebatelist.Add(new RebateModel() { _RebateCode = "YW-DWJS-MD", _RebateDetial = "单位结算-免单", _RebateTitle = "免单" });
                }
                return rebatelist;
            }
            set
            {
                rebatelist = value;
                RaisePropertyChanged("_ReBateList");
            }
        }

        public RebateModel _RebateItem
        {
            get
            {
                return rebateitem;
            }
            set
            {
                rebateitem = value;
                RaisePropertyChanged("_RebateItem");
            }
        }

        /// <summary>
        /// action and Save both work on whatever collection is current, so replacing it through the
        /// setter discards the receipts merged so far.
        /// </summary>
        public ObservableCollection<ReceivablesModel> _ReceivablesList
        {
            get
            {
                return receivableslist;
            }
            set
            {
                receivableslist = value;
                RaisePropertyChanged("_ReceivablesList");
            }
        }

        public ReceivablesModel _ReceivablesItem
        {
            get
            {
                return receivablesItem;
            }
            set
            {
                receivablesItem = value;
                RaisePropertyChanged("_ReceivablesItem");
            }
        }

    }
}
