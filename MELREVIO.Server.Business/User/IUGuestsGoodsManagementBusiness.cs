/*
 * Declares the business contract for TUGuestsGoodsManagement records: one paged typed search and
 * bool-returning delete, update and save, with no Hashtable query.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Business.User
{
    /// <summary>
    /// 业务访问层接口
    /// </summary>
    public interface IUGuestsGoodsManagementBusiness
    {

        /// <summary>
        /// The only read requires a PageUtil.
        /// </summary>
        List<TUGuestsGoodsManagement> SearchUGuestsGoodsManagement(TUGuestsGoodsManagement UGuestsGoodsManagement, PageUtil pageUtil);
        bool DeleteUGuestsGoodsManagement(TUGuestsGoodsManagement UGuestsGoodsManagement);
        bool UpdateUGuestsGoodsManagement(TUGuestsGoodsManagement UGuestsGoodsManagement);
        bool SaveUGuestsGoodsManagement(TUGuestsGoodsManagement UGuestsGoodsManagement);
    }
}
