/*
 * Drives a refund dialog for a settlement order, offering cash, Alipay and WeChat refunds. The
 * constructor takes the order, the caller's account-record collection and a mode flag, then fills
 * the cash defaults. The Alipay and WeChat commands instead load earlier payments of that type,
 * work out how much of each is still refundable, and preselect the first one. SaveAccounts checks
 * the amount against CanRefundMoney, then records a cash refund entry locally, posts it to
 * HotelConnect, or starts a BackgroundWorker that calls the online refund service. Successful
 * refunds reduce the order's Zsk and Ye totals, and mode "2" works on THUnitAccount records
 * instead of THAccounts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Common;
using Common.Command;
using Common.Event;
using Common.ViewModelBase;
using GalaSoft.MvvmLight.Messaging;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Reception.AccountsProcessView;

namespace Reception.ViewModel
{
    /// <summary>
    /// 退款管理
    /// </summary>
    public class RefundManageVm : BaseViewModel
    {
        #region 字段
        /// <summary>
        /// Window height bound to the view: 277 for the compact cash layout, 520 while an account
        /// list is shown.
        /// </summary>
        private double? _WinHeight = 277;

        //查询消费账户
        ObservableCollection<RefundAccounts> AllAccounts;

        /// <summary>
        /// Snapshot of SelectAccountItems, taken each time that getter runs; the background refund
        /// reads this field rather than the bound property.
        /// </summary>
        RefundAccounts SelectRefundAccounts;

        /// <summary>
        /// Upper limit for RefundMoney that SaveAccounts enforces; it is set by CashRefresh or from
        /// the selected account's remaining refundable amount.
        /// </summary>
        double? CanRefundMoney;

        private Visibility _accountsVisibility = Visibility.Collapsed;

        private Visibility _unitVisibility = Visibility.Collapsed;

        /// <summary>
        /// Amount captured by SaveAccounts for online refunds and passed to the payment service
        /// from the worker thread.
        /// </summary>
        private double? ActualRefundMoney;

        /// <summary>
        /// Mode string from the constructor: "1" and "2" change how cash refunds are recorded, and
        /// "2" also switches the online paths to unit-account records.
        /// </summary>
        private string _flag;
        #endregion

        #region 构造函数
        /// <summary>
        /// 对象初始化
        /// </summary>
        public RefundManageVm(AccountsOrder accountsorder, ObservableCollection<Accounts> accountlist, string flag)
        {
            // This is the same collection instance the caller passed, so cash refund entries
            // inserted by SaveAccounts also appear in the caller's list.
            AddAccountsList = accountlist;
            AccountsOrders = accountsorder;
            _flag = flag;
            // Cash is the starting method, so CashRefresh fills the default amount and limit from
            // the order totals.
            this.IsCash = true;
            CashRefresh();
        }
        #endregion

        #region 命令
        #region 现金支付
        private RelayCommand _CashCommand;
        /// <summary>
        /// 现金支付命令
        /// </summary>
        public ICommand CashCommand
        {
            get
            {
                // The command is built on first read and cached in the field, so bindings keep
                // getting the same instance.
                return _CashCommand ?? (_CashCommand = new RelayCommand(param => _CashCom()));
            }
        }

        /// <summary>
        /// 现金支付
        /// </summary>
        private void _CashCom()
        {
            // Switching back to cash recomputes the defaults from the order and clears any status
            // text left by an earlier online refund.
            CashRefresh();
            RefundResult = null;
        }
        #endregion

        #region 支付宝支付
        private RelayCommand _AliCommand;
        /// <summary>
        /// 支付宝支付命令
        /// </summary>
        public ICommand AliCommand
        {
            get
            {
                return _AliCommand ?? (_AliCommand = new RelayCommand(param => _AliCom()));
            }
        }

        /// <summary>
        /// 支付宝支付
        /// </summary>
        private void _AliCom()
        {
            // Enlarges the window for the account list and removes the entries from a previous
            // method before reloading.
            WinHeight = 520;
            AccountList.Clear();

            RefundResult = null;

            // Mode "2" reads unit-account payments; every other mode reads the order's own account
            // entries.
            if (_flag == "2")
            {
                UnitVisibility = Visibility.Visible;
                _UnitAliCom();
            }
            else
            {
                AccountsVisibility = Visibility.Visible;
                //查询消费账户
                if (AccountsOrders.GroupMark == "1")
                {
                    // Grouped orders (GroupMark "1") are looked up by RelaCode; all others are
                    // looked up by order number.
                    AllAccounts = HotelConnect.QueryConRoomTHAccounts(new THAccounts { _rela_code = AccountsOrders.RelaCode });
                }
                else
                {
                    AllAccounts = HotelConnect.SearchRefundAccounts(new THAccounts { _no = AccountsOrders._order_no });
                }
                // Only Alipay collection entries are candidates here, but the full AllAccounts
                // list is still searched below for entries linked to them.
                var strlist = AllAccounts.Where(p => p.ThAccount._business_type == Constants.YYXM_JS_SK_AliPay).ToList();
                //遍历消费账户

                foreach (var item in strlist)
                {
                    //遍历剩余账户金额
                    float? collectionMoney = 0;
                    // Entries whose _rich_id equals this payment's _id are linked to it; their
                    // money is summed and taken off the original. Example: a 500 payment with
                    // linked entries of 200 and 100 leaves 500 - 300 = 200 refundable.
                    var box = AllAccounts.ToList().Where(x => x.ThAccount._rich_id == item.ThAccount._id).ToList();
                    if (box.Any())
                    {
                        box.ForEach(x => collectionMoney += x.ThAccount._money);
                        item.CanRefund = item.ThAccount._money - collectionMoney;
                        item.CanRefund = Convert.ToSingle(Math.Round((double)item.CanRefund, 2));
                    }
                    else
                    {
                        // With no linked entries, the whole original amount is refundable.
                        item.CanRefund = item.ThAccount._money;
                        item.CanRefund = Convert.ToSingle(Math.Round((double)item.CanRefund, 2));
                    }
                    //小于0不允许退款
                    if (item.CanRefund > 0 && item.CanRefund != null)
                    {
                        // A remaining amount of exactly 0 is excluded as well, so fully used
                        // payments do not appear in the list.
                        AccountList.Add(item);
                    }
                }
            }
            // Both the unit path and the order path fill AccountList, so this step serves both.
            if (AccountList.Any())
            {
                // Preselects the first account. The setter only stores the value, so the amount
                // fields are computed right here.
                SelectAccountItems = AccountList[0];
                // Proposes the smaller of the remaining amount and the order balance Ye. With
                // CanRefund 300 and Ye 120 this gives 120, and with CanRefund 80 it gives 80. If
                // either value is null, CanRefund is used.
                RefundMoney = _SelectAccountItems.CanRefund >= AccountsOrders.Ye && _SelectAccountItems.CanRefund !=null && AccountsOrders.Ye!=null ? (double?)AccountsOrders.Ye : (double?)_SelectAccountItems.CanRefund;
                RefundMoney = Math.Round((double)RefundMoney, 2);
                CanRefundMoney = Math.Round((double)_SelectAccountItems.CanRefund, 2);
            }
            else
            {
                // With nothing refundable, this shrinks the window, hides both lists and zeroes
                // the amount and limit, so SaveAccounts refuses with its "greater than 0" message.
                WinHeight = 277;
                UnitVisibility = Visibility.Collapsed;
                AccountsVisibility = Visibility.Collapsed;
                RefundMoney = 0;
                CanRefundMoney = RefundMoney;
            }
        }

        //单位结算退款
        void _UnitAliCom()
        {
            List<RefundAccounts> refundAccountlist = new List<RefundAccounts>();
            // Loads the unit account records that match the order's _medi_code as the account
            // book, its CustomAccNo and the logged-in user's hotel code.
            ObservableCollection<AClearingModel> unitAccount = HotelConnect.SelectUnitAccount(new THUnitAccount { _account_book_code = AccountsOrders._medi_code, _custom_acc = AccountsOrders.CustomAccNo, _hotel_code = Common.User.GetUser()._hotel_code });
            // Only unit-settlement Alipay collections are candidates; each one is wrapped in a new
            // RefundAccounts that carries it in ThUnitAccount.
            var foreachAccounts = unitAccount.Where(p => p._UnitAccount._business_type == "YW-DWJS-SK-AliPay").ToList();

            foreach (var item in foreachAccounts)
            {
                RefundAccounts ofreachitem = new RefundAccounts();
                ofreachitem.ThUnitAccount = item._UnitAccount;
                refundAccountlist.Add(ofreachitem);
            }
            //遍历消费账户
            foreach (var item in refundAccountlist)
            {
                //遍历剩余账户金额
                float? collectionMoney = 0;
                // Same linked-entry subtraction as the order path, matched through
                // _UnitAccount._rich_id across every unit record loaded above.
                var box = unitAccount.ToList().Where(x => x._UnitAccount._rich_id == item.ThUnitAccount._id).ToList();
                if (box.Any())
                {
                    box.ForEach(x => collectionMoney += x._UnitAccount._money);
                    item.CanRefund = item.ThUnitAccount._money - collectionMoney;
                    item.CanRefund = Convert.ToSingle(Math.Round((double)item.CanRefund, 2));
                }
                else
                {
                    item.CanRefund = item.ThUnitAccount._money;
                    item.CanRefund = Convert.ToSingle(Math.Round((double)item.CanRefund, 2));
                }
                //小于0不允许退款
                if (item.CanRefund > 0 && item.CanRefund != null)
                {
                    // Adds directly to AccountList, which _AliCom cleared beforehand and picks the
                    // default from afterwards.
                    AccountList.Add(item);
                }
            }
        }
        #endregion

        #region 微信支付
        private RelayCommand _WXinCommand;
        /// <summary>
        /// 微信支付命令
        /// </summary>
        public ICommand WXinCommand
        {
            get
            {
                return _WXinCommand ?? (_WXinCommand = new RelayCommand(param => _WXinCom()));
            }
        }

        /// <summary>
        /// 微信支付
        /// </summary>
        private void _WXinCom()
        {
            // Mirrors _AliCom but filters on the WeChat collection business type; changes to the
            // remaining-amount rules need making in both.
            WinHeight = 520;
            AccountList.Clear();

            RefundResult = null;

            if (_flag == "2")
            {
                UnitVisibility = Visibility.Visible;
                _UnitWXinCom();
            }
            else
            {
                AccountsVisibility = Visibility.Visible;
                //查询消费账户
                if (AccountsOrders.GroupMark == "1")
                {
                    AllAccounts = HotelConnect.QueryConRoomTHAccounts(new THAccounts { _rela_code = AccountsOrders.RelaCode });
                }
                else
                {
                    AllAccounts = HotelConnect.SearchRefundAccounts(new THAccounts { _no = AccountsOrders._order_no });
                }
                // Only WeChat collection entries are candidates on this path.
                var strlist = AllAccounts.Where(p => p.ThAccount._business_type == Constants.YYXM_JS_SK_WXinPay).ToList();
                //遍历消费账户

                foreach (var item in strlist)
                {
                    //遍历剩余账户金额
                    float? collectionMoney = 0;
                    var box = AllAccounts.Where(x => x.ThAccount._rich_id == item.ThAccount._id).ToList();
                    if (box.Any())
                    {
                        box.ForEach(x => collectionMoney += x.ThAccount._money);

                        item.CanRefund = item.ThAccount._money - collectionMoney;
                        item.CanRefund = Convert.ToSingle(Math.Round((double)item.CanRefund, 2));
                    }
                    else
                    {
                        item.CanRefund = item.ThAccount._money;
                        item.CanRefund = Convert.ToSingle(Math.Round((double)item.CanRefund, 2));
                    }
                    //小于0不允许退款
                    if (item.CanRefund > 0 && item.CanRefund != null)
                    {
                        AccountList.Add(item);
                    }
                }
            }
            if (AccountList.Any())
            {
                SelectAccountItems = AccountList[0];
                // Same rule as in _AliCom: the smaller of the remaining amount and Ye, or
                // CanRefund if either is null.
                RefundMoney = _SelectAccountItems.CanRefund >= AccountsOrders.Ye && _SelectAccountItems.CanRefund != null && AccountsOrders.Ye != null ? (double?)AccountsOrders.Ye : (double?)_SelectAccountItems.CanRefund;
                RefundMoney = Math.Round((double)RefundMoney, 2);
                CanRefundMoney = Math.Round((double)_SelectAccountItems.CanRefund, 2);
            }
            else
            {
                WinHeight = 277;
                UnitVisibility = Visibility.Collapsed;
                AccountsVisibility = Visibility.Collapsed;
                RefundMoney = 0;
                CanRefundMoney = RefundMoney;
            }

        }


        //单位结算微信退款
        void _UnitWXinCom()
        {
            // Same as the Alipay unit path, but filtered on the WeChat unit-settlement business
            // type.
            ObservableCollection<RefundAccounts> refundAccountlist = new ObservableCollection<RefundAccounts>();
            ObservableCollection<AClearingModel> unitAccount = HotelConnect.SelectUnitAccount(new THUnitAccount { _account_book_code = AccountsOrders._medi_code, _custom_acc = AccountsOrders.CustomAccNo, _hotel_code = Common.User.GetUser()._hotel_code });
            var foreachAccounts = unitAccount.Where(p => p._UnitAccount._business_type == "YW-DWJS-SK-WeChatPay").ToList();

            foreach (var item in foreachAccounts)
            {
                RefundAccounts ofreachitem = new RefundAccounts();
                ofreachitem.ThUnitAccount = item._UnitAccount;
                refundAccountlist.Add(ofreachitem);
            }
            //遍历消费账户
            foreach (var item in refundAccountlist)
            {
                //遍历剩余账户金额
                float? collectionMoney = 0;
                var box = unitAccount.ToList().Where(x => x._UnitAccount._rich_id == item.ThUnitAccount._id).ToList();
                if (box.Any())
                {
                    box.ForEach(x => collectionMoney += x._UnitAccount._money);
                    item.CanRefund = item.ThUnitAccount._money - collectionMoney;
                    item.CanRefund = Convert.ToSingle(Math.Round((double)item.CanRefund, 2));
                }
                else
                {
                    item.CanRefund = item.ThUnitAccount._money;
                    item.CanRefund = Convert.ToSingle(Math.Round((double)item.CanRefund, 2));
                }
                //小于0不允许退款
                if (item.CanRefund > 0 && item.CanRefund != null)
                {
                    AccountList.Add(item);
                }
            }
        }
        #endregion

        #region 取消
        private RelayCommand _CancelCommand;
        /// <summary>
        /// 取消命令
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return _CancelCommand ?? (_CancelCommand = new RelayCommand(param => _CancelCom()));
            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void _CancelCom()
        {
            // Sends "Close" only to messenger recipients of type RefundManageWindow; the Cancel
            // command and the successful server-side refunds shut the dialog this way.
            Messenger.Default.Send<string, RefundManageWindow>("Close");
        }
        #endregion
        #endregion

        #region 属性
        #region 支付方式
        //现金退款
        private bool _isCash;
        /// <summary>
        /// The IsCash, IsAli and IsWXin setters do not clear one another; SaveAccounts checks cash
        /// first, then Alipay, then WeChat.
        /// </summary>
        public bool IsCash
        {
            get { return _isCash; }
            set
            {
                _isCash = value;
                RaisePropertyChanged("IsCash");
            }
        }

        //支付宝退款
        private bool _isAli;
        public bool IsAli
        {
            get { return _isAli; }
            set
            {
                _isAli = value;
                RaisePropertyChanged("IsAli");
            }
        }

        //微信退款
        private bool _isWXin;
        public bool IsWXin
        {
            get { return _isWXin; }
            set
            {
                _isWXin = value;
                RaisePropertyChanged("IsWXin");
            }
        }



        /// <summary>
        /// 返回结果
        /// </summary>
        private string _RefundResult;
        /// <summary>
        /// Status text for online refunds: it is cleared on each method switch, set to an
        /// in-progress text while the worker runs, then replaced by the service reply or a failure
        /// text.
        /// </summary>
        public string RefundResult
        {
            get { return _RefundResult; }
            set
            {
                _RefundResult = value;
                RaisePropertyChanged("RefundResult");
            }
        }


        /// <summary>
        /// The amount SaveAccounts will refund; it must be above 0 and not above CanRefundMoney.
        /// </summary>
        private double? _refundMoney;
        /// <summary>
        /// 退款金额
        /// </summary>
        public double? RefundMoney
        {
            get { return _refundMoney; }
            set
            {
                _refundMoney = value;
                RaisePropertyChanged("RefundMoney");
            }
        }
        #endregion

        #region 分单退款补充
        /// <summary>
        /// 窗体高度
        /// </summary>
        public double? WinHeight
        {
            get { return _WinHeight; }
            set
            {
                _WinHeight = value;
                RaisePropertyChanged("WinHeight");
            }
        }

        private string _remark;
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

        private AccountsOrder _accountsOrders;
        /// <summary>
        /// 显示属性
        /// </summary>
        public AccountsOrder AccountsOrders
        {
            get
            {
                // Lazily creates an empty order, so reads through AccountsOrders never return
                // null.
                if (_accountsOrders == null)
                    _accountsOrders = new AccountsOrder();
                return _accountsOrders;
            }
            set
            {
                _accountsOrders = value;
                RaisePropertyChanged("AccountsOrders");
            }
        }

        /// <summary>
        /// 账户列表可视
        /// </summary>
        public Visibility AccountsVisibility
        {
            get { return _accountsVisibility; }
            set
            {
                _accountsVisibility = value;
                RaisePropertyChanged("AccountsVisibility");
            }
        }

        /// <summary>
        /// 单位账户列表可视
        /// </summary>
        public Visibility UnitVisibility
        {
            get { return _unitVisibility; }
            set
            {
                _unitVisibility = value;
                RaisePropertyChanged("UnitVisibility");
            }
        }

        private ObservableCollection<RefundAccounts> _AccountList;
        /// <summary>
        /// 账户列表
        /// </summary>
        public ObservableCollection<RefundAccounts> AccountList
        {
            get
            {
                // Created on first read so the commands can clear and fill the list without a null
                // check.
                if (_AccountList == null)
                {
                    _AccountList = new ObservableCollection<RefundAccounts>();
                }
                return _AccountList;
            }
            set
            {
                _AccountList = value;
                RaisePropertyChanged("AccountList");
            }
        }


        private RefundAccounts _SelectAccountItems;
        /// <summary>
        /// 选中的项
        /// </summary>
        public RefundAccounts SelectAccountItems
        {
            // Reading this property has side effects: when the selection has a CanRefund value, it
            // resets RefundMoney and CanRefundMoney from it and copies the selection into
            // SelectRefundAccounts.
            get
            {
                if (_SelectAccountItems != null)
                {
                    if (_SelectAccountItems.CanRefund != null)
                    {
                        // Any other value held in RefundMoney is replaced by this default each
                        // time the getter runs.
                        RefundMoney = _SelectAccountItems.CanRefund >= AccountsOrders.Ye && _SelectAccountItems.CanRefund != null && AccountsOrders.Ye != null ? (double?)AccountsOrders.Ye : (double?)_SelectAccountItems.CanRefund;
                        RefundMoney = Math.Round((double)RefundMoney, 2);
                        CanRefundMoney = Math.Round((double)_SelectAccountItems.CanRefund, 2);
                    }
                }
                // Runs on every read, even when nothing is selected, in which case the worker sees
                // null.
                SelectRefundAccounts = _SelectAccountItems;
                return _SelectAccountItems;
            }
            set
            {
                // The setter only stores and notifies; the amounts are recalculated on the next
                // read.
                _SelectAccountItems = value;
                RaisePropertyChanged("SelectAccountItems");
            }
        }

        private ObservableCollection<Accounts> _AddAccountsList = new ObservableCollection<Accounts>();
        /// <summary>
        /// 增加对象
        /// </summary>
        public ObservableCollection<Accounts> AddAccountsList
        {
            get { return _AddAccountsList; }
            set
            {
                _AddAccountsList = value;
                RaisePropertyChanged("AddAccountsList");
            }
        }

        /// <summary>
        /// Backing list for unit-mode refund records. It is created on first read of
        /// UnitAddAccountsList, and new records are inserted at index 0.
        /// </summary>
        public ObservableCollection<THUnitAccount> _addUnitAccounts;
        /// <summary>
        /// 增加对象
        /// </summary>
        public ObservableCollection<THUnitAccount> UnitAddAccountsList
        {
            get
            {
                if (_addUnitAccounts == null)
                {
                    _addUnitAccounts = new ObservableCollection<THUnitAccount>();
                }
                return _addUnitAccounts;
            }
            set
            {
                _addUnitAccounts = value;
                RaisePropertyChanged("UnitAddAccountsList");
            }
        }
        #endregion
        #endregion

        #region 方法
        /// <summary>
        /// 退款确认
        /// </summary>
        /// <returns></returns>
        public bool SaveAccounts()
        {
            #region 判断退款金额
            // A null amount is rejected by the explicit null check, since the lifted <= comparison
            // is false for null.
            if (RefundMoney <= 0 || RefundMoney == null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "可退金额要大于0" });
                return false;
            }
            // The limit comes from CashRefresh or from the selected account's remaining amount.
            if (CanRefundMoney < RefundMoney)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "余额不足,不允许退款!" });
                return false;
            }
            #endregion

            if (IsAli || IsWXin)
            {
                // Saves the amount before reading SelectAccountItems, because that getter
                // recomputes RefundMoney; restoring it afterwards keeps the chosen amount. The
                // read also refreshes SelectRefundAccounts for the worker.
                ActualRefundMoney = RefundMoney;
                if (SelectAccountItems == null)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "选中项不能为空!" });
                    return false;
                }
                RefundMoney = ActualRefundMoney;
            }

            string YYXM_JS_XJ = "";
            string ZFFS_XJ = "";
            string YYXM_JS_XJ_Name = "";
            // Current shift number, fetched once and stamped on the cash refund records.
            string shiftCode = HotelConnect.SearchHShiftNo();//班次
            string msg = "";

            #region 现金退款
            // Cash takes priority if more than one method flag is set, and every cash branch
            // returns.
            if (IsCash)
            {
                // Mode "1" only records the refund locally: it inserts an Accounts entry at the
                // top of the caller's list and adjusts the order totals, without calling the
                // refund service or closing the window.
                if (_flag == "1")
                {
                    //状态
                    YYXM_JS_XJ = Constants.YYXM_JS_TK_XJ;
                    YYXM_JS_XJ_Name = "现金退款";
                    //支付方式编码
                    ZFFS_XJ = Constants.ZFFS_XJ;
                    // Looks up the display name for the cash refund business code.
                    THSettlement thsettement = HotelConnect.SearchHSettlement(new THSettlement { _code = YYXM_JS_XJ }).FirstOrDefault();
                    string settleName = thsettement._name;
                    string PayName = Constants.ZFFS_XJ_Name;
                    AddAccountsList.Insert(0, new Accounts { _money = Convert.ToSingle(RefundMoney), _no = AccountsOrders._order_no, _room_no = AccountsOrders._room_no, _business_type = YYXM_JS_XJ, _business_detail = YYXM_JS_XJ_Name, _payment_method = ZFFS_XJ, _remark = Remark, _creater = Common.User.GetUser()._user_id, BusinessName = settleName, _class_no = shiftCode, _room_code = AccountsOrders._room_code, PayName = PayName, _archives_no = AccountsOrders._archives_no, _num = 1 });
                    // Zsk and Ye are reduced by the refund amount as a float, and IsVerifyPassword
                    // is set to true, as on every successful path.
                    AccountsOrders.Zsk = AccountsOrders.Zsk - Convert.ToSingle(RefundMoney);
                    AccountsOrders.Ye = AccountsOrders.Ye - Convert.ToSingle(RefundMoney);
                    AccountsOrders.IsVerifyPassword = true;
                    return true;
                }
                // Mode "2" records a unit cash refund whose _rich_id points at the order's _id,
                // again only in a local list.
                if (_flag == "2")
                {
                    YYXM_JS_XJ = "YW-DWJS-TK-XJ";
                    YYXM_JS_XJ_Name = "现金退款";
                    ZFFS_XJ = Constants.ZFFS_XJ;
                    THSettlement thsettement = HotelConnect.SearchHSettlement(new THSettlement { _code = YYXM_JS_XJ }).FirstOrDefault();
                    string settleName = thsettement._name;
                    string PayName = Constants.ZFFS_XJ_Name;
                    // Unlike mode "1", this record's remark is fixed text and the user's Remark is
                    // not used.
                    UnitAddAccountsList.Insert(0, new THUnitAccount { _business_type = YYXM_JS_XJ, _business_detail = YYXM_JS_XJ_Name, _money = Convert.ToSingle(RefundMoney), _class_no = shiftCode, _remark = "现金退款", _rich_id = AccountsOrders._id });
                    AccountsOrders.Zsk = AccountsOrders.Zsk - Convert.ToSingle(RefundMoney);
                    AccountsOrders.Ye = AccountsOrders.Ye - Convert.ToSingle(RefundMoney);
                    AccountsOrders.IsVerifyPassword = true;
                    return true;
                }

                //状态
                YYXM_JS_XJ = Constants.YYXM_JS_TK_XJ;
                YYXM_JS_XJ_Name = "现金退款";
                //支付方式编码
                ZFFS_XJ = Constants.ZFFS_XJ;
                // Other modes post the refund immediately; _no falls back to RelaCode when the
                // order number is null.
                THAccounts thaccouts = new THAccounts { _money = Convert.ToSingle(RefundMoney), _no = AccountsOrders._order_no ?? AccountsOrders.RelaCode, _room_no = AccountsOrders._room_no, _business_type = YYXM_JS_XJ, _business_detail = YYXM_JS_XJ_Name, _class_no = shiftCode, _payment_method = ZFFS_XJ, _remark = Remark, _archives_no = AccountsOrders._archives_no, _creater = Common.User.GetUser()._user_id, _num = 1 };
                // The returned text is shown whatever it says; only an exact match with
                // Constants.SUCCESS counts as success.
                msg = HotelConnect.RefundHAccounts(thaccouts);
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = msg });
                if (msg.Equals(Constants.SUCCESS))
                {
                    AccountsOrders.Zsk = AccountsOrders.Zsk - Convert.ToSingle(RefundMoney);
                    AccountsOrders.Ye = AccountsOrders.Ye - Convert.ToSingle(RefundMoney);
                    AccountsOrders.IsVerifyPassword = true;
                    _CancelCom();
                    return true;
                }
                return false;

            }
            #endregion

            #region 支付宝退款
            // Online refunds return true as soon as the worker starts; the outcome arrives later
            // through RefundResult and a message box.
            if (IsAli)
            {
                RefundResult = "退款中，请稍等。。。";
                // Both online methods use the same DoWork handler, which branches on IsAli and
                // IsWXin again.
                BackgroundWorker backgroundWorker = new BackgroundWorker();
                backgroundWorker.DoWork += OnBackgroundWorkerDoWork;
                backgroundWorker.RunWorkerCompleted += OnBackgroundWorkerRunWorkerCompleted;
                backgroundWorker.RunWorkerAsync();
                return true;
            }
            #endregion

            #region 微信退款
            if (IsWXin)
            {
                RefundResult = "退款中，请稍等。。。";
                BackgroundWorker backgroundWorker = new BackgroundWorker();
                backgroundWorker.DoWork += OnBackgroundWorkerDoWork;
                backgroundWorker.RunWorkerCompleted += OnBackgroundWorkerRunWorkerCompleted;
                backgroundWorker.RunWorkerAsync();
                return true;

            }
            #endregion

            // Reached only when no method flag is set.
            return true;
        }



        #region 方法
        /// <summary>
        /// 现金退款金额刷新
        /// </summary>
        private void CashRefresh()
        {
            WinHeight = 277;
            // Two system constants adjust the limit below: "Y-YH" governs the Yhk part, and
            // "Y-WXZFB-TX" governs the WeChat and Alipay parts. A first value of "0" removes that
            // part.
            var sysconstant = HotelConnect.SearchHSysConstant(new THSysConstant { _code = "Y-YH" }).FirstOrDefault();
            var sysconstant2 = HotelConnect.SearchHSysConstant(new THSysConstant { _code = "Y-WXZFB-TX" }).FirstOrDefault();

            // A negative or null balance becomes 0.
            double? balance = AccountsOrders.Ye > 0 && AccountsOrders.Ye != null ? AccountsOrders.Ye : 0;

            // The limit starts as the sum of Xj, Yhk, WxPAY and ZfbPay, with a null Xj or Yhk
            // counted as 0. Example: 200 + 50 + 30 + 20 = 300.
            CanRefundMoney = ((AccountsOrders.Xj != null ? (float)AccountsOrders.Xj : 0) + (AccountsOrders.Yhk != null ? (float)AccountsOrders.Yhk : 0) + Convert.ToSingle(AccountsOrders.WxPAY) + Convert.ToSingle(AccountsOrders.ZfbPay));



            // Proposes the whole balance; since balance is never below 0, this always assigns
            // balance.
            RefundMoney = balance < 0 ? 0 : (double?)balance;
            //优惠卷固定值时可退最大金额
            if (sysconstant != null && sysconstant._first_value == "0")
            {
                // Example: 300 - 50 = 250. If either operand is null the difference is null, and
                // the limit becomes 0.
                CanRefundMoney = (CanRefundMoney - AccountsOrders.Yhk) ?? 0;
            }
            if (sysconstant2 != null && sysconstant2._first_value == "0")
            {
                // Example: 250 - (30 + 20) = 200.
                CanRefundMoney = (CanRefundMoney - (Convert.ToSingle(AccountsOrders.WxPAY) + Convert.ToSingle(AccountsOrders.ZfbPay)));
            }
            // Raises RefundMoney to the balance when it is lower or null.
            if (!(RefundMoney >= balance))
            {
                RefundMoney = balance;
            }
            // Both values are rounded to two decimals, and SaveAccounts compares these rounded
            // figures.
            RefundMoney = Math.Round((double)RefundMoney, 2);
            CanRefundMoney = Math.Round((double)CanRefundMoney, 2);
        }

        void OnBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Detaches both handlers once the worker finishes, so the finished worker no longer
            // references this view model.
            BackgroundWorker backgroundWorker = sender as BackgroundWorker;
            backgroundWorker.DoWork -= OnBackgroundWorkerDoWork;
            backgroundWorker.RunWorkerCompleted -= OnBackgroundWorkerRunWorkerCompleted;
        }

        /// <summary>
        /// Runs on a worker thread, so message boxes and the Close message go through the
        /// application dispatcher. The Alipay and WeChat branches follow the same steps.
        /// </summary>
        void OnBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            string msg = "";
            #region 支付宝退款
            if (IsAli)
            {
                try
                {
                    if (_flag == "2")
                    {
                        // The payment service takes a THAccounts, so in mode "2" a new one carries
                        // the unit record in _hUnitAccount.
                        SelectRefundAccounts.ThAccount = new THAccounts();
                        SelectRefundAccounts.ThAccount._hUnitAccount = SelectRefundAccounts.ThUnitAccount;
                    }
                    // Sends ActualRefundMoney, the amount captured in SaveAccounts, together with
                    // the remark.
                    msg = HotelConnect.AliPayRefund(SelectRefundAccounts.ThAccount, (double)ActualRefundMoney, Remark);
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = msg });
                    }));
                }
                catch (Exception)
                {
                    // On an exception msg keeps its last value, which is an empty string if the
                    // service call itself threw, so the success test below fails.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = msg });
                    }));
                }
                // Success is judged from the reply text alone; any other reply, including an empty
                // one, leads to the failure text.
                if (msg.StartsWith("退款成功") && msg.EndsWith("元"))
                {
                    if (_flag == "2")
                    {
                        // The unit refund record points at the refunded payment through _rich_id,
                        // the same link that the remaining-amount calculation sums over.
                        UnitAddAccountsList.Insert(0, new THUnitAccount { _id = 0, _business_type = "YW-DWJS-TK-AliPay", _business_detail = "支付宝退款", _money = Convert.ToSingle(RefundMoney), _remark = Remark, _rich_id = SelectRefundAccounts.ThUnitAccount._id });
                    }

                    RefundResult = msg;

                    //修改账户余额,挂账余额
                    AccountsOrders.Zsk = AccountsOrders.Zsk - Convert.ToSingle(RefundMoney);
                    AccountsOrders.Ye = AccountsOrders.Ye - Convert.ToSingle(RefundMoney);
                    AccountsOrders.IsVerifyPassword = true;
                    // Close is sent on the UI thread through the dispatcher.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        _CancelCom();
                    }));
                    return;
                }
                RefundResult = "退款失败";
                return;
            }
            #endregion

            #region 微信退款
            if (IsWXin)
            {
                try
                {
                    if (_flag == "2")
                    {
                        SelectRefundAccounts.ThAccount = new THAccounts();
                        SelectRefundAccounts.ThAccount._hUnitAccount = SelectRefundAccounts.ThUnitAccount;
                    }
                    // Same call pattern as above, using the WeChat refund service.
                    msg = HotelConnect.WeChatPayRefund(SelectRefundAccounts.ThAccount, (double)ActualRefundMoney, Remark);
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = msg });
                    }));
                }
                catch (Exception)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = msg });
                    }));
                }
                if (msg.StartsWith("退款成功") && msg.EndsWith("元"))
                {
                    if (_flag == "2")
                    {
                        UnitAddAccountsList.Insert(0, new THUnitAccount { _id = 0, _business_type = "YW-DWJS-TK-WeChatPay", _business_detail = "微信退款", _money = Convert.ToSingle(RefundMoney), _remark = Remark, _rich_id = SelectRefundAccounts.ThUnitAccount._id });
                    }

                    RefundResult = msg;

                    //修改账户余额,挂账余额
                    AccountsOrders.Zsk = AccountsOrders.Zsk - Convert.ToSingle(RefundMoney);
                    AccountsOrders.Ye = AccountsOrders.Ye - Convert.ToSingle(RefundMoney);
                    AccountsOrders.IsVerifyPassword = true;
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        _CancelCom();
                    }));
                    return;
                }
                // Unlike the Alipay branch, failure here ends by falling through to the end of the
                // method.
                RefundResult = "退款失败";
            }

            #endregion
        }
        #endregion
        #endregion
    }
}
