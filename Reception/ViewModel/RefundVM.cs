/*
 * Records a cash or bank-card refund against a guest's order account. The constructor adds up the
 * cash amounts already in the shared entry list, plus bank-card amounts when system setting "Y-YH"
 * has first value "1", and selects cash as the default method. SaveHandle checks the amount
 * against the refundable limit for the chosen method and looks up the settlement name. Depending
 * on the flag, it prepends a local pre-swipe entry ("1"), posts through
 * HotelConnect.RefundHAccounts and reports whether the account balances ("#"), or posts without
 * that report (any other flag). Zsk and Ye drop by the refund only on the local path or after
 * server success.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Common;
using Common.Event;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using Common.ViewModelBase;
using Model.HotelModels;

namespace Reception.ViewModel
{
    public class RefundVM : BaseViewModel
    {
        #region 字段

        private AccountsOrder _accountsOrders;
        private THAccounts _addHAccounts;
        private bool _isAdd;
        private bool _isCash;
        private bool _isBank;
        private ObservableCollection<Accounts> _addAccounts;
        /// <summary>
        /// Net cash in the list: cash receipts and deposits add, cash refunds subtract; SaveHandle
        /// adds it to Xj for the cash limit.
        /// </summary>
        public float addAccountXJZfRedSum = 0;

        /// <summary>
        /// Bank-card receipts and deposits in the list, counted only when setting "Y-YH" is "1";
        /// used in the cash limit on that setting.
        /// </summary>
        public float addAccountYHKZfRedSum = 0;
        #endregion

        #region 实例化

        public RefundVM(AccountsOrder accountsorder, THAccounts addHAccounts, ObservableCollection<Accounts> accountlist)
        {
            AddAccountsList = accountlist;
            AccountsOrders = accountsorder;
            // The setting is read here and again in SaveHandle, so a change in between alters the
            // limit formula there but not these sums.
            var isOpenCredit = HotelConnect.SearchHSysConstant(new THSysConstant { _code = "Y-YH" }).FirstOrDefault();
            if (accountlist.Count > 0)
            {
                foreach (Accounts accounts in accountlist)
                {
                    // Other business types are ignored. Each matching entry needs an amount, since
                    // .Value is read. Example: cash receipt 100, cash deposit 50, cash refund 30
                    // gives a cash sum of 120.
                    switch (accounts._business_type)
                    {
                        case "YW-JS-SK-XJ":
                        case "YW-JS-YJ-XJ":
                            addAccountXJZfRedSum = addAccountXJZfRedSum + accounts._money.Value;
                            break;
                        case "YW-JS-TK-XJ":
                            addAccountXJZfRedSum = addAccountXJZfRedSum - accounts._money.Value;
                            break;
                        case "YW-JS-SK-YHK":
                        case "YW-JS-YJ-YHK":
                            if (isOpenCredit != null && isOpenCredit._first_value == "1")
                            {
                                addAccountYHKZfRedSum = addAccountYHKZfRedSum + accounts._money.Value;
                            }
                            break;
                    }
                }
            }
            // Cash is the default refund method; the setter also raises PropertyChanged.
            IsCash = true;
        }

        #endregion
        #region 业务逻辑
        /// <summary>
        /// 保存处理
        /// </summary>
        public bool SaveHandle(string flag, ref string res)
        {
            // Same minimum as the waiver: null or under 0.01 is refused.
            if (AddHAccounts._money == null || AddHAccounts._money < 0.01)
            {
                CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs { Message = "金额要大于0" });
                return false;
            }
            string businessStr = "", payStr = "", businessDetail = "", businessName = "", payName = "";
            if (IsCash)
            {
                float AddhkQxSum = (AccountsOrders.Xj ?? 0) + addAccountXJZfRedSum;
                var isOpenCredit = HotelConnect.SearchHSysConstant(new THSysConstant { _code = "Y-YH" }).FirstOrDefault();
                if (isOpenCredit != null && isOpenCredit._first_value == "1")
                {
                    // With setting "Y-YH" on, bank-card money can also be refunded as cash.
                    // Example: Xj 200, cash sum 50 gives a limit of 250; adding Yhk 100 and bank
                    // sum 30 gives 380.
                    AddhkQxSum = (AccountsOrders.Xj ?? 0) + (AccountsOrders.Yhk ?? 0) + addAccountXJZfRedSum + addAccountYHKZfRedSum;
                }
                if (AddHAccounts._money > AddhkQxSum)
                {
                    CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs { Message = "退款现金金额不能大于现金可退额" });
                    return false;
                }
                businessStr = Common.Constants.YYXM_JS_TK_XJ;
                payStr = Common.Constants.ZFFS_XJ;
                businessDetail = "现金退款";
                var businessType = HotelConnect.SearchHSettlement(new THSettlement { _code = businessStr }).FirstOrDefault();
                // Reads _name from the first settlement with this code, so one must exist.
                businessName = businessType._name;
                payName = Common.Constants.ZFFS_XJ_Name;
            }
            else if (IsBank)
            {
                // The bank-card limit is Yhk alone; the sums from the list are not added.
                if (AddHAccounts._money > (AccountsOrders.Yhk ?? 0))
                {
                    CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs { Message = "退款银行卡金额不能大于银行卡可退额" });
                    return false;
                }
                businessStr = Common.Constants.YYXM_JS_TK_YHK;
                payStr = Common.Constants.ZFFS_YHK;
                businessDetail = "银行卡退款";
                var businessType = HotelConnect.SearchHSettlement(new THSettlement { _code = businessStr }).FirstOrDefault();
                businessName = businessType._name;
                payName = Common.Constants.ZFFS_YHK_Name;
            }


            // Zsk and Zxf become 0 so the subtractions below work; Ye is not zeroed, so a null Ye
            // stays null after subtraction.
            if (AccountsOrders.Zsk == null)
            {
                AccountsOrders.Zsk = 0;
            }
            if (AccountsOrders.Zxf == null)
            {
                AccountsOrders.Zxf = 0;
            }
            //获取班次号
            string classNo = HotelConnect.SearchHShiftNo();
            // Local pre-swipe: no server call; _no takes the order number only, without the
            // RelaCode fallback used when posting.
            if (flag.Equals("1"))
            {
                //预刷
                AddAccountsList.Insert(0, new Accounts
                {
                    _id = AddHAccounts._id,
                    _money = AddHAccounts._money,
                    _no = AccountsOrders._order_no,
                    _room_no = AccountsOrders._room_no,
                    _business_type = businessStr,
                    _business_detail = businessDetail,
                    _payment_method = payStr,
                    _remark = AddHAccounts._remark,
                    _custom_acc_no = AddHAccounts._custom_acc_no,
                    _creater = User.GetUser()._user_id,
                    BusinessName = businessName,
                    _class_no = classNo,
                    _room_code = AccountsOrders._room_code,
                    PayName = payName,
                    _archives_no = AccountsOrders._archives_no,
                    _num = 1
                });

                // Totals drop at once; Ye is reduced by the refund rather than recomputed from Zsk
                // and Zxf.
                AccountsOrders.Zsk = AccountsOrders.Zsk - AddHAccounts._money;
                AccountsOrders.Ye = AccountsOrders.Ye - AddHAccounts._money;

                AccountsOrders.IsVerifyPassword = true;
                return true;
            }
            else if (flag.Equals("#"))
            {//保存账项
                // The "#" path omits _id but carries _room_code, unlike the final branch.
                THAccounts accounts = new THAccounts
                {
                    _money = AddHAccounts._money,
                    _no = AccountsOrders._order_no ?? AccountsOrders.RelaCode,
                    _room_no = AccountsOrders._room_no,
                    _room_code = AccountsOrders._room_code,
                    _business_type = businessStr,
                    _business_detail = businessDetail,
                    _class_no = classNo,
                    _payment_method = payStr,
                    _remark = AddHAccounts._remark,
                    _archives_no = AccountsOrders._archives_no,
                    _creater = User.GetUser()._user_id,
                    _num = 1
                };
                string KQ = HotelConnect.RefundHAccounts(accounts);
                // The reply is shown whether or not it reports success.
                CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs { Message = KQ });
                if (KQ.Equals(Common.Constants.SUCCESS))
                {
                    AccountsOrders.Zsk = AccountsOrders.Zsk - AddHAccounts._money;
                    AccountsOrders.Ye = AccountsOrders.Ye - AddHAccounts._money;
                    // Exact comparison with zero. Example: Ye 100, refund 100 gives 0 and "账务已平";
                    // refund 99.5 gives "账务未平". On failure and on other flags res is not set.
                    if (AccountsOrders.Ye == 0)
                    {
                        res = "账务已平";
                    }
                    else
                    {
                        res = "账务未平";
                    }
                    AccountsOrders.IsVerifyPassword = true;
                    return true;
                }
                // The totals were not touched before the call, so a failure leaves nothing to
                // undo.
                return false;
            }
            else
            {
                // Any other flag posts with _id but without _room_code and does not set res.
                THAccounts accounts = new THAccounts
                {
                    _id = AddHAccounts._id,
                    _money = AddHAccounts._money,
                    _no = AccountsOrders._order_no ?? AccountsOrders.RelaCode,
                    _room_no = AccountsOrders._room_no,
                    _business_type = businessStr,
                    _business_detail = businessDetail,
                    _class_no = classNo,
                    _payment_method = payStr,
                    _remark = AddHAccounts._remark,
                    _archives_no = AccountsOrders._archives_no,
                    _creater = User.GetUser()._user_id,
                    _num = 1
                };
                string KQ = HotelConnect.RefundHAccounts(accounts);
                CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs { Message = KQ });
                if (KQ.Equals(Common.Constants.SUCCESS))
                {
                    AccountsOrders.Zsk = AccountsOrders.Zsk - AddHAccounts._money;
                    AccountsOrders.Ye = AccountsOrders.Ye - AddHAccounts._money;
                    AccountsOrders.IsVerifyPassword = true;
                    return true;
                }
                return false;
            }
        }
        #endregion
        #region 属性

        /// <summary>
        /// 订单信息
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

        /// <summary>
        /// 添加账目
        /// </summary>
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

        //是否可添加账目信息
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
        /// 是否现金退款
        /// </summary>
        public bool IsCash
        {
            // SaveHandle tests IsCash first, so cash rules apply if both flags are true; if
            // neither is set, it goes on with empty codes and names.
            get { return _isCash; }
            set
            {
                _isCash = value;
                RaisePropertyChanged("IsCash");
            }
        }
        /// <summary>
        /// 是否银行卡退款
        /// </summary>
        public bool IsBank
        {
            get { return _isBank; }
            set
            {
                _isBank = value;
                RaisePropertyChanged("IsBank");
            }
        }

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
    }
}
