/*
 * Gives access to TMActivities records through the TMActivitiesMap statements, all run via BaseDao
 * with the activity object as the parameter. Several read methods differ only in the statement
 * they name. Some return typed TMActivities lists and others raw Hashtable rows, including rows
 * from the point-exchange and point-accrual rule statements, which take an activity as the filter.
 * Unlike most sibling DAOs, save returns the insert result as a long rather than a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Member;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.DataAccess;
using System.Collections;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Member.Impl
{
    public class TMActivitiesDao : BaseDao, ITMActivitiesDao
    {
        public List<TMActivities> SearchTMActivities(TMActivities mTMActivities)
        {
            return (List<TMActivities>)ExecuteQueryForList<TMActivities>("TMActivitiesMap.SelectTMActivities", mTMActivities);
        }
        public IList<Hashtable> QueryTMActivities(TMActivities mTMActivities)
        {
            return ExecuteQueryForList<Hashtable>("TMActivitiesMap.QueryTMActivities", mTMActivities);
        }
        public IList<Hashtable> QueryEffectiveTMActivities(TMActivities mTMActivities)
        {
            return ExecuteQueryForList<Hashtable>("TMActivitiesMap.QueryEffectiveTMActivities", mTMActivities);
        }
        public IList<Hashtable> QueryTmPointExchangeRule(TMActivities mTMActivities)
        {
            return ExecuteQueryForList<Hashtable>("TMActivitiesMap.QueryTMPointExchangeRule", mTMActivities);
        }
        /// <summary>
        /// QueryActDate, QueryActDateNull and QueryColsestAct share the same shape and cast, and
        /// their results differ only by the statement named. Each cast throws InvalidCastException
        /// if the returned object is not a List&lt;TMActivities&gt;.
        /// </summary>
        public List<TMActivities> QueryActDate(TMActivities mTMActivities)
        {
            return (List<TMActivities>)ExecuteQueryForList<TMActivities>("TMActivitiesMap.QueryActDate", mTMActivities);
        }

        public List<TMActivities> QueryActDateNull(TMActivities mTMActivities)
        {
            return (List<TMActivities>)ExecuteQueryForList<TMActivities>("TMActivitiesMap.QueryActDateNull", mTMActivities);
        }

        public List<TMActivities> QueryColsestAct(TMActivities mTMActivities)
        {
            return (List<TMActivities>)ExecuteQueryForList<TMActivities>("TMActivitiesMap.QueryColsestAct", mTMActivities);
        }

        public IList<Hashtable> QueryTMPointAccrule(TMActivities mTMActivities)
        {
            return ExecuteQueryForList<Hashtable>("TMActivitiesMap.QueryTMPointAccrule", mTMActivities);
        }
        public bool DeleteTMActivities(TMActivities mTMActivities)
        {
            int result = ExecuteDelete("TMActivitiesMap.DeleteTMActivities", mTMActivities);
            return Utils.inttobool(result);
        }
        public bool UpdateTMActivities(TMActivities mTMActivities)
        {
            int result = ExecuteUpdate("TMActivitiesMap.UpdateTMActivities", mTMActivities);
            return Utils.inttobool(result);
        }
        /// <summary>
        /// Callers receive the insert result itself, cast to long, so they must interpret its value
        /// rather than a success flag.
        /// </summary>
        public long SaveTMActivities(TMActivities mTMActivities)
        {
            return (long)ExecuteInsert("TMActivitiesMap.InsertTMActivities", mTMActivities);
        }
    }
}
