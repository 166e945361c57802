/*
 * Stores and reads check-in log entries through the TUCheckInLogMap statements, each run by a
 * BaseDao method with the TUCheckInLog model as parameter. Search takes an optional PageUtil; the
 * other methods work on whole result sets or single writes, returning a bool for each write.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.User;
using System.Collections;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.DataAccess.User.Impl
{
    public class UCheckInLogDao : BaseDao, IUCheckInLogDao
    {
        public List<TUCheckInLog> SearchUCheckInLog(TUCheckInLog uCheckInLog, PageUtil pageUtil)
        {

            // With no PageUtil the full result is read. Otherwise the start row for the current
            // PageIndex and the page size are passed as two extra arguments to the inherited
            // overload. The null check also keeps getStartRow from being called on null.
            if (pageUtil == null)
            {
                return (List<TUCheckInLog>)ExecuteQueryForList<TUCheckInLog>("TUCheckInLogMap.SelectTUCheckInLog",
                uCheckInLog);
            }
            else
            {
                return (List<TUCheckInLog>)ExecuteQueryForList<TUCheckInLog>("TUCheckInLogMap.SelectTUCheckInLog",
                uCheckInLog, pageUtil.getStartRow(pageUtil.PageIndex), pageUtil.Pagesize);
            }
        }

        public IList<Hashtable> QueryUCheckInLog(TUCheckInLog uCheckInLog)
        {
            return ExecuteQueryForList<Hashtable>("TUCheckInLogMap.QueryTUCheckInLog", uCheckInLog);
        }

        public bool DeleteUCheckInLog(TUCheckInLog uCheckInLog)
        {
            int count = ExecuteDelete("TUCheckInLogMap.DeleteTUCheckInLog", uCheckInLog);
            return Utils.inttobool(count);
        }

        public bool UpdateUCheckInLog(TUCheckInLog uCheckInLog)
        {
            int count = ExecuteUpdate("TUCheckInLogMap.UpdateTUCheckInLog", uCheckInLog);
            return Utils.inttobool(count);
        }

        public bool SaveUCheckInLog(TUCheckInLog uCheckInLog)
        {
            // The value from ExecuteInsert is cast to long and handed to Utils.longtobool, while
            // update and delete use the int-based converter.
            long count = (long)ExecuteInsert("TUCheckInLogMap.InsertTUCheckInLog", uCheckInLog);
            return Utils.longtobool(count);
        }
    }
}
