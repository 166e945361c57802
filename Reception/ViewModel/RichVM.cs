/*
 * View model for reversing (red-offsetting) a single posted account entry on an order. It can
 * reverse the whole entry or part of it. The constructor receives the order summary, the entry and
 * the list of queued reversals. It also looks up the reversal reasons, any credit check-in link
 * and, for member-card payments, the member totals on the same booking. SaveHandle validates the
 * request and adjusts the order totals, then takes one of three routes. Tag "1" queues a negative
 * entry in AddAccountsList. Tag "2" queues a negative unit entry in UnitAddAccountsList. Any other
 * tag posts the reversal at once through HotelConnect.RichHAccounts; for member-card payments it
 * then updates the member's frozen and available balances, either locally or through the
 * third-party member service.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using Model.HotelService;
using Model.ServiceConnect;
using Common;
using Common.Event;
using Common.ViewModelBase;
using Model.UserModels;

namespace Reception.ViewModel
{
    public class RichVM : BaseViewModel
    {
        #region 变量
        /// <summary>
        /// Third-party order number, set by the constructor only when the order's history record
        /// has order type "6"; SaveHandle then cancels the credit settlement before queuing a tag
        /// "1" reversal.
        /// </summary>
        long tid = 0;
        /// <summary>
        /// Order type copied from the history record alongside tid, so it is "6" or left empty.
        /// </summary>
        string orderType = string.Empty;
        private AccountsOrder _accountsOrders;
        private string _selectremark;
        private Model.HotelModels.Accounts _accounts;
        private ObservableCollection<THBusinessRemark> _businessremarklist;
        private THAccounts _addHAccounts;
        private bool _isAdd;
        private bool _isPart;
        private bool _isCompletely;
        private string _isContent;
        private ObservableCollection<Model.HotelModels.Accounts> _addAccounts;
        private ObservableCollection<THUnitAccount> _addUnitAccounts;
        /// <summary>
        /// Sum of money on this booking's "YW-JS-YJ-HYDB" entries, collected by the constructor; if
        /// any summed entry has a null amount the lifted addition makes it null.
        /// </summary>
        private float? hyzdb = 0;
        /// <summary>
        /// Sum of money on this booking's "YW-JS-SK-HYK" member-card payment entries, collected by
        /// the constructor in the same pass as hyzdb.
        /// </summary>
        private float? hyzsk = 0;
        /// <summary>
        /// Amount being reversed from a member-card payment, set by SaveHandle before
        /// ModifyMemberAccountInfo or ThirdMemberData read it, so those methods must only run after
        /// it.
        /// </summary>
        private float? redMoney = 0;
        #endregion

        #region 视图层获取单条数据源,商品转移或加锁用,对fg中所有属性进行db操作,用以ui显示与交互
        /// <summary>
        /// 视图层获取单条数据源,商品转移或加锁用,对fg中所有属性进行db操作,用以ui显示与交互
        /// </summary>
        public Model.UserModels.AccountsOrder AccountsOrders
        {
            // Lazily creates an empty order on first read, so bindings never see null.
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
        #endregion

        #region 视图层获取选择冲调理由
        /// <summary>
        /// 视图层获取选择冲调理由
        /// </summary>
        public string _SelectRemark
        {
            get
            {
                return _selectremark;
            }
            set
            {
                _selectremark = value;
                this.RaisePropertyChanged("_SelectRemark");
            }
        }
        #endregion

        #region 视图层结账账务消费或退款原账务所有数据
        /// <summary>
        /// 视图层结账账务消费或退款原账务所有数据，结账账节
        /// </summary>
        public Model.HotelModels.Accounts Accounts
        {
            // Lazily creates an empty entry, so the checks in SaveHandle never dereference a null
            // Accounts object.
            get
            {
                if (_accounts == null)
                {
                    _accounts = new Model.HotelModels.Accounts();
                }
                return _accounts;
            }
            set
            {
                _accounts = value;
                this.RaisePropertyChanged("Accounts");
            }
        }
        #endregion

        #region 视图层账务冲调常规原因

        /// <summary>
        /// 视图层账务冲调常规原因
        /// </summary>
        public ObservableCollection<THBusinessRemark> _BusinessRemarkList
        {
            // The constructor fills this with the reason list fetched for Constants.YWBZXX2.
            get
            {
                if (_businessremarklist == null)
                {
                    _businessremarklist = new ObservableCollection<THBusinessRemark>();
                }
                return _businessremarklist;
            }
            set
            {
                _businessremarklist = value;
                this.RaisePropertyChanged("_BusinessRemarkList");
            }
        }
        #endregion

        #region 视图层添加结账账务表，部分冲调新增新的账务实体类
        /// <summary>
        /// 视图层添加结账账务表，部分冲调新增新的账务实体类
        /// </summary>
        public THAccounts AddHAccounts
        {
            // Holds the amount or quantity typed for a partial reversal; SaveHandle reads only its
            // _money.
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

        public bool IsAdd
        {
            get
            {
                return _isAdd;
            }
            set
            {
                _isAdd = value;
                this.RaisePropertyChanged("IsAdd");
            }
        }

        /// <summary>
        /// 视图层省略判断
        /// </summary>
        public bool IsPart
        {
            // When true and IsCompletely is false, SaveHandle treats the request as a partial
            // reversal.
            get
            {
                return _isPart;
            }
            set
            {
                _isPart = value;
                this.RaisePropertyChanged("IsPart");
            }
        }

        /// <summary>
        /// 视图层省略判断
        /// </summary>
        public bool IsCompletely
        {
            // Checked first in SaveHandle, so it overrides IsPart when both are true; the
            // constructor sets it to true.
            get
            {
                return _isCompletely;
            }
            set
            {
                _isCompletely = value;
                this.RaisePropertyChanged("IsCompletely");
            }
        }

        /// <summary>
        /// 视图层省略判断
        /// </summary>
        public string IsContent
        {
            get
            {
                return _isContent;
            }
            set
            {
                _isContent = value;
                this.RaisePropertyChanged("IsContent");
            }
        }

        /// <summary>
        /// 视图层添加冲调结账账务表集合
        /// </summary>
        public ObservableCollection<Model.HotelModels.Accounts> AddAccountsList
        {
            // Tag "1" reversals are inserted at index 0, so the newest reversal appears first.
            get
            {
                if (_addAccounts == null)
                {
                    _addAccounts = new ObservableCollection<Model.HotelModels.Accounts>();
                }
                return _addAccounts;
            }
            set
            {
                _addAccounts = value;
                this.RaisePropertyChanged("AddAccountsList");
            }
        }

        /// <summary>
        /// 单位账节
        /// </summary>
        public ObservableCollection<THUnitAccount> UnitAddAccountsList
        {
            // Tag "2" unit-account reversals are inserted at index 0 of this list.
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
                this.RaisePropertyChanged("UnitAddAccountsList");
            }
        }
        #endregion
        #region 构造

        /// <summary>
        /// 账务冲调用构造，传入账务表实体类，视图层实体类，冲调账务页面赋值实体类
        /// </summary>
        /// <param name="accountsorder"></param>
        /// <param name="addHAccounts"></param>
        /// <param name="accounts"></param>
        public RichVM(AccountsOrder accountsorder, THAccounts addHAccounts, Model.HotelModels.Accounts accounts, ObservableCollection<Model.HotelModels.Accounts> accountlist)
        {
            // The addHAccounts argument is not stored; AddHAccounts keeps its lazily created
            // default.
            AccountsOrders = accountsorder;
            Accounts = accounts;
            AddAccountsList = accountlist;
            // Loads the standard reversal reasons the user picks from; the chosen one becomes
            // _SelectRemark and is written to the reversal's _info.
            _BusinessRemarkList = HotelConnect.SearchHBusinessRemark(new THBusinessRemark { _busi_type = Constants.YWBZXX2 });
            _SelectRemark = string.Empty;

            // Defaults to a full reversal until the view switches to a partial one.
            IsCompletely = true;

            if (!string.IsNullOrWhiteSpace(accountsorder._order_no))
            {
                var b = UserConnect.SearchUHistoryOrder(new Model.UserService.TUHistoryOrder
                {
                    _checkinno = accountsorder._order_no
                });
                // Only the first matching history record is examined.
                if (b.Count > 0)
                {
                    if (b.First()._order_type == "6")
                    {
                        // long.Parse raises an exception if the third-party order number is not
                        // numeric.
                        tid = long.Parse(b.First()._third_order_no);
                        orderType = b.First()._order_type;
                    }
                }
            }

            // Member totals are only needed when the entry being reversed is a member-card
            // payment, because only then do the member-balance updates run after a successful
            // post.
            if (!string.IsNullOrWhiteSpace(Accounts._custom_acc_no) && Accounts._business_type == "YW-JS-SK-HYK")
            {
                //判断预订段数据
                var orderRelas = UserConnect.SearchUOrderRela(new Model.UserService.TUOrderRela { _order_no = Accounts._no, _hotelcode = Accounts._hotel_code });
                if (orderRelas.Count > 0)
                {
                    string rela_code = orderRelas.FirstOrDefault()._rela_code;
                    string group_mark = orderRelas.FirstOrDefault()._group_mark;
                    List<THAccounts> sats = new List<THAccounts>();
                    // Group mark "1" gathers entries across all bookings sharing the relation
                    // code; any other mark limits the search to this booking number.
                    switch (group_mark)
                    {
                        case "1":
                            sats.Clear();
                            sats = HotelConnect.SearchHAccounts(new THAccounts
                            {
                                _hotel_code = Common.User.GetHotel()._hotel_code,
                                _rela_code = rela_code,
                                _custom_acc_no = Accounts._custom_acc_no
                            }).ToList();
                            break;
                        default:
                            sats.Clear();
                            sats = HotelConnect.SearchHAccounts(new THAccounts
                            {
                                _hotel_code = Common.User.GetHotel()._hotel_code,
                                _no = Accounts._no,
                                _custom_acc_no = Accounts._custom_acc_no
                            }).ToList();
                            break;
                    }
                    // Sums the two member-related entry types across the found entries; other
                    // business types are ignored.
                    if (sats.Count > 0) sats.ForEach(a =>
                    {
                        if (a._business_type == "YW-JS-YJ-HYDB") hyzdb = hyzdb + a._money;
                        if (a._business_type == "YW-JS-SK-HYK") hyzsk = hyzsk + a._money;
                    });
                }
            }
        }

       
      
        #endregion

        #region 转页层调用发送账务冲调方法

        #region 账务冲调方法

        /// <summary>
        /// 先获取页面状态，无任何异常再调用冲调结账账务实体方法
        /// </summary>
        /// <param name="tag"></param>
        public bool SaveHandle(string tag)
        {
            // Only the sample's length (31 characters) is used, to recognise room-charge details
            // that carry a time range and must not be reversed.
            string roomChargeDetailExample = "15/07/20 14:21-15/07/21 14:01房费";
            // Rejects entries with attribute "0" or "4", entries without an id, deposit, specific
            // transfer and points-payment types, and ranged room charges; the user is told the
            // entry cannot be reversed.
            if ((Accounts._acc_attr.Equals("0")) || (
                Accounts._id == null ||
                Accounts._id.Equals("") ||
                Accounts._acc_attr.Equals("4") ||
                Accounts._business_type.Equals(Constants.YYXM_JS_YJ_HYDB) ||
                Accounts._business_type.Equals(Constants.YYXM_JS_GZ_GRR) ||
                Accounts._business_type.Equals(Constants.YYXM_JS_GZ_GFR) ||
                Accounts._business_type.Equals(Constants.YYXM_JS_GZ_GFC) ||
                Accounts._business_type.Equals("YW-JS-GZ-THIRD") ||
                Accounts._business_type.Equals("YW-JS-SK-JFZF") ||
                (Accounts._business_type.StartsWith(Constants.YYXM_SR_FF) && Accounts._business_detail.Length >= roomChargeDetailExample.Length && Accounts._business_detail.Contains('-'))
                ))
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该数据不能冲调" });
                return false;
            }
            string businessdetail = "";
            string flag = "";
            float? out_money = 0;
            // If neither IsCompletely nor IsPart is set, out_money stays 0 and flag and detail
            // stay empty, but the flow continues.
            if (IsCompletely)
            {
                businessdetail = "完全冲调" + "-" + Accounts._business_detail;
                out_money = Accounts._money;
                flag = "1";
            }
            else if (IsPart)
            {
                #region 判断金额数量不能小于0

                // Rejects non-positive amounts; a null amount also fails, because the lifted
                // comparison with 0 is false and the null test catches it.
                if (AddHAccounts._money <= 0 || AddHAccounts._money == null)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "金额/数量要大于0" });
                    return false;
                }

                #endregion

                #region 判断冲调数量不能小于0

                // When the entry has a quantity, the typed value must be a whole number;
                // float.ToString of 2.5 gives "2.5", which Int32.TryParse rejects.
                if (Accounts._num != null && Accounts._num > 0)
                {
                    int num;
                    var bl = System.Int32.TryParse(AddHAccounts._money.ToString(), out num);
                    if (!bl)
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "冲调数量不能为小数" });
                        return false;
                    }
                    // For consumption types the limit is the quantity, otherwise the money: with
                    // _num 3, a typed 4 is refused for "YW-SR-XF…" entries.
                    if ((AddHAccounts._money > (Accounts._business_type.StartsWith("YW-SR-XF") ? Accounts._num : Accounts._money)))
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "冲调数不能大于当前" });
                        return false;
                    }
                }
                else
                {
                    if ((AddHAccounts._money > Accounts._money))
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "冲调数不能大于当前" });
                        return false;
                    }
                }

                #endregion
                businessdetail = "部分冲调" + "-" + Accounts._business_detail;
                out_money = AddHAccounts._money;
                flag = "2";
            }

            // Turns a typed quantity into money via unit price, e.g. money 90 and quantity 3 give
            // 30 each, so a typed 2 reverses 60.
            if (Accounts._business_type.StartsWith("YW-SR-XF") && IsPart)
            {
                int num = Convert.ToInt32(AddHAccounts._money);
                float? unitPrice = ((Accounts._money) / (Accounts._num));
                out_money = unitPrice * (num);
            }

            // Nulls are replaced by 0 so the lifted subtraction below does not yield null.
            AccountsOrders.Zsk = AccountsOrders.Zsk == null ? 0 : AccountsOrders.Zsk;

            AccountsOrders.Zxf = AccountsOrders.Zxf == null ? 0 : AccountsOrders.Zxf;

            // Revenue reversals lower total consumption; refund types raise total receipts because
            // reversing a refund gives money back; other settlements lower receipts.
            if (Accounts._business_type.StartsWith(Constants.YYXM_SR_FF) || Accounts._business_type.StartsWith(Constants.YYXM_SR_XF))
                AccountsOrders.Zxf = AccountsOrders.Zxf - out_money;
            else if (
                Accounts._business_type.Equals(Constants.YYXM_JS_TK_XJ) ||
                Accounts._business_type.Equals(Constants.YYXM_JS_TK_YHK) ||
                Accounts._business_type.Equals(Constants.YYXM_JS_GZ_GRC)
                )
                AccountsOrders.Zsk = AccountsOrders.Zsk + out_money;
            else
                AccountsOrders.Zsk = AccountsOrders.Zsk - out_money;

            // These settlement types also count toward other receipts, which drop by the same
            // amount.
            if (
                Accounts._business_type == "YW-JS-GZ-DW" ||
                Accounts._business_type == "YW-JS-GZ-ZJ" ||
                Accounts._business_type == "YW-JS-SK-JFZF" ||
                Accounts._business_type == "YW-JS-ZP" ||
                Accounts._business_type == "YW-JS-DJJ" ||
                Accounts._business_type.Contains("YW-JS-ZDY") ||
                Accounts._business_type == "YW-JS-MD"
                )
            {
                AccountsOrders.Qtsk = AccountsOrders.Qtsk - out_money;
            }
            // Remembers the member-card amount for the later member balance update, and lowers the
            // member-card subtotal.
            if (Accounts._business_type == "YW-JS-SK-HYK")
            {
                redMoney = out_money;

                AccountsOrders.Hyk = AccountsOrders.Hyk - out_money;
            }


            #region 计算账务余额

            // Balance is receipts minus consumption minus Totalys, rounded to 2 places, e.g. 500 −
            // 300 − 100 gives 100.
            AccountsOrders.Ye = ((float)System.Math.Round((float)((
                ((AccountsOrders.Zsk == null ? 0 : AccountsOrders.Zsk))
                - ((AccountsOrders.Zxf == null ? 0 : AccountsOrders.Zxf))
                )
                - ((AccountsOrders.Totalys == null ? 0 : AccountsOrders.Totalys))), 2));

            #endregion

            // The current shift number is stamped on every reversal record built below.
            string class_no = HotelConnect.SearchHShiftNo();
            #region 视图层结账账务消费冲调方式

            // Tag "1" only queues the reversal locally with a negative amount; nothing is posted
            // to the hotel service here except the credit cancellation.
            if (tag.Equals("1"))
            {
                // For credit check-in orders the third-party settlement must be cancelled first;
                // any result other than Constants.SUCCESS aborts with the returned reason.
                if (orderType == "6" && tid > 0)
                {
                    var cans = HotelConnect.CreditCheckInSettleCancel(tid, _SelectRemark);
                    if (cans != Constants.SUCCESS)
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该数据不能冲调,原因:" + cans });
                        return false;
                    }
                }

                Model.HotelModels.Accounts theaccount = new Model.HotelModels.Accounts
                {
                    _id = Accounts._id,
                    _archives_no = Accounts._archives_no,
                    _business_detail = businessdetail,
                    _business_type = Accounts._business_type,
                    _class_no = class_no,
                    _creater = User.GetUser()._user_id,
                    _custom_acc_no = Accounts._custom_acc_no,
                    _no = Accounts._no,
                    _num = Accounts._num,
                    _page = Accounts._page,
                    _payment_method = Accounts._payment_method,
                    _red = 1,
                    _rela_code = Accounts._rela_code,
                    _money = -out_money,
                    _remark = Accounts._remark,
                    _room_night_no = Accounts._room_night_no,
                    _room_no = Accounts._room_no,
                    _serial_no = Accounts._serial_no,
                    _voucher_no = Accounts._voucher_no,
                    BusinessName = Accounts.BusinessName,
                    _flag = flag,
                    _info = _SelectRemark,
                    _room_code = Accounts._room_code,
                    PayName = Accounts.PayName,
                    _warehousecode = Accounts._warehousecode
                };
                // For partial consumption reversals, this recomputes quantity and money from the
                // unit price.
                GoodsPartialRich(theaccount);

                AddAccountsList.Insert(0, theaccount);
                // Signals the caller that the order needs password verification before it
                // proceeds.
                AccountsOrders.IsVerifyPassword = true;
                return true;
            }

            #endregion

            #region 调用视图层结账账务结算方式冲调方法

            if (tag.Equals("2"))
            {
                // Acc_attr "4" entries are refused here as well.
                if (Accounts._acc_attr == "4")
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "该数据不能冲调!" });
                    return false;
                }
                // Unit-account reversal keyed back to the original entry through _rich_id, with
                // the card taken from the entry's archives number and a negative amount.
                var unitacc = new THUnitAccount
                {
                    _card_no = Accounts._archives_no,
                    _acc_attr = Accounts._acc_attr,
                    _business_type = Accounts._business_type,
                    _business_detail = businessdetail,
                    _money = -out_money,
                    _remark = "结算方式冲调",
                    _flag = flag,
                    _info = _SelectRemark,
                    _red = 1,
                    _rich_id = Accounts._id
                };
                UnitAddAccountsList.Insert(0, unitacc);

                AccountsOrders.IsVerifyPassword = true;

                return true;
            }

            #endregion

            #region 账务不属于消费,退款，结算方式冲调


            //新增结账账务冲调实体类
            var theaccount1 = new THAccounts
            {
                //账节ID
                _id = Accounts._id,
                //客人档案号
                _archives_no = Accounts._archives_no,
                //业务详情
                _business_detail = businessdetail,
                //业务类型）
                _business_type = Accounts._business_type,
                //班次
                _class_no = class_no,
                //操作员
                _creater = User.GetUser()._user_id,
                //账户代码
                _custom_acc_no = Accounts._custom_acc_no,
                //预订单号
                _no = Accounts._no,
                //数量
                _num = Accounts._num,
                //页数
                _page = Accounts._page,
                //付款方式
                _payment_method = Accounts._payment_method,
                //红冲
                _red = 1,
                // 关联码
                _rela_code = Accounts._rela_code,
                // 金额
                _money = out_money,
                // 备注
                _remark = Accounts._remark,
                // 账务编号
                _room_night_no = Accounts._room_night_no,
                // 房间号
                _room_no = Accounts._room_no,
                // 序号
                _serial_no = Accounts._serial_no,
                // 贵宾卡号
                _voucher_no = Accounts._voucher_no,
                _flag = flag,
                _info = _SelectRemark,
                _warehousecode = Accounts._warehousecode
            };
            // Same unit-price recomputation as above, but the quantity and money stay positive.
            if (theaccount1._business_type.StartsWith("YW-SR-XF") && IsPart)
            {
                theaccount1._num = Convert.ToInt32(AddHAccounts._money);
                theaccount1._money = ((Accounts._money) / (Accounts._num)) * (theaccount1._num);
            }
            // The service returns a message string; it is always shown, and only Constants.SUCCESS
            // counts as success.
            var err = HotelConnect.RichHAccounts(theaccount1, flag, _SelectRemark);
            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = err });
            if (err.Equals(Constants.SUCCESS))
            {
                // A successful member-card reversal must also release the member's money, through
                // the third-party service when ThirdMember.SetThirdMember() is true, otherwise
                // locally.
                if (Accounts._business_type == "YW-JS-SK-HYK")
                {
                    if (Common.Control.ThirdMember.SetThirdMember())
                    {
                        ThirdMemberData();
                    }
                    else ModifyMemberAccountInfo();
                }

                AccountsOrders.IsVerifyPassword = true;

                return true;
            }
            else
            {
                return false;
            }
            #endregion


            #endregion
        }

        /// <summary>
        /// Applied to tag "1" records: with money 90, quantity 3 and a typed 2, _num becomes 2 and
        /// _money becomes 30 × −2 = −60.
        /// </summary>
        private void GoodsPartialRich(Model.HotelModels.Accounts acc)
        {
            if (acc._business_type.StartsWith("YW-SR-XF") && IsPart)
            {
                acc._num = Convert.ToInt32(AddHAccounts._money);
                acc._money = ((Accounts._money) / (Accounts._num)) * (-acc._num);
            }
        }

        #region 商品结账冲调加锁更改会员内存
        /// <summary>
        /// Looks up the member by account number and updates frozen and available money only when a
        /// member is found; only the first match is updated.
        /// </summary>
        private void ModifyMemberAccountInfo()
        {
            var tumember = new Model.UserService.TUMember
            {
                _acc_no = Accounts._custom_acc_no
            };
            var members = UserConnect.SearchUMember(tumember);
            if (members.Count > 0)
            {
                float? hyconsumemony = hyzdb;

                #region 预订段显示
                // Receipts paid by member card on this booking, treated as 0 when null.
                float? money = hyzsk ?? 0;//结账扣的是储值
                //先扣事先充值款
                float? moneyss = hyconsumemony - money;
                float? needFreezeMoney = 0;
                if (moneyss < 0 && moneyss != null)
                {
                    // With the −50 above and redMoney 80, 30 remains to add to the frozen money;
                    // with redMoney 40 the result is −10 and no update follows.
                    needFreezeMoney = moneyss + redMoney;
                }
                else
                {
                    // When HYDB covers the card payments, the whole reversed amount is added to
                    // frozen money, and available money is recomputed as total minus consumed
                    // minus frozen, both rounded to 2 places.
                    float? freeze = members[0]._freeze_money + redMoney;
                    float freezeMoney = (float)Math.Round(freeze ?? 0, 2);
                    float? consumeMoney = members[0]._total_money - members[0]._total_consume;
                    float unfreezeMoney = (float)Math.Round((consumeMoney - freezeMoney) ?? 0, 2);
                    Model.ServiceConnect.UserConnect.UpdateUMember(new Model.UserService.TUMember 
                        { 
                            _id = members[0]._id, 
                            _freeze_money = freezeMoney, 
                            _consume_money = unfreezeMoney 
                        });
                }

                //再扣后付款,没有就更改可用余额
                if (needFreezeMoney > 0 && needFreezeMoney != null)
                {
                    // Same update as the else branch above, but adding only the remaining
                    // needFreezeMoney to the current frozen amount.
                    float? freeze = members[0]._freeze_money + needFreezeMoney;
                    float freezeMoney = (float)Math.Round(freeze ?? 0, 2);
                    float? consumeMoney = members[0]._total_money - members[0]._total_consume;
                    float unfreezeMoney = (float)Math.Round((consumeMoney - freezeMoney) ?? 0, 2);
                    Model.ServiceConnect.UserConnect.UpdateUMember(new Model.UserService.TUMember 
                        { 
                            _id = members[0]._id, 
                            _freeze_money = freezeMoney, 
                            _consume_money = unfreezeMoney 
                        });
                }
                #endregion
            }
        }
        #endregion
        #region 第三方结账冲调加锁更改会员内存
        /// <summary>
        /// Reverses a member-card payment through the external member service, and reverses points
        /// in the same call chain.
        /// </summary>
        private void ThirdMemberData()
        {
            var tumember = new Model.UserService.TUMember
            {
                _acc_no = Accounts._custom_acc_no
            };
            var members = UserConnect.SearchUMember(tumember);
            // Reads members[0] without a count check, so the account number must match at least
            // one member.
            var mem = HotelConnect.GetMemCard(members[0]._card_no);
            // Returns redMoney to the member's card under a reference built from the order number.
            var entityresult = HotelConnect.ChangeMemberMoney("bljd" + AccountsOrders._order_no + "wz", members[0]._card_no, Convert.ToSingle(redMoney));

            var point = Convert.ToSingle(mem.Point);

            // Points are compared at 100 to 1, e.g. 5000 points equal 50 units and cover a
            // redMoney of 30.
            double entitydouble = point / 100;
            if (entitydouble >= redMoney)
            {
                // When points cover the amount, deducts redMoney × 100 points as a 退货 entry, e.g.
                // 3000 points for 30.
                var entitypoinresultok = HotelConnect.ChangeMemberPoint("bljd" + AccountsOrders._order_no + "wz",
                    members[0]._card_no, Convert.ToSingle(-redMoney * 100), BigMemberTypeByIntegalType.退货);
            }
            else
            {
                // When points fall short, still records a 退货 change, with zero points.
                HotelConnect.ChangeMemberPoint("bljd" + AccountsOrders._order_no + "wz",
                    members[0]._card_no, 0, BigMemberTypeByIntegalType.退货);
            }
        }
        #endregion
        #endregion
    }
}
