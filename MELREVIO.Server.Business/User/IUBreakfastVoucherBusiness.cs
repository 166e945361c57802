/*
 * Declares the business contract for TUBreakfastVoucher records, with an unpaged typed search, a
 * Hashtable-row query, a paged typed search, and bool-returning delete, update and save.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Business.User
{
    /// <summary>
    /// 业务访问层接口
    /// </summary>
    public interface IUBreakfastVoucherBusiness
    {
        List<TUBreakfastVoucher> SearchBreakfastVoucher(TUBreakfastVoucher BreakfastVoucherModel);
        IList<Hashtable> QueryBreakfastVoucher(TUBreakfastVoucher BreakfastVoucherModel);
        /// <summary>
        /// Paged form of SearchBreakfastVoucher: same model plus a PageUtil, still returning a
        /// List.
        /// </summary>
        List<TUBreakfastVoucher> SearchBreakfastVoucherPage(TUBreakfastVoucher BreakfastVoucherModel, PageUtil page);
        bool DeleteBreakfastVoucher(TUBreakfastVoucher BreakfastVoucherModel);
        bool UpdateBreakfastVoucher(TUBreakfastVoucher BreakfastVoucherModel);
        bool SaveBreakfastVoucher(TUBreakfastVoucher BreakfastVoucherModel);
    }
}
