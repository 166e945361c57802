using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Member;

namespace MELREVIO.Server.DataAccess.Member
{
    /// <summary>
    /// Data access for TMAmountPresentRule records. Search returns typed entities. Query returns
    /// Hashtable rows, and the compiler does not check their keys. Delete, update and save each
    /// return a bool.
    /// </summary>
    public interface ITMAmountPresentRuleDao
    {
        /// <summary>
        ///  满足金额条件赠送积分设置List查询
        /// </summary>
        /// <param name="tmAmountPresentRule"></param>
        /// <returns></returns>
        List<TMAmountPresentRule> SearchTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule);

        /// <summary>
        /// 满足金额条件赠送积分设置Hashtable查询
        /// </summary>
        /// <param name="tmAmountPresentRule"></param>
        /// <returns></returns>
        IList<Hashtable> QueryTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveTMAmountPresentRule(TMAmountPresentRule mTMAmountPresentRule);
    }
}
