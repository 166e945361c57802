/*
 * Business layer for print history records (THPrintHistory). Each method forwards its argument
 * unchanged to HPrintHistoryDao through the inherited DataAccessFacade and returns the DAO's
 * result. Search returns typed entities, Query returns one Hashtable per row, and delete, update
 * and save return a success flag. No state or required order ties the methods together.
 */
using System.Collections;
using System.Collections.Generic;
using log4net;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;
namespace MELREVIO.Server.Business.Hotel.Impl
{
    public class HPrintHistoryBusiness : BusinessDataAccessFacade, IHPrintHistoryBusiness
    {
        #region IHPrintHistoryBusiness 成员
        /// <summary>
        /// 查询打印历史
        /// </summary>
        /// <param name="hPrintHistory">打印历史</param>
        /// <returns>打印历史列表</returns>
        public List<THPrintHistory> SearchHPrintHistory(THPrintHistory hPrintHistory)
        {
            return DataAccessFacade.HPrintHistoryDao.SearchHPrintHistory(hPrintHistory);
        }

        /// <summary>
        /// 查询通知入住单列表
        /// </summary>
        /// <param name="hPrintHistory">通知入住单</param>
        /// <returns>通知入住单列表</returns>
        public IList<Hashtable> QueryHPrintHistory(THPrintHistory hPrintHistory)
        {
            // Takes the same THPrintHistory filter as SearchHPrintHistory but calls a separate DAO
            // query. Its summary speaks of check-in notices rather than print history. The rows
            // come back as Hashtables and are read by column key.
            return DataAccessFacade.HPrintHistoryDao.QueryHPrintHistory(hPrintHistory);
        }

        /// <summary>
        /// 根据ID删除
        /// </summary>
        /// <param name="hPrintHistory">打印历史</param>
        /// <returns>是否成功</returns>
        public bool DeleteHPrintHistory(THPrintHistory hPrintHistory)
        {
            return DataAccessFacade.HPrintHistoryDao.DeleteHPrintHistory(hPrintHistory);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="hPrintHistory">打印历史</param>
        /// <returns>是否成功</returns>
        public bool UpdateHPrintHistory(THPrintHistory hPrintHistory)
        {
            return DataAccessFacade.HPrintHistoryDao.UpdateHPrintHistory(hPrintHistory);
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="hPrintHistory">打印历史</param>
        /// <returns>是否成功</returns>
        public bool SaveHPrintHistory(THPrintHistory hPrintHistory)
        {
            return DataAccessFacade.HPrintHistoryDao.SaveHPrintHistory(hPrintHistory);
        }
        #endregion
    }
}
