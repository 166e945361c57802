/*
 * Reads and writes TMRelationMemberStandard records through BaseDao. Its statements sit under a
 * TMRelationMemberStandard prefix rather than the ...Map prefix used by the other DAOs here, and
 * the search statement key ends in Result. The relation object is the parameter for every call.
 * Search yields typed records, Query yields Hashtable rows, and the three writes yield a bool that
 * Utils derives from the numeric statement result.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Member;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.DataAccess;
using System.Collections;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Member.Impl
{
    public class TMRelationMemberStandardDao : BaseDao, ITMRelationMemberStandardDao
    {
        public List<TMRelationMemberStandard> SearchTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard)
        {
            // The cast throws InvalidCastException unless the object returned for this statement
            // key is a List<TMRelationMemberStandard>.
            return (List<TMRelationMemberStandard>)ExecuteQueryForList<TMRelationMemberStandard>("TMRelationMemberStandard.SelectTMRelationMemberStandardResult", mTMRelationMemberStandard);
        }
        public IList<Hashtable> QueryTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard)
        {
            return ExecuteQueryForList<Hashtable>("TMRelationMemberStandard.QueryTMRelationMemberStandard", mTMRelationMemberStandard);
        }
        public bool DeleteTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard)
        {
            int result = ExecuteDelete("TMRelationMemberStandard.DeleteTMRelationMemberStandard", mTMRelationMemberStandard);
            return Utils.inttobool(result);
        }
        public bool UpdateTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard)
        {
            int result = ExecuteUpdate("TMRelationMemberStandard.UpdateTMRelationMemberStandard", mTMRelationMemberStandard);
            return Utils.inttobool(result);
        }
        public bool SaveTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard)
        {
            long result = (long)ExecuteInsert("TMRelationMemberStandard.InsertTMRelationMemberStandard", mTMRelationMemberStandard);
            return Utils.longtobool(result);
        }
    }
}
