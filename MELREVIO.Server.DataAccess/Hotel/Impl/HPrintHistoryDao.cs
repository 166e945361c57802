/*
 * Stores and reads print-history records (THPrintHistory) by handing each record to a named mapped
 * statement in BaseDao. Reads return either typed objects or Hashtable rows. Deletes and updates
 * convert their int result with Utils.inttobool, while inserts cast the insert result to long and
 * use Utils.longtobool.
 */
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
using System.Collections.Generic;

namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class HPrintHistoryDao : BaseDao, IHPrintHistoryDao
    {
        //查询
        public List<THPrintHistory> SearchHPrintHistory(THPrintHistory hPrintHistory)
        {
            return (List<THPrintHistory>)ExecuteQueryForList<THPrintHistory>("THPrintHistoryMap.SelectTHPrintHistory", hPrintHistory);
        }
        //查询
        public IList<Hashtable> QueryHPrintHistory(THPrintHistory hPrintHistory)
        {
            return ExecuteQueryForList<Hashtable>("THPrintHistoryMap.QueryTHPrintHistory", hPrintHistory);
        }
        //删除
        public bool DeleteHPrintHistory(THPrintHistory hPrintHistory)
        {
            int result = ExecuteDelete("THPrintHistoryMap.DeleteTHPrintHistory", hPrintHistory);
            return Utils.inttobool(result);
        }
        //修改
        public bool UpdateHPrintHistory(THPrintHistory hPrintHistory)
        {
            int result = ExecuteUpdate("THPrintHistoryMap.UpdateTHPrintHistory", hPrintHistory);
            return Utils.inttobool(result);
        }
        //添加
        public bool SaveHPrintHistory(THPrintHistory hPrintHistory)
        {
            // The insert result is cast to long and checked by longtobool, unlike the int result
            // of update and delete.
            long result = (long)ExecuteInsert("THPrintHistoryMap.InsertTHPrintHistory", hPrintHistory);
            return Utils.longtobool(result);
        }
    }
}
