/*
 * Reads and writes TMStoreValueMode records via the TMStoreValueModeMap statements, passing the
 * mode object to BaseDao in every call. Delete and update return a bool from Utils.inttobool. Save
 * returns the insert result itself as a long, so its callers see the raw value instead of a
 * success flag.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Member;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.DataAccess;
using System.Collections;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Member.Impl
{
    public class TMStoreValueModeDao : BaseDao, ITMStoreValueModeDao
    {
        public List<TMStoreValueMode> SearchTMStoreValueMode(TMStoreValueMode mTMStoreValueMode)
        {
            // Throws InvalidCastException if the returned object is not a List<TMStoreValueMode>;
            // Query returns the untyped Hashtable form instead.
            return (List<TMStoreValueMode>)ExecuteQueryForList<TMStoreValueMode>("TMStoreValueModeMap.SelectTMStoreValueMode", mTMStoreValueMode);
        }
        public IList<Hashtable> QueryTMStoreValueMode(TMStoreValueMode mTMStoreValueMode)
        {
            return ExecuteQueryForList<Hashtable>("TMStoreValueModeMap.QueryTRoleModel", mTMStoreValueMode);
        }
        public bool DeleteTMStoreValueMode(TMStoreValueMode mTMStoreValueMode)
        {
            int result = ExecuteDelete("TMStoreValueModeMap.DeleteTMStoreValueMode", mTMStoreValueMode);
            return Utils.inttobool(result);
        }
        public bool UpdateTMStoreValueMode(TMStoreValueMode mTMStoreValueMode)
        {
            int result = ExecuteUpdate("TMStoreValueModeMap.UpdateTMStoreValueMode", mTMStoreValueMode);
            return Utils.inttobool(result);
        }
        public long SaveTMStoreValueMode(TMStoreValueMode mTMStoreValueMode)
        {
            return (long)ExecuteInsert("TMStoreValueModeMap.InsertTMStoreValueMode", mTMStoreValueMode);
        }
    }
}
