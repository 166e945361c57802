/*
 * Stores and reads card-change log entries via the TMChangeCardLogMap statements run through
 * BaseDao, with the log entry as the parameter for each call. Reads come back either as typed
 * TMChangeCardLog lists or as Hashtable rows. Writes come back as a bool that Utils derives from
 * the statement's numeric result.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Member;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.DataAccess;
using System.Collections;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Member.Impl
{
    public class TMChangeCardLogDao : BaseDao, ITMChangeCardLogDao
    {
        public List<TMChangeCardLog> SearchTMChangeCardLog(TMChangeCardLog mTmChangeCardLog)
        {
            return (List<TMChangeCardLog>)ExecuteQueryForList<TMChangeCardLog>("TMChangeCardLogMap.SelectTMChangeCardLog", mTmChangeCardLog);
        }
        public IList<Hashtable> QueryTMChangeCardLog(TMChangeCardLog mTmChangeCardLog)
        {
            return ExecuteQueryForList<Hashtable>("TMChangeCardLogMap.QueryTRoleModel", mTmChangeCardLog);
        }
        public bool DeleteTMChangeCardLog(TMChangeCardLog mTmChangeCardLog)
        {
            // The returned bool depends only on the integer the delete statement yields, as
            // converted by Utils.inttobool; no other check is made here.
            int result = ExecuteDelete("TMChangeCardLogMap.DeleteTMChangeCardLog", mTmChangeCardLog);
            return Utils.inttobool(result);
        }
        public bool UpdateTMChangeCardLog(TMChangeCardLog mTmChangeCardLog)
        {
            int result = ExecuteUpdate("TMChangeCardLogMap.UpdateTMChangeCardLog", mTmChangeCardLog);
            return Utils.inttobool(result);
        }
        public bool SaveTMChangeCardLog(TMChangeCardLog mTmChangeCardLog)
        {
            long result = (long)ExecuteInsert("TMChangeCardLogMap.InsertTMChangeCardLog", mTmChangeCardLog);
            return Utils.longtobool(result);
        }
    }
}
