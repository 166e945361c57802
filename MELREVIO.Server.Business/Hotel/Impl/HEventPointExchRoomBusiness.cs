/*
 * Forwards search, delete, update and save requests for THEventPointExchRoom records to
 * HEventPointExchRoomDao, reached through the inherited DataAccessFacade. Each method passes its
 * single argument on unchanged and returns the DAO result. The class therefore holds no state and
 * requires no order of calls.
 */
using System.Collections.Generic;
using log4net;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.NewModel.Hotel;
namespace MELREVIO.Server.Business.Hotel.Impl
{
    public class HEventPointExchRoomBusiness : BusinessDataAccessFacade, IHEventPointExchRoomBusiness
    {
        #region IHEventPointExchRoomBusiness 成员
        /// <summary>
        /// 查询积点兑换房间
        /// </summary>
        /// <param name="THEventPointExchRoom">积点兑换房间</param>
        /// <returns>积点兑换房间列表</returns>
        public List<THEventPointExchRoom> SearchTHEventPointExchRoom(THEventPointExchRoom THEventPointExchRoom)
        {
            // Unlike the exchange-room log search, no PageUtil is passed here, so any limit on the
            // returned list must come from the filter object or the DAO.
            return DataAccessFacade.HEventPointExchRoomDao.SearchTHEventPointExchRoom(THEventPointExchRoom);
        }

        /// <summary>
        /// 根据ID删除
        /// </summary>
        /// <param name="THEventPointExchRoom">积点兑换房间</param>
        /// <returns>是否成功</returns>
        public bool DeleteTHEventPointExchRoom(THEventPointExchRoom THEventPointExchRoom)
        {
            return DataAccessFacade.HEventPointExchRoomDao.DeleteTHEventPointExchRoom(THEventPointExchRoom);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="THEventPointExchRoom">积点兑换房间</param>
        /// <returns>是否成功</returns>
        public bool UpdateTHEventPointExchRoom(THEventPointExchRoom THEventPointExchRoom)
        {
            return DataAccessFacade.HEventPointExchRoomDao.UpdateTHEventPointExchRoom(THEventPointExchRoom);
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="THEventPointExchRoom">积点兑换房间</param>
        /// <returns>是否成功</returns>
        public bool SaveTHEventPointExchRoom(THEventPointExchRoom THEventPointExchRoom)
        {
            // Save, update and delete all report success as a bool instead of throwing from this
            // layer, so callers must check the returned value.
            return DataAccessFacade.HEventPointExchRoomDao.SaveTHEventPointExchRoom(THEventPointExchRoom);
        }
        #endregion
    }
}
