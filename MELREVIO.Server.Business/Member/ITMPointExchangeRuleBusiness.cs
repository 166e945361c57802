/*
 * Contract for TMPointExchangeRule records: search returns a typed list and query returns
 * Hashtable rows for the same input, while delete, update and save each take one rule and return a
 * bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Member;
using System.Collections;
namespace MELREVIO.Server.Business.Member
{
    public interface ITMPointExchangeRuleBusiness
    {
        List<TMPointExchangeRule> SearchTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule);
        IList<Hashtable> QueryTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule);
        bool DeleteTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule);
        bool UpdateTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule);
        bool SaveTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule);
    }
}
