/*
 * Records a waiver ("免单") against a guest's order account. The constructor takes the caller's
 * order and entry list and pre-fills the waiver amount with what the order balance shows as owed.
 * SaveHandle checks that amount against the sum still open for settlement and adds it into the
 * order's totals. It then either puts a pre-swipe entry at the top of the shared list, or sends
 * the record through HotelConnect and rolls the totals back if the server does not return success.
 */
using System.Collections.ObjectModel;
using Common;
using Common.Event;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Common.ViewModelBase;
using Model.HotelModels;

namespace Reception.ViewModel
{
    public class FreeVM : BaseViewModel
    {
        #region 字段

        /// <summary>
        /// Order whose totals SaveHandle reads and changes in place; it is the object passed to the
        /// constructor, so the caller sees every change.
        /// </summary>
        private AccountsOrder _accountsOrders;
        private THAccounts _addHAccounts;
        private bool _isAdd;
        /// <summary>
        /// Entry list shared with the caller; pre-swipe waivers are inserted at its front.
        /// </summary>
        private ObservableCollection<Accounts> _addAccounts;

        #endregion

        #region 实例化

        public FreeVM(AccountsOrder accountsorder, THAccounts addHAccounts, ObservableCollection<Accounts> accountlist)
        {
            AddAccountsList = accountlist;
            AccountsOrders = accountsorder;
            // A negative balance means money is owed, so its magnitude becomes the default waiver;
            // a zero, positive or null balance gives 0. Example: Ye = -120 gives 120, Ye = 35
            // gives 0. Reading AddHAccounts here creates it through the lazy getter.
            AddHAccounts._money = (-AccountsOrders.Ye) > 0 ? (-AccountsOrders.Ye) : 0;
        }
        #region 业务逻辑
        /// <summary>
        /// 保存处理
        /// </summary>
        public bool SaveHandle(string flag)
        {
            // Rejects a missing amount or anything under 0.01, the smallest amount in two-decimal
            // money.
            if (AddHAccounts._money == null || AddHAccounts._money < 0.01)
            {
                CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs { Message = "金额要大于0" });
                return false;
            }
            // The ceiling for a waiver is consumption plus Totalys, less Hyk and Qtsk already
            // received, with missing values counted as 0. Example: 300 + 0 - 100 - 50 = 150, so
            // 150 passes and 200 is refused.
            float KJ = (AccountsOrders.Zxf ?? 0) + (AccountsOrders.Totalys ?? 0) - (AccountsOrders.Hyk ?? 0) - (AccountsOrders.Qtsk ?? 0);
            if (AddHAccounts._money > KJ)
            {
                CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs { Message = "免单不能大于当前结算额度" });
                return false;
            }
            string businessStr = "", payStr = "";

            businessStr = Common.Constants.YYXM_JS_MD;
            payStr = Common.Constants.ZFFS_QT;
            var businessDetail = "免单";
            // Nulls become 0 so the sums below don't come out null; this runs before the snapshot,
            // so a rollback restores 0 rather than null.
            if (AccountsOrders.Zsk == null)
            {
                AccountsOrders.Zsk = 0;
            }
            if (AccountsOrders.Zxf == null)
            {
                AccountsOrders.Zxf = 0;
            }
            // Snapshot used to undo the total changes if the server rejects the waiver.
            var oldZsk = AccountsOrders.Zsk;
            var oldQtsk = AccountsOrders.Qtsk;
            var oldYe = AccountsOrders.Ye;
            AccountsOrders.Zsk = AccountsOrders.Zsk + AddHAccounts._money;
            AccountsOrders.Qtsk = (AccountsOrders.Qtsk ?? 0) + AddHAccounts._money;
            // Ye is recomputed from the totals rather than adjusted, then rounded to two decimals.
            // Example: Zsk 100 + 50 = 150, Zxf 300, Totalys 0 gives Ye = -150.
            AccountsOrders.Ye = (float)System.Math.Round((float)(AccountsOrders.Zsk - AccountsOrders.Zxf - (AccountsOrders.Totalys ?? 0)), 2);

            string classNo = HotelConnect.SearchHShiftNo();
            // Flag "1" is a local pre-swipe: no server call is made and the updated totals are
            // kept.
            if (flag.Equals("1"))
            {
                //预刷
                AddAccountsList.Insert(0, new Accounts
                {
                    _id = AddHAccounts._id,
                    _money = AddHAccounts._money,
                    _no = AccountsOrders._order_no ?? AccountsOrders.RelaCode,
                    _room_no = AccountsOrders._room_no,
                    _business_type = businessStr,
                    _business_detail = businessDetail,
                    _remark = AddHAccounts._remark,
                    _payment_method = payStr,
                    _custom_acc_no = AddHAccounts._custom_acc_no,
                    _creater = User.GetUser()._user_id,
                    _class_no = classNo,
                    BusinessName = "免单",
                    _room_code = AccountsOrders._room_code,
                    _archives_no = AccountsOrders._archives_no,
                    _num = 1
                });
                AccountsOrders.IsVerifyPassword = true;
                return true;
            }
            else
            {
                // Same data as the pre-swipe entry except the BusinessName display text.
                THAccounts accounts = new THAccounts
                {
                    _id = AddHAccounts._id,
                    _money = AddHAccounts._money,
                    _no = AccountsOrders._order_no ?? AccountsOrders.RelaCode,
                    _room_no = AccountsOrders._room_no,
                    _business_type = businessStr,
                    _business_detail = businessDetail,
                    _remark = AddHAccounts._remark,
                    _payment_method = payStr,
                    _custom_acc_no = AddHAccounts._custom_acc_no,
                    _class_no = classNo,
                    _room_code = AccountsOrders._room_code,
                    _archives_no = AccountsOrders._archives_no,
                    _creater = User.GetUser()._user_id,
                    _num = 1
                };
                string KQ = HotelConnect.FreeHAccounts(accounts);
                // The server's reply is shown whether or not it reports success.
                CustomShowMessage.ShowMessage(null, new Common.Event.EventHandlerArgs { Message = KQ });
                if (KQ.Equals(Common.Constants.SUCCESS))
                {
                    AccountsOrders.IsVerifyPassword = true;
                    return true;
                }
                // A failed save puts Zsk, Qtsk and Ye back to their values before this call.
                AccountsOrders.Zsk = oldZsk;
                AccountsOrders.Qtsk = oldQtsk;
                AccountsOrders.Ye = oldYe;
                return false;
            }
        }
        #endregion

        #endregion

        #region 属性

        /// <summary>
        /// 订单信息
        /// </summary>
        public AccountsOrder AccountsOrders
        {
            get
            {
                // Lazy creation means this getter never returns null; the same pattern is used for
                // AddHAccounts and AddAccountsList.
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
        /// 添加优惠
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
