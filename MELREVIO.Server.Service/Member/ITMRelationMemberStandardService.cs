/*
 * WCF service contract for TMRelationMemberStandard records. It has a typed search, a Hashtable
 * query, and bool-returning delete, update and save operations.
 */
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Member;


namespace MELREVIO.Server.Service.Member
{
    [ServiceContract]
    public interface ITMRelationMemberStandardService
    {
        [OperationContract]
        List<TMRelationMemberStandard> SearchTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard);

        /// <summary>
        /// Returns Hashtable rows instead of TMRelationMemberStandard objects; callers read values
        /// by key.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard);

        [OperationContract]
        bool DeleteTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard);

        [OperationContract]
        bool UpdateTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard);

        [OperationContract]
        bool SaveTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard);
    }

    
}
