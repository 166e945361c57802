/*
 * Runs point-log entries through the TMPointLogMap statements using BaseDao's inherited calls,
 * always with the entry object as the parameter. Search yields typed entries and Query yields
 * Hashtable rows. The three write methods return a bool that Utils derives from the statement
 * result.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Member;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.DataAccess;
using System.Collections;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Member.Impl
{
    public class MPointLogDao : BaseDao, IMPointLogDao
    {
        public List<TMPointLog> SearchMPointLog(TMPointLog mPointLog)
        {
            return (List<TMPointLog>)ExecuteQueryForList<TMPointLog>("TMPointLogMap.SelectTMPointLog", mPointLog);
        }
        public IList<Hashtable> QueryMPointLog(TMPointLog mPointLog)
        {
            // Rows come back as Hashtables keyed by whatever columns the named statement selects,
            // not as TMPointLog objects.
            return ExecuteQueryForList<Hashtable>("TMPointLogMap.QueryTRoleModel", mPointLog);
        }
        public bool DeleteMPointLog(TMPointLog mPointLog)
        {
            int result = ExecuteDelete("TMPointLogMap.DeleteTMPointLog", mPointLog);
            return Utils.inttobool(result);
        }
        public bool UpdateMPointLog(TMPointLog mPointLog)
        {
            int result = ExecuteUpdate("TMPointLogMap.UpdateTMPointLog", mPointLog);
            return Utils.inttobool(result);
        }
        public bool SaveMPointLog(TMPointLog mPointLog)
        {
            long result = (long)ExecuteInsert("TMPointLogMap.InsertTMPointLog", mPointLog);
            return Utils.longtobool(result);
        }
    }
}
