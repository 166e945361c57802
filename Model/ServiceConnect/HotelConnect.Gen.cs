/*
 * Converts hotel service replies that arrive as dictionary rows or page contracts into client
 * models. Single rows go through Rows.To, row arrays through Rows.ToCollection, and page contracts
 * through DataPage.From. Every call goes through the Hotel helper and so shares the "HotelService"
 * endpoint. The shift summary and the shift account breakdowns by business type and by order cover
 * shift hand-over. QueryConRoomTHAccounts wraps each typed account in a RefundAccounts.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Model.HotelModels;
using Model.HotelService;
using Model.MianModels;
using Model.UserModels;

namespace Model.ServiceConnect
{
    /// <summary>
    /// 酒店服务中返回 Hashtable 行或分页契约的操作：转为调用方使用的客户端模型与 DataPage
    /// </summary>
    public static partial class HotelConnect
    {
        /// <summary>
        /// 班次收入汇总（前台、收银的收入与结算各项，键即 ShiftSummaryModel 的属性名）
        /// </summary>
        public static ShiftSummaryModel QueryHShiftSummary(THAccounts hAccount)
        {
            // The service returns a single dictionary rather than an array, so it is mapped
            // straight to a ShiftSummaryModel.
            return Rows.To<ShiftSummaryModel>(Hotel<IHShiftService, Dictionary<object, object>>(c => c.QueryHShiftSummary(hAccount)));
        }

        /// <summary>
        /// 交班账务按营业项目汇总（分页）
        /// </summary>
        public static DataPage<QueryShiftByBusinessModel> QueryHAccountsByBusinessTypePage(THAccounts hAccounts, PageUtil pageUtil)
        {
            return DataPage<QueryShiftByBusinessModel>.From(Hotel<IHAccounts, PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj>(c => c.QueryHAccountsByBusinessTypePage(hAccounts, pageUtil)));
        }

        /// <summary>
        /// 交班账务按订单汇总（分页）
        /// </summary>
        public static DataPage<QueryShiftByOrderModel> QueryHAccountsByOrderPage(THAccounts hAccounts, PageUtil pageUtil)
        {
            return DataPage<QueryShiftByOrderModel>.From(Hotel<IHAccounts, PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj>(c => c.QueryHAccountsByOrderPage(hAccounts, pageUtil)));
        }

        /// <summary>
        /// 账务查询（每行为账务各列及账务属性名称等）
        /// </summary>
        public static ObservableCollection<Accounts> QueryHAccounts(THAccounts hAccounts)
        {
            // Calls the same service operation as SearchRefundAccounts, but the rows become
            // Accounts instead of RefundAccounts.
            return Rows.ToCollection<Accounts>(Hotel<IHAccounts, Dictionary<object, object>[]>(c => c.QueryHAccounts(hAccounts)));
        }

        /// <summary>
        /// 联房（团队）下各房的账务，供退款计算可退金额
        /// </summary>
        public static ObservableCollection<RefundAccounts> QueryConRoomTHAccounts(THAccounts hAccounts)
        {
            // The reply is already typed THAccounts, so no row mapping is needed; a null reply
            // gives an empty collection.
            var list = Hotel<IHAccounts, THAccounts[]>(c => c.QueryConRoomTHAccounts(hAccounts)) ?? new THAccounts[0];
            return new ObservableCollection<RefundAccounts>(list.Select(a => new RefundAccounts { ThAccount = a }));
        }

        public static DataPage<THAccountBook> SearchHAccountBook(THAccountBook hAccounts, PageUtil pageUtil)
        {
            // Despite its name, the hAccounts parameter is an account book filter.
            return DataPage<THAccountBook>.From(Hotel<IHAccountBookService, PageOfTHAccountBookni5YHVCx>(c => c.SearchHAccountBook(hAccounts, pageUtil)));
        }

        public static DataPage<THUnitAccount> SearchMediAccountByMediNamePage(THUnitAccount hUnitAccount, PageUtil pageUtil)
        {
            return DataPage<THUnitAccount>.From(Hotel<IHUnitAccountService, PageOfTHUnitAccountni5YHVCx>(c => c.SearchMediAccountByMediNamePage(hUnitAccount, pageUtil)));
        }
    }
}
