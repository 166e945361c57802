using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.DataAccess.User
{
    /// <summary>
    /// Data access for TUBreakfastVoucher records. Both the unpaged and the paged typed searches
    /// return List, and the paged one also takes a PageUtil. The Hashtable query is unpaged. Writes
    /// return bool.
    /// </summary>
    public interface IUBreakfastVoucherDao
    {
        /// <summary>
        ///  早餐券List查询
        /// </summary>
        /// <param name="BreakfastVoucherModel"></param>
        /// <returns></returns>
        List<TUBreakfastVoucher> SearchBreakfastVoucher(TUBreakfastVoucher BreakfastVoucherModel);

        /// <summary>
        /// 早餐券Hashtable查询
        /// </summary>
        /// <param name="BreakfastVoucherModel"></param>
        /// <returns></returns>
        IList<Hashtable> QueryBreakfastVoucher(TUBreakfastVoucher BreakfastVoucherModel);

        /// <summary>
        /// 分页查询早餐券
        /// </summary>
        /// <param name="BreakfastVoucherModel"></param>
        /// <param name="page"></param>
        /// <returns></returns>
        List<TUBreakfastVoucher> SearchBreakfastVoucherPage(TUBreakfastVoucher BreakfastVoucherModel, PageUtil page);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteBreakfastVoucher(TUBreakfastVoucher BreakfastVoucherModel);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateBreakfastVoucher(TUBreakfastVoucher BreakfastVoucherModel);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveBreakfastVoucher(TUBreakfastVoucher BreakfastVoucherModel);
    }
}
