using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Member;

namespace MELREVIO.Server.DataAccess.Member
{
    /// <summary>
    /// Data access for TMStoreValueMode records. Unlike most DAOs here, save returns a long rather
    /// than a bool, so callers read a number, not a success flag.
    /// </summary>
    public interface ITMStoreValueModeDao
    {
        /// <summary>
        ///  储值金额设置List查询
        /// </summary>
        /// <param name="tmStoreValueMode"></param>
        /// <returns></returns>
        List<TMStoreValueMode> SearchTMStoreValueMode(TMStoreValueMode mTMStoreValueMode);

        /// <summary>
        /// 储值金额设置Hashtable查询
        /// </summary>
        /// <param name="tmStoreValueMode"></param>
        /// <returns></returns>
        IList<Hashtable> QueryTMStoreValueMode(TMStoreValueMode mTMStoreValueMode);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteTMStoreValueMode(TMStoreValueMode mTMStoreValueMode);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateTMStoreValueMode(TMStoreValueMode mTMStoreValueMode);

        /// <summary>
        /// 保存
        /// </summary>
        long SaveTMStoreValueMode(TMStoreValueMode mTMStoreValueMode);
    }
}
