/*
 * Wraps the THCreditSettleRecord statements in BaseDao calls. Search returns typed records, while
 * delete, update and insert return only a bool that Utils derives from the count or key. Each
 * method sends its model object unchanged, and the class holds no fields.
 */
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Hotel;
using System.Collections.Generic;

namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class HCreditSettleRecordDao : BaseDao, IHCreditSettleRecordDao
    {
        public List<THCreditSettleRecord> SearchHCreditSettleRecord(THCreditSettleRecord hCreditSettleRecord)
        {
            return (List<THCreditSettleRecord>)ExecuteQueryForList<THCreditSettleRecord>("THCreditSettleRecordMap.SelectTHCreditSettleRecord", hCreditSettleRecord);
        }

        public bool DeleteHCreditSettleRecord(THCreditSettleRecord hCreditSettleRecord)
        {
            int deleteCount = ExecuteDelete("THCreditSettleRecordMap.DeleteTHCreditSettleRecord", hCreditSettleRecord);
            return Utils.inttobool(deleteCount);
        }

        public bool UpdateHCreditSettleRecord(THCreditSettleRecord hCreditSettleRecord)
        {
            // The affected-row count is reduced to a bool, so callers see only that bool, not how
            // many rows changed.
            int updateCount = ExecuteUpdate("THCreditSettleRecordMap.UpdateTHCreditSettleRecord", hCreditSettleRecord);
            return Utils.inttobool(updateCount);
        }

        public bool SaveHCreditSettleRecord(THCreditSettleRecord hCreditSettleRecord)
        {
            long insertKey = (long)ExecuteInsert("THCreditSettleRecordMap.InsertTHCreditSettleRecord", hCreditSettleRecord);
            return Utils.longtobool(insertKey);
        }
    }
}
