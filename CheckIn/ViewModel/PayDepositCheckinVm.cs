/*
 * Collects a room deposit during check-in. It holds the order being charged, a list of account
 * lines shown on screen, and six payment-mode flags whose setters keep them mutually exclusive.
 * The constructor chooses the starting mode from ThirdMember.SetThirdMember and from whether the
 * order has a card number, and it may load member data through GetVipData. Scanned Alipay and
 * WeChat payments go through AliOrWxinButton_Click, which runs the remote collection on a
 * BackgroundWorker and closes the window by a Messenger message when it succeeds. The other modes
 * go through OkClick. With flag "1" it only stages a line in AddAccountsList; with any other flag
 * it saves the deposit to the hotel service and prints a deposit slip.
 */
using CheckIn.ChildWindow;
using Common;
using Common.Control;
using Common.Event;
using Common.ViewModelBase;
using GalaSoft.MvvmLight.Messaging;
using Model;
using Model.HotelModels;
using Model.HotelService;
using Model.UserModels;
using Model.ServiceConnect;
using Model.UserService;
using PrintDocument;
using PrintDocument.PrintModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using log4net;

namespace CheckIn.ViewModel
{
    public class PayDepositCheckinVm : BaseViewModel
    {
        /// <summary>
        /// Used by the constructor, GetVipData and OkClick to record an exception before its
        /// message is shown.
        /// </summary>
        private readonly ILog log = LogManager.GetLogger(typeof(PayDepositCheckinVm));

        #region 构造函数

        /// <summary>
        /// accountslist is stored by reference, so lines that OkClick inserts with flag "1" also
        /// appear in the caller's collection. A prolong of 1 sets the stay-extension flag read in
        /// OkClick. Any exception is logged and shown rather than thrown, which can leave the view
        /// model partly set up.
        /// </summary>
        public PayDepositCheckinVm(AccountsOrder accountsorder, ObservableCollection<Accounts> accountslist, int prolong = 0)
        {
            try
            {
                AccountsOrders = accountsorder;
                AddAccountsList = accountslist;
                // Cleared so the memo starts empty; OkClick copies it into _remark, the staged
                // line and the printed Remark.
                AccountsOrders.Depositmemo = "";
                // When SetThirdMember returns false, a non-blank CardNo starts in member-card mode
                // and pulls the member's card number and balance; otherwise cash is the default.
                if (!ThirdMember.SetThirdMember())
                {
                    if (!string.IsNullOrWhiteSpace(AccountsOrders.CardNo))
                    {
                        IsMcard = true;
                        GetVipData();
                    }
                    else
                    {
                        IsCash = true;
                    }
                }
                // SetThirdMember is called again here. When it returns true, cash is forced and
                // IsVisibility becomes the string "Collapsed"; otherwise IsVisibility stays null.
                if (ThirdMember.SetThirdMember())
                {
                    IsCash = true;
                    IsVisibility = "Collapsed";
                }
                if (prolong == 1)
                {
                    // Written to the field, so no change notification is raised; the flag is read
                    // only in OkClick.
                    _isProyj = true;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = ex.Message });
            }
        }

        #endregion

        #region 变量和属性

        private AccountsOrder _accountsOrders;

        /// <summary>
        /// The getter creates an empty AccountsOrder on first read when none was set, so callers
        /// never get null.
        /// </summary>
        public AccountsOrder AccountsOrders
        {
            get
            {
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

        private ObservableCollection<MemberClient> _memberClientList;

        /// <summary>
        /// Filled by UserConnect.QueryUMember in GetVipData and OkClick; only the first entry is
        /// used.
        /// </summary>
        public ObservableCollection<MemberClient> MemberClientList
        {
            get
            {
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
        /// Only written by the constructor, and only when SetThirdMember returns true.
        /// </summary>
        private string _IsVisibility;
        public string IsVisibility
        {
            get
            {
                return _IsVisibility;
            }
            set
            {
                _IsVisibility = value;
                RaisePropertyChanged("IsVisibility");
            }
        }

        private CheckInCustomer _selectCustomer;

        public CheckInCustomer SelectCustomer
        {
            get
            {
                if (_selectCustomer == null)
                {
                    _selectCustomer = new CheckInCustomer();
                }
                return _selectCustomer;
            }
            set
            {
                _selectCustomer = value;
                RaisePropertyChanged("SelectCustomer");
            }
        }

        private bool _isProyj;

        public bool IsProyj
        {
            get { return _isProyj; }
            set
            {
                _isProyj = value;
                RaisePropertyChanged("IsProyj");
            }
        }
        private bool _isCash;

        /// <summary>
        /// IsCash, IsBCard, IsMcard, IsPreAuthorization, IsAli and IsWXin form one group: setting
        /// any one to true sets the other five to false. Those nested sets pass false, so their own
        /// blocks are skipped and the chain stops after one level. Setting a flag to false changes
        /// nothing else, so all six can end up false.
        /// </summary>
        public bool IsCash
        {
            get { return _isCash; }
            set
            {
                _isCash = value;
                RaisePropertyChanged("IsCash");
                if (IsCash)
                {
                    IsBCard = false;
                    IsMcard = false;
                    IsPreAuthorization = false;
                    IsAli = false;
                    IsWXin = false;
                    // Cash, bank card, member card and pre-authorization show the confirm button;
                    // the Alipay and WeChat setters hide it and show a scan prompt instead.
                    ConfirmVisibility = Visibility.Visible;
                }
            }
        }

        private bool _isBCard;

        public bool IsBCard
        {
            get { return _isBCard; }
            set
            {
                _isBCard = value;
                RaisePropertyChanged("IsBCard");
                if (IsBCard)
                {
                    IsCash = false;
                    IsMcard = false;
                    IsPreAuthorization = false;
                    IsAli = false;
                    IsWXin = false;
                    ConfirmVisibility = Visibility.Visible;
                }
            }
        }

        private bool _isMcard;

        public bool IsMcard
        {
            get { return _isMcard; }
            set
            {
                _isMcard = value;
                RaisePropertyChanged("IsMcard");
                if (IsMcard)
                {
                    IsCash = false;
                    IsBCard = false;
                    IsPreAuthorization = false;
                    IsAli = false;
                    IsWXin = false;
                    ConfirmVisibility = Visibility.Visible;
                }
            }
        }

        private bool _isPreAuthorization;

        public bool IsPreAuthorization
        {
            get { return _isPreAuthorization; }
            set
            {
                _isPreAuthorization = value;
                RaisePropertyChanged("IsPreAuthorization");
                if (IsPreAuthorization)
                {
                    IsCash = false;
                    IsBCard = false;
                    IsMcard = false;
                    IsAli = false;
                    IsWXin = false;
                    ConfirmVisibility = Visibility.Visible;
                }
            }
        }

        private bool _isAli;

        public bool IsAli
        {
            get { return _isAli; }
            set
            {
                _isAli = value;
                RaisePropertyChanged("IsAli");
                if (IsAli)
                {
                    IsCash = false;
                    IsBCard = false;
                    IsMcard = false;
                    IsPreAuthorization = false;
                    IsWXin = false;
                    // Scanned payments have no confirm step here; the prompt asks the operator to
                    // scan the customer's barcode or QR code.
                    ConfirmVisibility = Visibility.Collapsed;
                    NoticeTxt = "请使用扫描枪扫码用户的条形码/二维码";
                }
            }
        }

        private bool _isWXin;

        public bool IsWXin
        {
            get { return _isWXin; }
            set
            {
                _isWXin = value;
                RaisePropertyChanged("IsWXin");
                if (IsWXin)
                {
                    IsCash = false;
                    IsBCard = false;
                    IsMcard = false;
                    IsPreAuthorization = false;
                    IsAli = false;
                    ConfirmVisibility = Visibility.Collapsed;
                    NoticeTxt = "请使用扫描枪扫码用户的条形码/二维码";
                }
            }
        }

        private string _noticeTxt;

        /// <summary>
        /// 消息提示
        /// </summary>
        public string NoticeTxt
        {
            get { return _noticeTxt; }
            set
            {
                _noticeTxt = value;
                RaisePropertyChanged("NoticeTxt");
            }
        }

        /// <summary>
        /// Passed as the authorization code to HotelConnect.AliF2FCollection; it is read on the
        /// worker thread.
        /// </summary>
        private string _aliAuthText;

        /// <summary>
        /// 阿里授权码
        /// </summary>
        public string AliAuthText
        {
            get { return _aliAuthText; }
            set
            {
                _aliAuthText = value;
                RaisePropertyChanged("AliAuthText");
            }
        }

        /// <summary>
        /// Passed as the authorization code to HotelConnect.WeChatMicroPayCollection; it is read on
        /// the worker thread.
        /// </summary>
        private string _wxinAuthText;

        /// <summary>
        /// 微信授权码
        /// </summary>
        public string WXinAuthText
        {
            get { return _wxinAuthText; }
            set
            {
                _wxinAuthText = value;
                RaisePropertyChanged("WXinAuthText");
            }
        }

        private Visibility _ConfirmVisibility;

        /// <summary>
        /// 是否显示确认按钮
        /// </summary>
        public Visibility ConfirmVisibility
        {
            get { return _ConfirmVisibility; }
            set
            {
                _ConfirmVisibility = value;
                RaisePropertyChanged("ConfirmVisibility");
            }
        }

        /// <summary>
        /// OkClick with flag "1" inserts each new line at index 0, so the newest deposit is listed
        /// first.
        /// </summary>
        private ObservableCollection<Accounts> _addAccounts;

        /// <summary>
        /// 界面显示列表
        /// </summary>
        public ObservableCollection<Accounts> AddAccountsList
        {
            get
            {
                if (_addAccounts == null)
                {
                    _addAccounts = new ObservableCollection<Accounts>();
                }
                return _addAccounts;
            }
            set
            {
                _addAccounts = value;
                RaisePropertyChanged("AddAccountsList");
            }
        }

        #endregion

        /// <summary>
        /// 切换客户
        /// </summary>
        public void ChangedCust()
        {
            // The handler is attached before the account number is assigned, so the assignment
            // itself can raise the change that triggers GetVipData. Attaching happens on every
            // call.
            AccountsOrders.PropertyChanged += AccountsOrders_PropertyChanged;
            AccountsOrders._member_acc_no = SelectCustomer.CustomerCode;
        }

        private void AccountsOrders_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to _member_acc_no with a non-blank value reloads member data; clearing
            // the account number leaves CardNo and ConsumeMoney as they were.
            if (e.PropertyName == "_member_acc_no" && !string.IsNullOrWhiteSpace(AccountsOrders._member_acc_no))
            {
                GetVipData();
            }
        }

        private void GetVipData()
        {
            try
            {
                // The query uses the account number only. The first match supplies CardNo and
                // ConsumeMoney; a null or empty result leaves both unchanged.
                var member = new Model.UserService.TUMember { _acc_no = AccountsOrders._member_acc_no };
                MemberClientList = UserConnect.QueryUMember(member);
                if (MemberClientList != null && MemberClientList.Count > 0)
                {
                    AccountsOrders.CardNo = MemberClientList[0]._card_no;
                    AccountsOrders.ConsumeMoney = MemberClientList[0]._consume_money;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and shown but not rethrown, so the constructor goes on after a
                // failed lookup.
                log.Error(ex.Message, ex);
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = ex.Message });
            }
        }

        /// <summary>
        /// 点击支付宝或者是微信付款的按钮触发事件
        /// </summary>
        public void AliOrWxinButton_Click()
        {
            // A new BackgroundWorker for each click keeps the network collection off the UI
            // thread; the completed handler detaches both handlers from it afterwards.
            var worker = new BackgroundWorker();
            worker.DoWork += OnBackgroundWorkerDoWork;
            worker.RunWorkerCompleted += OnBackgroundWorkerRunWorkerCompleted;
            worker.RunWorkerAsync();
        }

        void OnBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Only detaches the handlers from the finished worker; e is not consulted.
            var worker = sender as BackgroundWorker;
            worker.DoWork -= OnBackgroundWorkerDoWork;
            worker.RunWorkerCompleted -= OnBackgroundWorkerRunWorkerCompleted;
        }

        /// <summary>
        /// Runs on a worker thread. It builds one THAccounts record for the deposit, fills in the
        /// business type, detail, payment method and remark for whichever of IsAli or IsWXin is
        /// set, then calls the matching collection method. When neither flag is set, the record is
        /// built but nothing is sent. The outcome is reported only through NoticeTxt and, on
        /// success, by a close message to the window.
        /// </summary>
        void OnBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                var resultStr = "";

                #region 添加账务

                // The current shift number is stored in _class_no of the record.
                string classno = HotelConnect.SearchHShiftNo();
                double? retDouble = 0;
                // PayDeposit is cast to double before rounding, so it must hold a value here.
                // Rounding keeps two decimals, e.g. 100.456 becomes 100.46. That rounded amount is
                // passed apart from the unrounded _money below.
                retDouble = Convert.ToDouble(Math.Round((double)AccountsOrders.PayDeposit, 2));

                // _no falls back to RelaCode when the order has no _order_no, the same fallback
                // OkClick uses.
                var accounts = new Model.HotelService.THAccounts
                                   {
                                       _no = AccountsOrders._order_no ?? AccountsOrders.RelaCode,
                                       _room_no = AccountsOrders._room_no,
                                       _class_no = classno,
                                       _room_code = AccountsOrders._room_code,
                                       _custom_acc_no = AccountsOrders._member_acc_no,
                                       _money = AccountsOrders.PayDeposit ?? 0,
                                       _creater = User.GetUser()._user_id,
                                       _archives_no = AccountsOrders._archives_no,
                                       _num = 1,  
                                       _hotel_code = AccountsOrders._hotelcode
                                   };
                if (IsAli)
                {
                    accounts._business_type = Constants.YYXM_JS_SK_AliPay;
                    accounts._business_detail = "支付宝押金";
                    accounts._payment_method = Constants.ZFFS_AliPay;
                    accounts._remark = "支付宝押金收款";
                    try
                    {
                        // The member is passed with only _acc_no set.
                        resultStr = HotelConnect.AliF2FCollection(accounts,
                            new Model.UserService.TUMember { _acc_no = AccountsOrders._member_acc_no }, AliAuthText, retDouble);

                        // Success is judged from the returned text alone: it must start with
                        // "收款成功" and end with "元". Any other text is shown as it is in NoticeTxt.
                        if (resultStr.StartsWith("收款成功") && resultStr.EndsWith("元"))
                        {
                            NoticeTxt = Constants.SUCCESS;
                            // The send is marshalled onto the UI thread with Dispatcher.Invoke
                            // because DoWork runs off it; the second type argument limits delivery
                            // to PayDepositCheckinWindow recipients registered for string
                            // messages.
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                Messenger.Default.Send<string, PayDepositCheckinWindow>("AliOrWXinClose");
                            }));
                        }
                        else
                        {

                            NoticeTxt = resultStr;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A collection error is shown in NoticeTxt instead of ending the worker.
                        NoticeTxt = ex.Message;
                    }
                }
                else if (IsWXin)
                {
                    // Same flow as the Alipay branch, using the WeChat business and payment codes,
                    // WXinAuthText and HotelConnect.WeChatMicroPayCollection.
                    accounts._business_type = Constants.YYXM_JS_SK_WXinPay;
                    accounts._business_detail = "微信押金";
                    accounts._payment_method = Constants.ZFFS_WXinPay;
                    accounts._remark = "微信押金收款";
                    try
                    {
                        resultStr = HotelConnect.WeChatMicroPayCollection(accounts,
                        new Model.UserService.TUMember { _acc_no = AccountsOrders._member_acc_no }, WXinAuthText, retDouble);

                        if (resultStr.StartsWith("收款成功") && resultStr.EndsWith("元"))
                        {
                            NoticeTxt = Constants.SUCCESS;
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                Messenger.Default.Send<string, PayDepositCheckinWindow>("AliOrWXinClose");
                            }));
                        }
                        else
                        {
                            NoticeTxt = resultStr;
                        }
                    }
                    catch (Exception ex)
                    {
                        NoticeTxt = ex.Message;
                    }
                }
                #endregion


            }
            catch (Exception)
            {
                // Rethrows anything raised outside the two inner try blocks, such as from
                // SearchHShiftNo or the rounding; BackgroundWorker then passes it to
                // RunWorkerCompleted in e.Error.
                throw;
            }
        }

        /// <summary>
        /// Confirms a deposit that is not scanned and returns true when the caller may go on. It
        /// returns false on a missing permission, a failed member-card check, an unverified
        /// password, a failed save, or an exception before the save. Once the save has succeeded,
        /// later errors are shown but the result is still true.
        /// </summary>
        public bool OkClick(string flag)
        {
            // Without the TSQX0024 permission nothing is built or saved.
            if (!User.VerifyAuthority(Constants.TSQX0024))
            {
                return false;
            }
            string classno = HotelConnect.SearchHShiftNo();
            // Unlike the scanned-payment record, this one carries a voucher number from
            // ManualBillno, the memo as remark, and a serial number from
            // GetSerialNo(Constants.YJ), which is also the key the slip is printed by.
            var accounts = new Model.HotelService.THAccounts
                               {
                                   _no = AccountsOrders._order_no ?? AccountsOrders.RelaCode,
                                   _room_code = AccountsOrders._room_code,
                                   _room_no = AccountsOrders._room_no,
                                   _money = AccountsOrders.PayDeposit ?? 0,
                                   _voucher_no = AccountsOrders.ManualBillno,
                                   _class_no = classno,
                                   _archives_no = AccountsOrders._archives_no,
                                   _creater = User.GetUser()._user_id,
                                   _remark = AccountsOrders.Depositmemo,
                                   _serial_no = WareHouseConnect.GetSerialNo(Constants.YJ),
                                   _num = 1,
                                   _hotel_code = AccountsOrders._hotelcode
                               };

            // When the constructor got prolong 1, the record is tagged with _acc_attr "6";
            // otherwise _acc_attr is left unset.
            if (IsProyj)
            {
                accounts._acc_attr = "6";
            }

            var businame = "";
            var payname = "";
            // If none of these four flags is set, the business type and payment method stay unset
            // and both display names stay empty.
            if (IsCash)
            {
                var busiDetail = "现金押金";
                accounts._business_type = Constants.YYXM_JS_YJ_XJ;
                accounts._business_detail = busiDetail;
                accounts._payment_method = Constants.ZFFS_XJ;
                // Cash takes its display name from the settlement whose _code equals the business
                // type. _name is read from the first result, and this is outside the try block, so
                // a missing row throws out of OkClick.
                var settlement = HotelConnect.SearchHSettlement(new Model.HotelService.THSettlement { _code = accounts._business_type }).FirstOrDefault();
                businame = settlement._name;
                payname = Constants.ZFFS_XJ_Name;
            }
            else if (IsBCard)
            {
                var busiDetail = "银行卡押金";
                accounts._business_type = Constants.YYXM_JS_YJ_YHK;
                accounts._business_detail = busiDetail;
                accounts._payment_method = Constants.ZFFS_YHK;
                businame = busiDetail;
                payname = Constants.ZFFS_YHK_Name;
            }
            else if (IsMcard)
            {
                // The detail text starts with the card number, e.g. card 8001 gives "8001会员担保".
                var busiDetail = AccountsOrders.CardNo + "会员担保";
                accounts._business_type = Constants.YYXM_JS_YJ_HYDB;
                accounts._business_detail = busiDetail;
                accounts._payment_method = Constants.ZFFS_HYK;
                accounts._custom_acc_no = AccountsOrders._member_acc_no;
                businame = busiDetail;
                payname = Constants.ZFFS_HYK_Name;
                var member = new Model.UserService.TUMember { _acc_no = AccountsOrders._member_acc_no };
                // The member is queried again, so the check below uses the balance returned now
                // rather than the ConsumeMoney loaded earlier.
                MemberClientList = UserConnect.QueryUMember(member);
                if (MemberClientList != null && MemberClientList.Count > 0)
                {
                    // Rejects a deposit above the member's balance: a balance of 200 with a
                    // deposit of 300 shows ERROR7 and returns false, while a balance of 500
                    // passes. If either value is null, the check passes.
                    if (MemberClientList[0]._consume_money < AccountsOrders.PayDeposit &&
                        MemberClientList[0]._consume_money != null &&
                        AccountsOrders.PayDeposit != null)
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ERROR7 });
                        return false;
                    }
                    try
                    {
                        //弹出判断是否包含会员密码的画面
                        var verifyPasswordCheckinWindow = new VerifyPasswordCheckinWindow(AccountsOrders);
                        // The modal dialog receives AccountsOrders, and its result is read back
                        // from IsVerifyPassword; false cancels the deposit.
                        verifyPasswordCheckinWindow.ShowDialog();
                        if (!AccountsOrders.IsVerifyPassword)
                        {
                            return false;
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception from the dialog is logged and shown, and the method carries
                        // on to the save.
                        log.Error(ex.Message, ex);
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = ex.Message });
                    }
                }
                else
                {
                    // If no member exists under _member_acc_no, the deposit is cancelled.
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "此会员不存在！" });
                    return false;
                }
            }
            else if (IsPreAuthorization)
            {
                var busiDetail = "预授权";
                accounts._business_type = Constants.YYXM_JS_YJ_YSQ;
                accounts._business_detail = busiDetail;
                accounts._payment_method = Constants.ZFFS_YSQ;
                businame = busiDetail;
                payname = Constants.ZFFS_YSQ_Name;
            }
            // saved decides the catch outcome below: an exception before the server save returns
            // false, while one after it, during printing, still reaches the final return true.
            var saved = false;
            try
            {
                // flag must not be null, since Equals on null throws and the catch turns that into
                // a shown message and false. With "1", nothing is sent to the server.
                if (flag.Equals("1"))
                {
                    // Only cash and bank-card deposits change the order totals. A null Zsk or Zxf
                    // starts at 0, then Zsk grows by the deposit and Ye is recomputed. E.g. Zsk 0,
                    // deposit 500, Zxf 120 and Totalys 200 give Zsk 500 and Ye 500 − 120 − 200 =
                    // 180.
                    if (IsCash || IsBCard)
                    {
                        if (AccountsOrders.Zsk == null)
                        {
                            AccountsOrders.Zsk = 0;
                        }
                        if (AccountsOrders.Zxf == null)
                        {
                            AccountsOrders.Zxf = 0;
                        }
                        AccountsOrders.Zsk = AccountsOrders.Zsk + AccountsOrders.PayDeposit;
                        AccountsOrders.Ye = AccountsOrders.Zsk - AccountsOrders.Zxf - (AccountsOrders.Totalys ?? 0);
                    }

                    // The staged line copies the record's fields and adds BusinessName and PayName
                    // for display. It calls GetSerialNo again for its own serial number, and
                    // _money takes PayDeposit without the ?? 0 fallback.
                    AddAccountsList.Insert(0, new Accounts
                    {
                        _no = AccountsOrders._order_no ?? AccountsOrders.RelaCode,
                        _room_code = AccountsOrders._room_code,
                        _room_no = AccountsOrders._room_no,
                        _class_no = classno,
                        _archives_no = AccountsOrders._archives_no,
                        _creater = User.GetUser()._user_id,
                        _remark = AccountsOrders.Depositmemo,
                        _voucher_no = AccountsOrders.ManualBillno,
                        _business_type = accounts._business_type,
                        _business_detail = accounts._business_detail,
                        _money = AccountsOrders.PayDeposit,
                        _serial_no = WareHouseConnect.GetSerialNo(Constants.YJ),
                        BusinessName = businame,
                        _payment_method = accounts._payment_method,
                        PayName = payname,
                        _num = 1,
                        _hotel_code = AccountsOrders._hotelcode
                    });
                    return true;
                    
                }

                // Any reply other than Constants.SUCCESS counts as a failure, and nothing is
                // printed.
                var resultStr = HotelConnect.SaveYjAccounts(accounts);
                if (!resultStr.Equals(Constants.SUCCESS))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "保存失败" });
                    return false;
                }

                saved = true;

                #region 打印

                // An empty member is the default, so the member-type and points lookups below have
                // an object even for non-member orders; with an account number, the first search
                // result replaces it.
                var member = new Model.UserService.TUMember();
                if (!string.IsNullOrWhiteSpace(AccountsOrders._member_acc_no))
                {
                    member = UserConnect.SearchUMember(new Model.UserService.TUMember
                    {
                        _acc_no = AccountsOrders._member_acc_no
                    }).FirstOrDefault();
                }
                var depositPrintModel = new DepositPrintModel();
                if (IsProyj)
                {
                    depositPrintModel.InvoiceName = "续住押金单";
                }
                else
                {
                    depositPrintModel.InvoiceName = "押金单";
                }
                depositPrintModel.HotelName = User.GetHotel()._name;
                // The "d" day field is not zero-padded; the same format is used for Arrival and
                // Departure.
                depositPrintModel.PrintTime = DateTime.Now.ToString("yyyy-MM-d HH:mm");
                // The slip number comes from SerialNoConnect under "YJD" and is separate from the
                // accounts serial used to print.
                depositPrintModel.InvoiceNo = SerialNoConnect.GetBillNo("YJD");
                depositPrintModel.LogoSourceA4 = CommonFun.GetHotelLogo();
                depositPrintModel.SoftOpeningSourceA4 = "/ResoureAndStyle;component/Image/softOpening.png";
                depositPrintModel.LogoSource76 = CommonFun.GetHotelLogo();
                depositPrintModel.QRSource76 = CommonFun.GetHotelQR();

                depositPrintModel.Deposit = Convert.ToString(AccountsOrders.PayDeposit);
                depositPrintModel.DepositType = accounts._business_detail;
                // The service notes come from the PRINTKNOW system constant, split into lines. The
                // separators are the single characters '\r' and '\n', and empty entries are
                // dropped, so "a\r\nb" yields "a" and "b". The constant must exist, because
                // _first_value is read from the first match.
                depositPrintModel.ServiceGuides = HotelConnect.SearchHSysConstant(new Model.HotelService.THSysConstant
                {
                    _code = Constants.PRINTKNOW
                }).FirstOrDefault()._first_value.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
                string roomNo = null;

                // The relations are looked up by the same _order_no-or-RelaCode key; roomNo
                // reaches the slip only when _order_no is null.
                var orderRelaTemps = UserConnect.SearchUOrderRela(new TUOrderRela { _rela_code = AccountsOrders._order_no ?? AccountsOrders.RelaCode }).ToList();

                foreach (var orderRela in orderRelaTemps)
                {
                    // Relations with _main_mark "1" are skipped. State "3" reads the room from the
                    // live order and any other state from the history order. Each room is appended
                    // after a space, so rooms 801 and 802 give " 801 802". First() throws if the
                    // order is not found.
                    if (orderRela._main_mark != "1")
                    {
                        if (orderRela._in_state == "3")
                        {
                            var tempRoomNo =
                                UserConnect.SearchUOrder(new TUOrder { _order_no = orderRela._order_no }).First()._room_no;
                            roomNo = roomNo + " " + tempRoomNo;
                        }
                        else 
                        {
                            var tempRoomNo =
                            UserConnect.SearchUHistoryOrder(new TUHistoryOrder { _checkinno = orderRela._order_no }).
                                First()._roomno;
                            roomNo = roomNo + " " + tempRoomNo;
                        }
                    }
                }

                // With an order number, the address comes from the guest found by name and
                // certificate number, and the room from the order itself. Otherwise the collected
                // relation rooms and the order's own _address are used.
                if (AccountsOrders._order_no != null)
                {
                    var guest = UserConnect.SearchUGuest(new TUGuest
                    {
                        _name = AccountsOrders._order_no == null ? AccountsOrders.GroupName : AccountsOrders._name,
                        _cert_no = AccountsOrders._cred_no
                    }).FirstOrDefault();
                    var address = guest._address;
                    depositPrintModel.Address = address;
                    depositPrintModel.RoomNo = AccountsOrders._room_no;
                }
                else
                {
                    depositPrintModel.Address = AccountsOrders._address;
                    depositPrintModel.RoomNo = roomNo;
                }

                // _market_type picks the one party field to fill: Constants.KYSK fills Customer,
                // KYZJ fills Mediation, KYDW fills Company, and KYHY fills CardID plus CardType
                // and AvailablePoints. The rest stay null.
                depositPrintModel.Customer = AccountsOrders._market_type == Constants.KYSK ? AccountsOrders._name + "(散客)" : null;
                depositPrintModel.Mediation = AccountsOrders._market_type == Constants.KYZJ ? AccountsOrders.MediName + "(中介)" : null;
                depositPrintModel.Company = AccountsOrders._market_type == Constants.KYDW ? AccountsOrders.Uname + "(单位)" : null;
                depositPrintModel.CardID = AccountsOrders._market_type == Constants.KYHY ? AccountsOrders.CardNo : null;
                // For KYHY, the type name is read from the first member-type match for
                // member._member_type, so a match must exist.
                depositPrintModel.CardType = AccountsOrders._market_type == Constants.KYHY ? UserConnect.SearchUMemberType(new TUMemberType { _type_code = member._member_type }).FirstOrDefault()._type_name : null;
                depositPrintModel.AvailablePoints = AccountsOrders._market_type == Constants.KYHY ? member._remain_point == null ? null : member._remain_point.Value.ToString() : null;
                depositPrintModel.ClientName = AccountsOrders._order_no == null ? AccountsOrders.GroupName : AccountsOrders._name;
                depositPrintModel.IdNo = AccountsOrders._cred_no;
                depositPrintModel.InStandard = AccountsOrders.StandardName;
                depositPrintModel.OrderNo = AccountsOrders._order_no ?? AccountsOrders.RelaCode;
                // Price is printed only for orders with an _order_no and a non-null _price.
                depositPrintModel.Price = AccountsOrders._order_no == null ? null : AccountsOrders._price == null ? null : AccountsOrders._price.Value.ToString();
                depositPrintModel.RoomType = AccountsOrders.RoomTypeTitle;
                depositPrintModel.Cashier = User.GetUser()._name;
                // The telephone comes from a second guest search with the same name and
                // certificate number used for the address.
                depositPrintModel.ClientTel = AccountsOrders._order_no == null ? null : UserConnect.SearchUGuest(new TUGuest { _name = AccountsOrders._name, _cert_no = AccountsOrders._cred_no }).FirstOrDefault()._mobile;
                depositPrintModel.Arrival = AccountsOrders._check_in_time == null ? null : AccountsOrders._check_in_time.Value.ToString("yyyy-MM-d HH:mm");
                depositPrintModel.Departure = AccountsOrders._due_check_out_time == null ? null : AccountsOrders._due_check_out_time.Value.ToString("yyyy-MM-d HH:mm");
                depositPrintModel.Remark = AccountsOrders.Depositmemo;

                string roomList = null;

                // RoomTogether lists rooms only when SearchAllOrderRela returns more than one
                // entry, each followed by a space, e.g. "801 802 "; with one entry or none it
                // stays null.
                var allOrderRelaList = UserConnect.SearchAllOrderRela(new TUOrder {_order_no = AccountsOrders._order_no});
                if (allOrderRelaList.Count > 1)
                {
                    allOrderRelaList.ToList().ForEach(x => { roomList = roomList + x.RoomNumber + " "; });
                }
                depositPrintModel.RoomTogether = roomList;


                // Prints the "YJD" template, keyed by the accounts serial number and filled from
                // depositPrintModel.
                PrintDocument.CommonPrint.Print("YJD", new List<string> { accounts._serial_no }, false, depositPrintModel);
                #endregion

                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "保存成功" });
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = ex.Message });
                // After a successful save, e.g. when printing fails, the deposit is already
                // stored, so the method goes on to return true.
                if (!saved)
                {
                    return false;
                }
            }
            // Reached only after a successful server save, including one whose printing failed;
            // the order's IsVerifyPassword is set to true before returning.
            AccountsOrders.IsVerifyPassword = true;
            return true;
        }
    }
}
