/*
 * Declares storage calls for TUGuestsGoodsManagement records. The one search is paged and takes a
 * PageUtil with the criteria, and the interface has no Hashtable query, unlike most DAOs in this
 * layer.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.DataAccess.User
{
    /// <summary>
    /// Delete, update and save each return a bool outcome rather than a generated key.
    /// </summary>
    public interface IUGuestsGoodsManagementDao
    {
        /// <summary>
        ///  客物查询
        /// </summary>
        /// <param name="uGuestsGoodsManagement"></param>
        /// <returns></returns>
        List<TUGuestsGoodsManagement> SearchUGuestsGoodsManagement(TUGuestsGoodsManagement uGuestsGoodsManagement, PageUtil pageUtil);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteUGuestsGoodsManagement(TUGuestsGoodsManagement uGuestsGoodsManagement);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateUGuestsGoodsManagement(TUGuestsGoodsManagement uGuestsGoodsManagement);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveUGuestsGoodsManagement(TUGuestsGoodsManagement uGuestsGoodsManagement);
    }
}
