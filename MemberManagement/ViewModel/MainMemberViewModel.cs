/*
 * Drives a member-management screen: it queries paged member lists from the service connectors,
 * then fills each row with its member type, its salesman name and enable flags for its buttons,
 * based on card state and role permissions. Refresh runs the query on a background loader and
 * ExcuteSearchCommand runs it directly; both end in InitRefresh, which reads Page.List and so must
 * run after Page is assigned. Per-row detail lists such as recharge entries, history orders and
 * point logs load into the chosen MemberAndGuest on demand. ImportExcelToMember turns spreadsheet
 * rows into member types, members, recharges, account entries and point logs. ExportData writes
 * members to Excel, and OnNavigatedTo sets visibility and the link flag from the hotel setup and
 * the logged-in user.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Common.ViewModelBase;
using Common;
using Common.Event;
using MemberManagement.View;
using Model.UserModels;
using Model.UserService;
using Model.HotelService;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism;
using Model.ServiceConnect;
using MemberManagement.ChildWindow;
using Microsoft.Practices.Prism.Commands;
using System.Linq;
using System.Windows;
using Common.InterfaceFile.Mcard;
using Model.MemberService;
using System.Runtime.Remoting;
using TUMember = Model.UserService.TUMember;
using PageUtil = Model.HotelService.PageUtil;
using ServiceConnect = Model.ServiceConnect;


namespace MemberManagement.ViewModel
{
    /// <summary>
    /// Implements INavigationAware so that Prism region navigation calls OnNavigatedTo; every
    /// bindable property raises RaisePropertyChanged with its own name.
    /// </summary>
    public class MainMemberViewModel : BaseViewModel, INavigationAware
    {
        #region 成员变量

        /// <summary>
        /// Backs IsImportOk; ImportExcelToMember writes it through the property once the row loop
        /// ends or fails.
        /// </summary>
        private bool isImportOk;
        ICommand _searchCommand;
        string _searchText;
        /// <summary>
        /// Starts collapsed; OnNavigatedTo replaces it once the hotel setup is known.
        /// </summary>
        private Visibility _IsVisibility = Visibility.Collapsed;
        /// <summary>
        /// OnNavigatedTo writes this field directly, so those changes raise no IsLink notification;
        /// only the IsLink setter raises one.
        /// </summary>
        bool _IsLink = false;
        /// <summary>
        /// Created on first read by the Page getter, so binding sees an empty page before any query
        /// has run.
        /// </summary>
        DataPage<MemberAndGuest> _page;
        ObservableCollection<MemberAndGuest> _memberAndGuestObc;
        ObservableCollection<TUMemberType> _TuMemberTypeObc;
        ObservableCollection<THUser> _ThUserObc;

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public MainMemberViewModel()
        {
            // Title shown for this screen through the base view model.
            base.DisPlayName = "会员管理";
        }

        #region 操作方法       

        /// <summary>
        /// 刷新界面
        /// </summary>
        /// <param name="pageindex">页数</param>
        /// <param name="pagesize">数量</param>
        public void Refresh(int pageindex,int pagesize)
        {
            // Busy is switched on before the background load starts and cleared by the second
            // delegate passed to LoadData.
            base.IsBusy = true;
            AsyncLoadData star = new AsyncLoadData();
            // The first delegate does the query work; the second runs after it and only clears the
            // busy flag.
            star.LoadData(() =>
            {
                TUMember TuMember = new TUMember();
                TuMember._hotel_code = (User.GetUser() as THUser)._hotel_code;
                // The search text filters by name only when all three hold: the linked hotel
                // version is active, the user has a hotel code, and the HYEXACTCX constant's first
                // value is "1". Otherwise it filters by card number. Example: linked, code "H01",
                // constant "0" gives a card-number search.
                if (ServiceConnect.HotelConnect.IsLinkHotelVesion() && !string.IsNullOrEmpty(TuMember._hotel_code)
                    && Model.ServiceConnect.HotelConnect.LS_SearchHSysConstant(new THSysConstant { _code = Constants.HYEXACTCX }).Select(x => x._first_value).FirstOrDefault() == "1")
                {
                    TuMember._name = this.SearchText;
                }
                else
                {
                    TuMember._card_no = this.SearchText;
                }
                // The Page setter raises its notification; the page index and size come straight
                // from the caller.
                Page = ServiceConnect.UserConnect.QueryUMemberList(TuMember, new PageUtil { _pageIndex = pageindex, _pagesize = pagesize });
                // Runs inside the load delegate, after Page is set, because InitRefresh reads
                // Page.List.
                InitRefresh();
                return;
            }, () =>
            {
                base.IsBusy = false;
            });
        }

         /// <summary>
        /// 初始化界面
        /// </summary>
        private void InitRefresh()
        {
            // Member types and users are fetched again on every refresh and serve as lookup tables
            // for the rows below.
            TuMemberTypeObc = ServiceConnect.UserConnect.SearchUMemberType(new TUMemberType());

            ThUserObc = Model.WareHouseConnect.SearchHUser(new THUser());

            // Each row's flags are worked out again here, so results from a previous page never
            // carry over.
            foreach (Model.UserModels.MemberAndGuest memberAndGuest in Page.List)
            {
                memberAndGuest.MemberTypeObc = this.TuMemberTypeObc;

                MemberAndGuest temp = memberAndGuest;
                // Matches the row's member type code against the loaded types; analyItem is null
                // when no type has that code.
                TUMemberType analyItem = memberAndGuest.MemberTypeObc.FirstOrDefault((X) => X._type_code == temp.TuMember._member_type);

                // Recharge and report-loss start enabled and are then only narrowed by the checks
                // below.
                temp.RechargeEnable = true;
                temp.LoseButtonEnBle = true;
                // State 3 (the export labels it 已注销) disables report-loss, exchange, edit, card
                // issue, password change and recharge for the row.
                if (memberAndGuest.TuMember._member_state == (short)3 && memberAndGuest.TuMember._member_state != null)
            {
                temp.LoseButtonEnBle = false;

                memberAndGuest.ExchangeEnable = false; //会员兑换
                memberAndGuest.EditEnable = false; //会员编辑
                memberAndGuest.CardEnable = false; //发卡
                memberAndGuest.ChangPwdEnable = false; //修改密码
                memberAndGuest.RechargeEnable = false; //充值
            }
                // A type whose _recharge is 0 disables recharge even for an active card; the
                // matched type is also attached to the row for display.
                if (analyItem != null)
                {
                    if (analyItem._recharge == 0)
                    {
                        temp.RechargeEnable = false;
                    }
                    memberAndGuest.TuMemberType = analyItem;
                }

                // The salesman id is resolved to a user name; when no user matches, an empty
                // string is shown instead.
                THUser saleMan = ThUserObc.FirstOrDefault(x=>x._user_id==temp.TuMember._salesman);
                if (saleMan == null)
                {
                    memberAndGuest.SaleMan ="";
                }
                else
                {
                    memberAndGuest.SaleMan = saleMan._name;
                }

                // Permission checks can only clear flags, never set them, so a button disabled by
                // card state stays disabled. RemoveEnable is changed only by its permission check.
                if (!Common.User.VerifyRolePerm(Common.Constants.TSQX0002))
                {
                    memberAndGuest.EditEnable = false;
                }
                 if (!Common.User.VerifyRolePerm(Common.Constants.TSQX0017))
                {
                    memberAndGuest.RechargeEnable = false;
                }
                 if (!Common.User.VerifyRolePerm(Common.Constants.TSQX0022))
                {
                    memberAndGuest.ChangPwdEnable = false;
                }
                 if (!Common.User.VerifyRolePerm(Common.Constants.TSQX0003))
                {
                    memberAndGuest.RemoveEnable = false;
                }
               
            }
            // Publishing the processed list raises MemberAndGuestObc, so the grid shows rows that
            // already have their flags set.
            MemberAndGuestObc = Page.List;
        }

        /// <summary>
        /// 修改卡状态
        /// </summary>
        /// <param name="memberAndGuest"></param>
        /// <returns></returns>
        public bool UpdateMemberStatus(TUMember memberAndGuest)
        {
            // Returns true and shows the success message only when UpdateUMember returns true. A
            // false result returns false with no message. An exception shows its message and also
            // returns false.
            try
            {
                var result = ServiceConnect.UserConnect.UpdateUMember(memberAndGuest);
                if (result == true)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Common.Constants.SUCCESS });
                    return true;
                }
                return false;
               
            }
            catch (Exception ex)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = ex.Message });
                return false;
            }
        }

        /// <summary>
        /// Loads the recharge ledger entries (business type YW-CZ, VIP customer type) for the
        /// member's account number, replacing hotel codes with hotel names and creator ids with
        /// user names.
        /// </summary>
        public void RechargeObc(MemberAndGuest tuMember)
        {
            try
            {
                // The old list is cleared first, so if a later call throws, the row is left with
                // an empty list.
                tuMember.ThUnitAccountObc.Clear();
                var unitAccounts = ServiceConnect.HotelConnect.LS_SearchHUnitAccount(new THUnitAccount()
                {
                    _custom_acc = tuMember.TuMember._acc_no,
                    _custom_type = (short)CustomType.VIP,
                    _business_type = "YW-CZ" //充值
                });
                var hotels = ServiceConnect.HotelConnect.SearchHHotelList(new THHotel());
                var users = Model.WareHouseConnect.SearchHUser(new THUser());

                ObservableCollection<THUnitAccount> thUnitAccountObc = new ObservableCollection<THUnitAccount>();
                foreach (var item in unitAccounts)
                {
                    var hotel = hotels.FirstOrDefault(X => X._hotel_code == item._hotel_code);
                    // An unknown hotel code gives an empty hotel name.
                    item._hotel_name = hotel == null ? "" : hotel._name;
                    var creater = users.FirstOrDefault(X => X._user_id == item._creater);
                    // When no user matches, _creater keeps the raw id, because it is overwritten
                    // with a name only on a match.
                    if (creater != null)
                    {
                        item._creater = creater._name;
                    }
                    thUnitAccountObc.Add(item);
                }
                // Assigns a new collection instead of refilling the one cleared above.
                tuMember.ThUnitAccountObc = thUnitAccountObc;
            }
            catch (Exception ex)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = ex.Message });
            }
        }

        public void GetCustObc(MemberAndGuest tuMember)
        {

            try
            {
                // History orders are looked up by the member's account number, while the log
                // queries below use the member id.
                tuMember.TuHistoryOrderObc = ServiceConnect.UserConnect.LS_SearchUHistoryOrder(new TUHistoryOrder() { _member_acc_no = tuMember.TuMember._acc_no });


                // Rounds each room charge to two places, e.g. 128.456 becomes 128.46. A null
                // charge makes .Value throw; the catch shows the message and the remaining items
                // stay unrounded.
                tuMember.TuHistoryOrderObc.ToList().ForEach(x =>
                {
                    x._roomcharge = Math.Round(x._roomcharge.Value, 2);
                });


            }
            catch (Exception ex)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = ex.Message });
            }
        }

        public void GetPointLogObc(MemberAndGuest tuMember)
        {

            try
            {
                // Point logs are filtered by the member's database id.
                tuMember.TmPointLogObc = ServiceConnect.MemberConnect.SearchMPointLog(new TMPointLog() { _memberId = tuMember.TuMember._id });

            }
            catch (Exception ex)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = ex.Message });
            }
        }

        public void GetChangeCardLogObc(MemberAndGuest tuMember)
        {

            try
            {
                // Card-change logs are filtered by the member's database id.
                tuMember.TmChangeCardLogObc = ServiceConnect.MemberConnect.SearchTMChangeCardLog(new TMChangeCardLog() { _memberId = tuMember.TuMember._id });

            }
            catch (Exception ex)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = ex.Message });
            }
        }

        public void GetPromotionLogObc(MemberAndGuest tuMember)
        {

            try
            {
                // Promotion logs are filtered by the member's database id.
                tuMember.TmPromotionLogObc = ServiceConnect.MemberConnect.SearchMPromotionLog(new TMPromotionLog() { _memberId = tuMember.TuMember._id });


                ServiceConnect.UserConnect.SearchUMemberType(new TUMemberType());


            }
            catch (Exception ex)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = ex.Message });
            }
        }

        public void GetPointExchangedLogObc(MemberAndGuest tuMember)
        {

            try
            {
                // Point-exchange logs are filtered by the member's database id.
                tuMember.TmPointExchangeLogObc = ServiceConnect.MemberConnect.SearchMPointExchangeLog(new TMPointExchangeLog() { _memberId = tuMember.TuMember._id });
            }
            catch (Exception ex)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = ex.Message });
            }
        }
        /// <summary>
        /// 导入Excel到会员信息
        /// </summary>
        /// <param name="excelFilePath"></param>
        /// <returns></returns>
        public bool ImportExcelToMember(string excelFilePath)
        {
            // Starts true; any row that fails clears it, while the other rows still get processed.
            bool isSuccess = true;
            var filePath = excelFilePath;
            // The spreadsheet is read outside the try, so a failure while reading propagates to
            // the caller and leaves IsImportOk unchanged.
            var dt = Common.Utils.GetDataFromExcelToDataTableByCOM.ExcelToDateTable(filePath);
            try
            {
            // An empty sheet skips the loop, and the import then counts as successful.
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    MemberAndGuest tuMember = new MemberAndGuest();
                    // The 卡类型 column holds a type name, not a code; it is resolved to a type code
                    // below.
                    string memberTypeCode = dt.Rows[i]["卡类型"].ToString().Trim();
                    //会员卡类型不存在，则添加对应的卡类型数据
                    string memberTypeCodeUse = string.Empty;
                    // A blank type cell leaves memberTypeCodeUse empty, and the member is saved
                    // without a type.
                    if (!string.IsNullOrWhiteSpace(memberTypeCode))
                    {
                        // Searches for the type by name. If none exists, a new type is created
                        // with a serial code from UHYLX, level "2", recharge allowed and no
                        // overdraw.
                        var memberTypeList = ServiceConnect.UserConnect.SearchUMemberType(new TUMemberType() { _type_name = memberTypeCode });
                        if (memberTypeList.Count <= 0)
                        {
                            string _type_code = Model.WareHouseConnect.GetSerialNo(Common.Constants.UHYLX);
                            TUMemberType temp = new TUMemberType
                            {
                                _type_code = _type_code,
                                _type_name = memberTypeCode,
                                _level = "2",
                                _recharge = 1,
                                _overdraw = 0,
                            };
                            var result = ServiceConnect.UserConnect.UpdateorAddUMemberType(temp);//添加

                            // If the new type can't be added, the row is skipped and the import is
                            // marked unsuccessful.
                            if (result != Constants.SUCCESS)
                            {
                                isSuccess = false;
                                continue;
                            }
                            memberTypeCodeUse = _type_code;
                        }
                        else
                        {
                            // When several types share the name, the first one returned is used.
                            memberTypeCodeUse = memberTypeList.First()._type_code;
                        }
                    }
                    tuMember.TuGuest._cert_no = dt.Rows[i]["证件号"] == null ? "" : dt.Rows[i]["证件号"].ToString().Trim();
                    tuMember.TuGuest._name = dt.Rows[i]["姓名"] == null ? "" : dt.Rows[i]["姓名"].ToString().Trim();  
                    tuMember.TuGuest._mobile = dt.Rows[i]["手机号"] == null ? "" : dt.Rows[i]["手机号"].ToString().Trim();
                    // Every imported guest gets sex 1, whatever the sheet says.
                    tuMember.TuGuest._sex = 1;  
                    tuMember.TuGuest._create_time = DateTime.Now;
                    tuMember.TuMember._member_type = memberTypeCodeUse;
                    tuMember.TuMember._card_no = dt.Rows[i]["卡号"] == null ? "" : dt.Rows[i]["卡号"].ToString().Trim(); 
                    tuMember.TuMember._tel = dt.Rows[i]["手机号"] == null ? "" : dt.Rows[i]["手机号"].ToString().Trim();
                    // Every imported member gets the same fixed starting password.
                    tuMember.TuMember._password = "888888";//默认密码888888
                    // Each points column maps blank to 0 and otherwise goes through
                    // Convert.ToInt32. A value such as "12.5" throws, which reaches the outer
                    // catch and ends the whole import at that row.
                    if (dt.Rows[i]["累计积分"] != null)
                    {
                        if (dt.Rows[i]["累计积分"].ToString().Trim() == "")
                        {
                            tuMember.TuMember._total_score = 0;
                        }
                        else
                        {
                            tuMember.TuMember._total_score = Convert.ToInt32(dt.Rows[i]["累计积分"].ToString().Trim());
                        }
                    }
                    else
                    {
                        tuMember.TuMember._total_score = 0;
                    }

                    if (dt.Rows[i]["已兑积分"] != null)
                    {
                        if (dt.Rows[i]["已兑积分"].ToString().Trim() == "")
                        {
                            tuMember.TuMember._total_exchange = 0;
                        }
                        else
                        {
                            tuMember.TuMember._total_exchange = Convert.ToInt32(dt.Rows[i]["已兑积分"].ToString().Trim());
                        }
                    }
                    else
                    {
                        tuMember.TuMember._total_exchange = 0;
                    }
                    if (dt.Rows[i]["可用积分"] != null)
                    {
                        if (dt.Rows[i]["可用积分"].ToString().Trim() == "")
                        {
                            tuMember.TuMember._remain_point = 0;
                        }
                        else
                        {
                            tuMember.TuMember._remain_point = Convert.ToInt32(dt.Rows[i]["可用积分"].ToString().Trim());
                        }
                    }
                    else 
                    {
                        tuMember.TuMember._remain_point = 0;
                    }
                    // Money totals start at zero; the recharge step below sets the balances when
                    // the sheet has amounts.
                    tuMember.TuMember._total_recharge = 0;//总充值
                    tuMember.TuMember._present = 0;//总赠送
                    tuMember.TuMember._total_money = 0;//总充值赠送
                    tuMember.TuMember._consume_money = 0;//消费余额
                    tuMember.TuMember._overage = 0;//总余额
                    tuMember.TuMember._freeze_money = 0;//冻结金额
                    // Total consumption is parsed as a float; blank gives 0. It is later clamped
                    // against the recharged amount.
                    if (dt.Rows[i]["卡累计消费"] != null)
                    {
                        if (dt.Rows[i]["卡累计消费"].ToString().Trim() == "")
                        {
                            tuMember.TuMember._total_consume = 0;
                        }
                        else
                        {
                            tuMember.TuMember._total_consume = Convert.ToSingle(dt.Rows[i]["卡累计消费"].ToString().Trim());
                        }
                    }
                    else
                    {
                        tuMember.TuMember._total_consume = 0;
                    }
                    if (dt.Rows[i]["可用余额"] != null && dt.Rows[i]["可用余额"].ToString().Trim() != "")
                    {
                        Convert.ToSingle(dt.Rows[i]["可用余额"].ToString().Trim());
                    }
                    DateTime? Grant_date = null;
                    DateTime? Invalid_date = null;
                    short? Mstate = null;
                    // A blank 有效 cell leaves the member state null; otherwise the cell must parse
                    // as a short, or the outer catch stops the import.
                    if (dt.Rows[i]["有效"] != null)
                    {
                        if (dt.Rows[i]["有效"].ToString().Trim() != "")
                        {
                            Mstate = short.Parse(dt.Rows[i]["有效"].ToString().Trim());
                        }
                    }
                    // Dates are parsed with Convert.ToDateTime under the current culture; blank
                    // cells leave the dates null.
                    if (dt.Rows[i]["发卡日期"] != null)
                    {
                        if (dt.Rows[i]["发卡日期"].ToString().Trim() != "")
                        {
                            Grant_date = Convert.ToDateTime(dt.Rows[i]["发卡日期"].ToString().Trim());
                        }
                    }
                    if (dt.Rows[i]["失效日期"] != null)
                    {
                        if (dt.Rows[i]["失效日期"].ToString().Trim() != "")
                        {
                            Invalid_date = Convert.ToDateTime(dt.Rows[i]["失效日期"].ToString().Trim());
                        }
                    }
                    tuMember.TuMember._member_state = Mstate;
                    tuMember.TuMember._grant_date = Grant_date;
                    tuMember.TuMember._invalid_date = Invalid_date;
                    tuMember.TuMember._create_time = DateTime.Now;
                    long _id;
                    // A failed save only skips this row and marks the import unsuccessful; it
                    // doesn't stop the loop.
                    try
                    {
                        _id = ServiceConnect.UserConnect.SaveUMemberAndUGuest(tuMember.TuMember, tuMember.TuGuest);

                    }
                    catch (Exception)
                    {
                        isSuccess = false;
                        continue;
                    }
                    // The follow-up steps run only for a returned id of 0 or more.
                    if (_id > -1)
                    {

                        tuMember.TuMember._id = _id;

                        //查询当前的会员编号
                        ObservableCollection <TUMember>temp=ServiceConnect.UserConnect.SearchUMember(new TUMember() { _id = _id });
                        if (temp.Count > 0)
                        {
                            tuMember.TuMember._acc_no = temp.First()._acc_no;
                        }
                        // Recharge and bonus amounts default to 0 when the cell is blank.
                        float _recharge = dt.Rows[i]["充值金额"] == null ? 0 : dt.Rows[i]["充值金额"].ToString().Trim() == "" ? 0 : Convert.ToSingle(dt.Rows[i]["充值金额"].ToString().Trim());
                        float _present = dt.Rows[i]["赠送金额"] == null ? 0 : dt.Rows[i]["赠送金额"].ToString().Trim() == "" ? 0 : Convert.ToSingle(dt.Rows[i]["赠送金额"].ToString().Trim());
                        float _consume_money = tuMember.TuMember._total_consume.Value;
                        // Consumption can't exceed recharge plus bonus. Example: recharge 500,
                        // bonus 100, consumed 800 is clamped to 600, which leaves a balance of 0.
                        if (_consume_money > _recharge + _present)
                        {
                            _consume_money = _recharge + _present;
                        }
                        // Rows with no money skip recharge, ledger posting and the balance update.
                        if (_recharge + _present > 0)
                        {
                            var addReturn = ServiceConnect.UserConnect.SaveRecharge(tuMember.TuMember, _recharge, _present, true);

                            // Continues only when the two values SaveRecharge returns sum to more
                            // than -2; e.g. -1 and -1 stop here.
                            if (addReturn[0] + addReturn[1] > -2)
                            {
                                long accountId;
                                // Consumption above zero is posted as a card-collection ledger
                                // entry in the current shift. Otherwise accountId is set to 1 so
                                // the balance update below still runs.
                                if (_consume_money > 0)
                                {
                                    var hShift = Model.ServiceConnect.HotelConnect.SearchHShiftNo();
                                    accountId = ServiceConnect.HotelConnect.SaveHUnitAccount(new THUnitAccount()
                                    {
                                        _custom_acc = tuMember.TuMember._acc_no,
                                        _custom_type = (short)Model.HotelService.CustomType.VIP,
                                        _card_no = tuMember.TuMember._card_no,
                                        _business_type = "YW-JS-SK-HYK",
                                        _business_detail = "会员卡收款",
                                        _order_no = tuMember.TuMember._acc_no,
                                        _time = DateTime.Now,
                                        _money = _consume_money,
                                        _creater = ((THUser)Common.User.GetUser())._user_id,
                                        _class_no = hShift

                                    });
                                }
                                else
                                {
                                    accountId = 1;
                                }

                                // Both available and total balance become recharge plus bonus
                                // minus consumption. Example: 500 + 100 − 200 gives 400, freeze 0,
                                // total consumed 200.
                                if (_id > -1 && accountId > 0)
                                {
                                    ServiceConnect.UserConnect.UpdateUMember(new TUMember { _id = _id, _consume_money = _recharge + _present - _consume_money, _overage = _recharge + _present - _consume_money, _freeze_money = 0, _total_consume = _consume_money });
                                }
                            }
                        }
                        // Imported cumulative points are logged as a system-initialisation entry;
                        // its money field carries the clamped consumption.
                        if (tuMember.TuMember._total_score > 0)
                        {
                            //积分处理，点类型：3-系统初始化
                            var pointResult = ServiceConnect.MemberConnect.SavePointLog(new TMPointLog()
                            {
                                _memberId = _id,
                                _cardNumber = tuMember.TuMember._card_no,
                                _point = tuMember.TuMember._total_score,
                                _operator = ((THUser)Common.User.GetUser())._user_id,
                                _remark = "会员导入累计积分",
                                _operateTime = DateTime.Now,
                                _pointType = (int)PointType.SysInit,
                                _money = _consume_money,
                                _checkInTime = DateTime.Now,
                                _checkOutTime = DateTime.Now,
                            });
                        }
                        // Imported exchanged points are logged as one exchange record with zero
                        // money. Its operator field takes the user's name, while the point log
                        // above takes the user id.
                        if (tuMember.TuMember._total_exchange > 0)
                        {
                            var expResult = ServiceConnect.MemberConnect.SaveMPointExchangeLog(new TMPointExchangeLog()
                            {
                                _cardNumber = tuMember.TuMember._card_no,
                                _usePoint = tuMember.TuMember._total_exchange,
                                _exchangeTime = DateTime.Now,
                                _giftVoucher = "会员导入积分兑换",
                                _money = 0,
                                _operator = ((THUser)Common.User.GetUser())._name,
                                _memberId = _id
                            });
                        }
                    }
                }
            }
            // Reached only when no exception escaped the loop; it reports false if any row was
            // skipped.
            IsImportOk = isSuccess;
            }
            catch (Exception ex)
            {
                // Any exception thrown inside the loop ends the import here; rows already saved
                // stay saved.
                IsImportOk = false;
                isSuccess = false; 
            }
            return isSuccess;
        }
        /// <summary>
        /// 获取卡消费明细
        /// </summary>
        /// <param name="memberAndGuest"></param>
        internal void GetCardConsumeDetailObc(MemberAndGuest memberAndGuest)
        {
            try
            {
                // The consumption query filters by card number, type and name, limited to the
                // member-card collection project.
                var cardParam = new Model.UserService.TUMember
                              {
                                  _card_no = memberAndGuest.TuMember._card_no,
                                  _member_type = memberAndGuest.TuMember._member_type,
                                  _name = memberAndGuest.TuMember._name,
                                  _project_name = Constants.YYXM_JS_SK_HYK,

                              };
                // Passes null paging and binds the returned List to the row.
                var cardConsumePage = ServiceConnect.MemberConnect.QueryTuMembeCardConsume(cardParam, null);

                memberAndGuest.CardConsumeDetailObc = cardConsumePage.List;
           
            }
            catch (Exception ex)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = ex.Message });
            }
        }

        /// <summary>
        /// 获取积分兑换房券明细
        /// </summary>
        /// <param name="memberAndGuest"></param>
        internal void GetPointExchRoomDetailObc(MemberAndGuest memberAndGuest)
        {
            try
            {
                // Room-coupon exchange records are matched by account number and member name.
                var pointExchRoomParam = new THEventPointExchRoomLog() { _acc_no = memberAndGuest.TuMember._acc_no, _vip_name = memberAndGuest.TuMember._name };
                var pointExchRoomDetailPage = ServiceConnect.HotelConnect.QueryTHEventPointExchRoomLog(pointExchRoomParam, null);

                memberAndGuest.PointExchRoomDetailObc = pointExchRoomDetailPage.List;

            }
            catch (Exception ex)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = ex.Message });
            }
        }

        #endregion

        #region 界面绑定事件

        /// <summary>
        /// 是否导入成功
        /// </summary>
        public bool IsImportOk
        {
            // Set by ImportExcelToMember; the setter raises IsImportOk for bindings.
            get { return isImportOk; }
            set 
            {
                isImportOk = value;
                RaisePropertyChanged("IsImportOk");
            }
        }

        #region 搜索框

        /// <summary>
        /// 搜索按钮命令
        /// </summary>
        public ICommand SearchCommand
        {
            get
            {
                // Created once and then reused; its can-execute reads IsSearch, which is always
                // true.
                if (_searchCommand == null)
                    _searchCommand = new Common.Command.RelayCommand(param => this.ExcuteSearchCommand(),
              param => this.IsSearch);
                return _searchCommand;
            }
        }

        /// <summary>
        /// 查询会员信息列表
        /// </summary>
        public void ExcuteSearchCommand()
        {

            var _hotel_code = (User.GetUser() as THUser)._hotel_code;

            var TuMember = new TUMember();
            TuMember._hotel_code = (User.GetUser() as THUser)._hotel_code;//不根据酒店code进来的时候，这个值不需要！
            // Without the linked hotel version, the search is by card number. When linked, a user
            // without a hotel code also searches by card number. A hotel user follows HYEXACTCX:
            // "0" means card number, and "1" means name but only for non-blank text. Any other
            // value leaves Page unchanged.
            if (ServiceConnect.HotelConnect.IsLinkHotelVesion())
            {
                //优先判断是否是酒店用户登录
                if (string.IsNullOrEmpty(((Model.HotelService.THUser)Common.User.GetUser())._hotel_code))
                {
                    TuMember._card_no = this.SearchText;
                    Page = ServiceConnect.UserConnect.QueryUMemberList(TuMember, new PageUtil { _pageIndex = Constants.PageIndex, _pagesize = Constants.Pagesize });
                }
                //如果是酒店用户登录，则验证是否需要跨分店查询会员信息
                else
                {
                    string exactSearch = Model.ServiceConnect.HotelConnect.LS_SearchHSysConstant(new THSysConstant { _code = Constants.HYEXACTCX }).Select(x => x._first_value).FirstOrDefault();
                    if (exactSearch == "0")
                    {
                        TuMember._card_no = this.SearchText;
                        Page = ServiceConnect.UserConnect.QueryUMemberList(TuMember, new PageUtil { _pageIndex = Constants.PageIndex, _pagesize = Constants.Pagesize });
                    }
                    else if (exactSearch == "1")
                    {
                        TuMember._name = this.SearchText;
                        if (!string.IsNullOrWhiteSpace(SearchText))
                        {
                            Page = ServiceConnect.UserConnect.QueryUMemberList(TuMember, new PageUtil { _pageIndex = Constants.PageIndex, _pagesize = Constants.Pagesize });
                        }
                    }
                }
            }
            //没有关联总店版，则是单店版用户，当登录账户是单店管理员的时候也需要根据卡号查询
            else
            {
                TuMember._card_no = this.SearchText;
                Page = ServiceConnect.UserConnect.QueryUMemberList(TuMember, new PageUtil { _pageIndex = Constants.PageIndex, _pagesize = Constants.Pagesize });
            }

            // Always runs, even when Page was not replaced, so the previous page gets its flags
            // set again. Unlike Refresh, this path runs synchronously on the caller's thread.
            this.InitRefresh();
        }

        /// <summary>
        /// 搜索框的内容
        /// </summary>
        public string SearchText
        {
            get { return _searchText; }
            set
            {
                // Both the searches and the export read this value.
                _searchText = value;
                RaisePropertyChanged("SearchText");
            }
        }

        /// <summary>
        /// 判断是否为连接状态
        /// </summary>
        public bool IsLink
        {
            get { return _IsLink; }
            set
            {
                _IsLink = value;
                RaisePropertyChanged("IsLink");
            }
        }

        public Visibility IsVisibility
        {
            get { return _IsVisibility; }
            // OnNavigatedTo sets it according to whether a hotel-linked user is logged in.
            set { _IsVisibility = value; RaisePropertyChanged("IsVisibility"); }
        }

        /// <summary>
        /// 可以搜索
        /// </summary>
        public bool IsSearch
        {

            // Always true, so the search command is never disabled.
            get { return true; }
        }


        /// <summary>
        /// 会员页面属性
        /// </summary>

        public DataPage<MemberAndGuest> Page
        {
            get
            {
                // A getter that never returns null lets InitRefresh and binding read Page before
                // the first query.
                if (this._page == null)
                {
                    this._page = new DataPage<MemberAndGuest>();
                }
                return this._page;
            }
            set
            {
                _page = value;
                RaisePropertyChanged("Page");
            }

        }

        /// <summary>
        /// 会员信息
        /// </summary>
        public ObservableCollection<MemberAndGuest> MemberAndGuestObc
        {
            // Assigned only by InitRefresh, after each row's flags are set.
            get
            {
                return this._memberAndGuestObc;
            }
            set
            {
                _memberAndGuestObc = value;
                RaisePropertyChanged("MemberAndGuestObc");
            }

        }

        /// <summary>
        /// 会员类型
        /// </summary>
        public ObservableCollection<TUMemberType> TuMemberTypeObc
        {
            get
            {
                return this._TuMemberTypeObc;
            }
            set
            {
                _TuMemberTypeObc = value;
                RaisePropertyChanged("TuMemberTypeObc");
            }

        }

        /// <summary>
        /// 用户信息
        /// </summary>
        public ObservableCollection<THUser> ThUserObc
        {
            get
            {
                return this._ThUserObc;
            }
            set
            {
                _ThUserObc = value;
                RaisePropertyChanged("ThUserObc");
            }

        }
        #endregion

        #region 导出Excel

        /// <summary>
        /// 导出命令
        /// </summary>
        public DelegateCommand<object> ExportCommand
        {
            get
            {
                // A new command object is returned on every read, bound to ExecExport and an
                // always-true check.
                return new DelegateCommand<object>(this.ExecExport, this.CanExecExport);
            }
        }

        /// <summary>
        /// 是否可以导出命令
        /// </summary>
        /// <param name="par"></param>
        /// <returns></returns>
        private bool CanExecExport(object par)
        {
            return true;
        }

        /// <summary>
        /// 执行导出到Excel功能
        /// </summary>
        /// <param name="o"></param>
        private void ExecExport(object o)
        {
            this.ExportData();
        }
        /// <summary>
        /// 导出数据
        /// </summary>
        private void ExportData()
        {
            var export = new Common.Utils.ExportToExcelByNPOI<MemberAndGuest, List<MemberAndGuest>>();
            // Export proceeds only when SetSavePath reports true; otherwise nothing is queried or
            // written.
            var isSet = export.SetSavePath("会员信息查询");
            if (isSet)
            {
                // The data source, the column captions and the value converter must all be in
                // place before GenerateExcel runs.
                export.dataToExport = CreateExportDataSoure();
                export.customExportData = CreateDic();

                export.GenerateExcel(DataTransformFunc);
            }
        }

        /// <summary>
        /// 单个对象导出数据转换（数据类型数字转换为对应文字）
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private object DataTransformFunc(string name, object value)
        {
            var result = (object)null;
            switch (name)
            {
                // Maps state codes 0 to 3 to their display text; any other code gives null, e.g. 5
                // exports an empty cell value.
                case "TuMember._member_state":
                    if ((Int16)value == 0)
                    {
                        result = "无效";
                    }
                    else if ((Int16)value == 1)
                    {
                        result = "正常";
                    }
                    else if ((Int16)value == 2)
                    {
                        result = "已挂失";
                    }
                    else if ((Int16)value == 3)
                    {
                        result = "已注销";
                    }
                    break;
                default:
                    // Every other column passes through unchanged.
                    result = value;
                    break;
            }
            return result;
        }

        /// <summary>
        /// 会员列名称对应转换集合
        /// EN 英文
        /// CN 中文
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> CreateDic()
        {
            // Keys are property paths into MemberAndGuest and values are column captions. The key
            // "TuMember._member_state" is the same name DataTransformFunc switches on.
            var columnNames = new Dictionary<string, string>();
            columnNames.Add("TuMember._card_no", "卡号");
            columnNames.Add("TuGuest._name", "姓名");
            columnNames.Add("HotelName", "发卡酒店");
            columnNames.Add("TuMemberType._type_name", "卡类型");
            columnNames.Add("TuMember._tel", "手机号");
            columnNames.Add("TuMember._total_recharge", "充值金额");
            columnNames.Add("TuMember._present", "赠送金额");
            columnNames.Add("TuMember._total_money", "充值赠送合计");
            columnNames.Add("TuMember._freeze_money", "冻结金额");
            columnNames.Add("TuMember._consume_money", "可用余额");
            columnNames.Add("TuMember._total_consume", "消费合计");
            columnNames.Add("TuMember._total_score", "累计积分");
            columnNames.Add("TuMember._total_exchange", "已兑换积分");
            columnNames.Add("TuMember._remain_point", "剩余积分");
            columnNames.Add("SaleMan", "销售员");
            columnNames.Add("TuMember._member_state", "卡状态");
            columnNames.Add("TuMember._grant_date", "发卡日期");
            columnNames.Add("TuGuest._cert_no", "证件号");
            columnNames.Add("TuMember._invalid_date", "失效日期");
            return columnNames;
        }

        /// <summary>
        /// 获取需要导出的数据
        /// </summary>
        /// <returns></returns>
        private List<MemberAndGuest> CreateExportDataSoure()
        {
            List<MemberAndGuest> dataSource = new List<MemberAndGuest>();
            // With search text, pages of a card-number search are fetched until one comes back
            // short. Example with page size 20: pages of 20, 20 and 7 give three calls and 47
            // rows; exactly 40 rows need a fourth call that returns 0.
            if (!string.IsNullOrEmpty(SearchText))
            {
                var TuMember = new TUMember();
                TuMember._hotel_code = (User.GetUser() as THUser)._hotel_code;
                // The export always searches by card number here, whatever the exact-search
                // constant says.
                TuMember._card_no = this.SearchText;
                ObservableCollection<TUMemberType> TuMemberTypeObc = ServiceConnect.UserConnect.SearchUMemberType(new TUMemberType());
                ObservableCollection<THUser> ThUserObc = Model.WareHouseConnect.SearchHUser(new THUser());
                int pageIndex = Constants.PageIndex;
                DataPage<MemberAndGuest> p;
                do
                {
                p = ServiceConnect.UserConnect.QueryUMemberList(TuMember, new PageUtil { _pageIndex = pageIndex++, _pagesize = Constants.Pagesize });
                for (int i = 0; i < p.List.Count(); i++)
                {
                    MemberAndGuest member = p.List.ElementAt(i);
                    member.MemberTypeObc = TuMemberTypeObc;
                    // In this branch TuMemberType is set to null when no type matches; the branch
                    // below leaves it untouched instead.
                    member.TuMemberType = member.MemberTypeObc.FirstOrDefault((X) => X._type_code == member.TuMember._member_type);
                    THUser saleMan = ThUserObc.FirstOrDefault(x => x._user_id == member.TuMember._salesman);
                    member.SaleMan = saleMan == null ? "" : saleMan._name;
                    dataSource.Add(member);
                }
                } while (Constants.Pagesize > 0 && p.List.Count() >= Constants.Pagesize);
            }
            else
            {
                // Without search text, every member is fetched with an empty filter, with no hotel
                // code applied.
                ObservableCollection<MemberAndGuest> p = ServiceConnect.UserConnect.QueryUMemberAndGuest(new TUMember());
                ObservableCollection<TUMemberType> TuMemberTypeObc = ServiceConnect.UserConnect.SearchUMemberType(new TUMemberType());

                ObservableCollection<THUser> ThUserObc = Model.WareHouseConnect.SearchHUser(new THUser());
                foreach (var item in p)
                {
                    item.MemberTypeObc = TuMemberTypeObc;
                    MemberAndGuest temp = item;
                    TUMemberType memberType = item.MemberTypeObc.FirstOrDefault((X) => X._type_code == temp.TuMember._member_type);
                    if (memberType != null)
                    {
                        item.TuMemberType = memberType;
                    }

                    THUser saleMan = ThUserObc.FirstOrDefault(x => x._user_id == temp.TuMember._salesman);
                    if (saleMan == null)
                    {
                        item.SaleMan = "";
                    }
                    else
                    {
                        item.SaleMan = saleMan._name;
                    }
                }
                dataSource = p.ToList();
            }

            return dataSource;
        }

        #endregion

        #region INavigationAware 成员

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true tells Prism to reuse this instance for the navigation.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Only a linked setup with a user who has no hotel code gets collapsed controls and
            // IsLink true; every other case shows them and clears the link flag.
            if (ServiceConnect.HotelConnect.IsLinkHotelVesion())
            {
                IsVisibility = System.Windows.Visibility.Collapsed;
                _IsLink = true;
                if (!string.IsNullOrEmpty(((Model.HotelService.THUser)Common.User.GetUser())._hotel_code))
                {
                    IsVisibility = Visibility.Visible; ;
                    _IsLink = false;
                }
            }
            else
            {
                IsVisibility = Visibility.Visible; ;
                _IsLink = false;
            }
        }
        #endregion

        #region 读卡

        /// <summary>
        /// 读卡
        /// </summary>
        public DelegateCommand<object> ReadMemberNoCommand
        {
            get
            {
                return new DelegateCommand<object>(ReadMember, CanReadMember);
            }
        }
        /// <summary>
        /// 是否能读卡
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        private bool CanReadMember(object o)
        {
            return true;
        }


        /// <summary>
        /// 执行读卡
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        private void ReadMember(object o)
        {
            string message;
            // The card-reader file must exist before reading; otherwise a message is shown and
            // nothing else happens.
            bool exists = McardInterface.FileExists();
            if (!exists)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.MemberFileNotExists });
                return;
            }
            string memberNo = McardInterface.ReadCard(out message);
            // Any message other than "Success" ends the command silently.
            if (message.Equals("Success"))
            {
                ObservableCollection<TUMember> memberlist = ServiceConnect.UserConnect.SearchUMember(new TUMember { _card_no = memberNo });


                // The number is displayed before the lookup result is checked, so it shows even
                // when no member matches.
                ReadCardNo = memberNo;
                if (memberlist.Count() <= 0)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message ="没有会员信息！" });
                    return;
                }

                AddAndEidtMember addVipMemberWin = new AddAndEidtMember();

                // Loads the full member and guest record using the first match's archive number
                // and id, plus the user's hotel code.
                ObservableCollection<MemberAndGuest> memberAndGuest =
              ServiceConnect.UserConnect.QueryUMemberAndGuest(new TUMember { _hotel_code = (User.GetUser() as THUser)._hotel_code, _archives_no = memberlist.First()._archives_no, _id = memberlist.First()._id });
                #region 问题描述：对于判断会员状态的问题
                //场景1：因为会员卡未到激活时间，异常读卡
                //场景2：未进行激活，异常读卡
                if (!memberAndGuest.Any())
                {
                    // No matching record ends the command without a message.
                    return;
                }
                // Only state 1 opens the edit window; any other state, including null, shows the
                // ISVAILD message instead.
                if (memberAndGuest[0].TuMember._member_state != 1 || memberAndGuest[0].TuMember._member_state == null)
                {
                    CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = Constants.ISVAILD });
                    return;
                }
                #endregion

                addVipMemberWin.Init(memberAndGuest[0], false, "0");

                // Opens modally, so this command doesn't return until the window is closed.
                addVipMemberWin.ShowDialog();
                
            }
        }
        /// <summary>
        /// Placeholder text shown until a card has been read.
        /// </summary>
        private string _readCardNo = "会员卡号";
        /// <summary>
        /// 物理卡号
        /// </summary>
        public string ReadCardNo
        {
            get { return _readCardNo; }
            set { _readCardNo = value; RaisePropertyChanged("ReadCardNo"); }
        }
        #endregion 读卡
        #endregion
    }
}
