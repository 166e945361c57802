/*
 * Handles THLink persistence by running THLinkMap statements through BaseDao, with either a THLink
 * or a Hashtable as the parameter object. Inserts, updates and deletes return bools derived from
 * the helpers' numeric results, and reads return THLink objects or Hashtable items.
 */
using System.Collections.Generic;
using MELREVIO.Server.DataAccess.Hotel;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Models;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Core.Common.Utils;
using System.Collections;

namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class HLinkDao : BaseDao, IHLinkDao
    {
        #region 查找
        public List<THLink> SearchHLink(THLink hLink)
        {
            return (List<THLink>)ExecuteQueryForList<THLink>("THLinkMap.SelectTHLink", hLink);
        }

        public IList<Hashtable> QueryHLink(THLink hLink)
        {
            return ExecuteQueryForList<Hashtable>("THLinkMap.QueryTHLink", hLink);
        }
        #endregion

        #region 删除
        public bool DeleteHLink(THLink hLink)
        {
            int count = ExecuteDelete("THLinkMap.DeleteTHLink", hLink);
            return Utils.inttobool(count);
        }
        #endregion

        #region 修改
        public bool UpdateHLink(THLink hLink)
        {
            int count = ExecuteUpdate("THLinkMap.UpdateTHLink", hLink);
            return Utils.inttobool(count);
        }

        public bool UpdateHLink_server(THLink hLink)
        {
            // Runs UpdateTHLinks, not UpdateTHLink, so choosing this method over UpdateHLink
            // selects a different mapped statement for the same THLink input.
            int count = ExecuteUpdate("THLinkMap.UpdateTHLinks", hLink);
            return Utils.inttobool(count);
        }
        #endregion

        #region 保存
        public bool SaveHLink(THLink hLink)
        {
            long count = (long)ExecuteInsert("THLinkMap.InsertTHLink", hLink);
            return Utils.longtobool(count);
        }
        #endregion

        public IList<Hashtable> QueryHLink_qly(Hashtable hLink) 
        {
            // The statement id is spelled QueryTHlink_qly, and this string must match the id in
            // the map exactly.
            return ExecuteQueryForList<Hashtable>("THLinkMap.QueryTHlink_qly", hLink);
        }
    }
}
