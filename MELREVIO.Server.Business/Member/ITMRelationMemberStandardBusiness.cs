/*
 * Contract for TMRelationMemberStandard records that follows the Member-namespace pattern: a typed
 * search, a Hashtable-row query, and delete, update and save operations, each taking one record
 * and returning a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Member;
using System.Collections;
namespace MELREVIO.Server.Business.Member
{
    public interface ITMRelationMemberStandardBusiness
    {
        List<TMRelationMemberStandard> SearchTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard);
        IList<Hashtable> QueryTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard);
        bool DeleteTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard);
        bool UpdateTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard);
        bool SaveTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard);
    }
}
