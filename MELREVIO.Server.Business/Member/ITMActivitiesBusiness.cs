/*
 * Contract for TMActivities with several reads: Hashtable queries for effective activities, point
 * exchange rules and point accrual rules, and typed date-based lookups. SaveTMActivities returns a
 * long, while delete and update return bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Member;
using System.Collections;
namespace MELREVIO.Server.Business.Member
{
    public interface ITMActivitiesBusiness
    {
        List<TMActivities> SearchTMActivities(TMActivities mTMActivities);
        IList<Hashtable> QueryTMActivities(TMActivities mTMActivities);
        IList<Hashtable> QueryEffectiveTMActivities(TMActivities mTMActivities);
        IList<Hashtable> QueryTmPointExchangeRule(TMActivities mTMActivities);
        IList<Hashtable> QueryTMPointAccrule(TMActivities mTMActivities);

        /// <summary>
        ///  查询(pms)某个时间段内的活动
        /// </summary>
        List<TMActivities> QueryActDate(TMActivities mTMActivities);
        /// <summary>
        /// Takes and returns the same types as QueryActDate and QueryColsestAct: a TMActivities in
        /// and a typed List out.
        /// </summary>
        List<TMActivities> QueryActDateNull(TMActivities mTMActivities);
        /// <summary>
        /// 查询(pms)离到店日期最近的优惠活动
        /// </summary>
        List<TMActivities> QueryColsestAct(TMActivities mTMActivities);
        
        bool DeleteTMActivities(TMActivities mTMActivities);
        bool UpdateTMActivities(TMActivities mTMActivities);
        long SaveTMActivities(TMActivities mTMActivities);
    }
}
