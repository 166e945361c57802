/*
 * Bridges client code to the hotel service. The private Hotel helper fixes the "HotelService"
 * endpoint, so each wrapper names only its contract interface and operation. The account posting
 * methods forward their arguments and return the service's string or bool as it comes back. Query
 * methods convert the replies: dictionary rows go through Rows.To or Rows.ToCollection into client
 * models, and page contracts go through DataPage.From. A ref PageUtil is copied into a local and
 * written back after the call. The shift lookups all build on SearchHShiftPage with no PageUtil,
 * so SearchHShift, SearchHShiftObject and SearchHShiftNo share that one query.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Model.HotelModels;
using Model.HotelService;
using Model.UserModels;

namespace Model.ServiceConnect
{
    /// <summary>
    /// 酒店服务（HotelService）的组合调用：服务返回的 Hashtable 行转为客户端模型，或按客户端的参数调用对应操作
    /// </summary>
    public static partial class HotelConnect
    {
        /// <summary>
        /// QueryHShiftSummary and the other row and page queries in HotelConnect use this helper as
        /// well; the channel type argument selects the contract that the operation runs on.
        /// </summary>
        private static TResult Hotel<TChannel, TResult>(System.Func<TChannel, TResult> call)
        {
            return ServiceChannel.Call<TChannel, TResult>("HotelService", call);
        }

        /// <summary>
        /// 收款入账
        /// </summary>
        public static string CollectionHAccounts(THAccounts hAccounts, TUMember uMember)
        {
            return Hotel<IHAccounts, string>(c => c.SaveCollectionHAccounts(hAccounts, uMember));
        }

        public static string FreeHAccounts(THAccounts hAccounts)
        {
            return Hotel<IHAccounts, string>(c => c.SaveFreeHAccounts(hAccounts));
        }

        public static string GuaHAccounts(THAccounts hAccounts, THUnitAccount hUnitAccount, THAccounts hAccountsPaid)
        {
            return Hotel<IHAccounts, string>(c => c.SaveGuaHAccounts(hAccounts, hUnitAccount, hAccountsPaid));
        }

        public static string OtherHAccounts(THAccounts hAccounts)
        {
            return Hotel<IHAccounts, string>(c => c.SaveOtherHAccounts(hAccounts));
        }

        public static string RefundHAccounts(THAccounts hAccounts)
        {
            return Hotel<IHAccounts, string>(c => c.SaveRefundHAccounts(hAccounts));
        }

        public static string RichHAccounts(THAccounts hAccounts, string flag, string info)
        {
            return Hotel<IHAccounts, string>(c => c.SaveRichHAccounts(hAccounts, flag, info));
        }

        public static bool RoolBackCheckOutService(string orderRela, TUOrder order, string groupMark)
        {
            return Hotel<IHAccounts, bool>(c => c.RoolBackCheckOut(orderRela, order, groupMark));
        }

        public static bool SaveTHEventMainByRoomPice(THEventMain eventMain)
        {
            return Hotel<IHEventMainService, bool>(c => c.SaveTHEventMainByRoomPrice(eventMain));
        }

        public static bool UpdateHAccountBookNew(THAccountBook book)
        {
            return Hotel<IHAccountBookService, bool>(c => c.UpdateTHAccountBookNew(book));
        }

        /// <summary>
        /// Takes an account book like UpdateHAccountBookNew, but goes through IHotelService rather
        /// than IHAccountBookService.
        /// </summary>
        public static bool UpdateHunitAccState(THAccountBook book)
        {
            return Hotel<IHotelService, bool>(c => c.UpdateHUnitAccState(book));
        }

        /// <summary>
        /// 大会员卡信息（余额、积分）
        /// </summary>
        public static Model.HotelService.Member GetMemCard(string cardNo)
        {
            return Hotel<IHotelService, Model.HotelService.Member>(c => c.GetMemCardByBigMember(cardNo));
        }

        public static MemberByBlance ChangeMemberMoney(string orderNo, string cardNo, double money)
        {
            return Hotel<IHotelService, MemberByBlance>(c => c.ChangeMemberMoney(orderNo, cardNo, money));
        }

        public static MemberByBlance ChangeMemberPoint(string orderNo, string cardNo, double point, BigMemberTypeByIntegalType type)
        {
            return Hotel<IHotelService, MemberByBlance>(c => c.ChangeMemberPoint(orderNo, cardNo, point, type));
        }

        /// <summary>
        /// 连锁经营情况
        /// </summary>
        public static THOperation[] GetOperatingConditionData()
        {
            // A null reply is replaced by an empty array, so the caller always gets an array back.
            return Hotel<IHLinkService, THOperation[]>(c => c.GetHotelOperationData()) ?? new THOperation[0];
        }

        /// <summary>
        /// 账务及余额；maleCode（团队主单号，"#"/"$" 为非团队）只为调用方保留，服务按账务条件查询
        /// </summary>
        public static BalanceMode<Accounts> SearchHAccountsAndBalance(THAccounts hAccounts, string maleCode = null)
        {
            // The reply carries the account rows and the order totals together. When the reply is
            // null, the row list is built from null and OrderAccount is a new OrderAccount. A
            // reply without TuOrderAcc also gets a new one, so OrderAccount is never null.
            var balance = Hotel<IHAccounts, BalanceOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj>(c => c.SearchHAccountsAndBalance(hAccounts));
            return new BalanceMode<Accounts>
            {
                List = Rows.ToCollection<Accounts>(balance == null ? null : balance.List),
                OrderAccount = balance == null ? new OrderAccount() : balance.TuOrderAcc ?? new OrderAccount()
            };
        }

        /// <summary>
        /// 账务余额（按单号汇总）
        /// </summary>
        public static ObservableCollection<Accounts> SelectHAccountsYuee(THAccounts hAccounts)
        {
            return Rows.ToCollection<Accounts>(Hotel<IHAccounts, Dictionary<object, object>[]>(c => c.SelectHAccountsYuee(hAccounts)));
        }

        public static DataPage<Accounts> QueryHAccountsPage(THAccounts hAccounts, PageUtil pageUtil)
        {
            // This is the plain paged query; the overload below also returns the guest totals.
            return DataPage<Accounts>.From(Hotel<IHAccounts, PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj>(c => c.QueryHAccountsPage(hAccounts, pageUtil)));
        }

        /// <summary>
        /// 客人账务分页查询，同时返回合计
        /// </summary>
        public static DataPage<Accounts> QueryHAccountsPage(ref HotelGuestAccounts totals, THAccounts hAccounts, PageUtil pageUtil)
        {
            // A lambda cannot assign a ref parameter, so the service's out value is caught in this
            // local and copied to totals only after the call returns.
            HotelGuestAccounts sum = null;
            var page = Hotel<IHAccounts, PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj>(c => c.QueryHAccountsPageByGuest(out sum, hAccounts, pageUtil));
            totals = sum;
            return DataPage<Accounts>.From(page);
        }

        /// <summary>
        /// Calls the same QueryHUnitAccountPage operation as the wrapper in the back-office part,
        /// so the two differ only in the client model the rows become.
        /// </summary>
        public static DataPage<UnitAccountQueryModel> QueryHUnitAccountPageForUnit(Dictionary<object, object> condition, PageUtil pageUtil)
        {
            return DataPage<UnitAccountQueryModel>.From(Hotel<IHUnitAccountService, PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj>(c => c.QueryHUnitAccountPage(condition, pageUtil)));
        }

        public static ObservableCollection<AClearingModel> SelectUnitAccount(THUnitAccount hUnitAccount)
        {
            return Rows.ToCollection<AClearingModel>(Hotel<IHUnitAccountService, Dictionary<object, object>[]>(c => c.SelectUnitAccount(hUnitAccount)));
        }

        /// <summary>
        /// 退款：可退的收款账务（账务带余额）
        /// </summary>
        public static ObservableCollection<RefundAccounts> SearchRefundAccounts(THAccounts hAccounts)
        {
            // Each row is mapped to a THAccounts and wrapped in a RefundAccounts with only
            // ThAccount set; a null reply gives an empty collection.
            var rows = Hotel<IHAccounts, Dictionary<object, object>[]>(c => c.QueryHAccounts(hAccounts)) ?? new Dictionary<object, object>[0];
            return new ObservableCollection<RefundAccounts>(rows.Select(r => new RefundAccounts { ThAccount = Rows.To<THAccounts>(r) }));
        }

        public static ObservableCollection<OrderRelaModel> QueryDailyAccounts(THBusiness hBusiness)
        {
            return Rows.ToCollection<OrderRelaModel>(Hotel<IHBusinessService, Dictionary<object, object>[]>(c => c.QueryDailyAccounts(hBusiness)));
        }

        public static HSumBusinessReports QuerySumBusinessReport(THBusiness hBusiness)
        {
            var rows = Hotel<IHBusinessService, Dictionary<object, object>[]>(c => c.QuerySumBusinessReport(hBusiness));
            // Only the first row of the report is used; a null or empty reply leaves row null, and
            // Rows.To then receives null.
            var row = rows == null ? null : rows.FirstOrDefault();
            if (row != null)
            {
                // 汇总语句的列别名 → 营业汇总字段
                var names = new Dictionary<string, string> { { "third", "third_consume" }, { "receivable_recovery_alipay", "receivable_recovery_ali" }, { "receivable_recovery_wxin", "receivable_recovery_we_chat" } };
                // Keys are compared as strings. A key found in names is replaced by its mapped
                // name and any other key passes through, so "third" arrives as "third_consume";
                // values are kept. A row that held both "third" and "third_consume" would make
                // ToDictionary throw on the duplicate key.
                row = row.ToDictionary(p => (object)(names.ContainsKey(Convert.ToString(p.Key)) ? names[Convert.ToString(p.Key)] : p.Key), p => p.Value);
            }
            return Rows.To<HSumBusinessReports>(row);
        }

        public static ObservableCollection<HBusinessReports> SearchHBusiness(THBusiness hBusiness)
        {
            // Each THBusiness is wrapped in an HBusinessReports as TuBusiness; a null reply yields
            // an empty collection.
            return new ObservableCollection<HBusinessReports>((Hotel<IHBusinessService, THBusiness[]>(c => c.SearchHBusiness(hBusiness)) ?? new THBusiness[0]).Select(b => new HBusinessReports { TuBusiness = b }));
        }

        public static ObservableCollection<THHotel> SearchHHotelPage(THHotel hHotel, ref PageUtil pageUtil)
        {
            // A ref parameter cannot be used inside the lambda, so the page goes through this
            // local. It is passed by ref to the service, and whatever the service leaves in it is
            // written back to pageUtil.
            var page = pageUtil;
            var list = Hotel<IHotelService, THHotel[]>(c => c.SearchHHotelPage(hHotel, ref page));
            pageUtil = page;
            return ServiceChannel.ToCollection(list);
        }

        public static ObservableCollection<THEventMain> SearchTHEventMainByRoomPricePage(THEventMain eventMain, ref PageUtil pageUtil)
        {
            // Same ref round trip as SearchHHotelPage.
            var page = pageUtil;
            var list = Hotel<IHEventMainService, THEventMain[]>(c => c.SearchTHEventMainByRoomPricePage(eventMain, ref page));
            pageUtil = page;
            return ServiceChannel.ToCollection(list);
        }

        /// <summary>
        /// 积分兑换房活动分页（服务返回全部，按 pageUtil 在客户端分页并回填总数）
        /// </summary>
        public static ObservableCollection<THEventMain> SearchTHEventMainByEventPointPage(THEventMain eventMain, ref PageUtil pageUtil)
        {
            var list = Hotel<IHEventMainService, THEventMain[]>(c => c.SearchTHEventMainByEventPoint(eventMain)) ?? new THEventMain[0];
            // With no PageUtil, or a page size of zero or less, the whole list is returned and
            // nothing is written back to pageUtil.
            if (pageUtil == null || pageUtil._pagesize <= 0)
            {
                return new ObservableCollection<THEventMain>(list);
            }
            // The total is the length of the whole list, set before slicing.
            pageUtil._totalCount = list.Length;
            // The page index is 1-based and any value below 1 counts as page 1. With _pagesize 10
            // and _pageIndex 3, items 21 to 30 are returned; an index past the end gives an empty
            // collection.
            return new ObservableCollection<THEventMain>(list.Skip(System.Math.Max(pageUtil._pageIndex - 1, 0) * pageUtil._pagesize).Take(pageUtil._pagesize));
        }

        public static DataPage<THInvoiceRecords> SearchHInvoiceRecords(THInvoiceRecords invoiceRecords, PageUtil pageUtil)
        {
            var page = Hotel<IHInvoiceRecordsService, PageOfTHInvoiceRecordsni5YHVCx>(c => c.SearchHInvoiceRecords(invoiceRecords, pageUtil));
            return DataPage<THInvoiceRecords>.From(page);
        }

        public static DataPage<THEventPointExchRoomLog> QueryTHEventPointExchRoomLog(THEventPointExchRoomLog log, PageUtil pageUtil)
        {
            var page = Hotel<IHEventPointExchRoomLogService, PageOfTHEventPointExchRoomLogj_SlibyVg>(c => c.SearchTHEventPointExchRoomLog(log, pageUtil));
            return DataPage<THEventPointExchRoomLog>.From(page);
        }

        public static DataPage<THShift> SearchHShiftPage(THShift hShift, PageUtil pageUtil)
        {
            var page = Hotel<IHShiftService, PageOfTHShiftni5YHVCx>(c => c.SearchHShift(hShift, pageUtil));
            return DataPage<THShift>.From(page);
        }

        public static ObservableCollection<THShift> SearchHShift(THShift hShift)
        {
            // Passes a null PageUtil and returns only the List of the resulting page, so any page
            // totals are discarded.
            return SearchHShiftPage(hShift, null).List;
        }

        /// <summary>
        /// 按条件取一个班次
        /// </summary>
        public static THShift SearchHShiftObject(THShift hShift)
        {
            // Returns the first shift in the order the service returned them, or null when the
            // list is empty.
            return SearchHShift(hShift).FirstOrDefault();
        }

        /// <summary>
        /// 当前班次号：未交班（_whether = 0）的班次
        /// </summary>
        public static string SearchHShiftNo()
        {
            // If several unhanded shifts match, the one with the highest _id wins; for matching
            // shifts with _id 7 and 9, the _no of shift 9 is returned. If none match, the result
            // is null.
            var shift = SearchHShift(new THShift { _whether = 0 }).OrderByDescending(s => s._id).FirstOrDefault();
            return shift == null ? null : shift._no;
        }
    }
}
