/*
 * Backs a payment-collection dialog for one order. The constructor takes the order summary, a
 * ledger entry to fill and the list of pending entries, then picks a default payment method and
 * pre-fills the amount from the order balance. When a member account number is set, GetVipData
 * loads the member and works out the amount the member can spend, either from an external member
 * card service or locally from the order's ledger entries. SaveHandle checks the entered amount
 * against the chosen method, then either queues a new entry in AddAccountsList (flag "1") or posts
 * it to the hotel service, and on success adds the amount to the order's running totals.
 * hydbSumNew and hyskSumNew are shared state: GetVipData fills them and ModifyMemberAccountInfo
 * reads them to rewrite the member's frozen and consumption amounts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Common;
using Common.Event;
using Common.ViewModelBase;
using Microsoft.Practices.Unity;
using Model.HotelModels;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using Reception.AccountsProcessView;
using log4net;

namespace Reception.ViewModel
{
    /// <summary>
    /// 收款
    /// </summary>
    public class CollectionVM : BaseViewModel
    {
        /// <summary>
        /// Logger for the exceptions caught in GetVipData and around the password dialog in
        /// SaveHandle.
        /// </summary>
        private readonly ILog log = LogManager.GetLogger(typeof(CollectionVM));
        AccountsOrder _accountsOrders;
        /// <summary>
        /// 面付订单
        /// </summary>
        public AccountsOrder AccountsOrders
        {
            // Creates an empty order on first read so bindings never see null. The constructor
            // replaces it with the caller's instance, and SaveHandle changes that same object in
            // place, so the caller's reference shows the new totals.
            get { return _accountsOrders ?? (_accountsOrders = new AccountsOrder()); }
            set
            {
                _accountsOrders = value;
                this.RaisePropertyChanged("AccountsOrders");
            }
        }
        THAccounts _addHAccounts;

        /// <summary>
        /// 酒店总账
        /// </summary>
        public THAccounts AddHAccounts
        {
            // Holds what the user enters: SaveHandle reads _money, _remark and _id from it, and
            // the constructor pre-fills _money.
            get { return _addHAccounts ?? (_addHAccounts = new THAccounts()); }
            set { _addHAccounts = value; this.RaisePropertyChanged("AddHAccounts"); }
        }

        ObservableCollection<MemberClient> _memberClientList;
        /// <summary>
        /// 会员
        /// </summary>
        public ObservableCollection<MemberClient> MemberClientList
        {
            // Replaced on each member query. GetVipData and SaveHandle only ever read element 0.
            get { return _memberClientList ?? (_memberClientList = new ObservableCollection<MemberClient>()); }
            set { _memberClientList = value; this.RaisePropertyChanged("MemberClientList"); }
        }
        /// <summary>
        /// Sums of the YW-JS-YJ-HYDB and YW-JS-SK-HYK entry amounts from the last local GetVipData
        /// run. That run resets both to 0 first, and ModifyMemberAccountInfo reads them afterwards.
        /// </summary>
        float? hydbSumNew = 0;
        float? hyskSumNew = 0;
        /// <summary>
        /// 是否新添加会员
        /// </summary>
        Model.UserService.TUMember _addUMember;

        public Model.UserService.TUMember AddUMember
        {
            get { return _addUMember ?? (_addUMember = new Model.UserService.TUMember()); }
            set { _addUMember = value; this.RaisePropertyChanged("AddUMember"); }
        }

        /// <summary>
        /// 会员标志
        /// </summary>
        bool _isAdd;

        public bool IsAdd
        {
            get { return _isAdd; }
            set { _isAdd = value; this.RaisePropertyChanged("IsAdd"); }
        }
        bool _isCash = false;
        /// <summary>
        /// 付款方式为现金
        /// </summary>
        public bool IsCash
        {
            get { return _isCash; }
            set { _isCash = value; this.RaisePropertyChanged("IsCash"); }
        }
        bool _isBank = false;
        /// <summary>
        /// 付款方式为银行卡
        /// </summary>
        public bool IsBank
        {
            get { return _isBank; }
            set { _isBank = value; this.RaisePropertyChanged("IsBank"); }
        }

        bool _isMember = false;
        /// <summary>
        /// 付款方式为会员
        /// </summary>
        public bool IsMember
        {
            get { return _isMember; }
            set { _isMember = value; this.RaisePropertyChanged("IsMember"); }
        }

        bool _isInput = true;
        /// <summary>
        /// 是否可以进行收款操作(对于指定金额的收银方式不能收款--正常退房和正常入住)
        /// </summary>
        public bool IsInput
        {
            get { return _isInput; }
            set { _isInput = value; this.RaisePropertyChanged("IsInput"); }
        }

        CheckInCustomer _selectCustomer;

        public CheckInCustomer SelectCustomer
        {
            // ChangedCust copies this customer's CustomerCode into the order's member account
            // number.
            get { return _selectCustomer ?? (_selectCustomer = new CheckInCustomer()); }
            set { _selectCustomer = value; this.RaisePropertyChanged("SelectCustomer"); }
        }
        ObservableCollection<Accounts> _addAccounts;

        /// <summary>
        /// 添加账务List
        /// </summary>
        public ObservableCollection<Accounts> AddAccountsList
        {
            get
            {
                return _addAccounts ?? (_addAccounts = new ObservableCollection<Accounts>());
            }
            set { _addAccounts = value; this.RaisePropertyChanged("AddAccountsList"); }
        }


        /// <summary>
        /// 构造函数，初始化收款弹窗
        /// </summary>
        /// <param name="accountsorder"></param>
        /// <param name="addHAccounts"></param>
        /// <param name="accountlist"></param>
        public CollectionVM(AccountsOrder accountsorder, THAccounts addHAccounts, ObservableCollection<Accounts> accountlist)
        {
            // Assigning through the properties raises change notifications for the bound dialog.
            AccountsOrders = accountsorder;
            AddAccountsList = accountlist;
            // A non-empty member account switches to member payment and loads member data at once.
            // Otherwise cash is the default, and IsBank is never set here.
            if (accountsorder._member_acc_no != null && !accountsorder._member_acc_no.Equals(""))
            {
                this.IsMember = true;
                GetVipData();
            }
            else
            {
                this.IsCash = true;//默认现金
            }
            // A positive balance leaves the amount at 0. Otherwise the amount starts at the
            // negated balance, so Ye = -350 gives 350. A null Ye goes to the else branch, and
            // negating null gives null, so SaveHandle rejects the amount until one is typed.
            if (AccountsOrders.Ye > 0 && AccountsOrders.Ye != null)
            {
                AddHAccounts._money = 0;
            }
            else
            {
                AddHAccounts._money = -AccountsOrders.Ye;
            }
            // For order types "6" and "7" the amount box is disabled, so the pre-filled amount is
            // the one saved.
            if (AccountsOrders._order_type == "6" || AccountsOrders._order_type == "7")//客人在我们酒店委托结算，则不能展示输入框进行收款操作
            {
                IsInput = false;
            }
        }


        /// <summary>
        /// ChangedCust
        /// </summary>
        public void ChangedCust()
        {
            // The handler is attached before the assignment below, so a change raised for
            // _member_acc_no reaches AccountsOrders_PropertyChanged and reloads member data. Each
            // call adds another subscription to the same order object.
            AccountsOrders.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(AccountsOrders_PropertyChanged);
            AccountsOrders._member_acc_no = this.SelectCustomer.CustomerCode;//切换客人时为面付会员号赋值
        }


        /// <summary>
        /// 属性改变触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AccountsOrders_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a change of _member_acc_no to a non-blank value triggers a reload. A blank
            // value leaves ConsumeMoney and CardNo as they were.
            if (e.PropertyName == "_member_acc_no")
            {
                if (!string.IsNullOrWhiteSpace(AccountsOrders._member_acc_no))
                {
                    GetVipData();
                }
            }
        }
        /// <summary>
        /// 获取会员信息及消费额
        /// </summary>
        private void GetVipData()
        {
            // Any exception is logged and shown as a message. Fields already assigned before it
            // stay as they are.
            try
            {
                // Queries the member by account number only.
                Model.UserService.TUMember uMember = new Model.UserService.TUMember { _acc_no = AccountsOrders._member_acc_no };
                //会员本身的余额（会员订单账务未结算前的余额）
                MemberClientList = UserConnect.QueryUMember(uMember);
                // When SetThirdMember returns true, figures come from the member card service,
                // looked up by the first member's card number. Otherwise they are computed from
                // local ledger entries.
                if (Common.Control.ThirdMember.SetThirdMember())//拉数据
                {
                    Model.HotelService.Member member = HotelConnect.GetMemCard(MemberClientList[0]._card_no);
                    AccountsOrders.CardNo = MemberClientList[0]._card_no;
                    if (member != null)
                    {
                        // float.Parse throws if Money is not numeric, and the catch below reports
                        // that. RemainPoint is Point scaled by 0.01 and rounded to two decimals,
                        // so "1234" gives 12.34.
                        AccountsOrders.ConsumeMoney = float.Parse(member.Money);//消费额从会员系统直接取出
                        AccountsOrders.RemainPoint = Convert.ToSingle(Math.Round(Convert.ToSingle(member.Point) * 0.01, 2));
                    }
                    else
                    {
                        // A card the service does not know zeroes both figures and asks the user
                        // to sync the member.
                        AccountsOrders.ConsumeMoney = 0;
                        AccountsOrders.RemainPoint = 0;
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该会员没有与会员大数据系统同步，请将该会员同步" });
                    }
                }
                else//本地计算
                {
                    // When no member is found, nothing below runs and ConsumeMoney keeps its
                    // earlier value.
                    if (MemberClientList != null && MemberClientList.Count > 0)
                    {
                        AccountsOrders.CardNo = MemberClientList[0]._card_no;
                        // Takes the first relation record for the order number. If there is none,
                        // a new empty record is used, so the state and group checks below see its
                        // default field values.
                        var order = UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = this.AccountsOrders._order_no }).FirstOrDefault();
                        if (order == null)
                        {
                            order = new TUOrderRela();
                        }
                        // Only invoice states "0" and "1" add this order's ledger entries. Any
                        // other state uses the member's stored consumption amount as it is.
                        if (order._invoic_state == "0" || order._invoic_state == "1")
                        {
                            // Reset here so that amounts from a previous member or order are not
                            // carried into this total.
                            hydbSumNew = 0;
                            hyskSumNew = 0;
                            var accounts = new List<THAccounts>();
                            // Group mark "1" searches by relation code, which is taken from the
                            // relation record if the order has none, so entries across the
                            // relation are included. Any other mark searches by this order number.
                            // Both searches also filter by hotel and member account.
                            switch (order._group_mark)//主订单
                            {
                                case "1":
                                    accounts.Clear();
                                    if (AccountsOrders.RelaCode == null)
                                    {
                                        AccountsOrders.RelaCode = order._rela_code;
                                    }
                                    //查询订单,入住正常的账务信息
                                    accounts =
                                        HotelConnect.SearchHAccounts(new THAccounts
                                        {
                                            _hotel_code = Common.User.GetHotel()._hotel_code,
                                            _rela_code = AccountsOrders.RelaCode,
                                            _custom_acc_no = this.AccountsOrders._member_acc_no,
                                        }).ToList();

                                    break;
                                default:
                                    accounts.Clear();
                                    accounts = HotelConnect.SearchHAccounts(new THAccounts
                                    {
                                        _hotel_code = Common.User.GetHotel()._hotel_code,
                                        _no = this.AccountsOrders._order_no,
                                        _custom_acc_no = this.AccountsOrders._member_acc_no,
                                    }).ToList();
                                    break;
                            }
                            if (accounts.Count > 0)
                            {//计算该客人会员支付方式的充值与扣款总和
                                // A null _money makes the lifted sum null. The comparison below is
                                // then false, and nothing is added.
                                accounts.ForEach(a =>
                                {
                                    if (a._business_type == "YW-JS-YJ-HYDB")
                                    {
                                        hydbSumNew += a._money;
                                    }
                                    if (a._business_type == "YW-JS-SK-HYK")
                                    {
                                        hyskSumNew += a._money;
                                    }
                                });
                            }
                            // Only a positive net is added, rounded to two decimals. For example,
                            // 500 in YW-JS-YJ-HYDB and 120 in YW-JS-SK-HYK adds 380 to the
                            // member's stored consumption, while 100 against 300 adds 0.
                            float? GetMemberFrozenMoneySum = hydbSumNew - hyskSumNew;
                            float? sumTotal = GetMemberFrozenMoneySum > 0 ? (float)Math.Round(Convert.ToDouble(hydbSumNew - hyskSumNew), 2) : 0;
                            //会员消费 = 会员消费 + 正常结算账务的金额
                            AccountsOrders.ConsumeMoney = (float)Math.Round(Convert.ToDouble(
                                (MemberClientList[0]._consume_money
                            + sumTotal)), 2); ;//消费额，先拿会员自身计算
                        }
                        else
                        {
                            AccountsOrders.ConsumeMoney = MemberClientList[0]._consume_money;//消费额，先拿会员自身消费额
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = ex.Message });
            }
        }


        /// <summary>
        /// 结算保存
        /// </summary>
        /// <param name="flag">正常结算为"1",退房为"#"</param>
        /// <returns></returns>
        public bool SaveHandle(string flag, ref string res)
        {
            // The amount must be at least 0.01 and no more than FaceMoney. When FaceMoney is null
            // the second comparison is false, so that check passes.
            if (AddHAccounts._money == null || AddHAccounts._money < 0.01)
            {
                //金额要>0
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "金额要大于0" });
                return false;
            }
            if (AddHAccounts._money > AccountsOrders.FaceMoney)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "收款金额不能大于面付金额" });
                return false;
            }

            // These stay empty when none of the three method flags is set.
            string _business_type = "";
            string _payment_method = "";
            string _business_detail = "";
            string _businessName = "";
            string _payName = "";

            if (this.IsCash)//现金
            {
                _business_type = Common.Constants.YYXM_JS_SK_XJ;
                _payment_method = Common.Constants.ZFFS_XJ;
                _business_detail = "现金收款";
                // Looks up the settlement record by business type code only to get its display
                // name.
                THSettlement settlement = HotelConnect.SearchHSettlement(new THSettlement { _code = _business_type }).FirstOrDefault();//业务类目
                _businessName = settlement._name;
                _payName = Common.Constants.ZFFS_XJ_Name;
            }
            else if (this.IsBank)//银行卡
            {
                _business_type = Constants.YYXM_JS_SK_YHK;
                _payment_method = Constants.ZFFS_YHK;
                _business_detail = "银行卡收款";
                THSettlement settlement = HotelConnect.SearchHSettlement(new THSettlement { _code = _business_type }).FirstOrDefault();//业务类目
                _businessName = settlement._name;
                _payName = Common.Constants.ZFFS_YHK_Name;
            }
            else if (IsMember)//会员卡
            {
                // Member payment needs a member account number before any balance check.
                if (string.IsNullOrEmpty(AccountsOrders._member_acc_no))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "请先选择会员" });
                    return false;
                }

                //卡扣费，余额不够不能扣费
                if (AddHAccounts._money > (float)Math.Round((double)(((AccountsOrders.Zxf ?? 0) + (AccountsOrders.Totalys ?? 0)) - (AccountsOrders.Hyk ?? 0) - (AccountsOrders.Qtsk ?? 0)), 2))
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "会员卡收款不能大于当前结算额度" });
                    return false;
                }
                //验证会员的验证码
                if (!Common.Control.ThirdMember.SetThirdMember())
                {
                    //计算本订单的会员冻结金额
                    float? GetMemberFrozenMoneySum = 0;
                    Model.UserService.TUMember uMember = new Model.UserService.TUMember { _acc_no = AccountsOrders._member_acc_no };//查询该会员
                    MemberClientList = UserConnect.QueryUMember(uMember);
                    if (MemberClientList != null && MemberClientList.Count > 0)//找到会员
                    {
                        AccountsOrders.CardNo = MemberClientList[0]._card_no;
                        // Member states 2 and 3 block collection, each with its own message.
                        if (MemberClientList[0]._member_state == 2)
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该会员已挂失不能收款与退房结算" });
                            return false;
                        }
                        if (MemberClientList[0]._member_state == 3)
                        {
                            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该会员已注销不能收款与退房结算" });
                            return false;
                        }
                        float? hydbSum = 0;
                        float? hyskSum = 0;
                        //冻结额、消费额要合计当前客人订单钟点房延时费、超时房费、加钟费(账务未结算时会员充值与扣款差)
                        var order = UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = this.AccountsOrders._order_no }).FirstOrDefault();
                        if (order == null)
                        {
                            order = new TUOrderRela();
                        }
                        //转账订单下面的table就没有会员号，因为是针对主订单添加的
                        var accounts = new List<THAccounts>();
                        switch (order._group_mark)//主订单
                        {
                            case "1":
                                accounts.Clear();
                                if (AccountsOrders.RelaCode == null)
                                {
                                    AccountsOrders.RelaCode = order._rela_code;
                                }
                                //查询订单,入住正常的账务信息
                                accounts =
                                    HotelConnect.SearchHAccounts(new THAccounts
                                    {
                                        _hotel_code = Common.User.GetHotel()._hotel_code,
                                        _rela_code = AccountsOrders.RelaCode,
                                        _custom_acc_no = this.AccountsOrders._member_acc_no,
                                    }).ToList();
                                break;
                            default:
                                accounts.Clear();
                                accounts = HotelConnect.SearchHAccounts(new THAccounts
                                {
                                    _hotel_code = Common.User.GetHotel()._hotel_code,
                                    _no = this.AccountsOrders._order_no,
                                    _custom_acc_no = this.AccountsOrders._member_acc_no,
                                }).ToList();
                                break;
                        }
                        if (accounts.Count > 0)
                        {//计算该客人会员支付方式的充值与扣款总和
                            accounts.ForEach(a =>
                            {
                                if (a._business_type == "YW-JS-YJ-HYDB")
                                {
                                    hydbSum += a._money;
                                }
                                if (a._business_type == "YW-JS-SK-HYK")
                                {
                                    hyskSum += a._money;
                                }
                            });
                        }
                        // The frozen amount is the positive net of the two sums, or 0.
                        GetMemberFrozenMoneySum = (hydbSum - hyskSum) > 0 ? hydbSum - hyskSum : 0;
                        // An amount within the frozen amount passes with no further checks. Above
                        // it, consumption plus frozen must cover the amount. With frozen 200 and
                        // consumption 100, an amount of 250 opens the password dialog and 350 is
                        // rejected with ERROR7.
                        if (AddHAccounts._money > GetMemberFrozenMoneySum)
                        {//收费大于冻结额的部分(可用余额不足--需判断消费额)
                            if (
                                (//会员消费额不足以支付金额
                                MemberClientList[0]._consume_money + GetMemberFrozenMoneySum
                                ) < AddHAccounts._money
                                )
                            {
                                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ERROR7 });
                                return false;
                            }
                            else
                            {//发起验证，将会员的验证码发送到ui

                                if (MemberClientList != null && MemberClientList.Count > 0)//找到会员
                                {
                                    //弹框发出验证码，点击确定，发起验证；将验证信息返回
                                    try
                                    {
                                        // The dialog is modal. Saving goes on only if the order's
                                        // IsVerifyPassword is true after it closes.
                                        VerifyPasswordWindow verifyWindow = new VerifyPasswordWindow(AccountsOrders);
                                        verifyWindow.ShowDialog();
                                        if (!AccountsOrders.IsVerifyPassword)
                                        {
                                            return false;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        log.Error(ex.Message, ex);
                                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = ex.Message });
                                    }
                                }
                                else
                                {
                                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "会员不存在" });
                                    return false;
                                }
                            }
                        }
                    }
                    else
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "会员不存在" });
                        return false;
                    }
                }
                else
                {
                    // With the external member service, the only balance check is against the
                    // ConsumeMoney that GetVipData loaded.
                    if (AddHAccounts._money > AccountsOrders.ConsumeMoney)
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ERROR7 });
                        return false;
                    }
                }
                _business_type = Constants.YYXM_JS_SK_HYK;
                _payment_method = Constants.ZFFS_HYK;
                // The entry detail is prefixed with the card number that the member lookups store
                // in CardNo.
                _business_detail = AccountsOrders.CardNo + "会员卡收款";
                THSettlement settlement = HotelConnect.SearchHSettlement(new THSettlement { _code = _business_type }).FirstOrDefault();//业务类目
                _businessName = settlement._name;
                _payName = Common.Constants.ZFFS_HYK_Name;
            }
            // Zsk and Zxf are set to 0 when null, so that the += on Zsk below yields a number
            // instead of null.
            if (AccountsOrders.Zsk == null)
            {
                AccountsOrders.Zsk = 0;
            }
            if (AccountsOrders.Zxf == null)
            {
                AccountsOrders.Zxf = 0;
            }
            // Fetched once, then stamped as the shift number on whichever entry is built below.
            string shifNo = HotelConnect.SearchHShiftNo();
            //正常结算
            if (flag.Equals("1"))
            {
                // Flag "1" makes no service call. The entry is only queued at the front of the
                // caller's list, and the totals are updated locally.
                AddAccountsList.Insert(0, new Accounts
                {
                    _id = AddHAccounts._id,
                    _money = AddHAccounts._money,
                    _no = AccountsOrders._order_no ?? AccountsOrders.RelaCode,
                    _room_no = AccountsOrders._room_no,
                    _business_type = _business_type,
                    _business_detail = _business_detail,
                    _payment_method = _payment_method,
                    _remark = AddHAccounts._remark,
                    _class_no = shifNo,
                    _custom_acc_no = AccountsOrders._member_acc_no,
                    _creater = Common.User.GetUser()._user_id,
                    BusinessName = _businessName,
                    _room_code = AccountsOrders._room_code,
                    PayName = _payName,
                    _archives_no = AccountsOrders._archives_no,
                    _num = 1
                });
                // Zsk and Ye always grow by the amount. Hyk grows only for member card and Xj only
                // for cash, so a bank payment updates neither. For example, Ye -350 plus 350 gives
                // 0.
                AccountsOrders.Zsk += AddHAccounts._money;
                if (_business_type == "YW-JS-SK-HYK")
                {
                    AccountsOrders.Hyk += AddHAccounts._money;
                }
                else if (_business_type == Common.Constants.YYXM_JS_SK_XJ)
                {
                    AccountsOrders.Xj += AddHAccounts._money;
                }
                AccountsOrders.Ye += AddHAccounts._money;
                return true;
            }
            else if (flag.Equals("#"))
            {
                // Flag "#" posts the entry together with the member account to the hotel service.
                // The returned text is shown whether or not it reports success.
                THAccounts accounts = new THAccounts { _id = AddHAccounts._id, _money = AddHAccounts._money, _no = AccountsOrders._order_no ?? AccountsOrders.RelaCode, _room_no = AccountsOrders._room_no, _business_type = _business_type, _business_detail = _business_detail, _payment_method = _payment_method, _class_no = shifNo, _remark = AddHAccounts._remark, _room_code = AccountsOrders._room_code, _custom_acc_no = AccountsOrders._member_acc_no, _creater = Common.User.GetUser()._user_id, _archives_no = AccountsOrders._archives_no, _num = 1 };
                string result = HotelConnect.CollectionHAccounts(accounts, new Model.UserService.TUMember { _acc_no = AccountsOrders._member_acc_no });
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = result });
                if (result.Equals(Constants.SUCCESS))
                {
                    AccountsOrders.Zsk += AddHAccounts._money;
                    if (_business_type == "YW-JS-SK-HYK")
                    {
                        AccountsOrders.Hyk += AddHAccounts._money;
                    }
                    AccountsOrders.Ye += AddHAccounts._money;
                    // res is set only in this branch. Ye must equal exactly 0 for the balanced
                    // text, and any other value gives the unbalanced text.
                    if (AccountsOrders.Ye == 0)
                    {
                        res = "账务已平";
                    }
                    else
                    {
                        res = "账务未平";
                    }
                    // Set after a successful post. SaveHandle itself only ever sets this flag to
                    // true.
                    AccountsOrders.IsVerifyPassword = true;
                    return true;
                }
                return false;
            }
            else
            {
                // Any other flag posts an entry like the "#" one but without _id. On success it
                // updates Zsk, Hyk and Ye and leaves res unchanged.
                THAccounts _accounts = new THAccounts { _no = AccountsOrders._order_no ?? AccountsOrders.RelaCode, _room_code = AccountsOrders._room_code, _room_no = AccountsOrders._room_no, _business_type = _business_type, _business_detail = _business_detail, _money = AddHAccounts._money, _custom_acc_no = AccountsOrders._member_acc_no, _num = 1, _class_no = shifNo, _archives_no = AccountsOrders._archives_no, _creater = Common.User.GetUser()._user_id, _remark = AddHAccounts._remark, _payment_method = _payment_method };
                string result = HotelConnect.CollectionHAccounts(_accounts, new Model.UserService.TUMember { _acc_no = AccountsOrders._member_acc_no });
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = result });
                if (result.Equals(Constants.SUCCESS))
                {
                    AccountsOrders.Zsk += AddHAccounts._money;
                    if (_business_type == "YW-JS-SK-HYK")
                    {
                        AccountsOrders.Hyk += AddHAccounts._money;
                    }
                    AccountsOrders.Ye += AddHAccounts._money;
                    AccountsOrders.IsVerifyPassword = true;
                    return true;
                }
                return false;
            }

        }


        /// <summary>
        /// 退房会员冻结金额的修改
        /// </summary>
        private void ModifyMemberAccountInfo()
        {
            //向会员表中更新冻结金额,消费金额
            if (!string.IsNullOrWhiteSpace(AccountsOrders._member_acc_no))
            {
                // Looks up the member by account number and uses only the first match.
                ObservableCollection<Model.UserService.TUMember> res = UserConnect.SearchUMember(new Model.UserService.TUMember { _acc_no = AccountsOrders._member_acc_no });
                //会员的冻结额、消费额计算
                if (res.Count > 0)
                {
                    //计算本次订单的冻结额
                    float? GetMemberFrozeMoneySum = hydbSumNew - hyskSumNew;
                    // Uses hydbSumNew and hyskSumNew from the last local GetVipData run. When
                    // their net is not positive, the order's frozen amount is taken as 0 and
                    // frozeChange stays 0.
                    float? frozeChange = 0;
                    if (GetMemberFrozeMoneySum > 0)
                    {
                        //本次订单冻结额扣除本次账务金额后的剩余
                        frozeChange = GetMemberFrozeMoneySum - (AddHAccounts._money ?? 0);
                    }
                    else
                    {
                        GetMemberFrozeMoneySum = 0;
                    }
                    // A non-negative remainder gives new freeze = stored freeze - order frozen +
                    // remainder. For example, stored 500, order frozen 300 and amount 120 give
                    // remainder 180 and freeze 380. With total 2000 and total consumed 600,
                    // consumption becomes 2000 - 600 - 380 = 1020.
                    if (frozeChange >= 0)
                    {
                        //冻结额=冻结额-本次订单冻结额+剩余冻结额
                        var _freeze_money = (float)Math.Round(Convert.ToDouble((res[0]._freeze_money - GetMemberFrozeMoneySum) + frozeChange), 2);
                        //消费额=总额-总消费-冻结额
                        var _consume_money = (float)Math.Round(Convert.ToDouble((res[0]._total_money - res[0]._total_consume) - _freeze_money), 2);
                        //更新
                        UserConnect.UpdateUMember(new Model.UserService.TUMember
                        {
                            _id = res[0]._id,
                            _freeze_money = _freeze_money,
                            _consume_money = _consume_money,
                        });
                    }
                    else
                    {
                        // When the amount exceeds the order's frozen amount, freeze becomes stored
                        // freeze minus order frozen, floored at 0, so 500 - 300 gives 200.
                        // Consumption is then total minus total consumed minus that freeze.
                        var costMoneyChange = (res[0]._freeze_money - GetMemberFrozeMoneySum) > 0;
                        float freeze = costMoneyChange ? (float)Math.Round(Convert.ToDouble(res[0]._freeze_money - GetMemberFrozeMoneySum), 2) : 0;

                        float consume = (float)Math.Round(Convert.ToDouble((res[0]._total_money - res[0]._total_consume) - freeze), 2);
                        UserConnect.UpdateUMember(new Model.UserService.TUMember
                        {
                            _id = res[0]._id,
                            _freeze_money = freeze,
                            _consume_money = consume,
                        });
                    }
                }
            }
        }
    }
}
