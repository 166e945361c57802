/*
 * Declares data access for member applicable-rule records of type TMRelationMemberStandard. The
 * two read calls take a filled-in example object and return either typed entities or loosely keyed
 * Hashtable rows. Delete, update and save take the same type and report the outcome as a bool.
 */
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Member;

namespace MELREVIO.Server.DataAccess.Member
{
    /// <summary>
    /// Save returns bool, not a generated long id as SaveTMActivities does, so callers get no new
    /// key back from it.
    /// </summary>
    public interface ITMRelationMemberStandardDao
    {
         /// <summary>
        ///  会员适用规则List查询
        /// </summary>
        /// <param name="mTMRelationMemberStandard"></param>
        /// <returns></returns>
        List<TMRelationMemberStandard> SearchTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard);

        /// <summary>
        /// 会员适用规则Hashtable查询
        /// </summary>
        /// <param name="mTMRelationMemberStandard"></param>
        /// <returns></returns>
        IList<Hashtable> QueryTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard);
    }
}
