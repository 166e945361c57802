using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Member;

namespace MELREVIO.Server.DataAccess.Member
{
    /// <summary>
    /// Data access for TMPointExchangeRule records. Search yields typed TMPointExchangeRule
    /// objects. Query yields Hashtable rows, which callers read by key with no compile-time check.
    /// Writes return bool.
    /// </summary>
    public interface ITMPointExchangeRuleDao
    {
         /// <summary>
        ///  积分兑换规则List查询
        /// </summary>
        /// <param name="tmPointExchangeRule"></param>
        /// <returns></returns>
        List<TMPointExchangeRule> SearchTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule);

        /// <summary>
        /// 积分兑换规则Hashtable查询
        /// </summary>
        /// <param name="tmPointExchangeRule"></param>
        /// <returns></returns>
        IList<Hashtable> QueryTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule);
    }
}
