/*
 * Exposes THEventRoomPrice records, which its docs describe as room price permissions, by
 * delegating search, delete, update and save one-for-one to HEventRoomPriceDao through the
 * inherited DataAccessFacade. Arguments reach the DAO unchanged and results come back unchanged.
 * There is no state, validation or required order between the methods.
 */
using System.Collections.Generic;
using log4net;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.NewModel.Hotel;
namespace MELREVIO.Server.Business.Hotel.Impl
{
    public class HEventRoomPriceBusiness : BusinessDataAccessFacade, IHEventRoomPriceBusiness
    {
        #region IHEventRoomPriceBusiness 成员
        /// <summary>
        /// 查询房间价格权限
        /// </summary>
        /// <param name="THEventRoomPrice">房间价格权限</param>
        /// <returns>房间价格权限列表</returns>
        public List<THEventRoomPrice> SearchTHEventRoomPrice(THEventRoomPrice THEventRoomPrice)
        {
            // The passed entity acts as the filter. With no separate paging argument, any limit on
            // the returned list depends on that entity and on the DAO.
            return DataAccessFacade.HEventRoomPriceDao.SearchTHEventRoomPrice(THEventRoomPrice);
        }

        /// <summary>
        /// 根据ID删除
        /// </summary>
        /// <param name="THEventRoomPrice">房间价格权限</param>
        /// <returns>是否成功</returns>
        public bool DeleteTHEventRoomPrice(THEventRoomPrice THEventRoomPrice)
        {
            return DataAccessFacade.HEventRoomPriceDao.DeleteTHEventRoomPrice(THEventRoomPrice);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="THEventRoomPrice">房间价格权限</param>
        /// <returns>是否成功</returns>
        public bool UpdateTHEventRoomPrice(THEventRoomPrice THEventRoomPrice)
        {
            return DataAccessFacade.HEventRoomPriceDao.UpdateTHEventRoomPrice(THEventRoomPrice);
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="THEventRoomPrice">房间价格权限</param>
        /// <returns>是否成功</returns>
        public bool SaveTHEventRoomPrice(THEventRoomPrice THEventRoomPrice)
        {
            return DataAccessFacade.HEventRoomPriceDao.SaveTHEventRoomPrice(THEventRoomPrice);
        }
        #endregion
    }
}
