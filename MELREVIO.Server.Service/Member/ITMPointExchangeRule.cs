/*
 * WCF service contract for TMPointExchangeRule records. It offers a typed list search, a Hashtable
 * query, and delete, update and save operations that each report a bool.
 */
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Member;


namespace MELREVIO.Server.Service.Member
{
    [ServiceContract]
    public interface ITMPointExchangeRuleService
    {
        [OperationContract]
        List<TMPointExchangeRule> SearchTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule);

        /// <summary>
        /// Same argument as the typed search, but rows come back as untyped Hashtable maps.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule);

        [OperationContract]
        bool DeleteTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule);

        [OperationContract]
        bool UpdateTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule);

        [OperationContract]
        bool SaveTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule);
    }

    
}
