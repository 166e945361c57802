/*
 * Contract for TMAmountPresentRule records: SearchTMAmountPresentRule returns typed rules,
 * QueryTMAmountPresentRule returns Hashtable rows, and delete, update and save each return a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Member;
using System.Collections;
namespace MELREVIO.Server.Business.Member
{
    public interface ITMAmountPresentRuleBusiness
    {
        List<TMAmountPresentRule> SearchTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule);
        IList<Hashtable> QueryTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule);
        bool DeleteTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule);
        bool UpdateTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule);
        bool SaveTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule);
    }
}
