/*
 * Passes point-exchange log entries straight to the TMPointExchangeLogMap statements through the
 * inherited BaseDao calls, with the entry object itself as the parameter in every method. Search
 * returns typed entries, and Query returns each row as a Hashtable. Delete and update hand the
 * affected-row count to Utils.inttobool. Save hands the insert result, cast to long, to
 * Utils.longtobool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Member;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.DataAccess;
using System.Collections;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Member.Impl
{
    public class MPointExchangeLogDao : BaseDao, IMPointExchangeLogDao
    {
        public List<TMPointExchangeLog> SearchMPointExchangeLog(TMPointExchangeLog mPointExchangeLog)
        {
            // The cast succeeds only if the returned object really is a List<TMPointExchangeLog>;
            // any other IList implementation throws InvalidCastException.
            return (List<TMPointExchangeLog>)ExecuteQueryForList<TMPointExchangeLog>("TMPointExchangeLogMap.SelectTMPointExchangeLog", mPointExchangeLog);
        }
        public IList<Hashtable> QueryMPointExchangeLog(TMPointExchangeLog mPointExchangeLog)
        {
            return ExecuteQueryForList<Hashtable>("TMPointExchangeLogMap.QueryTMPointExchangeLog", mPointExchangeLog);
        }
        public bool DeleteMPointExchangeLog(TMPointExchangeLog mPointExchangeLog)
        {
            int result = ExecuteDelete("TMPointExchangeLogMap.DeleteTMPointExchangeLog", mPointExchangeLog);
            return Utils.inttobool(result);
        }
        public bool UpdateMPointExchangeLog(TMPointExchangeLog mPointExchangeLog)
        {
            int result = ExecuteUpdate("TMPointExchangeLogMap.UpdateTMPointExchangeLog", mPointExchangeLog);
            return Utils.inttobool(result);
        }
        public bool SaveMPointExchangeLog(TMPointExchangeLog mPointExchangeLog)
        {
            long result = (long)ExecuteInsert("TMPointExchangeLogMap.InsertTMPointExchangeLog", mPointExchangeLog);
            return Utils.longtobool(result);
        }
    }
}
