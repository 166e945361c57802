/*
 * Persists THEventPointExchRoomLog entries through BaseDao and lets searches be paged. Search runs
 * the same select statement either in full or as one page, depending on whether a PageUtil is
 * supplied. Delete, update and save each send the log object to one statement and return a bool
 * from Utils. No state is kept between calls.
 */
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.NewModel.Hotel;
using System.Collections.Generic;

namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class HEventPointExchRoomLogDao : BaseDao, IHEventPointExchRoomLogDao
    {
        public List<THEventPointExchRoomLog> SearchTHEventPointExchRoomLog(THEventPointExchRoomLog THEventPointExchRoomLog, PageUtil pageUtil)
        {
            // A null pageUtil is the signal for an unpaged search that returns every row the
            // statement matches.
            if (pageUtil == null)
            {
                return (List<THEventPointExchRoomLog>)ExecuteQueryForList<THEventPointExchRoomLog>("THEventPointExchRoomLogMap.SelectTHEventPointExchRoomLog", THEventPointExchRoomLog);
            }

            // The page start comes from getStartRow on the current PageIndex and the row limit
            // from Pagesize. For PageIndex 3 and Pagesize 20 the call passes getStartRow(3) and
            // 20, using the same statement as the unpaged branch.
            return (List<THEventPointExchRoomLog>)ExecuteQueryForList<THEventPointExchRoomLog>
                ("THEventPointExchRoomLogMap.SelectTHEventPointExchRoomLog", THEventPointExchRoomLog, pageUtil.getStartRow(pageUtil.PageIndex), pageUtil.Pagesize);
        }

        public bool DeleteTHEventPointExchRoomLog(THEventPointExchRoomLog THEventPointExchRoomLog)
        {
            int deleteCount = ExecuteDelete("THEventPointExchRoomLogMap.DeleteTHEventPointExchRoomLog", THEventPointExchRoomLog);
            return Utils.inttobool(deleteCount);
        }

        public bool UpdateTHEventPointExchRoomLog(THEventPointExchRoomLog THEventPointExchRoomLog)
        {
            int updateCount = ExecuteUpdate("THEventPointExchRoomLogMap.UpdateTHEventPointExchRoomLog", THEventPointExchRoomLog);
            return Utils.inttobool(updateCount);
        }

        public bool SaveTHEventPointExchRoomLog(THEventPointExchRoomLog THEventPointExchRoomLog)
        {
            long insertKey = (long)ExecuteInsert("THEventPointExchRoomLogMap.InsertTHEventPointExchRoomLog", THEventPointExchRoomLog);
            return Utils.longtobool(insertKey);
        }
    }
}
