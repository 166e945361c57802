/*
 * Serves hotel room prices, check-in rule selection and cashier and account reports, and hands all
 * data access to the business objects on BusinessDataAccessFacade.BusinessFacade. The report
 * queries put the logged-in user's hotel code on the request before delegating. The guest-account
 * page query then adds display names to each raw Hashtable row, taken from several lookup lists.
 * GetThStandard picks the check-in rules that apply from the check-in type and customer type; it
 * uses AddHourRoom and AddSpecialRoom to turn time-windowed hour and special room plans into rule
 * records with computed checkout times. GetRoomPrice uses the same type codes to choose a price
 * source for each room type, and falls back to a price column on the room type record. The methods
 * shown use no instance fields; each call reads the current user and the business layer again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Data;
using System.Collections;
using System.ServiceModel;
using MELREVIO.Server.Common;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Depot;
using log4net;
using System.ServiceModel.Web;
using System.ServiceModel.Configuration;
using System.Security.Cryptography;
using System.Web.Script.Serialization;
using MsgPush.Contract;
using MELREVIO.Server.Business.Hotel;
using System.Security.Policy;
using Quartz;
using MELREVIO.Server.NewModel.Common;
using System.IO.Compression;
using MELREVIO.Server.DataAccess;
using MELREVIO.Server.NewModel.Member;
using MELREVIO.Server.NewModel.Hotel;

namespace MELREVIO.Server.Service.Hotel.Impl
{
    public partial class HotelService : BaseService, IBankAccountService
        , IDeptService
        , IEmplService
        , IUserService
        , IUserHotelService
        , IPermissionService
        , IRoleService
        , IRolePermService
        , IUserRoleService
        , IHotelService
        , IHLinkService
        , IUpdateLogService
        , ISysConstantService
        , IThStandardService
        , IHAccounts
        , IHBusinessService
        , IHBusinessRemarkService
        , IHSettlementService
        , IHShiftService
        , IHModuleConstService
        , IHCheckinAnalysisByGuestService
        , IHUnitAccountService
        , IHXmlUpdownService
        , IGetServerTime
        , ISysHzService
        , IHBillNoMaintenanceService
        , IHBillRelatedService
        , IHPrintHistoryService
        , IHMessageService
        , IHInvoiceRecordsService
        , IHEventMainService
        , IHEventPointExchRoomLogService
        , IHGuestcontrolService
        , IHCheckinAnalysisByRoomtypeService
        , IHCheckinAnalysisbyStandandServive
        , IHAccountBookService
    {
        /// <summary>
        /// 查询销售数据明细
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        public IList<MemberConsumptionRankingDetails> SelectUnitDetail(ReportInPutPar rip)
        {
            // The hotel code is read from the logged-in user, not taken from the caller.
            string hotelcode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
            // A non-blank user hotel code overwrites rip.HotelCode on the caller's own object.
            // When the user's code is blank, the HotelCode the caller supplied is kept.
            if (!string.IsNullOrWhiteSpace(hotelcode))
            {
                rip.HotelCode = hotelcode;
            }
            // The business layer receives rip with its time range and filters unchanged, apart
            // from the hotel code set above.
            return BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SelectUnitDetail(rip);
        }
        /// <summary>
        /// 整合查询按宾客账号分组账务
        /// </summary>
        /// <returns></returns>
        /// 
        public Page<Hashtable> QueryHAccountsPageByGuest(THAccounts hAccounts, PageUtil pageUtil, out HotelGuestAccounts totalsaccounts)
        {
            try
            {
                // C# requires an out parameter to be assigned before any return, so it is created
                // here. Its totals are filled only after the page rows are built.
                totalsaccounts = new HotelGuestAccounts();
                Page<Hashtable> page = new Page<Hashtable>();
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                // Unlike SelectUnitDetail, the user's hotel code is written unconditionally, even
                // when it is blank.
                hAccounts.HotelCode = hotelCode;
                // Each row is a Hashtable keyed by column name. The loop below reads no, creater,
                // payment_method, business_type and warehouse_code, and adds display columns next
                // to them.
                IList<Hashtable> list = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.QueryHAccounts(hAccounts, pageUtil);
                //用于填充名称
                List<TUOrder> uorder = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder() { RelaCode = hAccounts.RelaCode, OrderNo = hAccounts.No });
                // History orders are matched by RelaCode and by CheckInno equal to hAccounts.No,
                // which mirrors the OrderNo filter on current orders just above.
                List<TUHistoryOrder> uhisorder = BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.SearchUHistoryOrder(new TUHistoryOrder() { RelaCode = hAccounts.RelaCode, CheckInno = hAccounts.No });
                // Current orders are reshaped into TUHistoryOrder, with OrderNo moved to
                // CheckInno, so a single list maps an account's no to a guest name. They are
                // appended after the history rows, so a history record wins when both hold the
                // same number.
                uhisorder.AddRange(uorder.Select(item => new TUHistoryOrder() { CheckInno = item.OrderNo, Name = item.Name }));
                // All users are loaded with an empty filter, to map the creater column to a user
                // name.
                List<THUser> thuser = BusinessDataAccessFacade.BusinessFacade.HUserBusiness.SearchHUser(new THUser());
                List<TUPayMethod> uPayment = BusinessDataAccessFacade.BusinessFacade.UPayMethodBusiness.SearchUPayMethod(new TUPayMethod());
                List<TWGoods> twgood = BusinessDataAccessFacade.BusinessFacade.WGoodsBusiness.SearchTwGoods(new TWGoods());
                // Pay methods are appended to the goods list with PayCode as GoodsCode. A
                // payment_method value can therefore resolve against either goods codes or pay
                // codes, and goods are checked first.
                twgood.AddRange(uPayment.Select(item => new TWGoods() { GoodsCode = item.PayCode, GoodsTitle = item.PayName }));
                // All settlement records are loaded, to map business_type codes to business names.
                List<THSettlement> tSettlement = BusinessDataAccessFacade.BusinessFacade.HSettlementBusiness.SearchHSettlement(new THSettlement());
                //放置仓库
                List<TWWarehouse> twwarehouse = BusinessDataAccessFacade.BusinessFacade.WWarehouseBusiness.SearchWWarehouse(new TWWarehouse() { Temp = 1 }, "");
                //填充
                for (int i = 0; i < list.Count; i++)
                {
                    // For each row, each lookup list is scanned in order and the first match wins,
                    // so the work grows with rows times lookup size. Resolved names default to an
                    // empty string, except username, which stays null when no user matches.
                    var name = "";
                    string username = null;
                    var pay_name = "";
                    var business_name = "";
                    var warehouse_code = "";
                    foreach (var itemone in uhisorder)
                    {
                        // This calls string.Equals(object) with the Hashtable value, so a row
                        // value stored as a non-string type never matches and the name stays
                        // empty.
                        if (itemone.CheckInno.Equals(list[i]["no"]))
                        {
                            name = itemone.Name;
                            break;
                        }
                    }
                    foreach (var item in thuser)
                    {
                        // UserId is compared against the raw creater value by Equals, with the
                        // same type rule as the guest-number match.
                        if (item.UserId.Equals(list[i]["creater"]))
                        {
                            username = item.Name;
                            break;
                        }
                    }
                    foreach (var item in twgood)
                    {
                        // The payment_method code is matched against goods codes first, then
                        // against pay-method codes, following the order in which twgood was built.
                        if (item.GoodsCode.Equals(list[i]["payment_method"]))
                        {
                            pay_name = item.GoodsTitle;
                            break;
                        }
                    }
                    foreach (var item in tSettlement)
                    {
                        // The settlement Code is compared against business_type; the first
                        // settlement with an equal code supplies business_name.
                        if (item.Code.Equals(list[i]["business_type"]))
                        {
                            business_name = item.Name;
                            break;
                        }
                    }
                    // The warehouse is the same for every row: it is the first warehouse returned
                    // for Temp = 1, or an empty string when there is none.
                    if (twwarehouse != null && twwarehouse.Count > 0)
                    {
                        warehouse_code = twwarehouse[0].WarehouseCode;
                    }
                    // An existing column keeps its value unless a non-blank name was resolved. A
                    // missing column is added even when the resolved value is empty. After the
                    // loop every row therefore has name, username, pay_name and business_name
                    // keys.
                    if (list[i].Contains("name"))
                    {
                        if (!string.IsNullOrWhiteSpace(name))
                        {
                            list[i]["name"] = name;
                        }
                    }
                    else
                    {
                        list[i].Add("name", name);
                    }
                    if (list[i].Contains("username"))
                    {
                        if (!string.IsNullOrWhiteSpace(username))
                        {
                            list[i]["username"] = username;
                        }
                    }
                    else
                    {
                        // The username key may be added with a null value when no user matched the
                        // creater column.
                        list[i].Add("username", username);
                    }
                    if (list[i].Contains("pay_name"))
                    {
                        if (!string.IsNullOrWhiteSpace(pay_name))
                        {
                            list[i]["pay_name"] = pay_name;
                        }
                    }
                    else
                    {
                        list[i].Add("pay_name", pay_name);
                    }
                    if (list[i].Contains("business_name"))
                    {
                        if (!string.IsNullOrWhiteSpace(business_name))
                        {
                            list[i]["business_name"] = business_name;
                        }
                    }
                    else
                    {
                        list[i].Add("business_name", business_name);
                    }
                    //放上仓库就免得在后面搜索时再次查询仓库
                    if (list[i]["warehouse_code"] == null)
                    {
                        // Hashtable's indexer returns null for a missing key, and its setter adds
                        // the key. This fills warehouse_code when it is absent or null, and leaves
                        // an existing non-null value alone.
                        list[i]["warehouse_code"] = warehouse_code;
                    }
                }
                // With no Name filter, the enriched page is returned as is.
                IList<Hashtable> tempList = list;
                if (!string.IsNullOrEmpty(hAccounts.Name))
                {
                    // The name filter runs in memory, after paging, over the current page only,
                    // and uses case-sensitive Contains. For example, a page of 20 rows where 3
                    // names contain the text returns those 3 rows, and pageUtil is not adjusted.
                    tempList = list.Where(x => x["name"].ToString().Contains(hAccounts.Name)).ToList();
                }
                page.List = tempList;
                // The same pageUtil instance that was handed to QueryHAccounts is returned with
                // the page.
                page.pageUtil = pageUtil;
                // The aggregation receives hAccounts only, with no paging information, and the
                // in-memory name filtering above does not reach it.
                Hashtable totalhash = GetHAccountsAggregated(hAccounts);
                // Each total is read from the aggregated Hashtable by its string key, as the key
                // stands, and converted to float. SumFF goes through its string form first; the
                // other totals use Convert.ToSingle(object).
                totalsaccounts.SumFF = Convert.ToSingle(totalhash["SumFF"].ToString());
                totalsaccounts.SumXF = Convert.ToSingle(totalhash["SumXF"]);
                totalsaccounts.SumXJ = Convert.ToSingle(totalhash["ZFFS-XJ"]);
                totalsaccounts.SumYHK = Convert.ToSingle(totalhash["ZFFS-YHK"]);
                totalsaccounts.SumYSQ = Convert.ToSingle(totalhash["ZFFS-YSQ"]);
                totalsaccounts.SumAliCreditIn = Convert.ToSingle(totalhash["ZFFS-AliCreditIn"]);
                totalsaccounts.SumAliPay = Convert.ToSingle(totalhash["ZFFS-AliPay"]);
                totalsaccounts.SumWXinPay = Convert.ToSingle(totalhash["ZFFS-WXinPay"]);
                totalsaccounts.SumQT = Convert.ToSingle(totalhash["ZFFS-QT"]);
                totalsaccounts.SumHYK = Convert.ToSingle(totalhash["ZFFS-HYK"]);
                totalsaccounts.SumDjj = Convert.ToSingle(totalhash["ZFFS-DJQ"]);
                return page;
            }
            catch (Exception ex)
            {
                // Any failure reaches the caller as a plain Exception that carries only the
                // original message text, not the original exception type.
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 获取入住规定珍
        /// </summary>
        /// <param name="hotelCode"></param>
        /// <param name="checkinType">入住方式</param>
        /// <param name="customType">客户类型</param> 1，会员 2，协议 3，媒体
        /// <param name="customCode">客户编码</param>
        /// <returns></returns>
        public List<THStandard> GetThStandard(string hotelCode, string checkinType, string customType,
            string customCode)
        {
            // The result starts empty and stays empty when no customer record, standard code or
            // time-window plan applies.
            var retunthstandard = new List<THStandard>();
            // Check-in type "2" selects hour-room plans and "3" selects special-room plans. Any
            // other value, including null, uses the customer-type path in the default branch.
            switch (checkinType)
            {
                default:
                    // Customer types "1", "2" and "3" look up the customer's own record. Any other
                    // value uses the hotel's member type with SystemDefault "0".
                    switch (customType)
                    {
                        default:
                            var tuMemberTypes = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType()
                            {
                                SystemDefault = "0",
                                HotelCode = hotelCode
                            });
                            // Only the first default member type is used. A blank CheckinStandard
                            // returns the empty list at once, skipping the OutTime adjustment
                            // below.
                            if (tuMemberTypes.Count > 0)
                            {
                                if (string.IsNullOrWhiteSpace(tuMemberTypes[0].CheckinStandard))
                                {
                                    return retunthstandard;
                                }
                                retunthstandard = BusinessDataAccessFacade.BusinessFacade
                                    .HStandardBusiness.SearchHStandard(new THStandard()
                                {
                                    StandardCode = tuMemberTypes[0].CheckinStandard,
                                    HotelCode = hotelCode
                                });
                            }
                            break;
                        case "1"://会员
                            // The member type is matched by TypeCode equal to customCode within
                            // the hotel.
                            var tum = BusinessDataAccessFacade.BusinessFacade
                                .UMemberTypeBusiness.SearchUMemberType(new TUMemberType()
                                {
                                    TypeCode = customCode,
                                    HotelCode = hotelCode
                                });
                            // An unknown member type, or one with a blank CheckinStandard, returns
                            // the empty list at once.
                            if (tum.Count <= 0 || string.IsNullOrWhiteSpace(tum[0].CheckinStandard))
                            {
                                return retunthstandard;
                            }
                            retunthstandard = BusinessDataAccessFacade.BusinessFacade
                                .HStandardBusiness.SearchHStandard(new THStandard()
                                {
                                    StandardCode = tum[0].CheckinStandard,
                                    HotelCode = hotelCode
                                });

                            break;
                        case "2"://协议单位
                            // The protocol unit is found by ArchivesNo equal to customCode, and
                            // only the first match is used.
                            var tuprotocol = BusinessDataAccessFacade.BusinessFacade
                                .UProtocolUnitBusiness.SearchUProtocolUnit(new TUProtocolUnit()
                                {
                                    ArchivesNo = customCode,
                                    HotelCode = hotelCode
                                }).FirstOrDefault();
                            // A missing unit or a null Standard leaves the list empty. An
                            // empty-string Standard is still passed to the search.
                            if (tuprotocol != null && tuprotocol.Standard != null)
                            {
                                retunthstandard = BusinessDataAccessFacade.BusinessFacade
                                    .HStandardBusiness.SearchHStandard(new THStandard()
                                    {
                                        StandardCode = tuprotocol.Standard,
                                        HotelCode = hotelCode
                                    });
                            }

                            break;
                        case "3"://媒体
                            // The media record is found by MediCode equal to customCode. Like the
                            // protocol branch, it uses only the first match and needs a non-null
                            // Standard.
                            var tulist = BusinessDataAccessFacade.BusinessFacade
                                .UMediBusiness.SearchUMedi(new TUMedi()
                                {
                                    MediCode = customCode,
                                    HotelCode = hotelCode
                                }).FirstOrDefault();
                            if (tulist != null && tulist.Standard != null)
                            {
                                retunthstandard = BusinessDataAccessFacade.BusinessFacade
                                    .HStandardBusiness.SearchHStandard(new THStandard()
                                    {
                                        StandardCode = tulist.Standard,
                                        HotelCode = hotelCode
                                    });
                            }

                            break;
                    }
                    // Only the first returned rule is adjusted, and only when it carries an
                    // OutTime.
                    if (retunthstandard.Count > 0)
                    {
                        if (retunthstandard[0].OutTime != null)
                        {
                            // The date is replaced with tomorrow's date and the stored time of day
                            // is kept. For example, a stored OutTime at 12:00 becomes tomorrow at
                            // 12:00. Both parts go through the current culture's short date and
                            // time patterns and are parsed back.
                            retunthstandard[0].OutTime = Convert.ToDateTime(DateTime.Now.AddDays(1).ToShortDateString() + " " + retunthstandard[0].OutTime.Value.ToShortTimeString());
                        }
                    }
                    break;
                case "2":
                    //要先获取时间在规定里面的标准房
                    List<TRHourRoom> thStandards =
                        BusinessDataAccessFacade.BusinessFacade.RHourRoomBusiness.SearchRHourRoom(new TRHourRoom
                        {
                            LimitLogo = "1",
                            HotelCode = hotelCode
                        });
                    // The hour plans were fetched with LimitLogo "1" for the hotel; each plan is
                    // tested against the current time to see whether its window is open now.
                    foreach (TRHourRoom thStandard in thStandards)
                    {

                        if (thStandard.StartTime != null && thStandard.EndTime != null)
                        {
                            var s = DateTime.Now;
                            // Only the time of day of StartTime and EndTime is used. Each is
                            // placed on today's date by formatting with the short patterns and
                            // parsing back.
                            var startTime = Convert.ToDateTime(s.ToShortDateString() + " " + thStandard.StartTime.Value.ToShortTimeString());
                            var e = DateTime.Now;
                            var endTime = Convert.ToDateTime(e.ToShortDateString() + " " + thStandard.EndTime.Value.ToShortTimeString());

                            // When start is before end, the window lies within one day and the
                            // plan is added only while now lies between them, both ends inclusive.
                            if (startTime < endTime)
                            {
                                if (startTime <= DateTime.Now && DateTime.Now <= endTime)
                                {
                                    AddHourRoom(retunthstandard, thStandard);
                                }
                            }
                            else
                            {
                                // Otherwise the window crosses midnight. With start 22:00 and end
                                // 06:00, a call at 10:00 falls between end and start and is
                                // skipped, while a call at 23:00 or 02:00 adds the plan. Equal
                                // start and end also land here and are skipped only at that exact
                                // instant.
                                if (endTime <= DateTime.Now && DateTime.Now <= startTime)
                                {
                                    continue;
                                }
                                AddHourRoom(retunthstandard, thStandard);
                            }
                        }
                        else
                        {
                            // With no stored times, the window runs from today's midnight to one
                            // second short of 24 hours from now. The current time is always inside
                            // it, so the plan is effectively always added.
                            var startTime = DateTime.Now.Date;
                            var endTime = DateTime.Now.AddDays(1).AddSeconds(-1);
                            if (startTime < endTime)
                            {
                                if (startTime <= DateTime.Now && DateTime.Now <= endTime)
                                {
                                    AddHourRoom(retunthstandard, thStandard);
                                }
                            }
                            else
                            {
                                if (endTime <= DateTime.Now && DateTime.Now <= startTime)
                                {
                                    continue;
                                }
                                AddHourRoom(retunthstandard, thStandard);
                            }

                        }
                    }


                    break;
                case "3":
                    // Special plans use the same LimitLogo "1" filter and the same windowing as
                    // the hour plans above, but are turned into rules by AddSpecialRoom.
                    List<TRSpecialRoom> thspecials =
                        BusinessDataAccessFacade.BusinessFacade.RSpecialRoomBusiness.SearchRSpecialRoom(new TRSpecialRoom
                        {
                            LimitLogo = "1",
                            HotelCode = hotelCode
                        });
                    foreach (TRSpecialRoom thStandard in thspecials)
                    {

                        if (thStandard.StartTime != null && thStandard.EndTime != null)
                        {
                            var s = DateTime.Now;
                            // As for hour plans, only the time of day of each stored bound is
                            // kept, placed on today's date.
                            var startTime = Convert.ToDateTime(s.ToShortDateString() + " " + thStandard.StartTime.Value.ToShortTimeString());
                            var e = DateTime.Now;
                            var endTime = Convert.ToDateTime(e.ToShortDateString() + " " + thStandard.EndTime.Value.ToShortTimeString());
                            if (startTime < endTime)
                            {
                                if (startTime <= DateTime.Now && DateTime.Now <= endTime)
                                {
                                    AddSpecialRoom(retunthstandard, thStandard);
                                }
                            }
                            else
                            {
                                if (endTime <= DateTime.Now && DateTime.Now <= startTime)
                                {
                                    continue;
                                }
                                // A window that crosses midnight adds the plan except when now
                                // lies between the end time and the start time.
                                AddSpecialRoom(retunthstandard, thStandard);
                            }

                        }
                        else
                        {
                            // Special plans without stored times are treated as open all day, so
                            // they are effectively always added.
                            var startTime = DateTime.Now.Date;
                            var endTime = DateTime.Now.AddDays(1).AddSeconds(-1);
                            if (startTime < endTime)
                            {
                                if (startTime <= DateTime.Now && DateTime.Now <= endTime)
                                {
                                    AddSpecialRoom(retunthstandard, thStandard);
                                }
                            }
                            else
                            {
                                if (endTime <= DateTime.Now && DateTime.Now <= startTime)
                                {
                                    continue;
                                }
                                AddSpecialRoom(retunthstandard, thStandard);
                            }

                        }
                    }

                    break;
            }
            // The list is returned to the caller, who may pass one of its StandardCode values to
            // GetRoomPrice as checkinStandCode.
            return retunthstandard;
        }
        private static void AddSpecialRoom(List<THStandard> retunthstandard, TRSpecialRoom thStandard)
        {
            // The plan's OutTime supplies only a time of day for checkout. The date part is chosen
            // below relative to now.
            var addtime = thStandard.OutTime;
            var endtime2 = DateTime.Now;
            string shastartTime = string.Empty;
            string shaendTime = string.Empty;
            DateTime realEndTime = DateTime.Now;
            if (addtime != null)
            {
                DateTime endTime = addtime.Value;
                shastartTime = endTime.ToShortTimeString();
                shaendTime = endtime2.ToShortTimeString();
                //如果结束时间比现在小表示是第二天
                if (System.DateTime.Compare(Convert.ToDateTime(shaendTime), Convert.ToDateTime(shastartTime)) < 0)
                {
                    string day = endtime2.ToShortDateString();
                    realEndTime = Convert.ToDateTime(day + " " + shastartTime);//退房时间
                }
                else
                {
                    realEndTime = Convert.ToDateTime((endtime2.AddDays(1).ToShortDateString() + " " + shastartTime));//退房时间
                }

            }
            else
            {
                // Without an OutTime, checkout is fixed at 12:00 today, even when that time has
                // already passed.
                realEndTime = System.DateTime.Parse(endtime2.ToShortDateString() + " " + "12:00");
            }
            // The rule takes the plan's PlanCode and Planname as its code and name. GetRoomPrice
            // later matches that code as PlanCode when check-in type is "3".
            THStandard hStandard = new THStandard()
            {
                StandardCode = thStandard.PlanCode,
                StandardName = thStandard.Planname,
                OutTime = realEndTime
            };
            retunthstandard.Add(hStandard);
        }
        private static void AddHourRoom(List<THStandard> retunthstandard, TRHourRoom thStandard)
        {
            var nowTime = DateTime.Now;
            var endTime = DateTime.Now;
            // A positive TimeLength sets checkout that many hours from now. A null, zero or
            // negative length falls back to 3 hours.
            if (thStandard.TimeLength > 0 && thStandard.TimeLength != null)
            {
                endTime = nowTime.AddHours(Convert.ToDouble(thStandard.TimeLength));
            }
            else
            {
                endTime = nowTime.AddHours(3);
            }
            // DayFullTime truncates TimeLength through float to int, so 2.5 hours gives 2. A null
            // length leaves it null, while a zero length gives 0 even though OutTime used the
            // 3-hour fallback.
            var hstandard = new THStandard
            {
                StandardCode = thStandard.ZCode,
                StandardName = thStandard.ZName,
                OutTime = endTime,
                DayFullTime = (thStandard.TimeLength != null) ? ((int)((float)thStandard.TimeLength)) : (int?)null
            };
            retunthstandard.Add(hstandard);
        }
        /// <summary>
        /// 客房价格获取
        /// </summary>
        /// <param name="roomTypeCode">房型代码</param>
        /// <param name="checkinType">入住方式</param> 
        /// <param name="customType">客户类型</param> 1，会员 2，协议 3，媒体
        /// <param name="customCode">客户编码</param>
        /// <param name="checkinStandCode">入住规定编码</param>
        /// <returns></returns>
        public List<RoomPriceModelNew> GetRoomPrice(List<string> roomTypeCode, string checkinType, string customType,
            string customCode, string checkinStandCode, string hotelCode)
        {
            // The result has exactly one entry per input room type code, in input order.
            var roomPriceModel = new List<RoomPriceModelNew>();
            foreach (var code in roomTypeCode)
            {
                // An entry starts with only RoomTypeCode set. When no branch finds a price source,
                // Type and RoomPrice keep their default values.
                var roomprice = new RoomPriceModelNew();
                roomprice.RoomTypeCode = code;
                // The check-in type codes match GetThStandard. "4" adds a zero-price case. Type
                // records which source priced the room: 0 default member type, 1 member, 2
                // protocol, 3 media, 4 hour, 5 special, 6 check-in type "4".
                switch (checkinType)
                {
                    default:
                        switch (customType)
                        {
                            default:
                                var tuMember = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType
                                {
                                    SystemDefault = "0",
                                    HotelCode = hotelCode
                                });
                                // A break here leaves only the inner switch; the outer break then
                                // adds the entry with no price.
                                if (tuMember.Count <= 0)
                                {
                                    break;
                                }
                                // The price row is looked up for the hotel's default member type
                                // on this room type.
                                var roomprices1 =
                                    BusinessDataAccessFacade.BusinessFacade.URoomPriceBusiness.QueryURoomPrice(
                                        new TURoomPrice
                                        {
                                            TypeCode = tuMember[0].TypeCode,
                                            HotelCode = hotelCode,
                                            RoomtypeCode = code//房型
                                        });
                                if (roomprices1.Any())
                                {
                                    // Only the first price row counts. Convert.ToInt32 turns a
                                    // null breakfast_num into 0, and Convert.ToDecimal turns a
                                    // null discount_price into 0.
                                    var discountprice = roomprices1[0]["discount_price"];
                                    roomprice.Type = 0;
                                    roomprice.BreakFastNum = Convert.ToInt32(roomprices1[0]["breakfast_num"]);
                                    roomprice.RoomPrice = Convert.ToDecimal(discountprice);
                                }
                                else
                                {
                                    // With no member-type price row, the room type's
                                    // IndividualPrice is used. BreakFastNum stays unset on this
                                    // fallback path.
                                    var throomtype =
                                        BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.SearchRRoomType(
                                            new TRRoomType() { RoomTypeCode = code, HotelCode = hotelCode });
                                    if (throomtype.Any())
                                    {
                                        var individualprice = throomtype[0].IndividualPrice;
                                        roomprice.Type = 0;
                                        roomprice.RoomPrice = Convert.ToDecimal(individualprice);
                                    }
                                }
                                break;
                            case "1":
                                // The member type is checked by TypeCode alone. An unknown
                                // customCode leaves this room unpriced.
                                var tums = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType
                                {
                                    TypeCode = customCode
                                });
                                if (tums.Count <= 0)
                                {
                                    break;
                                }
                                // The price row is found by the member's type code and the room
                                // type code.
                                var roomprices =
                                    BusinessDataAccessFacade.BusinessFacade.URoomPriceBusiness.QueryURoomPrice(
                                        new TURoomPrice
                                        {
                                            TypeCode = customCode,
                                            RoomtypeCode = code//房型
                                        });
                                if (roomprices.Any())
                                {
                                    // The discount price goes through its string form, so
                                    // Convert.ToDecimal parses it using the current culture.
                                    var discountprice = roomprices[0]["discount_price"].ToString();
                                    roomprice.Type = 1;
                                    roomprice.BreakFastNum = Convert.ToInt32(roomprices[0]["breakfast_num"]);
                                    roomprice.RoomPrice = Convert.ToDecimal(discountprice);
                                }
                                else
                                {
                                    // The fallback for members is the room type's MembersPrice.
                                    var throomtype =
                                        BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.SearchRRoomType(
                                            new TRRoomType() { RoomTypeCode = code });
                                    if (throomtype.Any())
                                    {
                                        var memberprice = throomtype[0].MembersPrice;
                                        roomprice.Type = 1;
                                        roomprice.RoomPrice = Convert.ToDecimal(memberprice);
                                    }
                                }
                                break;
                            case "2":
                                // The protocol price is found by the unit's ArchivesNo and the
                                // room type within the hotel, and only the first row's Price is
                                // used.
                                var tuprotocol = BusinessDataAccessFacade.BusinessFacade
                                    .UProtocolPriceBusiness.SearchUProtocolPrice(new TUProtocolPrice()
                                    {
                                        ArchivesNo = customCode,
                                        RoomTypeCode = code,
                                        HotelCode = hotelCode
                                    });
                                if (tuprotocol.Any())
                                {
                                    var price = tuprotocol[0].Price;
                                    roomprice.Type = 2;
                                    roomprice.RoomPrice = Convert.ToDecimal(price);
                                }
                                else
                                {
                                    // Without a protocol price row, the room type's AgreementPrice
                                    // is used.
                                    var roomTypes = BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.SearchRRoomType(new TRRoomType() { RoomTypeCode = code });
                                    if (roomTypes.Any())
                                    {
                                        var memberprice = roomTypes[0].AgreementPrice;
                                        roomprice.Type = 2;
                                        roomprice.RoomPrice = Convert.ToDecimal(memberprice);
                                    }
                                }
                                break;
                            case "3":
                                // The media price comes from the rake-back record for this
                                // MediCode and room type.
                                var tmr =
                               BusinessDataAccessFacade.BusinessFacade.UMedRakeBackBusiness.SearchUMedRakeBack(
                                   new TUMedRakeBack
                                   {
                                       MediCode = customCode,
                                       RoomTypeCode = code//房型
                                   });
                                if (tmr.Any())
                                {
                                    var discountprice = tmr[0].RoomPrice;
                                    roomprice.Type = 3;
                                    roomprice.RoomPrice = Convert.ToDecimal(discountprice);
                                }
                                else
                                {
                                    // The media fallback also uses the room type's MembersPrice.
                                    var throomtype = BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.SearchRRoomType(new TRRoomType() { RoomTypeCode = code });
                                    if (throomtype.Any())
                                    {
                                        var memberprice = throomtype[0].MembersPrice;
                                        roomprice.Type = 3;
                                        roomprice.RoomPrice = Convert.ToDecimal(memberprice);
                                    }
                                }
                                break;
                        }
                        // This ends the customer-type path once the inner switch has set a price
                        // or left it unset.
                        break;
                    case "2":
                        // The hour-room price is matched by the chosen rule code as ZCode and by
                        // RoomCode equal to the room type code.
                        var thourroom = BusinessDataAccessFacade.BusinessFacade.RHourRoomPriceBusiness.SearchRHourRoomPrice(new TRHourRoomPrice
                        {
                            ZCode = checkinStandCode,
                            RoomCode = code
                        });
                        if (thourroom.Any())
                        {
                            var price = thourroom.First().Price;
                            roomprice.Type = 4;
                            // The rule code is echoed back on the entry so the caller can tell
                            // which rule priced it.
                            roomprice.CheckInStandCode = checkinStandCode;
                            roomprice.RoomPrice = Convert.ToDecimal(price);
                        }
                        else
                        {
                            // Without a plan price, the room type's HoursPrice is used, still
                            // tagged as Type 4.
                            var throomtype = BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.SearchRRoomType(new TRRoomType() { RoomTypeCode = code });
                            if (throomtype.Any())
                            {
                                var memberprice = throomtype[0].HoursPrice;
                                roomprice.Type = 4;
                                roomprice.CheckInStandCode = checkinStandCode;
                                roomprice.RoomPrice = Convert.ToDecimal(memberprice);
                            }
                        }
                        break;
                    case "3":
                        // The special-room price is matched by the rule code as PlanCode and by
                        // the room type code; FullPrice of the first row is used.
                        var tspecial = BusinessDataAccessFacade.BusinessFacade
                           .RSpecialRoomPriceBusiness.SearchRSpecialRoomPrice(new TRSpecialRoomPrice
                           {
                               PlanCode = checkinStandCode,
                               RoomCode = code
                           });
                        if (tspecial.Any())
                        {
                            var price = tspecial[0].FullPrice;
                            roomprice.Type = 5;
                            roomprice.CheckInStandCode = checkinStandCode;
                            roomprice.RoomPrice = Convert.ToDecimal(price);
                        }
                        else
                        {
                            var throomtype = BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.SearchRRoomType(new TRRoomType() { RoomTypeCode = code });
                            if (throomtype.Any())
                            {
                                // Without a plan price, the special-room fallback is the room
                                // type's MarketPrice.
                                var memberprice = throomtype[0].MarketPrice;
                                roomprice.Type = 5;
                                roomprice.CheckInStandCode = checkinStandCode;
                                roomprice.RoomPrice = Convert.ToDecimal(memberprice);
                            }
                        }
                        break;
                    case "4":
                        // Check-in type "4" needs no lookup: the price is zero and no rule code is
                        // recorded.
                        roomprice.Type = 6;
                        roomprice.RoomPrice = new decimal(0);
                        break;

                }
                // The entry is added whether or not a price was found, so callers must check Type
                // and RoomPrice rather than the list's length.
                roomPriceModel.Add(roomprice);
            }
            return roomPriceModel;
        }
        /// <summary>
        /// 收银汇总表明细项目查询
        /// </summary>
        /// <param name="rip">时间范围项目编码类型等</param>
        /// <returns></returns>
        public IList<UnitBillSummary> SelectUnitBillSummary(ReportInPutPar rip)
        {
            // rip is passed on unchanged; unlike SelectUnitDetail, no hotel code from the current
            // user is applied here.
            return BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SelectUnitBillSummary(rip);
        }
    }
}
