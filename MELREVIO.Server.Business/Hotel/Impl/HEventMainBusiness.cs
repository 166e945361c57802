/*
 * Business-layer pass-through for event headers (THEventMain) and their point-exchange lookups.
 * Each method forwards its argument unchanged to HEventMainDao through the inherited
 * DataAccessFacade and returns the result untouched. The entity-based methods take a THEventMain
 * as a filter or as the record to write. The two Query methods instead take a free-form Hashtable
 * of conditions and return untyped rows. Nothing is validated or cached here.
 */
using System.Collections;
using System.Collections.Generic;
using log4net;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.NewModel.Hotel;
namespace MELREVIO.Server.Business.Hotel.Impl
{
    public class HEventMainBusiness : BusinessDataAccessFacade, IHEventMainBusiness
    {
        #region IHEventMainBusiness 成员
        /// <summary>
        /// 查询活动单
        /// </summary>
        /// <param name="THEventMain">活动单</param>
        /// <returns>活动单列表</returns>
        public List<THEventMain> SearchTHEventMain(THEventMain THEventMain)
        {
            return DataAccessFacade.HEventMainDao.SearchTHEventMain(THEventMain);
        }

        /// <summary>
        /// 根据ID删除
        /// </summary>
        /// <param name="THEventMain">活动单</param>
        /// <returns>是否成功</returns>
        public bool DeleteTHEventMain(THEventMain THEventMain)
        {
            // The DAO's boolean comes straight back to the caller; a false result is not turned
            // into an exception at this layer.
            return DataAccessFacade.HEventMainDao.DeleteTHEventMaint(THEventMain);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="THEventMain">活动单</param>
        /// <returns>是否成功</returns>
        public bool UpdateTHEventMain(THEventMain THEventMain)
        {
            return DataAccessFacade.HEventMainDao.UpdateTHEventMain(THEventMain);
        }

        /// <summary>
        /// 查询积点兑换会员信息
        /// </summary>
        /// <param name="hashtable">查询条件</param>
        /// <returns>积点兑换会员列表</returns>
        public IList<Hashtable> QueryTHEventExchInfo(Hashtable hashtable)
        {
            // The Hashtable is handed to the DAO as is, so its keys must be the ones the DAO's
            // query expects; this layer adds and renames none.
            return DataAccessFacade.HEventMainDao.QueryTHEventExchInfo(hashtable);
        }

        /// <summary>
        /// 查询积点兑换房间信息
        /// </summary>
        /// <param name="hashtable">房间兑换</param>
        /// <returns>房间兑换列表</returns>
        public IList<Hashtable> QueryTHEventRoomInfo(Hashtable hashtable)
        {
            return DataAccessFacade.HEventMainDao.QueryTHEventRoomInfo(hashtable);
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="THEventMain">活动单</param>
        /// <returns>是否成功</returns>
        public bool SaveTHEventMain(THEventMain THEventMain)
        {
            return DataAccessFacade.HEventMainDao.SaveTHEventMain(THEventMain);
        }
        /// <summary>
        /// This search and the event-room one below take the same THEventMain filter as
        /// SearchTHEventMain but call separate DAO queries, so which fields each one honours is
        /// decided there.
        /// </summary>
        public List<THEventMain> SearchTHEventMainByEventPoint(THEventMain THEventMain)
        {
            return DataAccessFacade.HEventMainDao.SearchTHEventMainByEventPoint(THEventMain);
        }
        public List<THEventMain> SelectTHEventMainByEventRoom(THEventMain THEventMain)
        {
            return DataAccessFacade.HEventMainDao.SelectTHEventMainByEventRoom(THEventMain);
        }
        #endregion
    }
}
