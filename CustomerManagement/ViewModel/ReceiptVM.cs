/*
 * Backs a receipt dialog that collects one payment against a unit account's outstanding sum. The
 * constructor reads the incoming rebate code and unit type, then picks a receipt mode
 * (ReceiptChoice) and sets the visibility flags that decide which input panels the view shows.
 * Depending on the mode, it also loads the prepaid balance or the list of custom settlement types.
 * The user edits Money, CheckID, Remark or a member card, then SaveCommand validates the input for
 * the chosen mode and writes the final code, title and detail into the rebate. It then messages a
 * ReceivablesModel to one of two clearing view models and tells ReceiptWindow to close.
 */
using Common;
using Common.ViewModelBase;
using CustomerManagement.Bussiness;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Commands;
using Model.ServiceConnect;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Common.Control;
using Common.Event;
using System.Collections.ObjectModel;
using Model.HotelService;
using Model.HotelModels;
using Model.UserService;
using Model.UserModels;
using Reception.AccountsProcessView;

namespace CustomerManagement.ViewModel
{
    /// <summary>
    /// Acts as view model for ReceiptWindow; every bindable property raises RaisePropertyChanged
    /// with its own name, except SelectedAccList, whose setter raises nothing.
    /// </summary>
    public class ReceiptVM : BaseViewModel, INotifyPropertyChanged
    {
        #region 字段

        /// <summary>
        /// Holds the unit account passed to the constructor; its _custom_type drives panel
        /// visibility, the prepaid-balance query and which clearing view model receives the result.
        /// </summary>
        private UnitAccountModel _unitAccount;

        /// <summary>
        /// Starts visible; the constructor collapses it only for Department units.
        /// </summary>
        private Visibility _OTAVisibility=Visibility.Visible;

        /// <summary>
        /// Replaced in the constructor by the rebate passed in, then rewritten by the ReceiptChoice
        /// setter and by ExecSave before it is sent as _Rebate.
        /// </summary>
        public RebateModel _rebate = new RebateModel();

        private string _checkID;

        private float _money;

        /// <summary>
        /// Holds the negated account sum in decimal, so ExecSave can send the exact amount when the
        /// user leaves Money unchanged.
        /// </summary>
        private decimal _accSum;

        private string _remark;

        private ObservableCollection<AClearingModel> _selectedAccList = new ObservableCollection<AClearingModel>();

        private CheckInCustomer _selectCustomer;

        private string _member_acc_no;

        private ObservableCollection<MemberClient> _memberClientList;

        private string _cardNo;

        private float _consumeMoney;

        /// <summary>
        /// Uses these mode numbers: 1 cash, 2 bank card, 3 cheque, 4 free of charge, 5 prepaid, 6
        /// commission transfer, 7 member card, 8 custom settlement, matching the constructor's
        /// switch.
        /// </summary>
        private int _receiptChoice;

        private ObservableCollection<THSettlement> _settlementList;

        /// <summary>
        /// Is read by ExecSave in mode 8 to supply the rebate code and name.
        /// </summary>
        private THSettlement _selectSettlementItem;
        //单位结算余额
        private float? ye = 0;
        //是否点击过确定按钮
        private bool flag = true;

        #endregion

        #region 构造方法

        /// <summary>
        /// The constructor maps the rebate code to a mode, and the mode determines which panels are
        /// shown and what data must be loaded. Codes not matched leave ReceiptChoice at 0 and every
        /// panel collapsed except OTAVisibility.
        /// </summary>
        public ReceiptVM(RebateModel rebate, decimal accSum, UnitAccountModel unitAccount)
        {
            //如果是部门类别，OTA账号不可见
            if (unitAccount._custom_type == (short)CustomerType.Department)
            {
                OTAVisibility = Visibility.Collapsed;
            }
            // Assigns the rebate before the switch, so the ReceiptChoice setter below writes into
            // the caller's rebate rather than into the default instance created by the field
            // initializer.
            _rebate = rebate;
            _unitAccount = unitAccount;
            switch (rebate._RebateCode)
            {
                case "YW-DWJS-SK-XJ":   //单位结算现金
                    // For modes 1, 2 and 7 the setter rewrites the same code with its fixed title
                    // and detail; for modes 3 to 6 and 8 the setter leaves the rebate unchanged.
                    ReceiptChoice = 1;
                    CollectionVisibility = Visibility.Visible;
                    break;
                case "YW-DWJS-SK-YHK":  //单位结算银行卡
                    ReceiptChoice = 2;
                    CollectionVisibility = Visibility.Visible;
                    break;
                case "YW-DWJS-ZP":      //单位结算支票
                    ReceiptChoice = 3;
                    OtherVisibility = Visibility.Visible;
                    CheckVisibility = Visibility.Visible;
                    // Department units see only the payment-type choice; other units see the
                    // debt-type choice, and Group units see both.
                    if (_unitAccount._custom_type == (short)CustomerType.Department)
                    {
                        YJCkVisibility = Visibility.Visible; //显示交款类型
                    }
                    else
                    {
                        YskCkVisibility = Visibility.Visible;//显示欠款类型
                        if (_unitAccount._custom_type == (short)CustomerType.Group)
                        {
                            YJCkVisibility = Visibility.Visible;
                        }
                    }
                    break;
                case "YW-DWJS-MD":      //单位结算免单
                    ReceiptChoice = 4;
                    OtherVisibility = Visibility.Visible;
                    if (_unitAccount._custom_type == (short)CustomerType.Department)
                    {
                        YJCkVisibility = Visibility.Visible; //显示交款类型
                    }
                    else
                    {
                        YskCkVisibility = Visibility.Visible;//显示欠款类型
                        if (_unitAccount._custom_type == (short)CustomerType.Group)
                        {
                            YJCkVisibility = Visibility.Visible;
                        }
                    }
                    break;
                case "YW-DWJS-YSK":     //单位结算预收款
                    ReceiptChoice = 5;
                    OtherVisibility = Visibility.Visible;
                    YskYueVisibility = Visibility.Visible;
                    if (_unitAccount._custom_type == (short)CustomerType.Department)
                    {
                        YJCkVisibility = Visibility.Visible; //显示交款类型
                    }
                    else
                    {
                        YskCkVisibility = Visibility.Visible;//显示欠款类型
                        if (_unitAccount._custom_type == (short)CustomerType.Group)
                        {
                            YJCkVisibility = Visibility.Visible;
                        }
                    }
                    // Runs after the flags are set, and fills both YskYue and the balance that
                    // ExecSave checks Money against in mode 5.
                    GetYskYue();
                    break;
                case "YW-DWJS-ZFYJ":     //单位结算转付佣金
                    ReceiptChoice = 6;
                    OtherVisibility = Visibility.Visible;
                    // Unlike the other modes, commission transfer treats Person units like
                    // Department units and shows only the payment-type choice.
                    if (_unitAccount._custom_type == (short)CustomerType.Department || _unitAccount._custom_type == (short)CustomerType.Person)
                    {
                        YJCkVisibility = Visibility.Visible; //显示交款类型
                    }
                    else
                    {
                        YskCkVisibility = Visibility.Visible;//显示欠款类型
                        if (_unitAccount._custom_type == (short)CustomerType.Group)
                        {
                            YJCkVisibility = Visibility.Visible;
                        }
                    }
                    break;
                case "YW-DWJS-HYK":      //单位结算会员卡
                    ReceiptChoice = 7;
                    CollectionVisibility = Visibility.Visible;
                    break;
                case "YW-JS-ZDY":      //自动义结算
                    ReceiptChoice = 8;
                    ZDYVisibility = Visibility.Visible;
                    // Loads the custom settlement types and preselects the first one.
                    InitializeSettlementList();
                    break;
                default:
                    break;
            }
            // Flips the sign of the incoming sum, so an accSum of -500.00 gives _accSum 500.00 and
            // a prefilled Money of 500.
            _accSum = -accSum;
            Money = -(float)accSum;
        }

        /// <summary>
        /// 获取部门预收款余额
        /// </summary>
        private void GetYskYue()
        {
            // Starts from a fresh model, so a unit type other than the three handled below still
            // reaches the non-null branch and takes that model's _yskye value.
            var selectedResult = new UnitAccountModel();
            if (_unitAccount._custom_type == (short) CustomerType.Group)
            {
                // Group and Department units are looked up by _archives_no, while Person units are
                // looked up by _medi_code; only the first match is used.
                selectedResult =
                    UserConnect.QueryUMedi(new TUMedi()
                    {
                        _medi_code = _unitAccount._archives_no,
                        _custom_type = (short) CustomerType.Group
                    }).FirstOrDefault();
            }
            else if (_unitAccount._custom_type == (short) CustomerType.Person)
            {
                selectedResult = UserConnect.QueryUMedi(new TUMedi()
                    {_medi_code = _unitAccount._medi_code, _custom_type = (short) CustomerType.Person}).FirstOrDefault();
            }
            else if (_unitAccount._custom_type == (short) CustomerType.Department)
            {
                selectedResult = UserConnect.QueryUMedi(new TUMedi()
                    {_medi_code = _unitAccount._archives_no, _custom_type = (short) CustomerType.Department}).FirstOrDefault();
            }

            // If the query finds nothing, FirstOrDefault returns null, and YskYue and the saved
            // balance keep their earlier value, which is 0 on first load.
            if (selectedResult != null)
            {
                YskYue = (float) selectedResult._yskye;
                // Keeps a separate copy of the balance, so the check in ExecSave uses the queried
                // amount even if the bound YskYue changes; ExecSave restores YskYue from this
                // copy.
                ye = (float)selectedResult._yskye;
            }
        }
        /// <summary>
        /// 客户修改后加载会员卡数据
        /// </summary>
        public void ChangedCust()
        {
            // SelectCustomer never returns null, because its getter creates an empty customer. The
            // code is written to the backing field without raising a change notification, and
            // GetVipData reads it back through member_acc_no.
            _member_acc_no = SelectCustomer.CustomerCode;
            // Skips the member lookup when the customer code is null, empty or only whitespace,
            // which leaves CardNo and ConsumeMoney as they were.
            if (_member_acc_no != null && _member_acc_no.Trim() != "")
            {
                GetVipData();
            }
        }
        /// <summary>
        /// 获取会员数据
        /// </summary>
        private void GetVipData()
        {
            try
            {
                // Fetches all member accounts for the account number, then uses only the first one
                // in both branches below.
                var mem = new TUMember() { _acc_no = member_acc_no };
                MemberClientList = UserConnect.QueryUMember(mem);
                // When SetThirdMember returns true, the balance comes from HotelConnect.GetMemCard
                // for the first member's card, parsed from its Money string; otherwise the local
                // _consume_money is used.
                if (ThirdMember.SetThirdMember())
                {
                    // Reads MemberClientList[0] without the count check done in the local branch;
                    // any exception from the queries or parsing is caught below and shown as a
                    // message.
                    var tm = HotelConnect.GetMemCard(MemberClientList[0]._card_no);
                    CardNo = MemberClientList[0]._card_no;
                    if (tm != null)
                    {
                        ConsumeMoney = float.Parse(tm.Money);
                    }
                    else
                    {
                        // Sets the balance to 0 when no card data is returned, so a member-card
                        // save in mode 7 fails the balance check until the member is synced.
                        ConsumeMoney = 0;
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "该会员没有与会员大数据系统同步，请将该会员同步" });
                    }
                }
                else
                {
                    // If the query returns no accounts, CardNo and ConsumeMoney keep their
                    // previous values.
                    if (MemberClientList != null && MemberClientList.Count > 0)
                    {
                        CardNo = MemberClientList[0]._card_no;
                        ConsumeMoney = (float)MemberClientList[0]._consume_money;
                    }
                }
            }
            catch (Exception ex)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = ex.Message });
            }
        }

        /// <summary>
        /// 初始化自定义结算类型
        /// </summary>
        public void InitializeSettlementList()
        {
            // Clears the list first, so a repeated call replaces the items instead of appending
            // duplicates.
            SettlementList.Clear();
            // Filters settlements by a parent code that is wrapped in single quotes before being
            // sent.
            var searchResult = HotelConnect.SearchHSettlement(new THSettlement() { _parent_code = "'" + Constants.YYXM_JS_ZDY + "'" });
            if (searchResult!=null&&searchResult.Count()>0)
            {
                foreach (var THSettlement in searchResult)
                {
                    SettlementList.Add(THSettlement);
                }
            }    
            //默认显示第一条
            if (SettlementList.Count > 0)
            {
                // If no types are found, nothing is selected, and the SelectSettlementItem getter
                // then returns a new THSettlement for ExecSave to read.
                SelectSettlementItem = SettlementList[0];
            }
        }
        #endregion

        /// <summary>
        /// 现金，银行卡收款界面可见标识
        /// </summary>
        #region 属性
        public Visibility CollectionVisibility
        {
            get
            {
                return _CollectionVisibility;
            }
            set
            {
                _CollectionVisibility = value;
                RaisePropertyChanged("CollectionVisibility");
            }
        }
        /// <summary>
        /// 其他收款类型界面可见标识
        /// </summary>
        public Visibility OtherVisibility
        {
            get
            {
                return _OtherVisibility;
            }
            set
            {
                _OtherVisibility = value;
                RaisePropertyChanged("OtherVisibility");
            }
        }

        public Visibility YskCkVisibility
        {
            get
            {
                return _yskCkVisibility;
            }
            set
            {
                _yskCkVisibility = value;
                RaisePropertyChanged("YskCkVisibility");
            }
        }
        public Visibility YJCkVisibility
        {
            get
            {
                return _yjCkVisibility;
            }
            set
            {
                _yjCkVisibility = value;
                RaisePropertyChanged("YJCkVisibility");
            }
        }
        public Visibility CheckVisibility
        {
            get
            {
                return _checkVisibility;
            }
            set
            {
                _checkVisibility = value;
                RaisePropertyChanged("CheckVisibility");
            }
        }
        /// <summary>
        /// 预收款余额是否显示
        /// </summary>
        public Visibility YskYueVisibility
        {
            get
            {
                return _YskYueVisibility;
            }
            set
            {
                _YskYueVisibility = value;
                RaisePropertyChanged("YskYueVisibility");
            }
        }
        /// <summary>
        /// 会员卡收款是否显示
        /// </summary>
        public Visibility HykVisibility
        {
            get
            {
                return _hykVisibility;
            }
            set
            {
                _hykVisibility = value;
                RaisePropertyChanged("HykVisibility");
            }
        }
        /// <summary>
        /// 自定义结算是否可见
        /// </summary>
        public Visibility ZDYVisibility
        {
            get
            {
                return _ZDYVisibility;
            }
            set
            {
                _ZDYVisibility = value;
                RaisePropertyChanged("ZDYVisibility");
            }
        }
        /// <summary>
        /// OTA账号是否可见
        /// </summary>
        public Visibility OTAVisibility
        {
            get
            {
                return _OTAVisibility;
            }
            set
            {
                _OTAVisibility = value;
                RaisePropertyChanged("OTAVisibility");
            }
        }
        /// <summary>
        /// 预收款余额
        /// </summary>
        private float? _YskYue = 0;
        public float? YskYue
        {
            get
            {

                return _YskYue;
            }
            set
            {

                _YskYue = value;
                RaisePropertyChanged("YskYue");
            }
        }

        /// <summary>
        /// 支票号码
        /// </summary>
        public string CheckID
        {
            get { return _checkID; }
            set
            {
                _checkID = value;
                RaisePropertyChanged("CheckID");
            }
        }
        /// <summary>
        /// 收款金额
        /// </summary>
        public float Money
        {
            get { return _money; }
            set
            {
                _money = value;
                RaisePropertyChanged("Money");
            }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set
            {
                _remark = value;
                RaisePropertyChanged("Remark");
            }
        }

        /// <summary>
        /// 选中单位账户
        /// </summary>
        public ObservableCollection<AClearingModel> SelectedAccList
        {
            get
            {
                return _selectedAccList;
            }
            set
            {
                _selectedAccList = value;
            }
        }

        /// <summary>
        /// 选中客户
        /// </summary>
        public CheckInCustomer SelectCustomer
        {
            // Creates the customer lazily on first read, so callers such as ChangedCust and
            // ExecSave never receive null.
            get { return _selectCustomer ?? (_selectCustomer = new CheckInCustomer()); }
            set
            {
                _selectCustomer = value;
                RaisePropertyChanged("SelectCustomer");
            }
        }


        /// <summary>
        /// 会员帐户编号
        /// </summary>
        public string member_acc_no
        {
            get
            {
                return _member_acc_no;
            }
            set
            {
                _member_acc_no = value;
                RaisePropertyChanged("member_acc_no");
            }
        }
        /// <summary>
        /// 放会员账户的集合
        /// </summary>
        public ObservableCollection<MemberClient> MemberClientList
        {
            get
            {
                // Creates the list lazily, so bindings and readers get an empty list before the
                // first member query.
                if (_memberClientList == null)
                {
                    _memberClientList = new ObservableCollection<MemberClient>();
                }
                return _memberClientList;
            }
            set
            {
                _memberClientList = value;
                RaisePropertyChanged("MemberClientList");
            }
        }


        /// <summary>
        /// 会员卡号
        /// </summary>
        public string CardNo
        {
            get
            {
                return _cardNo;
            }
            set
            {
                _cardNo = value;
                RaisePropertyChanged("CardNo");
            }
        }

        /// <summary>
        /// 会员余额
        /// </summary>
        public float ConsumeMoney
        {
            get { return _consumeMoney; }
            set
            {
                _consumeMoney = value;
                RaisePropertyChanged("ConsumeMoney");
            }
        }

        /// <summary>
        /// 收款方式
        /// </summary>
        public int ReceiptChoice
        {
            get { return _receiptChoice; }
            
            set
            {
                // Only modes 1, 2 and 7 rewrite the rebate and toggle the member-card panel; for
                // example, switching from 7 to 1 hides that panel and sets the code to cash. Other
                // values change only the stored mode.
                switch (value)
                {
                    case 1:
                        HykVisibility = Visibility.Collapsed;
                        _rebate._RebateCode = "YW-DWJS-SK-XJ";
                        _rebate._RebateDetial = "单位结算-现金";
                        _rebate._RebateTitle = "现金";
                        break;
                    case 2:
                        HykVisibility = Visibility.Collapsed;
                        _rebate._RebateCode = "YW-DWJS-SK-YHK";
                        _rebate._RebateDetial = "单位结算-银行卡";
                        _rebate._RebateTitle = "银行卡";
                        break;
                    case 7:
                        HykVisibility = Visibility.Visible;
                        _rebate._RebateCode = "YW-DWJS-HYK";
                        _rebate._RebateDetial = "单位结算-会员卡";
                        _rebate._RebateTitle = "会员卡";
                        break;
                }
                _receiptChoice = value;
                RaisePropertyChanged("ReceiptChoice");
            }
        }
        /// <summary>
        /// 自定义结算类型集合
        /// </summary>
        public ObservableCollection<THSettlement> SettlementList
        {
            get
            {
                // Creates the collection lazily; InitializeSettlementList relies on this when it
                // calls Clear on the first load.
                if (_settlementList==null)
                {
                    _settlementList=new ObservableCollection<THSettlement>();
                }
                return _settlementList;
            }
            set
            {
                _settlementList = value;
                RaisePropertyChanged("SettlementList");
            }
        }
        /// <summary>
        /// 自定义结算类型选中项
        /// </summary>
        public THSettlement SelectSettlementItem
        {
            get 
            {
                // Never returns null; with no selection it returns a new THSettlement, and later
                // reads return that same object.
                if (_selectSettlementItem==null)
                {
                    _selectSettlementItem=new THSettlement();
                }
                return _selectSettlementItem;
            }
            set
            {
                _selectSettlementItem = value;
                RaisePropertyChanged("SelectSettlementItem");
            }
        }

        #endregion

        #region 记录单位收款额度
        //声明变量
        private Visibility _CollectionVisibility = Visibility.Collapsed;
        private Visibility _OtherVisibility = Visibility.Collapsed;
        private Visibility _yskCkVisibility = Visibility.Collapsed;//付款类型
        private Visibility _yjCkVisibility = Visibility.Collapsed;//交款类型
        private Visibility _checkVisibility = Visibility.Collapsed;//支票类型
        private Visibility _YskYueVisibility = Visibility.Collapsed;
        private Visibility _hykVisibility = Visibility.Collapsed;
        private Visibility _ZDYVisibility = Visibility.Collapsed;//自动义结算是否可见


        public DelegateCommand<object> CheckReceiptModeCommand
        {
            get
            {
                // Builds a new command object every time the property is read, and its can-execute
                // check always returns true.
                return new DelegateCommand<object>(ExecCheckReceiptMode, CanExecCheckReceiptMode);
            }
        }

        private void ExecCheckReceiptMode(object o)
        {
          
        }

        private bool CanExecCheckReceiptMode(object o)
        {
            return true;
        }

        /// <summary>
        /// 保存
        /// </summary>
        public DelegateCommand SaveCommand
        {
            get
            {
                // Builds a new command on each read; CanExecSave always returns true, so repeated
                // saves are blocked only by the one-shot flag checked in ExecSave.
                return new DelegateCommand(ExecSave, CanExecSave);
            }
        }

        /// <summary>
        /// Validates the input for the current mode and finalises the rebate, then sends the
        /// receipt and closes the window. Each failed check returns early and leaves the one-shot
        /// flag set, so the user can correct the input and click again.
        /// </summary>
        private void ExecSave()
        {
            //判断是否点击过确定按钮，只有第一次点击有效
            if (flag)
            {
                //验证收款额度
                if (Money <= 0)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "收款必须大于0" });
                    return;
                }
                //判断是否是预收款结算，检验余额是否充足
                if (ReceiptChoice == 5)
                {
                    // Compares against the balance loaded by GetYskYue; with a balance of 300 and
                    // Money of 500, it shows 300 in the message, resets YskYue to 300 and stops.
                    if (ye < Money)
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs()
                                                    { Message = string.Format("预收款余额不足，余额为{0}", ye) });
                        YskYue = ye;
                        return;
                    }
                }
                if (ReceiptChoice==7)         //判断是否会员卡收款
                {
                    // Requires a card loaded through ChangedCust before a member-card receipt can
                    // be saved.
                    if (string.IsNullOrEmpty(CardNo))
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "请选择会员!" });
                        return;
                    }
                    if (ConsumeMoney < Money)
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "会员卡余额不足!" });
                        return;
                    }
                    //判断是否输入了验证密码
                    var searchOrder = new AccountsOrder() { _member_acc_no = SelectCustomer.CustomerCode, CardNo = CardNo };
                    // Opens a modal password dialog, which records on searchOrder whether the
                    // password was verified; closing it without verifying aborts the save.
                    var verify = new VerifyPasswordWindow(searchOrder);
                    verify.ShowDialog();
                    if (!searchOrder.IsVerifyPassword)
                    {
                        return;
                    }
                }
                //收款方式的支票号码记录
                if (ReceiptChoice == 3)
                {
                    // Stores the cheque number in the rebate only in cheque mode; in other modes
                    // the CheckID input is not copied.
                    _rebate.RebateThirdCardID = CheckID;
                }
                //判断是否是自定义结算类型
                if (ReceiptChoice == 8)
                {
                    // Custom settlement replaces whatever code the constructor left with the
                    // selected type's code and name.
                    _rebate._RebateCode = SelectSettlementItem._code;
                    _rebate._RebateDetial = SelectSettlementItem._name+"收款";
                    _rebate._RebateTitle = SelectSettlementItem._name;
                }
                // Fills the unit-account record only with the business detail, taken after the
                // rebate detail has been finalised above.
                _rebate.Remark = Remark;
                THUnitAccount unitAccountModel = new THUnitAccount();
                unitAccountModel._business_detail = _rebate._RebateDetial;
                // Sends the exact decimal sum when Money still equals it as a float; for example,
                // _accSum 123.45 with Money left at 123.45 sends 123.45, while a typed 100 sends
                // Convert.ToDecimal(100).
                decimal receiptMoney = (float)_accSum == Money ? _accSum : Convert.ToDecimal(Money);
                //OTA 结账（OTAAccountClearingVm 的 _custom_type 为 3）与部门一样发给 OTA 结账窗口
                if (_unitAccount._custom_type != (short)CustomerType.Department && _unitAccount._custom_type != 3)
                {
                    // The recipient-typed Send overload delivers only to registered
                    // AccountClearingVM instances; the close message then goes to ReceiptWindow.
                    Messenger.Default.Send<NotificationMessage<ReceivablesModel>, AccountClearingVM>(new NotificationMessage<ReceivablesModel>(new ReceivablesModel() { _Money = receiptMoney, _Rebate = _rebate,  _AccNo=SelectCustomer.CustomerCode, _CardNo=CardNo,UnitAccount=unitAccountModel }, "收款Model"));
                    Messenger.Default.Send<NotificationMessage, CustomerManagement.ChildWindow.ReceiptWindow>(new NotificationMessage("关闭窗口"));
                }
                else
                {
                    // Sends the same payload as the other branch; only the recipient type differs.
                    Messenger.Default.Send<NotificationMessage<ReceivablesModel>, OTAAccountClearingVm>(new NotificationMessage<ReceivablesModel>(new ReceivablesModel() { _Money = receiptMoney, _Rebate = _rebate, _AccNo = SelectCustomer.CustomerCode, _CardNo = CardNo, UnitAccount = unitAccountModel }, "收款Model"));
                    Messenger.Default.Send<NotificationMessage, CustomerManagement.ChildWindow.ReceiptWindow>(new NotificationMessage("关闭窗口"));
                }
                // Clears the one-shot flag only after both messages are sent, so any later click
                // on SaveCommand does nothing.
                flag = false;
            }
        }

        private bool CanExecSave()
        {
            return true;
        }
        #endregion


    }

}
