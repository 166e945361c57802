/*
 * Records a non-cash "other" payment against an order during settlement: a check, a voucher, a
 * custom settlement type, or a points payment. The constructor keeps the caller's order and
 * account list, loads the custom settlement types, selects check mode and prefills the amount with
 * the amount still owed. SaveHandle validates the amount for the selected mode and adds it to the
 * order's totals. It then either inserts a row into the shared account list (flag "1") or posts
 * the entry to the server, undoing the totals and any points deduction if the post fails.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Common.ViewModelBase;
using Model.UserModels;
using Model.HotelService;
using Model.HotelModels;
using Common.Event;
using Common;
using Model.ServiceConnect;

namespace Reception.ViewModel
{
    public class OtherVM : BaseViewModel
    {
        #region 属性

        private AccountsOrder _accountsOrders;
        private THAccounts _addHAccounts;
        private bool _isAdd;
        private bool _isCheck;
        private bool _isSecurities;
        private bool _isCustom;
        private bool _isIntegrafailure;
        private ObservableCollection<THSettlement> _settlementList;
        private THSettlement _selectSettlementItem;
        private ObservableCollection<Accounts> _addAccounts;

        #endregion

        #region 构造方法
        public OtherVM(AccountsOrder accountsorder,THAccounts addHAccounts,ObservableCollection<Accounts> accountlist)
        {
            AccountsOrders = accountsorder;
            // The list is kept by reference, so rows that SaveHandle inserts show up in the
            // caller's collection.
            AddAccountsList = accountlist;
            InitializeSettlementList();           
            IsCheck = true;
            // A negative Ye is treated as money owed, and its absolute value is prefilled: Ye =
            // -120.5 gives 120.5, while Ye = 30 or null gives 0. The order's selected balance gets
            // the same value.
            AddHAccounts._money = (AccountsOrders.Ye != null && -AccountsOrders.Ye > 0) ? -AccountsOrders.Ye : 0;
            AccountsOrders.SelectedAccountsBlance = (AccountsOrders.Ye != null && -AccountsOrders.Ye > 0) ? -AccountsOrders.Ye : 0;
        }
        #endregion

        #region 保存方法

        /// <summary>
        /// 保存
        /// </summary>
        /// <returns></returns>
        public bool SaveHandle(string flag)
        {
            // Rejects a missing amount or anything under one cent, for example 0.005.
            if (AddHAccounts._money == null||AddHAccounts._money<0.01)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "金额要大于0" });
                return false;
            }
            
            string businesstype = "" ;
            string paymethod = "";
            string businessdetail="";
            string businessname = "";
            // The mode flags are tested in this order, so if several are true the first wins. If
            // none is true, no branch runs and the business type, detail, name and payment method
            // stay empty.
            if (IsCheck)  //支票
            {
                // A check needs a number, because it becomes part of the business detail and the
                // custom account number.
                if (AddHAccounts._voucher_no == null || "".Equals(AddHAccounts._voucher_no))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "不能为空号" });
                    return false;
                }
               
                paymethod = Constants.ZFFS_QT;
                // The limit is Zxf + Totalys - Hyk - Qtsk, with nulls counted as 0. For example,
                // 500 + 100 - 200 - 50 = 350, so 350.01 is refused. The same limit is repeated in
                // each branch.
                if (AddHAccounts._money > (AccountsOrders.Zxf ?? 0) + (AccountsOrders.Totalys ?? 0) - (AccountsOrders.Hyk ?? 0) - (AccountsOrders.Qtsk ?? 0))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "支票不能大于当前结算额度" });
                    return false;
                }
               
                businesstype = Constants.YYXM_JS_ZP;
                businessdetail ="支票号：" + AddHAccounts._voucher_no;
                // The settlement record is looked up by its code only to get the display name
                // stored on the entry.
                THSettlement tHSettlement = Model.ServiceConnect.HotelConnect.SearchHSettlement(new THSettlement { _code = businesstype }).FirstOrDefault();
                businessname = tHSettlement._name;
            }
            else if (IsSecurities)  //代金卷
            {              
                paymethod = Constants.Paymethod17;

                if (AddHAccounts._money > (AccountsOrders.Zxf ?? 0) + (AccountsOrders.Totalys ?? 0) - (AccountsOrders.Hyk ?? 0) - (AccountsOrders.Qtsk ?? 0))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "代金券不能大于当前结算额度" });
                    return false;
                }
              
                businesstype = Constants.YYXM_JS_DJJ;
                businessdetail = "代金劵：" + AddHAccounts._voucher_no;
                THSettlement tHSettlement = Model.ServiceConnect.HotelConnect.SearchHSettlement(new THSettlement { _code = businesstype }).FirstOrDefault();
                businessname = tHSettlement._name;
            }
            else if (IsCustom)  //自定义
            {
                paymethod = Constants.ZFFS_QT;
                if (AddHAccounts._money > (AccountsOrders.Zxf ?? 0) + (AccountsOrders.Totalys ?? 0) - (AccountsOrders.Hyk ?? 0) - (AccountsOrders.Qtsk ?? 0))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "自定义收款不能大于当前结算额度" });
                    return false;
                }
              
                // The custom type and name come from the selected settlement item. Its getter
                // never returns null, so with an empty list these are read from a blank
                // THSettlement.
                businesstype = SelectSettlementItem._code;
                businessdetail = SelectSettlementItem._name + "收款";
                businessname = SelectSettlementItem._name;    
            }
            else if (IsIntegrafailure)  //积分卷
            {
                paymethod = Constants.ZFFS_HYK;
                // The member's remaining points are compared directly with the amount before any
                // points are deducted.
                if (AccountsOrders.RemainPoint < AddHAccounts._money)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "积分支付余额不足" });
                    return false;
                }             

                if (AddHAccounts._money > (AccountsOrders.Zxf ?? 0) + (AccountsOrders.Totalys ?? 0) - (AccountsOrders.Hyk ?? 0) - (AccountsOrders.Qtsk ?? 0))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "积分支付收款不能大于当前结算额度" });
                    return false;
                }
               
                // The amount is scaled by 100 and deducted at once (12.5 becomes -1250) before the
                // entry is saved. The server-save failure path below adds the same value back.
                float _money = Convert.ToSingle(AddHAccounts._money*100);
                HotelConnect.ChangeMemberPoint(AccountsOrders._order_no, AccountsOrders.CardNo, -_money, BigMemberTypeByIntegalType.减协议单位积分);

                businesstype = Constants.YYXM_JS_JFZF;
                businessdetail =  "积分支付会员卡号" + AccountsOrders.CardNo;
                THSettlement tHSettlement = Model.ServiceConnect.HotelConnect.SearchHSettlement(new THSettlement { _code = businesstype }).FirstOrDefault();
                businessname = tHSettlement._name;
            }

            // Null totals are set to 0 so the float casts in the balance calculation below do not
            // fail.
            if (AccountsOrders.Zsk == null)
            {
                AccountsOrders.Zsk = 0;
            }
            if (AccountsOrders.Zxf == null)
            {
                AccountsOrders.Zxf = 0;
            }
            // The amount is added to both the total received (Zsk) and the other-receipts total
            // (Qtsk). The balance is then Zsk - Zxf - Totalys, rounded to 2 places. For example,
            // Zsk 200 + 50 = 250 with Zxf 300 and Totalys 0 gives Ye = -50.
            AccountsOrders.Zsk = AccountsOrders.Zsk + AddHAccounts._money;
            AccountsOrders.Qtsk = (AccountsOrders.Qtsk ?? 0) + AddHAccounts._money;
            AccountsOrders.Ye = (float)Math.Round((float)AccountsOrders.Zsk - (float)AccountsOrders.Zxf - (AccountsOrders.Totalys ?? 0),2);
            // The current shift number is fetched once and stamped on the entry in both save
            // paths.
            string SheftNo = Model.ServiceConnect.HotelConnect.SearchHShiftNo();

            // With flag "1" the entry is only added locally, at the top of the shared list, and
            // nothing is sent to the server in this method.
            if (flag.Equals("1"))
            {
                // The entry's number falls back to RelaCode when the order has no order number.
                AddAccountsList.Insert(0, new Accounts
                {
                    _id = AddHAccounts._id,
                    _money = AddHAccounts._money,
                    _no = AccountsOrders._order_no == null ? AccountsOrders.RelaCode : AccountsOrders._order_no,
                    _room_no = AccountsOrders._room_no,
                    _business_type = businesstype,
                    _business_detail = businessdetail,
                    _payment_method = paymethod,
                    _remark = AddHAccounts._remark,
                    _custom_acc_no = AddHAccounts._voucher_no,
                    _creater = Common.User.GetUser()._user_id,
                    _class_no = SheftNo,
                    BusinessName = businessname,
                    _room_code = AccountsOrders._room_code,
                    _archives_no=AccountsOrders._archives_no,
                    _num=1
                });
                
                // Both success paths set IsVerifyPassword on the order before returning true.
                AccountsOrders.IsVerifyPassword = true;
                return true;
            }
            else
            {
                THAccounts tHAccounts = new THAccounts
                {
                    _id = AddHAccounts._id,
                    _money = AddHAccounts._money,
                    _no = AccountsOrders._order_no == null ? AccountsOrders.RelaCode : AccountsOrders._order_no,
                    _room_no = AccountsOrders._room_no,
                    _business_type = businesstype,
                    _business_detail = businessdetail,
                    _payment_method = paymethod,
                    _class_no = SheftNo,
                    _remark = AddHAccounts._remark,
                    _custom_acc_no = AddHAccounts._voucher_no,
                    _creater = Common.User.GetUser()._user_id,
                    _room_code = AccountsOrders._room_code,
                    _archives_no = AccountsOrders._archives_no,
                    _num = 1
                };
                string result;
                // An exception's message becomes the result. It is shown to the user and, since it
                // will not equal SUCCESS, it takes the failure path.
                try
                {
                    result = HotelConnect.OtherHAccounts(tHAccounts);
                }
                catch (Exception ex)
                {
                    result = ex.Message;
                }

                // The server result or error text is always shown, whether it is a success or a
                // failure.
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = result });
                if (result.Equals(Constants.SUCCESS))
                {
                    AccountsOrders.IsVerifyPassword = true;
                    return true;
                }
                else
                {
                    // Failure rollback: points are refunded with the 退货 type, and the amount is
                    // taken back off Zsk and Qtsk. Ye is then recomputed, so the order totals
                    // return to what they were before this save.
                    if (IsIntegrafailure)
                    {
                        HotelConnect.ChangeMemberPoint(AccountsOrders._order_no, AccountsOrders.CardNo, Convert.ToSingle(AddHAccounts._money * 100), BigMemberTypeByIntegalType.退货);
                    }
                    AccountsOrders.Zsk = AccountsOrders.Zsk - AddHAccounts._money;
                    AccountsOrders.Qtsk = AccountsOrders.Qtsk - AddHAccounts._money;
                    AccountsOrders.Ye = (float)Math.Round((float)AccountsOrders.Zsk - (float)AccountsOrders.Zxf - (AccountsOrders.Totalys ?? 0),2);
                    return false;
                }
            }
        }
        #endregion

        #region 属性

        /// <summary>
        /// This getter, like the other object getters below, creates an empty instance when the
        /// field is null. Bindings and SaveHandle therefore never see null here, but they may see a
        /// blank object.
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
                this.RaisePropertyChanged("AccountsOrders");
            }
        }
        /// <summary>
        /// The constructor's addHAccounts argument is not assigned here, so this is the entry the
        /// constructor prefilled through the lazy getter.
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
                this.RaisePropertyChanged("AddHAccounts");
            }
        }
        
        public bool IsAdd
        {
            get { return _isAdd; }
            set
            {
                _isAdd = value;
                this.RaisePropertyChanged("IsAdd");
            }
        }
        /// <summary>
        /// The constructor turns on check mode. The setters for the mode flags do not clear the
        /// other flags, so only the order of tests in SaveHandle decides which mode applies.
        /// </summary>
        public bool IsCheck
        {
            get { return _isCheck; }
            set
            {
                _isCheck = value;
                this.RaisePropertyChanged("IsCheck");
            }
        }
        public bool IsSecurities
        {
            get { return _isSecurities; }
            set
            {
                _isSecurities = value;
                this.RaisePropertyChanged("IsSecurities");
            }
        }
        public bool IsCustom
        {
            get { return _isCustom; }
            set
            {
                _isCustom = value;
                this.RaisePropertyChanged("IsCustom");
            }
        }
        public bool IsIntegrafailure
        {
            get { return _isIntegrafailure; }
            set
            {
                _isIntegrafailure = value;
                this.RaisePropertyChanged("IsIntegrafailure");
            }
        }
        public ObservableCollection<THSettlement> SettlementList
        {
            get
            {
                if (_settlementList == null)
                {
                    _settlementList = new ObservableCollection<THSettlement>();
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
        /// Custom mode reads this item's code and name, and InitializeSettlementList sets it to the
        /// first loaded type.
        /// </summary>
        public THSettlement SelectSettlementItem
        {
            get
            {
                if (_selectSettlementItem == null)
                {
                    _selectSettlementItem = new THSettlement();
                }
                return _selectSettlementItem;
            }
            set
            {
                _selectSettlementItem = value;
                RaisePropertyChanged("SelectSettlementItem");
            }
        }

        /// <summary>
        /// 初始化结算方式table
        /// </summary>
        public void InitializeSettlementList()
        {
            // The list is cleared and refilled with the children of the custom settlement parent;
            // the parent code is wrapped in single quotes before it is passed to the search. The
            // first item is selected only when something loads, otherwise the previous or a lazily
            // created blank selection stays.
            SettlementList.Clear();
            ObservableCollection<THSettlement> gzx = HotelConnect.SearchHSettlement(new THSettlement { _parent_code = "'" + Constants.YYXM_JS_ZDY+"'" });
            if (gzx != null && gzx.Count() > 0)
            {
                foreach (THSettlement it in gzx)
                {
                    SettlementList.Add(it);
                }
            }
            if (SettlementList.Count > 0)
            {
                SelectSettlementItem = SettlementList[0];
            }
        }
        /// <summary>
        /// This holds the collection passed to the constructor, and flag "1" saves insert new rows
        /// at index 0.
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
    }
}
