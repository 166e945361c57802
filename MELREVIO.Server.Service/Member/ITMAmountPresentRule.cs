/*
 * WCF service contract for TMAmountPresentRule records. It offers a typed list search, a Hashtable
 * query, and delete, update and save operations that each return bool.
 */
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Member;


namespace MELREVIO.Server.Service.Member
{
    [ServiceContract]
    public interface ITMAmountPresentRuleService
    {
        [OperationContract]
        List<TMAmountPresentRule> SearchTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule);

        /// <summary>
        /// Returns rows as Hashtable maps keyed by field, unlike the typed search.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule);

        [OperationContract]
        bool DeleteTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule);

        [OperationContract]
        bool UpdateTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule);

        [OperationContract]
        bool SaveTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule);

        
    }

    
}
