/*
 * Handles TMPointExchangeRule records through the TMPointExchangeRuleMap statements, each call
 * delegating to BaseDao with the rule object as its parameter. SearchTMPointExchangeRule returns
 * typed rules, while QueryTMPointExchangeRule returns Hashtable rows. Each write turns its numeric
 * statement result into a bool through the Utils helpers, so callers never see row counts or
 * inserted values.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Member;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.DataAccess;
using System.Collections;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Member.Impl
{
    public class TMPointExchangeRuleDao : BaseDao, ITMPointExchangeRuleDao
    {
        public List<TMPointExchangeRule> SearchTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule)
        {
            // Only a real List<TMPointExchangeRule> survives this cast; any other list type from
            // ExecuteQueryForList throws InvalidCastException.
            return (List<TMPointExchangeRule>)ExecuteQueryForList<TMPointExchangeRule>("TMPointExchangeRuleMap.SelectTMPointExchangeRule", mTMPointExchangeRule);
        }
        public IList<Hashtable> QueryTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule)
        {
            // Hashtable rows are keyed by the columns the named statement selects.
            return ExecuteQueryForList<Hashtable>("TMPointExchangeRuleMap.QueryTMPointExchangeRule", mTMPointExchangeRule);
        }
        public bool DeleteTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule)
        {
            int result = ExecuteDelete("TMPointExchangeRuleMap.DeleteTMPointExchangeRule", mTMPointExchangeRule);
            return Utils.inttobool(result);
        }
        public bool UpdateTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule)
        {
            int result = ExecuteUpdate("TMPointExchangeRuleMap.UpdateTMPointExchangeRule", mTMPointExchangeRule);
            return Utils.inttobool(result);
        }
        public bool SaveTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule)
        {
            long result = (long)ExecuteInsert("TMPointExchangeRuleMap.InsertTMPointExchangeRule", mTMPointExchangeRule);
            return Utils.longtobool(result);
        }
    }
}
