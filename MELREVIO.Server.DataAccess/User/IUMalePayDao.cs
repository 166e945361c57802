using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.DataAccess.User
{
    /// <summary>
    /// Data access for TUMalePay records. Both queries take a TUMalePay filter, and writes return
    /// bool.
    /// </summary>
    public interface IUMalePayDao
    {
        /// <summary>
        ///  男性支付表List查询
        /// </summary>
        /// <param name="uMalePay"></param>
        /// <returns></returns>
        List<TUMalePay> SearchUMalePay(TUMalePay uMalePay);

        /// <summary>
        /// 男性支付表Hashtable查询
        /// </summary>
        /// <param name="uMalePay"></param>
        /// <returns></returns>
        IList<Hashtable> QueryUMalePay(TUMalePay uMalePay);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteUMalePay(TUMalePay uMalePay);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateUMalePay(TUMalePay uMalePay);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveUMalePay(TUMalePay uMalePay);
    }
}
