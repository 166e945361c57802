/*
 * Handles guests' goods records through the TUGuestsGoodsManagementMap statements, passing each
 * TUGuestsGoodsManagement model to an inherited BaseDao method. Search can be paged. Delete,
 * update and insert each return a bool converted from their result. No Hashtable query exists for
 * this entity.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.DataAccess.User.Impl
{
    public class UGuestsGoodsManagementDao : BaseDao, IUGuestsGoodsManagementDao
    {
        public List<TUGuestsGoodsManagement> SearchUGuestsGoodsManagement(TUGuestsGoodsManagement UGuestsGoodsManagement, PageUtil pageUtil)
        {
            // Without a PageUtil all matches are returned. With one, the start row and page size
            // become extra arguments. The result is cast to List in both branches.
            if (pageUtil == null)
            {
                return (List<TUGuestsGoodsManagement>)ExecuteQueryForList<TUGuestsGoodsManagement>("TUGuestsGoodsManagementMap.SelectTUGuestsGoodsManagement",
                UGuestsGoodsManagement);
            }
            else
            {
                return (List<TUGuestsGoodsManagement>)ExecuteQueryForList<TUGuestsGoodsManagement>("TUGuestsGoodsManagementMap.SelectTUGuestsGoodsManagement",
                UGuestsGoodsManagement, pageUtil.getStartRow(pageUtil.PageIndex), pageUtil.Pagesize);
            }
        }

        public bool DeleteUGuestsGoodsManagement(TUGuestsGoodsManagement UGuestsGoodsManagement)
        {
            int count = ExecuteDelete("TUGuestsGoodsManagementMap.DeleteTUGuestsGoodsManagement", UGuestsGoodsManagement);
            return Utils.inttobool(count);
        }

        public bool UpdateUGuestsGoodsManagement(TUGuestsGoodsManagement UGuestsGoodsManagement)
        {
            int count = ExecuteUpdate("TUGuestsGoodsManagementMap.UpdateTUGuestsGoodsManagement", UGuestsGoodsManagement);
            return Utils.inttobool(count);
        }

        /// <summary>
        /// The insert result is cast to long and passed to Utils.longtobool, unlike delete and
        /// update, which hand an int to inttobool.
        /// </summary>
        public bool SaveUGuestsGoodsManagement(TUGuestsGoodsManagement UGuestsGoodsManagement)
        {
            long count = (long)ExecuteInsert("TUGuestsGoodsManagementMap.InsertTUGuestsGoodsManagement", UGuestsGoodsManagement);
            return Utils.longtobool(count);
        }
    }
}
