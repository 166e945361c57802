/*
 * Forwards THEventPointExchRoomLog records between callers and HEventPointExchRoomLogDao, through
 * the inherited DataAccessFacade, for search, save, update and delete. Each method is a single
 * call that passes its arguments unchanged and returns the DAO's result, so the class keeps no
 * state of its own.
 */
using System.Collections.Generic;
using log4net;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.NewModel.Hotel;
namespace MELREVIO.Server.Business.Hotel.Impl
{
    public class HEventPointExchRoomLogBusiness : BusinessDataAccessFacade, IHEventPointExchRoomLogBusiness
    {
        #region IHEventPointExchRoomLogBusiness 成员
        /// <summary>
        /// 查询积点兑换房间日志
        /// </summary>
        /// <param name="THEventPointExchRoomLog">积点兑换房间日志</param>
        /// <param name="pageUtil">页码</param>
        /// <returns>积点兑换房间日志列表</returns>
        public List<THEventPointExchRoomLog> SearchTHEventPointExchRoomLog(THEventPointExchRoomLog THEventPointExchRoomLog, PageUtil pageUtil)
        {
            // This search is the only method in the class that takes a PageUtil. The filter and
            // the paging object both go on untouched, so the page window depends entirely on what
            // the caller puts in pageUtil and on how the DAO reads it.
            return DataAccessFacade.HEventPointExchRoomLogDao.SearchTHEventPointExchRoomLog(THEventPointExchRoomLog, pageUtil);
        }

        /// <summary>
        /// 根据ID删除
        /// </summary>
        /// <param name="THEventPointExchRoomLog">积点兑换房间日志</param>
        /// <returns>是否成功</returns>
        public bool DeleteTHEventPointExchRoomLog(THEventPointExchRoomLog THEventPointExchRoomLog)
        {
            return DataAccessFacade.HEventPointExchRoomLogDao.DeleteTHEventPointExchRoomLog(THEventPointExchRoomLog);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="THEventPointExchRoomLog">积点兑换房间日志</param>
        /// <returns>是否成功</returns>
        public bool UpdateTHEventPointExchRoomLog(THEventPointExchRoomLog THEventPointExchRoomLog)
        {
            return DataAccessFacade.HEventPointExchRoomLogDao.UpdateTHEventPointExchRoomLog(THEventPointExchRoomLog);
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="THEventPointExchRoomLog">积点兑换房间日志</param>
        /// <returns>是否成功</returns>
        public bool SaveTHEventPointExchRoomLog(THEventPointExchRoomLog THEventPointExchRoomLog)
        {
            // A false return from the DAO is passed straight back; nothing here logs or retries.
            return DataAccessFacade.HEventPointExchRoomLogDao.SaveTHEventPointExchRoomLog(THEventPointExchRoomLog);
        }
        #endregion
    }
}
