using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Member;

namespace MELREVIO.Server.DataAccess.Member
{
    /// <summary>
    /// 活动设置
    /// </summary>
    public interface ITMActivitiesDao
    {
         /// <summary>
        ///  活动设置List查询
        /// </summary>
        /// <param name="tmActivities"></param>
        /// <returns></returns>
        List<TMActivities> SearchTMActivities(TMActivities mTMActivities);

        /// <summary>
        /// 活动设置Hashtable查询
        /// </summary>
        /// <param name="tmActivities"></param>
        /// <returns></returns>
        IList<Hashtable> QueryTMActivities(TMActivities mTMActivities);
        /// <summary>
        /// 查询是否有效活动
        /// </summary>
        /// <param name="tmActivities"></param>
        /// <returns></returns>
        IList<Hashtable> QueryEffectiveTMActivities(TMActivities mTMActivities);
        /// <summary>
        /// 查询关联的积分兑换规则
        /// </summary>
        /// <param name="tmActivities"></param>
        /// <returns></returns>
        IList<Hashtable> QueryTmPointExchangeRule(TMActivities mTMActivities);
        /// <summary>
        /// 表示积分和金额的兑换规则
        /// </summary>
        /// <param name="mTMActivities"></param>
        /// <returns></returns>
        IList<Hashtable> QueryTMPointAccrule(TMActivities mTMActivities);

        /// <summary>
        /// 查询活动时间段
        /// </summary>
        /// <param name="tmActivities"></param>
        /// <returns></returns>
        List<TMActivities> QueryActDate(TMActivities mTMActivities);
        /// <summary>
        /// 查询全年活动
        /// </summary>
        /// <param name="tmActivities"></param>
        /// <returns></returns>
        List<TMActivities> QueryActDateNull(TMActivities mTMActivities);
        /// <summary>
        /// 查询日期最近的活动
        /// </summary>
        /// <param name="tmActivities"></param>
        /// <returns></returns>
        List<TMActivities> QueryColsestAct(TMActivities mTMActivities);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteTMActivities(TMActivities mTMActivities);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateTMActivities(TMActivities mTMActivities);

        /// <summary>
        /// 保存
        /// </summary>
        long SaveTMActivities(TMActivities mTMActivities);

    }
}
