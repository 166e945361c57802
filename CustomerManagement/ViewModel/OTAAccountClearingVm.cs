/*
 * Settles the hung charges of an OTA or intermediary, either the loose unsettled charges
 * (InvoiceType 1) or every charge inside one account book (InvoiceType 2). The constructor picks
 * the mode from the account book it is given, then Init and GetAccount load the hung charges into
 * _UnitAccountList and, in book mode, the settlement items already recorded in that book into
 * _ReceivablesList. Receipt, WeChat, Alipay, refund and reversal commands open dialogs and append
 * what they return to _ReceivablesList, and the messenger handler registered in the constructor
 * merges incoming receivables into the same list. Save requires _Mean to be exactly zero, turns
 * every receivable into a THUnitAccount row through SettlementList, sends the rows to the server
 * and prints a settlement slip on success. The shared UnitAccountsorder, UnitAccounts and
 * UnitAddHAccounts objects are filled piecemeal by properties and commands and handed to the
 * dialogs, so their contents depend on which members ran before.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using Model.HotelModels;
using Model.UserModels;
using Reception.AccountsProcessView;
using Reception.ViewModel;
using PrintDocument;
using Model.ServiceConnect;
using Model.UserService;
using Common.ViewModelBase;
using GalaSoft.MvvmLight.Messaging;
using CustomerManagement.ChildWindow;
using CustomerManagement.Bussiness;
using PrintDocument.PrintModel;
using Model.HotelService;
using System.Windows;
using Common.Event;
using Common;
using Common.Command;
namespace CustomerManagement.ViewModel
{
    /// <summary>
    /// OTA结算
    /// </summary>
    public class OTAAccountClearingVm : BaseViewModel, INotifyPropertyChanged
    {
        //实例化
        AccountsOrder UnitAccountsorder = new AccountsOrder();
        //挂账单位
        private UnitAccountModel _UnitAccount;
        //账套编号
        private string AccountBookCode;
        //来源账套编号
        private string AccountSourceCode;

        /// <summary>
        /// 初始化页面
        /// </summary>
        /// <param name="unitaccount"></param>
        /// <param name="accountbook"></param>
        public OTAAccountClearingVm(UnitAccountModel unitaccount, THAccountBook accountbook)
        {
            // Subscribes this instance to ReceivablesModel notifications on the default messenger;
            // the action handler below merges them into _ReceivablesList.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<NotificationMessage<ReceivablesModel>
                >(this, action);
            // The same UnitAccountModel instance is kept and later changed by Init (its custom
            // type is set to 3). The accountbook argument must not be null, because its
            // AccountBookCode is read straight away.
            _UnitAccount = unitaccount;
            //若账套不为空，则查账套结算
            if (accountbook.AccountBookCode != null)
            {
                // AccountSourceCode is set only here, so it marks an instance opened for one
                // account book; GetAccount computes the starting totals only when it is set.
                AccountSourceCode = accountbook.AccountBookCode;
                AccountSetSource = false;
                // InvoiceType is set before AccSet because its setter changes visibility and
                // zeroes the totals; in mode 2 the setter leaves AccSet alone.
                InvoiceType = 2;
                AccSet = accountbook;
            }
            else
            {
                // Mode 1 makes the setter clear AccSet and AccountBookCode, so the saved rows
                // carry no account book code.
                InvoiceType = 1;
            }
            // Init runs last so that GetAccount sees the final InvoiceType and AccSet.
            Init();

        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            //初始化平
            _Mean = 0;
            //初始化挂账统计
            _AccountCount = 0;
            // The totals are written through the properties so bound views refresh before the
            // first load.
            _AccountSum = 0;
            //初始化中介
            _UnitAccount._custom_type = 3;
            // The custom type 3 assigned on the line above is later copied into every saved row by
            // SettlementList.
            _Name = _UnitAccount._medi_name;
            // UnitAccountsorder is shared with the reversal, WeChat and Alipay dialogs; this
            // DayNight value and the fields set later travel with it.
            UnitAccountsorder.DayNight = 1;
            // First load of charges for the mode chosen by the constructor.
            GetAccount();

        }


        /// <summary>
        /// 根据账套类型加载账务
        /// </summary>
        void GetAccount()
        {
            //根据账套类型不同查询不同账务
            THUnitAccount thUnitAccount = new THUnitAccount();
            //挂账单位
            thUnitAccount._custom_acc = _UnitAccount._medi_code;
            // The same business type constant is sent to the server as a filter in mode 1, but in
            // mode 2 it is applied on the client after the query.
            string business_type = Constants.YYXM_JS_GZ_ZJ;
            // The hotel code filter is added only when the logged-in user has a non-empty hotel
            // code.
            if (!string.IsNullOrEmpty(User.GetUser()._hotel_code))
            {
                thUnitAccount._hotel_code = User.GetUser()._hotel_code;
            }
            // Both lists are cleared before each reload, so repeated calls from InvoiceTypeCommand
            // or SelectAccSetCom do not duplicate rows.
            _UnitAccountList.Clear();
            _ReceivablesList.Clear();
            if (InvoiceType == 1)
            {
                // Mode 1 asks only for charges not yet settled.
                thUnitAccount._is_settle = 0;
                //单位应收
                thUnitAccount._business_type = business_type;
                ObservableCollection<AClearingModel> acclist = new ObservableCollection<AClearingModel>();
                acclist = HotelConnect.SelectUnitAccount(thUnitAccount);
                // Charges that already belong to an account book are dropped, so mode 1 shows only
                // loose charges.
                IEnumerable<AClearingModel> accLs = acclist.Where(X => string.IsNullOrWhiteSpace(X._UnitAccount._account_book_code));
                //循环读取账务
                foreach (AClearingModel ACM in accLs)
                {
                    // Each row is copied into a fresh, unchecked wrapper; in mode 1 Save clears
                    // only the rows the user checks.
                    AClearingModel modelE = new AClearingModel()
                    {
                        _IsChecked = false,
                        _UnitAccount = ACM._UnitAccount,
                        _room_no = ACM._room_no,
                        _name = ACM._name
                    };
                    _UnitAccountList.Add(modelE);
                }
            }
            else if (InvoiceType == 2)
            {
                // Sends the string "IsCheck" to messenger recipients registered for the
                // AccountClearing type before the account book load.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string, AccountClearing>("IsCheck");
                //判断账套是否为空
                if (AccSet != null)
                {
                    // The test just above reads AccSet; while it is null in mode 2 its getter
                    // clears both lists and zeroes the totals, so nothing is loaded.
                    thUnitAccount._account_book_code = AccSet.AccountBookCode;
                    AccountBookCode = thUnitAccount._account_book_code;
                    // The book code is also placed on the shared order object that the payment and
                    // reversal dialogs receive.
                    UnitAccountsorder._medi_code = AccountBookCode;
                    //获取账套下全部账务
                    ObservableCollection<AClearingModel> acclist = new ObservableCollection<AClearingModel>();
                    // No settle or business type filter is set in this mode, so the reply holds
                    // every row in the book, settlement items included.
                    acclist = HotelConnect.SelectUnitAccount(thUnitAccount);
                    // Only hung charges of the constant business type go into the upper list;
                    // settlement rows from the same reply are picked up by IsSettleAccount.
                    List<AClearingModel> ls = acclist.Where(x =>
                                x._UnitAccount._business_type == business_type).ToList();
                    //循环读取账务
                    foreach (AClearingModel ACM in ls)
                    {
                        AClearingModel modelE = new AClearingModel()
                        {
                            _IsChecked = false,
                            _UnitAccount = ACM._UnitAccount,
                            _room_no = ACM._room_no,
                            _name = ACM._name,
                            _business_name = ACM._business_name
                        };
                        if (!string.IsNullOrEmpty(ACM._UnitAccount._source))
                        {
                            // Rows with a source show business detail followed by order number in
                            // the room column; for example detail "A" and order "B" display as
                            // "AB".
                            modelE._room_no = ACM._UnitAccount._business_detail + ACM._UnitAccount._order_no;
                        }
                        _UnitAccountList.Add(modelE);
                    }
                    // Starting totals come from the account book itself, but only when the view
                    // model was opened with a book.
                    if (!string.IsNullOrWhiteSpace(AccountSourceCode))
                    {
                        _AccountCount = _UnitAccountList.Count;
                        // GuaMoeny is the hung amount stored on the book and becomes the hung sum
                        // shown.
                        _AccountSum = Convert.ToDecimal(AccSet.GuaMoeny);
                        // A null CheckMoney is treated as zero and written back into AccSet before
                        // the subtraction.
                        AccSet.CheckMoney = AccSet.CheckMoney == null ? 0 : AccSet.CheckMoney;
                        // Balance is already received minus hung: CheckMoney 200 against GuaMoeny
                        // 500 gives -300, and Save is blocked until it reaches 0.
                        _Mean = (decimal)AccSet.CheckMoney - (decimal)AccSet.GuaMoeny;
                    }
                    //调用判断账务是否结算的方法判断此账务或账套是否可以结算
                    IsSettleAccount(acclist);
                }
            }
        }
        #region 属性
        /// <summary>
        /// 公司名称
        /// </summary>
        private string name;
        public string _Name
        {
            get { return name; }
            set
            {
                name = value;
                this.RaisePropertyChanged("_Name");
            }
        }
        /// <summary>
        /// 挂账笔数
        /// </summary>
        private int accountcount;
        public int _AccountCount
        {
            get { return accountcount; }
            set
            {
                accountcount = value;
                this.RaisePropertyChanged("_AccountCount");
            }
        }
        /// <summary>
        /// 挂账金额(元)
        /// </summary>
        private decimal accountsum;
        public decimal _AccountSum
        {
            get { return accountsum; }
            set
            {
                accountsum = value;
                this.RaisePropertyChanged("_AccountSum");
            }
        }
        /// <summary>
        /// 单位平
        /// </summary>
        private decimal mean;

        /// <summary>
        /// Balance of the settlement; Save refuses to settle unless it is exactly zero, and the
        /// receipt dialog is given its current value.
        /// </summary>
        public decimal _Mean
        {
            get { return mean; }
            set
            {
                mean = value;
                this.RaisePropertyChanged("_Mean");
            }
        }
        //是否为账套结算
        private bool _AccountSetSource = true;
        /// <summary>
        /// Starts true and is set to false only by the constructor when an account book is passed.
        /// </summary>
        public bool AccountSetSource
        {
            get { return _AccountSetSource; }
            set { _AccountSetSource = value; this.RaisePropertyChanged("AccountSetSource"); }
        }
        //账套
        private THAccountBook _AccSet;
        /// <summary>
        /// Reading this property in mode 2 while it is null has side effects: both lists are
        /// cleared and all three totals are zeroed.
        /// </summary>
        public THAccountBook AccSet
        {
            get
            {
                //选择账套是置空，需清空账务，再全部显示
                if (_AccSet == null && InvoiceType == 2)
                {
                    // The clearing happens on read, not on assignment, so clearing the book takes
                    // effect the next time AccSet is read.
                    _UnitAccountList.Clear();
                    _ReceivablesList.Clear();
                    _AccountCount = 0;
                    _AccountSum = 0;
                    _Mean = 0;
                }
                return _AccSet;
            }
            // The setter only stores and notifies; it does not reload the charges.
            set { _AccSet = value; this.RaisePropertyChanged("AccSet"); }
        }
        /// <summary>
        /// 反结账model
        /// </summary>
        Model.HotelModels.Accounts UnitAccounts = new Model.HotelModels.Accounts();
        /// <summary>
        /// 冲调帐model
        /// </summary>
        THAccounts UnitAddHAccounts = new THAccounts();
        /// <summary>
        /// 账务list
        /// </summary>
        private ObservableCollection<AClearingModel> unitaccountlist = new ObservableCollection<AClearingModel>();
        /// <summary>
        /// Hung charges shown for settlement; every save path refuses to run while it is empty.
        /// </summary>
        public ObservableCollection<AClearingModel> _UnitAccountList
        {
            get { return unitaccountlist; }
            set
            {
                unitaccountlist = value;
                this.RaisePropertyChanged("_UnitAccountList");
            }
        }
        //账务选中对象
        AClearingModel unitaccountitem;
        public AClearingModel _UnitAccountItem
        {
            get { return unitaccountitem; }
            set
            {
                unitaccountitem = value;
                this.RaisePropertyChanged("_UnitAccountItem");
            }
        }



        /// <summary>
        /// 收款list
        /// </summary>
        private ObservableCollection<ReceivablesModel> receivableslist = new ObservableCollection<ReceivablesModel>();
        /// <summary>
        /// Settlement items; SettlementList turns each entry into one saved row, and the refund
        /// command nets them per payment channel.
        /// </summary>
        public ObservableCollection<ReceivablesModel> _ReceivablesList
        {
            get { return receivableslist; }
            set
            {
                receivableslist = value;
                this.RaisePropertyChanged("_ReceivablesList");
            }
        }
        //收款选中对象
        ReceivablesModel receivablesItem;
        /// <summary>
        /// Reading the selected receivable also copies its data into UnitAccounts and
        /// UnitAccountsorder, which the reversal command then checks and passes on.
        /// </summary>
        public ReceivablesModel _ReceivablesItem
        {
            get
            {
                if (receivablesItem != null)
                {
                    // The copy runs on every read, so UnitAccounts always reflects the item
                    // selected at the last read.
                    UnitAccounts._id = receivablesItem.UnitAccount._id;
                    UnitAccounts._acc_attr = receivablesItem.UnitAccount._acc_attr;
                    // Business type and detail come from the rebate, not from the receivable's
                    // UnitAccount.
                    UnitAccounts._business_type = receivablesItem._Rebate._RebateCode;
                    UnitAccounts._business_detail = receivablesItem._Rebate._RebateDetial;
                    // The money is narrowed from decimal to float for the Accounts model.
                    UnitAccounts._money = (float)receivablesItem._Money;
                    UnitAccounts._create_time = receivablesItem.UnitAccount._settle_time;
                    UnitAccounts.BusinessName = receivablesItem._Rebate._RebateTitle;

                    //单位
                    UnitAccountsorder._id = receivablesItem.UnitAccount._id;
                }
                return receivablesItem;
            }
            set
            {
                receivablesItem = value;
                this.RaisePropertyChanged("_ReceivablesItem");
            }
        }
        //发票类型
        private int _InvoiceType;
        /// <summary>
        /// Changing the mode switches the check box and account book visibility and zeroes the
        /// totals, but does not reload; InvoiceTypeCommand does that.
        /// </summary>
        public int InvoiceType
        {
            get { return _InvoiceType; }
            set
            {
                _InvoiceType = value;
                this.RaisePropertyChanged("InvoiceType");
                //初始化所有账务
                if (InvoiceType == 1)
                {
                    // Leaving book mode drops the selected book and its code, so later saves carry
                    // no account book code.
                    AccSet = null;
                    AccountBookCode = null;
                    //显示全选框
                    this.IsCheckBoxVisibility = true;
                    //隐藏账套框
                    this.IsAccountSet = System.Windows.Visibility.Hidden;
                    //隐藏账套
                    this.IsSetVisible = System.Windows.Visibility.Collapsed;
                }
                else if (InvoiceType == 2)
                {
                    //隐藏全选框
                    this.IsCheckBoxVisibility = false;
                    //显示账套框
                    this.IsAccountSet = System.Windows.Visibility.Visible;
                    //显示账套
                    this.IsSetVisible = System.Windows.Visibility.Visible;
                }
                //初始化结算统计
                _AccountCount = 0;
                _AccountSum = 0;
                _Mean = 0;
            }
        }
        //是否显示全选框
        private bool _IsCheckBoxVisibility;
        public bool IsCheckBoxVisibility
        {
            get { return _IsCheckBoxVisibility; }
            set { _IsCheckBoxVisibility = value; this.RaisePropertyChanged("IsCheckBoxVisibility"); }
        }
        //账套框是否显示
        private Visibility _IsAccountSet;
        public Visibility IsAccountSet
        {
            get { return _IsAccountSet; }
            set
            {
                _IsAccountSet = value;
                this.RaisePropertyChanged("IsAccountSet");
            }
        }
        //账套是否显示
        private Visibility _IsSetVisible;
        public Visibility IsSetVisible
        {
            get { return _IsSetVisible; }
            set
            {
                _IsSetVisible = value;
                this.RaisePropertyChanged("IsSetVisible");
            }
        }
        #endregion
        #region 清空账套按钮
        /// <summary>
        /// A new command object is built on every read of the property.
        /// </summary>
        public Telerik.Windows.Controls.DelegateCommand AccSetClearCommand
        {
            get
            {
                return new Telerik.Windows.Controls.DelegateCommand(ExecAccSetClearCommand, CanExecAccSetClearCommand);
            }
        }
        private bool CanExecAccSetClearCommand(object obj)
        {
            return true;
        }
        private void ExecAccSetClearCommand(object obj)
        {
            // Clearing the book only nulls the field; the lists empty the next time AccSet is read
            // in mode 2.
            AccSet = null;
        }
        #endregion
        #region 账套选择方法
        private RelayCommand _selectAccSetCommand;
        public System.Windows.Input.ICommand SelectAccSetCommand
        {
            // The command is created on first read and reused afterwards.
            get { return _selectAccSetCommand ?? (_selectAccSetCommand = new RelayCommand(param => this.SelectAccSetCom())); }
        }

        private void SelectAccSetCom()
        {
            // The picker receives the intermediary code, its display name and a label for the name
            // column.
            AccountBook AB = new AccountBook(new List<string>() { _UnitAccount._medi_code, _Name, "OTA名称" });
            AB.ShowDialog();
            if (AB != null)
            {
                AccountBookVM VM = AB.DataContext as AccountBookVM;
                // When the user closes the picker without choosing a book, nothing changes.
                if (VM.SelectedAccountBook != null)
                {
                    AccSet = VM.SelectedAccountBook;
                    // Reloads for the new book, then replaces whatever totals GetAccount set with
                    // the count of loaded charges and the book's hung amount.
                    GetAccount();
                    _AccountCount = _UnitAccountList.Count;
                    _AccountSum = Convert.ToDecimal(AccSet.GuaMoeny);
                    // Nothing is counted as received yet: GuaMoeny 800 gives a balance of -800.
                    _Mean = -_AccountSum;
                }
            }
        }
        #endregion

        #region 账单类型选择方法
        private RelayCommand _InvoiceTypeCommand;
        public System.Windows.Input.ICommand InvoiceTypeCommand
        {
            get { return _InvoiceTypeCommand ?? (_InvoiceTypeCommand = new RelayCommand(param => this.InvoiceTypeCom())); }
        }

        private void InvoiceTypeCom()
        {
            // Reloads the charges for the mode currently selected.
            GetAccount();
        }
        #endregion


        #region 退款

        public Microsoft.Practices.Prism.Commands.DelegateCommand RefundCommand
        {
            get
            {
                return new Microsoft.Practices.Prism.Commands.DelegateCommand(ExecRefundCommand);
            }
        }

        private void ExecRefundCommand()
        {
            // Stops silently when the user lacks this authority; any message is left to
            // VerifyAuthority.
            if (!User.VerifyAuthority(Constants.TSQX0027))
            {
                return;
            }
            // A refund needs both hung charges and at least one settlement item to draw from.
            if (_UnitAccountList.Count <= 0)
            {
                EventHandlerArgs eha2 = new EventHandlerArgs();
                eha2.Message = "挂账账务为空时不允许结算";
                CustomShowMessage.ShowMessage(null, eha2);
                return;
            }
            else if (_ReceivablesList.Count <= 0)
            {
                EventHandlerArgs eha2 = new EventHandlerArgs();
                eha2.Message = "退款项不允许为空！";
                CustomShowMessage.ShowMessage(null, eha2);
                return;
            }

            decimal cashMoney = 0; decimal yhkMoney = 0; decimal wxinMoney = 0; decimal aliMoney = 0;
            // Each channel is netted as receipts minus refunds; cash receipts of 300 and 50
            // against a cash refund of 100 give 250.
            _ReceivablesList.Where(r => "YW-DWJS-SK-XJ".Equals(r._Rebate._RebateCode)).ToList().ForEach(x => cashMoney += x._Money);
            _ReceivablesList.Where(r => "YW-DWJS-SK-YHK".Equals(r._Rebate._RebateCode)).ToList().ForEach(x => yhkMoney += x._Money);
            _ReceivablesList.Where(r => "YW-DWJS-TK-XJ".Equals(r._Rebate._RebateCode)).ToList().ForEach(x => cashMoney -= x._Money);
            _ReceivablesList.Where(r => "YW-DWJS-TK-YHK".Equals(r._Rebate._RebateCode)).ToList().ForEach(x => yhkMoney -= x._Money);
            _ReceivablesList.Where(r => "YW-DWJS-SK-WeChatPay".Equals(r._Rebate._RebateCode)).ToList().ForEach(x => wxinMoney += x._Money);
            _ReceivablesList.Where(r => "YW-DWJS-SK-AliPay".Equals(r._Rebate._RebateCode)).ToList().ForEach(x => aliMoney += x._Money);
            _ReceivablesList.Where(r => "YW-DWJS-TK-WeChatPay".Equals(r._Rebate._RebateCode)).ToList().ForEach(x => wxinMoney -= x._Money);
            _ReceivablesList.Where(r => "YW-DWJS-TK-AliPay".Equals(r._Rebate._RebateCode)).ToList().ForEach(x => aliMoney -= x._Money);

            // The order passes the current balance and the net amount per channel; _medi_code is
            // null in mode 1 because that mode clears AccountBookCode.
            AccountsOrder accountsOrder = new AccountsOrder()
            {
                Ye = (float)_Mean,
                Xj = (float)cashMoney,
                Yhk = (float)yhkMoney,
                WxPAY = wxinMoney,
                ZfbPay = aliMoney,
                _medi_code = AccountBookCode,
                CustomAccNo = _UnitAccount._medi_code
            };
            // The dialog is opened in mode "2" with an empty accounts collection.
            RefundManageWindow refundManageWindow = new RefundManageWindow(accountsOrder, new ObservableCollection<Model.HotelModels.Accounts>(), "2");
            refundManageWindow.ShowDialog();
            if (refundManageWindow != null)
            {
                var viewModel = refundManageWindow.DataContext as RefundManageVm;
                // A row is added only when the dialog returned rows and its password check passed.
                if (viewModel != null && viewModel.UnitAddAccountsList.Any() && viewModel.AccountsOrders.IsVerifyPassword)
                {
                    ReceivablesModel model = new ReceivablesModel();
                    RebateModel rebate = new RebateModel();
                    // Only the first returned row becomes a settlement item.
                    model.UnitAccount = viewModel.UnitAddAccountsList.FirstOrDefault();
                    model._Rebate = rebate;
                    // Alipay and WeChat refund rows are locked against editing.
                    if (model.UnitAccount._business_type== "YW-DWJS-TK-AliPay"|| model.UnitAccount._business_type == "YW-DWJS-TK-WeChatPay")
                    {
                        model.isCanEnable = false;
                    }   
                    model._Rebate._RebateCode = model.UnitAccount._business_type;
                    model._Rebate._RebateTitle = model.UnitAccount._business_detail;
                    model._Rebate._RebateDetial = model.UnitAccount._business_detail;
                    model._Money = (decimal)model.UnitAccount._money;

                    _ReceivablesList.Add(model);
                }
            }
        }
        #endregion

        #region 冲账
        public Microsoft.Practices.Prism.Commands.DelegateCommand RichCommand
        {
            get
            {
                return new Microsoft.Practices.Prism.Commands.DelegateCommand(ExecRichCommand);
            }
        }

        private void ExecRichCommand()
        {
            // Reversal needs its own authority, checked before any selection test.
            if (!User.VerifyAuthority(Constants.TSQX0013))
            {
                return;
            }
            // This read also runs the getter that fills UnitAccounts, so the attribute and type
            // checks below see the selected item.
            if (this._ReceivablesItem == null)
            {
                EventHandlerArgs eha = new EventHandlerArgs();
                eha.Message = "请先选择被冲调账务";
                CustomShowMessage.ShowMessage(null, eha);
                return;
            }

            // Rows without a server id cannot be reversed.
            if (!_ReceivablesItem.UnitAccount._id.HasValue)
            {
                EventHandlerArgs eha = new EventHandlerArgs();
                eha.Message = "该数据不能冲调";
                CustomShowMessage.ShowMessage(null, eha);
                return;
            }

            // Rows whose account attribute is "4" or "0" are rejected.
            if ("4".Equals(UnitAccounts._acc_attr)
                || "0".Equals(UnitAccounts._acc_attr))
            {
                EventHandlerArgs eha = new EventHandlerArgs();
                eha.Message = "该数据不能冲调";
                CustomShowMessage.ShowMessage(null, eha);
                return;
            }

            // Electronic receipts and refunds, the four codes tested here, cannot be reversed from
            // this screen.
            if (UnitAccounts._business_type == "YW-DWJS-SK-AliPay")
            {
                EventHandlerArgs eha = new EventHandlerArgs();
                eha.Message = "支付宝收款暂不允许冲调";
                CustomShowMessage.ShowMessage(null, eha);
                return;
            }
            if (UnitAccounts._business_type == "YW-DWJS-SK-WeChatPay")
            {
                EventHandlerArgs eha = new EventHandlerArgs();
                eha.Message = "微信收款暂不允许冲调";
                CustomShowMessage.ShowMessage(null, eha);
                return;
            }
            if (UnitAccounts._business_type == "YW-DWJS-TK-AliPay")
            {
                EventHandlerArgs eha = new EventHandlerArgs();
                eha.Message = "支付宝退款暂不允许冲调";
                CustomShowMessage.ShowMessage(null, eha);
                return;
            }
            if (UnitAccounts._business_type == "YW-DWJS-TK-WeChatPay")
            {
                EventHandlerArgs eha = new EventHandlerArgs();
                eha.Message = "微信退款暂不允许冲调";
                CustomShowMessage.ShowMessage(null, eha);
                return;
            }
            // The dialog gets the shared order, the shared adjustment model and the Accounts copy
            // of the selected item, in mode "2".
            RichWindow richWindow = new RichWindow(UnitAccountsorder, UnitAddHAccounts, UnitAccounts, new ObservableCollection<Model.HotelModels.Accounts>(), "2");
            richWindow.ShowDialog();
            if (richWindow != null)
            {
                var viewModel = richWindow.DataContext as RichVM;
                if (viewModel != null && viewModel.UnitAddAccountsList.Any())
                {
                    ReceivablesModel model = new ReceivablesModel();
                    RebateModel rebate = new RebateModel();
                    // Only the first returned row is kept; its title is the selected item's title
                    // with "-冲调" appended.
                    model.UnitAccount = viewModel.UnitAddAccountsList.FirstOrDefault();
                    model._Rebate = rebate;
                    model._Rebate._RebateCode = model.UnitAccount._business_type;
                    model._Rebate._RebateTitle = _ReceivablesItem._Rebate._RebateTitle + "-冲调";
                    model._Rebate._RebateDetial = _ReceivablesItem._Rebate._RebateTitle + "-冲调";
                    model._Money = (decimal)model.UnitAccount._money;

                    _ReceivablesList.Add(model);
                }
            }
        }


        #endregion

        #region 收款命令
        public Microsoft.Practices.Prism.Commands.DelegateCommand<object> JSCommand
        {
            get { return new Microsoft.Practices.Prism.Commands.DelegateCommand<object>(ExecJSCommand); }
        }
        void ExecJSCommand(object o)
        {
            // The command parameter must not be null, since its text picks the settlement item.
            string rebatetype = o.ToString();
            RebateModel model = new RebateModel();
            switch (rebatetype)
            {
                case "收款":
                    {
                        // A receipt label becomes a cash item; each case sets code, detail and
                        // title together.
                        model._RebateCode = "YW-DWJS-SK-XJ"; model._RebateDetial = "单位结算-现金"; model._RebateTitle = "现金";
                        break;
                    }
                case "免单":
                    {
                        model._RebateCode = "YW-DWJS-MD"; model._RebateDetial = "单位结算-免单"; model._RebateTitle = "免单";
                        break;
                    }
                case "佣金":
                    {
                        model._RebateCode = "YW-DWJS-ZFYJ"; model._RebateDetial = "单位结算-佣金"; model._RebateTitle = "佣金";
                        break;
                    }
                case "支票":
                    {
                        model._RebateCode = "YW-DWJS-ZP"; model._RebateDetial = "单位结算-支票"; model._RebateTitle = "支票";
                        break;
                    }
                case "其他":
                    {
                        // The "其他" label sets only the code, leaving detail and title at their
                        // defaults.
                        model._RebateCode = "YW-JS-ZDY"; break;
                    }
                // An unmatched label leaves the code unset, and AddReceivable reads that code, so
                // each label passed in must match a case.
                default:
                    break;
            }

            // The receipt dialog is opened for the chosen item even when it carries no code
            // change.
            this.AddReceivable(model);
        }
        /// <summary>
        /// 微信
        /// </summary>
        public Microsoft.Practices.Prism.Commands.DelegateCommand WXinCommand
        {
            get { return new Microsoft.Practices.Prism.Commands.DelegateCommand(ExecWXinCommand); }
        }

        private void ExecWXinCommand()
        {

            // Electronic collection requires loaded hung charges.
            if (_UnitAccountList.Count <= 0)
            {
                EventHandlerArgs eha2 = new EventHandlerArgs();
                eha2.Message = "挂账账务为空时不允许结算";
                CustomShowMessage.ShowMessage(null, eha2);
                return;
            }


            // The intermediary code is placed on the shared order before the payment dialog reads
            // it.
            UnitAccountsorder.CustomAccNo = _UnitAccount._medi_code;
            WXinWindow wxinWindow = new WXinWindow(UnitAccountsorder, UnitAddHAccounts, new ObservableCollection<Model.HotelModels.Accounts>(), "1");
            wxinWindow.ShowDialog();
            // A row is added only when the dialog returned one and its password check passed.
            if (wxinWindow != null && wxinWindow.UnitAddAccountsList != null && wxinWindow.AccountsOrders.IsVerifyPassword)
            {
                ReceivablesModel model = new ReceivablesModel();
                RebateModel rebate = new RebateModel();
                model.UnitAccount = wxinWindow.UnitAddAccountsList;
                // WeChat rows are locked so their amount cannot be edited afterwards.
                model.isCanEnable = false;
                model._Rebate = rebate;
                model._Rebate._RebateCode = model.UnitAccount._business_type;
                model._Rebate._RebateTitle = model.UnitAccount._business_detail;
                model._Rebate._RebateDetial = model.UnitAccount._business_detail;
                model._Money = (decimal)model.UnitAccount._money;

                _ReceivablesList.Add(model);
            }
        }

        /// <summary>
        /// 支付宝
        /// </summary>
        public Microsoft.Practices.Prism.Commands.DelegateCommand AliCommand
        {
            get { return new Microsoft.Practices.Prism.Commands.DelegateCommand(ExecAliCommand); }
        }

        private void ExecAliCommand()
        {
            if (_UnitAccountList.Count <= 0)
            {
                EventHandlerArgs eha2 = new EventHandlerArgs();
                eha2.Message = "挂账账务为空时不允许结算";
                CustomShowMessage.ShowMessage(null, eha2);
                return;
            }


            // Same flow as the WeChat command, with the Alipay dialog in mode "1".
            UnitAccountsorder.CustomAccNo = _UnitAccount._medi_code;
            AliPayWindow wxinWindow = new AliPayWindow(UnitAccountsorder, UnitAddHAccounts, new ObservableCollection<Model.HotelModels.Accounts>(), "1");
            wxinWindow.ShowDialog();
            if (wxinWindow != null && wxinWindow.UnitAddAccountsList != null && wxinWindow.AccountsOrders.IsVerifyPassword)
            {
                ReceivablesModel model = new ReceivablesModel();
                RebateModel rebate = new RebateModel();
                model.UnitAccount = wxinWindow.UnitAddAccountsList;
                // Alipay rows are locked like WeChat rows.
                model.isCanEnable = false;
                model._Rebate = rebate;
                model._Rebate._RebateCode = model.UnitAccount._business_type;
                model._Rebate._RebateTitle = model.UnitAccount._business_detail;
                model._Rebate._RebateDetial = model.UnitAccount._business_detail;
                model._Money = (decimal)model.UnitAccount._money;

                _ReceivablesList.Add(model);
            }
        }
        #endregion

        /// <summary>
        /// 添加新的收款
        /// </summary>
        /// <param name="rebate"></param>
        public void AddReceivable(RebateModel rebate)
        {
            // A free-of-charge item needs an extra authority; other codes go straight to the
            // dialog.
            if (rebate._RebateCode.Equals("YW-DWJS-MD") && !User.VerifyAuthority(Constants.TSQX0020))
            {
                return;
            }
            // The dialog receives the current balance and the intermediary account; this method
            // adds nothing to the list itself.
            ReceiptWindow receiptWindow = new ReceiptWindow(rebate, _Mean, _UnitAccount);
            receiptWindow.ShowDialog();
        }
        #region 消息处理

        private void action(NotificationMessage<ReceivablesModel> obj)
        {
            // Only notifications named "收款Model" are handled; all others are ignored.
            if (obj.Notification.Equals("收款" + "Model"))
            {
                // An existing item with the same code and no account attribute absorbs the new
                // amount; for example cash 100 plus a new cash 50 becomes one cash item of 150.
                ReceivablesModel model = this._ReceivablesList.FirstOrDefault(r => r._Rebate._RebateCode ==
            obj.Content._Rebate._RebateCode && r.UnitAccount._acc_attr == null);
                if (model == null)
                {
                    // With no such item, the received model itself is added to the list.
                    _ReceivablesList.Add(obj.Content);
                }
                else
                {
                    model._Money += obj.Content._Money;
                }
            }
        }
        #endregion
        /// <summary>
        /// 判断账务是否结算
        /// </summary>
        void IsSettleAccount(ObservableCollection<AClearingModel> acclist)
        {
            //找到按应收账结算 结算项目的账务
            List<AClearingModel> ls = acclist.Where(x => x._UnitAccount._business_type.Contains("YW-DWJS") ||
                x._UnitAccount._business_type.Contains("YW-JS-ZDY")).ToList();
            // Every row from the account book whose business type contains either settlement
            // prefix becomes a locked item; each row must carry a non-null business type here.
            foreach (AClearingModel ACM in ls)
            {
                //找到本条账务结算项的Model
                RebateModel rebate = new RebateModel();
                rebate._RebateCode = ACM._UnitAccount._business_type;
                rebate._RebateDetial = ACM._UnitAccount._business_detail;
                rebate._RebateTitle = ACM._business_name;
                // The display title is also written back into the row's _business_detail_like1.
                ACM._UnitAccount._business_detail_like1 = rebate._RebateTitle;
                //将对应的结算项目显示在应收列表中
                ReceivablesModel model = new ReceivablesModel()
                {
                    UnitAccount = ACM._UnitAccount,
                    _Money = Convert.ToDecimal(ACM._UnitAccount._money),
                    _AccNo = ACM._UnitAccount._custom_acc,
                    _CardNo = ACM._UnitAccount._card_no,
                    _Rebate = rebate,
                    isCanEnable = false
                };

                // These items come from the server, keep its UnitAccount and cannot be edited.
                _ReceivablesList.Add(model);
            }
        }



        /// <summary>
        /// 保存账套
        /// </summary>
        public bool SaveAddAccount()
        {
            // Same checks as Save, but the balance is not required to be zero here.
            if (_UnitAccountList.Count <= 0)
            {
                EventHandlerArgs eha2 = new EventHandlerArgs();
                eha2.Message = "挂账账务为空时不允许结算";
                CustomShowMessage.ShowMessage(null, eha2);
                return false;
            }
            else if (_ReceivablesList.Count <= 0)
            {
                EventHandlerArgs eha2 = new EventHandlerArgs();
                eha2.Message = "结算项不允许为空！";
                CustomShowMessage.ShowMessage(null, eha2);
                return false;
            }

            //增加保存方法
            List<THUnitAccount> acclist = new List<THUnitAccount>();
            //结算项目列表
            acclist = SettlementList();
            //保存账套结算
            string msg = HotelConnect.SaveUnitAccountSet(acclist.ToArray(), 0);
            // The server reply is shown whatever it says; success means it equals the success
            // constant exactly.
            CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = msg });
            if (msg.Equals(Constants.SUCCESS))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 判断
        /// </summary>
        /// <returns></returns>
        List<THUnitAccount> SettlementList()
        {
            //结算项目列表
            ObservableCollection<THUnitAccount> uadlist = new ObservableCollection<THUnitAccount>();
            //班次号
            string classno = HotelConnect.SearchHShiftNo();
            //循环数据
            foreach (ReceivablesModel R in _ReceivablesList)
            {
                // One shift number is fetched per call and stamped on every row built below.
                THUnitAccount uad = new THUnitAccount();
                // The new row is replaced by the receivable's own UnitAccount, and the fields
                // below are written onto that object.
                uad = R.UnitAccount;
                // Intermediary code, custom type and order number come from the unit account;
                // code, detail and money come from the item.
                uad._custom_acc = _UnitAccount._medi_code;
                uad._custom_type = _UnitAccount._custom_type;
                uad._order_no = _UnitAccount._order_no;
                uad._business_type = R._Rebate._RebateCode;
                uad._business_detail = R._Rebate._RebateDetial;
                uad._money = (float)R._Money;

                uad._creater = (User.GetUser())._user_id;
                // The card number field holds the third-party card id of the rebate.
                uad._card_no = R._Rebate.RebateThirdCardID;//单位结算刷卡单号记录
                uad._remark = R._Rebate.Remark;
                uad._class_no = classno;
                // The account book code is null in mode 1, so those rows are saved outside any
                // book.
                uad._account_book_code = this.AccountBookCode;
                uadlist.Add(uad);
            }

            return uadlist.ToList();
        }


        /// <summary>
        /// 保存方法
        /// </summary>
        /// <returns></returns>
        public bool Save()
        {
            // Each failed check shows a message and returns false; only a successful server reply
            // returns true.
            try
            {
                string msg = "";
                if (_UnitAccountList.Count <= 0)
                {
                    EventHandlerArgs eha2 = new EventHandlerArgs();
                    eha2.Message = "挂账账务为空时不允许结算";
                    CustomShowMessage.ShowMessage(null, eha2);
                    return false;
                }
                else if (_ReceivablesList.Count <= 0)
                {
                    EventHandlerArgs eha2 = new EventHandlerArgs();
                    eha2.Message = "结算项不允许为空！";
                    CustomShowMessage.ShowMessage(null, eha2);
                    return false;
                }
                // A balance of exactly zero is required: a balance of -0.01 still blocks
                // settlement.
                if (_Mean != 0)
                {
                    EventHandlerArgs eha2 = new EventHandlerArgs();
                    eha2.Message = "所选账务未平";
                    CustomShowMessage.ShowMessage(null, eha2);
                    return false;
                }
                //订单列表负账
                List<THUnitAccount> orderlist = new List<THUnitAccount>();
                //结算项目列表
                List<THUnitAccount> acclist = new List<THUnitAccount>();
                // The settlement rows are built after validation and before the mode split, so
                // both modes save the same items.
                acclist = SettlementList();
                if (InvoiceType == 1)
                {
                    // In mode 1 only the checked hung charges are cleared against the settlement
                    // items.
                    foreach (AClearingModel R in _UnitAccountList)
                    {
                        if (R._IsChecked)
                        {
                            orderlist.Add(R._UnitAccount);
                        }
                    }
                    // Mode 1 clears the selected charges and records the items in one server call.
                    msg = HotelConnect.AccountsClear(orderlist, acclist);
                }
                else
                {
                    //保存账套结算
                    msg = HotelConnect.SaveUnitAccountSet(acclist.ToArray(), 1);
                }

                #region 打印单位结算单
                List<string> ls = new List<string>();
                // The reply is split on commas and every token after the first goes to the
                // printer; the success constant followed by ",X,Y" gives ["X","Y"].
                string[] strings = msg.Split(',');
                for (int i = 1; i < strings.Length; i++)
                {
                    ls.Add(strings[i]);
                }
                // Success is tested by prefix here, since the reply carries extra tokens after it.
                if (msg.StartsWith(Constants.SUCCESS))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "结算成功！" });
                    SettlementPrintModel settlementPrintModel = new SettlementPrintModel();
                    //标题
                    settlementPrintModel.InvoiceName = "中介账务结算单";
                    settlementPrintModel.HotelName = User.GetHotel()._name;
                    // The day is printed without zero padding.
                    settlementPrintModel.PrintTime = DateTime.Now.ToString("yyyy-MM-d HH:mm");
                    // A new bill number is drawn for the slip before printing.
                    settlementPrintModel.InvoiceNo = SerialNoConnect.GetBillNo("ZJJZD");
                    settlementPrintModel.LogoSourceA4 = CommonFun.GetHotelLogo();
                    settlementPrintModel.SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png";
                    settlementPrintModel.LogoSource76 = CommonFun.GetHotelLogo();
                    settlementPrintModel.QRSource76 = CommonFun.GetHotelQR();
                    settlementPrintModel.Name = _UnitAccount._medi_name;
                    // Contact data comes from the first intermediary record found for the code; at
                    // least one record must exist.
                    TUMedi unitmedi = UserConnect.SearchUMedi(new TUMedi { _medi_code = _UnitAccount._medi_code }).First();
                    settlementPrintModel.Contacts = unitmedi._link_man;
                    settlementPrintModel.Phone = unitmedi._mobile;
                    List<BillInfo> billInfoList = new List<PrintDocument.PrintModel.BillInfo>();
                    // The first bill line is the hung total with the charge count and today's
                    // date.
                    BillInfo billinfo = new BillInfo() { Count = _AccountCount.ToString(), Payment = Convert.ToSingle(_AccountSum), Time = DateTime.Now.Date.ToString() };

                    billinfo.BusinessItem = "中介挂账";
                    billInfoList.Add(billinfo);

                    // Each settlement item adds one line with count "1" and its own amount.
                    _ReceivablesList.ToList().ForEach(a =>
                    {
                        BillInfo bill = new BillInfo() { BusinessItem = a._Rebate._RebateTitle, Count = "1", Payment = Convert.ToSingle(a._Money), Time = DateTime.Now.Date.ToString() };
                        billInfoList.Add(bill);
                    });
                    settlementPrintModel.BillInfoList = billInfoList;
                    settlementPrintModel.Hang = _AccountSum.ToString();
                    // With the balance at zero, the receivable printed equals the hung sum.
                    settlementPrintModel.Receivable = (_Mean + _AccountSum).ToString();
                    settlementPrintModel.PreReceivableSurplus = "0";
                    settlementPrintModel.Cashier = User.GetUser()._name;

                    // Prints with the tokens parsed from the server reply.
                    PrintDocument.CommonPrint.Print("ZJJZD", ls, false, settlementPrintModel, "0", 0);
                }
                else
                {
                    // A failed reply is shown to the user and nothing is printed.
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = msg });
                    return false;
                }
                return true;
                #endregion
            }
            catch (Exception error)
            {
                // Exceptions are not handled here; they reach the caller.
                throw error;
            }
        }
    }
}
