using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Business.User
{
    /// <summary>
    /// 业务访问层接口
    /// </summary>
    public interface IUMediBusiness
    {
        /// <summary>
        /// 查询渠道价数据
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns></returns>
        List<TUMedi> SearchUMedi(TUMedi uMedi);
        /// <summary>
        /// 查询渠道信息
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns></returns>
        List<TUMedi> SelectTUMediNew(TUMedi uMedi);
        /// <summary>
        /// 查询渠道价数据
        /// </summary>
        /// <param name="uMedi"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        List<TUMedi> SearchUMediPage(TUMedi uMedi, PageUtil pageUtil);
        /// <summary>
        /// Returns Hashtable rows from a TUMedi argument, like QueryUMedi below.
        /// </summary>
        IList<Hashtable> QueryUMediFeat(TUMedi uMedi);
        IList<Hashtable> QueryUMedi(TUMedi uMedi);
        /// <summary>
        /// The paged form below keeps this QuerUMediAccount spelling, so look for both under that
        /// name.
        /// </summary>
        IList<Hashtable> QuerUMediAccount(TUMedi uMedi);
        /// <summary>
        /// 分页查询账户分类
        /// </summary>
        /// <param name="uMedi"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        IList<Hashtable> QuerUMediAccountPage(TUMedi uMedi, PageUtil pageUtil);
        /// <summary>
        /// Unpaged counterpart of QueryUnitAttcounPage.
        /// </summary>
        IList<Hashtable> QueryUnitAttcoun(TUMedi uMedi);
        /// <summary>
        /// 分页查询来源
        /// </summary>
        /// <param name="uMedi"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        IList<Hashtable> QueryUnitAttcounPage(TUMedi uMedi, PageUtil pageUtil);
        /// <summary>
        /// Has no paged counterpart, unlike QueryUnitAttcoun and QuerUMediAccount.
        /// </summary>
        IList<Hashtable> QueryOTAAttcoun(TUMedi uMedi);
        /// <summary>
        /// 分页查询渠道设置
        /// </summary>
        /// <param name="uMedi"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        IList<Hashtable> QueryUMediPage(TUMedi uMedi, PageUtil pageUtil);
        /// <summary>
        /// Delete, Update and Save all return bool, unlike the long returned by SaveUGuest.
        /// </summary>
        bool DeleteUMedi(TUMedi uMedi);
        bool UpdateUMedi(TUMedi uMedi);
        bool SaveUMedi(TUMedi uMedi);
    }
}
