/*
 * Serves five account summary reports and builds one combined list of adjustment entries for the
 * hotel service. The five report methods pass the query parameters to the accounts business layer
 * and return its list as is. SelectRedHaccounts reads two sources for one hotel and time range:
 * rows from the guest account search and hashtable rows from the unit account search. It then
 * resolves a display name, settlement item name and operator name for each row through further
 * lookups. The class also holds a logger, the machine's host name and its resolved addresses, and
 * a per-thread sales number string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Collections;

using MELREVIO.Server.Service.User;
using MELREVIO.Server.Models;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.DataAccess.Common;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Common;
using RoomServiceModel = MsgPush.Contract.Model.RoomServiceModel;
using MsgPush.Contract;

using log4net;
using System.ServiceModel;
using System.Net;
using System.Transactions;
using MELREVIO.Server.Service.Sms;
using Quartz;
using Quartz.Impl;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.NewModel.Hotel;
using MELREVIO.Server.NewModel.Common;
#region 酒店接口实现
namespace MELREVIO.Server.Service.Hotel.Impl
{
    public partial class HotelService :
        BaseService,
         IBankAccountService,
         IDeptService,
         IEmplService,
         IUserService,
         IUserHotelService,
         IPermissionService,
         IRoleService,
         IRolePermService,
         IUserRoleService,
         IHotelService,
         IHLinkService,
         IUpdateLogService,
         ISysConstantService,
         IThStandardService,
         IHAccounts,
         IHBusinessService,
         IHBusinessRemarkService,
         IHSettlementService,
         IHShiftService,
         IHModuleConstService,
         IHCheckinAnalysisByGuestService,
         IHUnitAccountService,
         IHXmlUpdownService,
         IGetServerTime,
         ISysHzService,
         IHBillNoMaintenanceService,
         IHBillRelatedService,
         IHPrintHistoryService,
         IHMessageService,
         IHInvoiceRecordsService,
         IHEventMainService,
         IHEventPointExchRoomLogService,
         IHGuestcontrolService,
         IHCheckinAnalysisByRoomtypeService,
         IHCheckinAnalysisbyStandandServive,
         IHAccountBookService
    {
        /// <summary>
        /// 获取中介账务汇总报表
        /// </summary>
        /// <param name="rip">查询参数</param>
        /// <returns></returns>
        public IList<UnitBillSummary> SelectMediBillSummary(MELREVIO.Server.NewModel.Common.ReportInPutPar rip)
        {
            // Grouping, filtering and totals for rip are all done in the business layer; this
            // method adds no checks of its own.
            IList<UnitBillSummary> units = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SelectMediBillSummary(rip);

            return units;
        }
        /// <summary>
        /// 获取单位账务追缴明细报表
        /// </summary>
        /// <param name="rip">查询参数</param>
        /// <returns></returns>
        public IList<UnitConsumeSummary> SelectUnitConsumeSummary(MELREVIO.Server.NewModel.Common.ReportInPutPar rip)
        {
            // Same pass-through as the intermediary summary, so an empty or null result comes
            // straight from the business layer.
            IList<UnitConsumeSummary> units = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SelectUnitConsumeSummary(rip);

            return units;
        }
        /// <summary>
        /// 获取中介账务追缴明细报表
        /// </summary>
        /// <param name="rip">查询参数</param>
        /// <returns></returns>
        public IList<UnitConsumeSummary> SelectMediConsumeSummary(MELREVIO.Server.NewModel.Common.ReportInPutPar rip)
        {
            IList<UnitConsumeSummary> units = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SelectMediConsumeSummary(rip);

            return units;
        }
        /// <summary>
        /// 获取支出明细报表
        /// </summary>
        /// <param name="rip">查询参数</param>
        /// <returns></returns>
        public IList<CommChildReport> SelectCommChildReport(MELREVIO.Server.NewModel.Common.ReportInPutPar rip)
        {
            // Expense detail rows are returned in whatever order the business layer produces.
            IList<CommChildReport> units = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SelectCommChildReport(rip);

            return units;
        }
        /// <summary>
        /// 结算单月份统计报表
        /// </summary>
        /// <param name="rip">查询参数</param>
        /// <returns></returns>
        public IList<MemberSettlementMonthReport> SelectMemberSettlementMonthReport(MELREVIO.Server.NewModel.Common.ReportInPutPar rip)
        {
            IList<MemberSettlementMonthReport> units = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SelectMemberSettlementMonthReport(rip);

            return units;
        }
        /// <summary>
        /// The result holds all guest account rows first, in search order, then all unit account
        /// rows. The whole acc object filters the first search, while only its HotelCode,
        /// ConsumeTime and ConsumeTime2 bound the second.
        /// </summary>
        public List<RedHaccounts> SelectRedHaccounts(THAccounts acc)
        {
            List<RedHaccounts> rs = new List<RedHaccounts>();
            List<THAccounts> hs = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccountsByRed(acc);

            // The unit account range reuses the two consume-time bounds of acc as begin and end.
            IList<Hashtable> units = BusinessDataAccessFacade.BusinessFacade.HUnitAccountBusiness.SearchHUnitAccountByRed(new THUnitAccount
            {
                HotelCode = acc.HotelCode,
                TimeBegin = acc.ConsumeTime,
                TimeEnd = acc.ConsumeTime2
            });
            // Every row triggers several separate queries (reservation or order info, settlement
            // item, user), so the number of round trips grows with the size of the range.
            foreach (THAccounts h in hs)
            {
                RedHaccounts r = new RedHaccounts();
                OrderHelper oh = new OrderHelper();
                // The three listed business codes are resolved through the reservation found by
                // order number; every other code goes through the order info hashtable in the else
                // branch.
                if (h.BusinessType == "YW-JS-DJ-XJ" ||
                    h.BusinessType == "YW-JS-DJ-YHK" ||
                    h.BusinessType == "YW-JS-DJ-YSQ")
                {
                    // First() requires a reservation with this order number; if none exists, the
                    // exception ends the whole report, not just this row.
                    TUReserve reserve = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReserve(new TUReserve { OrderNo = h.No }).First();
                    r.name = reserve.Name;
                    r.type = "客账冲调";
                    // A non-empty group name switches the label from guest account adjustment to
                    // team main account adjustment.
                    if (!string.IsNullOrEmpty(reserve.Groupname))
                    {
                        r.type = "团队主账冲调";
                    }
                    r.consume_time = h.ConsumeTime;
                    r.roomno = h.RoomNo;
                    // The settlement item is matched by the row's business type within the
                    // requesting hotel, and First() requires that item to exist.
                    r.business_name=BusinessDataAccessFacade.BusinessFacade.HSettlementBusiness.SearchHSettlement(new THSettlement{ HotelCode=acc.HotelCode,Code=h.BusinessType}).First().Name;
                    // The amount goes through its string form and float.Parse, and Math.Abs drops
                    // the sign, so a stored -120 is shown as 120.
                    r.money = (float?)Math.Abs(float.Parse(h.Money.ToString()));
                    // When the creator id matches a user, that user's name is shown; otherwise the
                    // raw creator id is shown.
                    List<THUser> temp = BusinessDataAccessFacade.BusinessFacade.HUserBusiness.SearchHUser(new THUser { UserId = h.Creater });
                    if (temp.Count() > 0)
                    {
                        r.optator = temp.First().Name;
                    }
                    else
                    {
                        r.optator=h.Creater;
                    }
                

                }
                else
                {
                    // The hashtable must contain a non-null "name" value, because ToString is
                    // called on it directly.
                    Hashtable ht = oh.GetOrderInfoByOrderNo(h.No);
                    r.type = "客账冲调";
                    r.name = ht["name"].ToString();
                    // A group_mark of "2" selects the team main account label, matching the
                    // group-name rule in the other branch.
                    if (ht["group_mark"] != null && ht["group_mark"].ToString() == "2")
                    {
                        r.type = "团队主账冲调";
                    }
                    // When both group_mark and room_no are missing, the row is labelled as a
                    // walk-in adjustment and the guest name is replaced by the fixed walk-in text.
                    if (ht["group_mark"] == null && !"1".Equals(ht["group_mark"]) && ht["room_no"] == null)
                    {
                        r.type = "临客冲调";
                        r.name = "临客";
                    }
                    r.consume_time = h.ConsumeTime;
                    r.roomno = h.RoomNo;
                    r.business_name = BusinessDataAccessFacade.BusinessFacade.HSettlementBusiness.SearchHSettlement(new THSettlement { HotelCode = acc.HotelCode, Code = h.BusinessType }).First().Name;
                    r.money = (float?)Math.Abs(float.Parse(h.Money.ToString()));
                    List<THUser> temp = BusinessDataAccessFacade.BusinessFacade.HUserBusiness.SearchHUser(new THUser { UserId = h.Creater });
                    if (temp.Count() > 0)
                    {
                        r.optator =temp.First().Name ;
                    }
                    else
                    {
                        r.optator=h.Creater;
                    }
                
                }
                
                rs.Add(r);

            }
            // Each unit account row is a hashtable read by the keys time, custom_type, custom_acc,
            // business_type, creater and money.
            foreach (Hashtable ha in units)
            {
                RedHaccounts r = new RedHaccounts();
                r.consume_time = DateTime.Parse(ha["time"].ToString());
                // "0" resolves a protocol unit by archives number; "1" and "3" resolve an
                // intermediary by hotel and code; any other value, including unexpected ones, is
                // treated as a cancelled member recharge.
                switch (ha["custom_type"].ToString())
                {
                    case "0":
                        r.type = "单位账冲调";
                        r.name = BusinessDataAccessFacade.BusinessFacade.UProtocolUnitBusiness.SearchUProtocolUnit(new TUProtocolUnit { ArchivesNo = ha["custom_acc"].ToString() }).First().Name;
                        break;
                    case "1":
                    case "3":
                        r.type = "中介账冲调";
                        r.name = BusinessDataAccessFacade.BusinessFacade.UMediBusiness.SearchUMedi(new TUMedi { HotelCode = acc.HotelCode, MediCode = ha["custom_acc"].ToString() }).First().MediName;
                        break;
                    default:
                        r.type = "撤销会员充值";
                        // Member recharge rows take two hops: member account number to archives
                        // number, then archives number to guest name.
                        string gno=BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(new TUMember { AccNo=ha["custom_acc"].ToString()}).First().ArchivesNo;
                        r.name=BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.SearchUGuest(new TUGuest { ArchivesNo=gno}).First().Name;
                        break;
                }
                r.business_name = BusinessDataAccessFacade.BusinessFacade.HSettlementBusiness.SearchHSettlement(new THSettlement { HotelCode = acc.HotelCode, Code = ha["business_type"].ToString() }).First().Name;
                // A null creater skips the user lookup entirely, so creaters is read only when
                // creater is present.
                List<THUser> creaters = ha["creater"]==null?null:BusinessDataAccessFacade.BusinessFacade.HUserBusiness.SearchHUser(new THUser { UserId = ha["creater"].ToString() });
                r.optator = ha["creater"]==null?string.Empty:(creaters.Count() > 0 ? creaters.First().Name : ha["creater"].ToString());
                // Math.Abs is applied here too, so unit rows show the same unsigned amounts as
                // guest rows.
                r.money = (float?)Math.Abs(float.Parse(ha["money"].ToString()));
                rs.Add(r);
            }
            return rs;
        }

        private ILog log = LogManager.GetLogger(typeof(HotelService));

        /// <summary>
        /// Resolved by a DNS lookup each time a HotelService instance is constructed; hostname is
        /// static, so it is already set by then.
        /// </summary>
        private IPAddress[] ipadrlist = Dns.GetHostAddresses(hostname);

        // 客房吧销售单号：SaveMinibarHAccounts 清空、WWarehouseService 记入、再由 SaveMinibarHAccounts 读出，同在一次调用的线程上，故每线程一份
        [ThreadStatic]
        public static string accNo = "";

        /// <summary>
        /// Read once, when the type is first initialized.
        /// </summary>
        public static String hostname = Dns.GetHostName();
    }
}
#endregion
