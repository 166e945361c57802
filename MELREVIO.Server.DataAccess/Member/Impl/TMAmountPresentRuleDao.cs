/*
 * Maps TMAmountPresentRule records onto the TMAmountPresentRuleMap statements through BaseDao's
 * inherited calls, passing the rule object unchanged in every method. Search returns typed rules
 * and Query returns Hashtable rows. Delete and update feed the affected-row count to
 * Utils.inttobool. Save feeds the long-cast insert result to Utils.longtobool, so all three writes
 * report only a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Member;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.DataAccess;
using System.Collections;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Member.Impl
{
    public class TMAmountPresentRuleDao : BaseDao, ITMAmountPresentRuleDao
    {
        public List<TMAmountPresentRule> SearchTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule)
        {
            // The cast requires the returned object to be a List<TMAmountPresentRule> at run time;
            // otherwise InvalidCastException is thrown.
            return (List<TMAmountPresentRule>)ExecuteQueryForList<TMAmountPresentRule>("TMAmountPresentRuleMap.SelectTMAmountPresentRule", mTMAmountPresentRule);
        }
        public IList<Hashtable> QueryTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule)
        {
            return ExecuteQueryForList<Hashtable>("TMAmountPresentRuleMap.QueryTRoleModel", mTMAmountPresentRule);
        }
        public bool DeleteTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule)
        {
            int result = ExecuteDelete("TMAmountPresentRuleMap.DeleteTMAmountPresentRule", mTMAmountPresentRule);
            return Utils.inttobool(result);
        }
        public bool UpdateTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule)
        {
            int result = ExecuteUpdate("TMAmountPresentRuleMap.UpdateTMAmountPresentRule", mTMAmountPresentRule);
            return Utils.inttobool(result);
        }
        public bool SaveTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule)
        {
            long result = (long)ExecuteInsert("TMAmountPresentRuleMap.InsertTMAmountPresentRule", mTMAmountPresentRule);
            return Utils.longtobool(result);
        }
    }
}
