/*
 * Builds account-ledger summaries and pages of account rows for the hotel of the current user,
 * delegating the data access to HAccountsBusiness and the other business facades. The query
 * methods overwrite the incoming hotel code with the caller's own; SaveHAccounts fills it only
 * when blank. GetHAccountsAggregated folds every matching row into one Hashtable of totals.
 * QueryHAccountsByOrderPage adds a guest name, market type and per-shift payment summary to each
 * order row, then may filter by name and page in memory. Errors from the paged queries and the
 * save come back as a plain Exception holding only the message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using System.ServiceModel;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Common;
namespace MELREVIO.Server.Service.Hotel.Impl
{
    [ServiceBehavior(IncludeExceptionDetailInFaults = true,ConcurrencyMode=ConcurrencyMode.Multiple,UseSynchronizationContext=false)]
    public partial class HotelService : BaseService,IBankAccountService, IDeptService , IEmplService , IUserService, IUserHotelService, IPermissionService, IRoleService, IRolePermService, IUserRoleService, IHotelService, IHLinkService, IUpdateLogService,ISysConstantService, IThStandardService, IHAccounts, IHBusinessService, IHBusinessRemarkService, IHSettlementService , IHShiftService  , IHModuleConstService ,IHCheckinAnalysisByGuestService ,IHUnitAccountService, IHXmlUpdownService,IGetServerTime  ,ISysHzService  , IHBillNoMaintenanceService, IHBillRelatedService, IHPrintHistoryService, IHMessageService, IHInvoiceRecordsService, IHEventMainService, IHEventPointExchRoomLogService, IHGuestcontrolService, IHCheckinAnalysisByRoomtypeService, IHCheckinAnalysisbyStandandServive, IHAccountBookService
    {
        /// <summary>
        /// Returns "SumFF", "SumXF" and one entry per payment-method PayCode, each a decimal sum
        /// over the same unpaged row set.
        /// </summary>
        public Hashtable GetHAccountsAggregated(THAccounts hAccounts)
        {
            Hashtable res = new Hashtable();

            // The hotel code comes from the logged-in user and replaces any value the caller set,
            // so the totals cover only that hotel.
            string hotelCode = Common.User.GetUser().HotelCode;
            hAccounts.HotelCode = hotelCode;

            // A null page argument asks for every matching row, not one page.
            IList<Hashtable> list = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.QueryHAccounts(hAccounts, null);

            // The pay-method list decides which keys the result gets; the settlement list supplies
            // child codes for the income groups below.
            var pays = BusinessDataAccessFacade.BusinessFacade.UPayMethodBusiness.SearchUPayMethod(new TUPayMethod());
            var settles = BusinessDataAccessFacade.BusinessFacade.HSettlementBusiness.SearchHSettlement(new THSettlement());

            // A row counts as FF income when its business_type is "YW-SR-FF" itself or the Code of
            // any settlement whose ParentCode is "YW-SR-FF"; a null money value adds 0.
            var ff = list.Where(cc => (cc["business_type"].ToString()== "YW-SR-FF"||settles.Where(us=>us.ParentCode== "YW-SR-FF").Select(us=>us.Code).Contains(cc["business_type"].ToString()))).Sum(cc => Convert.ToDecimal(cc["money"] ?? 0));
            var xf = list.Where(cc => (cc["business_type"].ToString() == "YW-SR-XF"|| settles.Where(us => us.ParentCode == "YW-SR-XF").Select(us => us.Code).Contains(cc["business_type"].ToString()))).Sum(cc => Convert.ToDecimal(cc["money"] ?? 0));
            // Refund totals per channel, plus the two GZ totals, are subtracted from the matching
            // payment-method sums further down.
            var tuixj = list.Where(cc => cc["business_type"].ToString() == "YW-JS-TK-XJ").Sum(cc => Convert.ToDecimal(cc["money"] ?? 0));
            var tuiyhk = list.Where(cc => cc["business_type"].ToString() == "YW-JS-TK-YHK").Sum(cc => Convert.ToDecimal(cc["money"] ?? 0));
            var tuialipay = list.Where(cc => cc["business_type"].ToString() == "YW-JS-TK-AliPay").Sum(cc => Convert.ToDecimal(cc["money"] ?? 0));
            var tuiwechatpay = list.Where(cc => cc["business_type"].ToString() == "YW-JS-TK-WeChatPay").Sum(cc => Convert.ToDecimal(cc["money"] ?? 0));
            var qxgfc = list.Where(cc => cc["business_type"].ToString() == "YW-JS-GZ-GFC").Sum(cc => Convert.ToDecimal(cc["money"] ?? 0));
            var qxgrc = list.Where(cc => cc["business_type"].ToString() == "YW-JS-GZ-GRC").Sum(cc => Convert.ToDecimal(cc["money"] ?? 0));

            // Hashtable.Add throws ArgumentException on a repeated key, so two pay methods with
            // the same PayCode, or one named "SumFF" or "SumXF", make the call fail.
            res.Add("SumFF", ff );
            res.Add("SumXF", xf);
            foreach (var payMethod in pays)
            {
                if ("ZFFS-XJ".Equals(payMethod.PayCode))
                {
                    // Cash is its row sum minus twice the cash refunds: with cash rows summing to
                    // 500 and "YW-JS-TK-XJ" rows summing to 100, the entry is 500 - 2*100 = 300.
                    res.Add(payMethod.PayCode, list.Where(cc => payMethod.PayCode.Equals(cc["payment_method"]??"")  ).Sum(cc => Convert.ToDecimal(cc["money"] ?? 0)) - 2 * tuixj);
                }
                else if ("ZFFS-YHK".Equals(payMethod.PayCode))
                {
                    res.Add(payMethod.PayCode, list.Where(cc => payMethod.PayCode.Equals(cc["payment_method"] ?? "")).Sum(cc => Convert.ToDecimal(cc["money"] ?? 0)) - 2 * tuiyhk);
                }
                else if("ZFFS-QT".Equals(payMethod.PayCode))//挂账 其他货币
                {
                    // Both GZ totals are taken off twice here: rows of 800, GFC 100 and GRC 50
                    // give 800 - 200 - 100 = 500.
                    res.Add(payMethod.PayCode, list.Where(cc => payMethod.PayCode.Equals(cc["payment_method"] ?? "")).Sum(cc => Convert.ToDecimal(cc["money"] ?? 0)) - 2 * qxgrc - 2 * qxgfc);
                }
                else if ("ZFFS-DJQ".Equals(payMethod.PayCode))
                {
                    // This code gets no refund adjustment, only its plain row sum.
                    res.Add(payMethod.PayCode, list.Where(cc => payMethod.PayCode.Equals(cc["payment_method"] ?? "")).Sum(cc => Convert.ToDecimal(cc["money"] ?? 0) ));
                }
                else if ("ZFFS-AliPay".Equals(payMethod.PayCode))
                {
                    res.Add(payMethod.PayCode, list.Where(cc => payMethod.PayCode.Equals(cc["payment_method"] ?? "")).Sum(cc => Convert.ToDecimal(cc["money"] ?? 0)) - 2 * tuialipay);
                }
                else if ("ZFFS-WXinPay".Equals(payMethod.PayCode))
                {
                    res.Add(payMethod.PayCode, list.Where(cc => payMethod.PayCode.Equals(cc["payment_method"] ?? "")).Sum(cc => Convert.ToDecimal(cc["money"] ?? 0)) - 2 * tuiwechatpay);
                }
                else {
                    // Rows with a null payment_method compare as "" and so fall into no PayCode's
                    // sum unless a PayCode is empty.
                    res.Add(payMethod.PayCode, list.Where(cc => payMethod.PayCode.Equals(cc["payment_method"] ?? "")).Sum(cc => Convert.ToDecimal(cc["money"] ?? 0)));
                }
                        
            }
            return res;

        }

        /// <summary>
        /// Runs the same query twice when paging: once limited to the page, once unpaged only to
        /// count all rows. A null pageUtil returns every row with a null pageUtil on the page.
        /// </summary>
        public Page<Hashtable> QueryHAccountsByBusinessTypePage(THAccounts hAccounts, PageUtil pageUtil)
        {
            try
            {
                Page<Hashtable> page = new Page<Hashtable>();
                string hotelCode = Common.User.GetUser().HotelCode;
                hAccounts.HotelCode = hotelCode;
                IList<Hashtable> list = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.QueryHAccountsByBusinessType(hAccounts, pageUtil);
                if (null != pageUtil)
                    pageUtil.setTotalCount(BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.QueryHAccountsByBusinessType(hAccounts, null).Count);
                page.List = list;
                page.pageUtil = pageUtil;
                return page;

            }
            catch (Exception e)
            {
                // Rethrowing as a new Exception keeps the message but drops the original type,
                // stack and inner exception.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Each returned row gains "name" and "marketType", and the ff/kfb/qt/xj/sk/hy/gz/jsqt keys
        /// when a summary row exists.
        /// </summary>
        public Page<Hashtable> QueryHAccountsByOrderPage(THAccounts hAccounts, PageUtil pageUtil)
        {
            try
            {
                Page<Hashtable> page = new Page<Hashtable>();
                string hotelCode = Common.User.GetUser().HotelCode;
                hAccounts.HotelCode = hotelCode;
                //按客人名称筛选时取全部订单，筛选后再分页
                IList<Hashtable> list = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.QueryHAccountsByOrder(hAccounts, string.IsNullOrEmpty(hAccounts.Name) ? pageUtil : null);
                // This total is the unfiltered count; when a name filter is given it is replaced
                // after filtering.
                if (null != pageUtil)
                    pageUtil.setTotalCount(BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.QueryHAccountsByOrder(hAccounts, null).Count);


                // Each row costs one summary query plus up to three lookups (team, related order,
                // state), so the unpaged name-filter path issues these for every order.
                for (int i = 0; i < list.Count; i++)
                {
                    //获取宾客名称和市场类型
                    string name = "";
                    string marketType = "";
                    // Missing columns become "", which matches no case of the checks below.
                    string orderNo = list[i]["no"] == null ? "" : list[i]["no"].ToString();
                    string inState = list[i]["inState"] == null ? "" : list[i]["inState"].ToString();
                    string invoicState = list[i]["invoicState"] == null ? "" : list[i]["invoicState"].ToString();
                    string mainMark = list[i]["mainMark"] == null ? "" : list[i]["mainMark"].ToString();
                    string relaCode = list[i]["relaCode"] == null ? "" : list[i]["relaCode"].ToString();
                    string classNo = list[i]["shiftNo"] == null ? "" : list[i]["shiftNo"].ToString();
                    if (mainMark == "1")//如果是团队主单则去获取团队信息并根据需要修改市场类型
                    {
                        var teams = BusinessDataAccessFacade.BusinessFacade.UTeamBusiness.SearchUTeam(new TUTeam { RelaCode = orderNo});
                        if (teams.Count > 0)
                        {
                            name = teams.First().TeamName;
                            marketType = teams.First().MarketType;
                        }

                    }
                    if (invoicState == "2")//借挂房，要找到原单信息
                    {
                        var rela = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(new TUOrderRela { RelaCode = relaCode });
                        rela.RemoveAll(x => x.OrderNo == orderNo);//剔除当前单号
                        if (rela.Count > 0)
                        {
                            var historys = BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.SearchUHistoryOrder(new TUHistoryOrder { CheckInno = rela.First().OrderNo });
                            if (historys.Count > 0)
                            {
                                name = historys.First().Name;
                                marketType = historys.First().MarketType;
                            }


                        }
                    }

                    // The state lookup runs after the team and related-order lookups, so when it
                    // finds a record its name and market type replace theirs; state "5" sets fixed
                    // labels regardless.
                    switch (inState)
                    {
                        case "2":
                            var reserves = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReserve(new TUReserve { OrderNo = orderNo });
                            if (reserves.Count > 0)
                            {
                                name = reserves.First().Name;
                                marketType = reserves.First().MarketType;
                            }

                            break;
                        case "3":
                            var os = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder { OrderNo = orderNo });
                            if (os.Count > 0)
                            {
                                name = os.First().Name;
                                marketType = os.First().MarketType;
                            }
                            break;
                        case "4":
                            var hs = BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.SearchUHistoryOrder(new TUHistoryOrder { CheckInno = orderNo  });
                            if (hs.Count > 0)
                            {
                                name = hs.First().Name;
                                marketType = hs.First().MarketType;
                            }
                            break;
                        case "5":
                            name = "临客";
                            marketType = "散客";
                            break;

                    }
                    // Hashtable.Add throws if the query already returned a "name" or "marketType"
                    // column.
                    list[i].Add("name", name);
                    list[i].Add("marketType", marketType);

                    #region 计算每单的付款信息
                    // The summary is limited to this order number, hotel and the row's shift
                    // number.
                    THAccounts account = new THAccounts() { No = orderNo, HotelCode = hotelCode ,ClassNo=classNo};
                    IList<Hashtable> listshiftSummary = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.QueryShiftAccountsByOrderSummary(account);
                    float? ff = 0f;
                    float? kfb = 0f;
                    float? qt = 0f;
                    float? xj = 0f;
                    float? sk = 0f;
                    float? hy = 0f;
                    float? gz = 0f;
                    float? jsqt = 0f;

                    // Only the first summary row is used; with no summary row the payment keys are
                    // left out of the order row entirely rather than set to zero.
                    if (null != listshiftSummary && listshiftSummary.Count > 0)
                    {
                        ff = Convert.ToSingle(listshiftSummary[0]["ff"]);
                        kfb = Convert.ToSingle(listshiftSummary[0]["kfb"]);
                        qt = Convert.ToSingle(listshiftSummary[0]["qt"]);
                        xj = Convert.ToSingle(listshiftSummary[0]["xj"]);
                        sk = Convert.ToSingle(listshiftSummary[0]["sk"]);
                        hy = Convert.ToSingle(listshiftSummary[0]["hy"]);
                        gz = Convert.ToSingle(listshiftSummary[0]["gz"]);
                        jsqt = Convert.ToSingle(listshiftSummary[0]["jsqt"]);


                        // The raw values from the summary row are stored, not the float
                        // conversions above.
                        list[i].Add("ff", listshiftSummary[0]["ff"]);
                        list[i].Add("kfb", listshiftSummary[0]["kfb"]);
                        list[i].Add("qt", listshiftSummary[0]["qt"]);
                        list[i].Add("xj", listshiftSummary[0]["xj"]);
                        list[i].Add("sk", listshiftSummary[0]["sk"]);
                        list[i].Add("hy", listshiftSummary[0]["hy"]);
                        list[i].Add("gz", listshiftSummary[0]["gz"]);
                        list[i].Add("jsqt", listshiftSummary[0]["jsqt"]);

                    }
                    #endregion

                }

                //按客人名称筛选
                string nameCondition = hAccounts.Name ?? "";
                IList<Hashtable> hlist = list;
                // With a name filter the list from the first query holds every order, so filtering
                // and paging happen here in memory; without one, the list is already a single
                // page.
                if (nameCondition != "")
                {

                    // Matching uses string.Contains, which is case-sensitive and needs the whole
                    // condition as one substring of the name, which is "" when no lookup found it.
                    hlist = list.Where(x => x["name"].ToString().Contains(nameCondition)).ToList();
                    if (null != pageUtil)
                    {
                        pageUtil.setTotalCount(hlist.Count);
                        // Example: 23 matches with Pagesize 10 set a total of 23, then skip
                        // getStartRow(PageIndex) rows and keep at most 10.
                        hlist = hlist.Skip(pageUtil.getStartRow(pageUtil.PageIndex)).Take(pageUtil.Pagesize).ToList();
                    }
                    page.List = hlist;
                }


                // Either the filtered page or the untouched list is returned, together with the
                // same pageUtil whose total count was set above.
                page.List = hlist;
                page.pageUtil = pageUtil;
                return page;

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Unlike the queries, an explicit HotelCode on the record is kept; only a null or empty
        /// one is filled from the current user.
        /// </summary>
        public bool SaveHAccounts(THAccounts hAccounts)
        {
            try
            {
                if (string.IsNullOrEmpty(hAccounts.HotelCode))
                {
                    String hotelCode = Common.User.GetUser().HotelCode;
                    hAccounts.HotelCode = hotelCode;
                }
                return BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SaveHAccounts(hAccounts);


            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
    }
}
