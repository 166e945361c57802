using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Member;

namespace MELREVIO.Server.DataAccess.Member
{
    /// <summary>
    /// Data access for TMChangeCardLog records. One TMChangeCardLog instance is the filter for both
    /// queries and the target of delete, update and save, each of which returns a bool.
    /// </summary>
    public interface ITMChangeCardLogDao
    {
        /// <summary>
        ///  换卡记录List查询
        /// </summary>
        /// <param name="tmChangeCardLog"></param>
        /// <returns></returns>
        List<TMChangeCardLog> SearchTMChangeCardLog(TMChangeCardLog mTmChangeCardLog);

        /// <summary>
        /// 换卡记录Hashtable查询
        /// </summary>
        /// <param name="tmChangeCardLog"></param>
        /// <returns></returns>
        IList<Hashtable> QueryTMChangeCardLog(TMChangeCardLog mTmChangeCardLog);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteTMChangeCardLog(TMChangeCardLog mTmChangeCardLog);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateTMChangeCardLog(TMChangeCardLog mTmChangeCardLog);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveTMChangeCardLog(TMChangeCardLog mTmChangeCardLog);
    }
}
