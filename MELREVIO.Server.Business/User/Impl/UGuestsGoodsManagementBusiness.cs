/*
 * Forwards guest-goods requests straight to DataAccessFacade.UGuestsGoodsManagementDao and adds no
 * checks, logging or extra steps of its own. Each of the four methods passes its entity argument
 * through unchanged and returns the DAO's result, so success and failure are whatever the DAO
 * reports. Only the search takes a PageUtil, and that is the only way paging reaches the query.
 */
using System.Web;
using System.Collections.Generic;

using log4net;

using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Business.User.Impl;
using MELREVIO.Server.Common;

namespace MELREVIO.Server.Business.User.Impl
{
    /// <summary>
    /// 客人物品管理业务实现
    /// </summary>
    public class UGuestsGoodsManagementBusiness : BusinessDataAccessFacade, IUGuestsGoodsManagementBusiness
    {

        ///<summary>
        /// 查询
        /// </summary>
        /// <param name="UGuestsGoodsManagement"></param>
        /// <returns>List</returns>
        public List<TUGuestsGoodsManagement> SearchUGuestsGoodsManagement(TUGuestsGoodsManagement UGuestsGoodsManagement, PageUtil pageUtil)
        {
            // The PageUtil goes to the DAO as given; this method neither reads nor changes it.
            return DataAccessFacade.UGuestsGoodsManagementDao.SearchUGuestsGoodsManagement(UGuestsGoodsManagement, pageUtil);
        }

        ///<summary>
        /// 删除
        /// </summary>
        /// <param name="UGuestsGoodsManagement"></param>
        /// <returns>bool</returns>
        public bool DeleteUGuestsGoodsManagement(TUGuestsGoodsManagement UGuestsGoodsManagement)
        {
            // Returns the DAO's bool directly. Nothing is searched first and no upload record is
            // written, unlike the history-order and member deletes that take a qly code.
            return DataAccessFacade.UGuestsGoodsManagementDao.DeleteUGuestsGoodsManagement(UGuestsGoodsManagement);
        }

        ///<summary>
        /// 更新
        /// </summary>
        /// <param name="UGuestsGoodsManagement"></param>
        /// <returns>bool</returns>
        public bool UpdateUGuestsGoodsManagement(TUGuestsGoodsManagement UGuestsGoodsManagement)
        {
            return DataAccessFacade.UGuestsGoodsManagementDao.UpdateUGuestsGoodsManagement(UGuestsGoodsManagement);
        }

        ///<summary>
        /// 保存
        /// </summary>
        /// <param name="UGuestsGoodsManagement"></param>
        /// <returns>bool</returns>
        public bool SaveUGuestsGoodsManagement(TUGuestsGoodsManagement UGuestsGoodsManagement)
        {
            return DataAccessFacade.UGuestsGoodsManagementDao.SaveUGuestsGoodsManagement(UGuestsGoodsManagement);
        }


    }
}
