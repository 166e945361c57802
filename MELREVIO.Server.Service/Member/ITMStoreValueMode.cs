/*
 * WCF service contract for TMStoreValueMode records. It offers a typed search, a Hashtable query,
 * and delete, update and save operations that each return bool.
 */
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Member;


namespace MELREVIO.Server.Service.Member
{
    [ServiceContract]
    public interface ITMStoreValueModeService
    {
        [OperationContract]
        List<TMStoreValueMode> SearchTMStoreValueMode(TMStoreValueMode mTMStoreValueMode);

        /// <summary>
        /// Returns untyped Hashtable rows, unlike SearchTMStoreValueMode.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryTMStoreValueMode(TMStoreValueMode mTMStoreValueMode);

        [OperationContract]
        bool DeleteTMStoreValueMode(TMStoreValueMode mTMStoreValueMode);

        [OperationContract]
        bool UpdateTMStoreValueMode(TMStoreValueMode mTMStoreValueMode);

        [OperationContract]
        bool SaveTMStoreValueMode(TMStoreValueMode mTMStoreValueMode);
    }

    
}
