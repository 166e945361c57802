using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Member;

namespace MELREVIO.Server.DataAccess.Member
{
    /// <summary>
    /// Data access for TMPromotionLog records. The same entity is the filter for both queries and
    /// the record to delete, update or save. Each write returns a bool.
    /// </summary>
    public interface IMPromationLogDao
    {
        /// <summary>
        ///  升级积分记录List查询
        /// </summary>
        /// <param name="mPromotionLog"></param>
        /// <returns></returns>
        List<TMPromotionLog> SearchMPromotionLog(TMPromotionLog mPromotionLog);

        /// <summary>
        /// 升级积分记录Hashtable查询
        /// </summary>
        /// <param name="mPromotionLog"></param>
        /// <returns></returns>
        IList<Hashtable> QueryMPromotionLog(TMPromotionLog mPromotionLog);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteMPromotionLog(TMPromotionLog mPromotionLog);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateMPromotionLog(TMPromotionLog mPromotionLog);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveMPromotionLog(TMPromotionLog mPromotionLog);
    }
}
