using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.DataAccess.User
{
    /// <summary>
    /// Data access for TUMedi records. Typed searches return List, and paged Hashtable queries
    /// return IList. Every query takes a TUMedi filter, with a PageUtil added for paged ones.
    /// Writes return bool.
    /// </summary>
    public interface IUMediDao
    {
        /// <summary>
        ///  媒体账户List查询
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns></returns>
        List<TUMedi> SearchUMedi(TUMedi uMedi);
        /// <summary>
        /// A second typed list search taking the same TUMedi filter as SearchUMedi.
        /// </summary>
        List<TUMedi> SelectTUMediNew(TUMedi uMedi);
        /// <summary>
        /// Paged typed search. It returns List, while the paged Hashtable queries below return
        /// IList.
        /// </summary>
        List<TUMedi> SearchUMediPage(TUMedi uMedi, PageUtil pageUtil);
        /// <summary>
        /// 特色项目种类查询
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns></returns>
        IList<Hashtable> QueryUMediFeat(TUMedi uMedi);
        /// <summary>
        /// 媒体账户Hashtable查询
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns></returns>
        IList<Hashtable> QueryUMedi(TUMedi uMedi);

        /// <summary>
        /// 媒体种类查询
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns></returns>
        IList<Hashtable> QuerUMediAccount(TUMedi uMedi);

        /// <summary>
        /// 媒体账户明细分页查询
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns></returns>
        IList<Hashtable> QuerUMediAccountPage(TUMedi uMedi, PageUtil pageUtil);
        /// <summary>
        /// 单位账单账户种类查询
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns></returns>
        IList<Hashtable> QueryUnitAttcoun(TUMedi uMedi);

        /// <summary>
        /// 单位账单账户种类分页查询
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns></returns>
        IList<Hashtable> QueryUnitAttcounPage(TUMedi uMedi, PageUtil pageUtil);

        /// <summary>
        /// OTA佣金账户种类查询
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns></returns>
        IList<Hashtable> QueryOTAAttcoun(TUMedi uMedi);
        /// <summary>
        /// 媒体账户分页查询
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns></returns>
        IList<Hashtable> QueryUMediPage(TUMedi uMedi, PageUtil pageUtil);
        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteUMedi(TUMedi uMedi);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateUMedi(TUMedi uMedi);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveUMedi(TUMedi uMedi);
    }
}
