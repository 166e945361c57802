/*
 * Carries invoice records (THInvoiceRecords) between callers and HInvoiceRecordsDao, reached
 * through the inherited DataAccessFacade. Every method is one forwarded call that passes its
 * arguments unchanged and returns the DAO result unchanged. The class adds no state, checks or
 * required order of calls.
 */
using System.Collections.Generic;
using log4net;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;
namespace MELREVIO.Server.Business.Hotel.Impl
{
    public class HInvoiceRecordsBusiness : BusinessDataAccessFacade, IHInvoiceRecordsBusiness
    {
        #region IHInvoiceRecordsBusiness 成员
        /// <summary>
        /// 查询开发票记录
        /// </summary>
        /// <param name="hInvoiceRecords">开发票记录</param>
        /// <param name="pageUtil">页码</param>
        /// <returns>开发票记录列表</returns>
        public List<THInvoiceRecords> SearchHInvoiceRecords(THInvoiceRecords hInvoiceRecords, PageUtil pageUtil)
        {
            // The search takes a PageUtil alongside the filter and passes both on, so which slice
            // of the matching invoice records comes back is set by the caller's pageUtil.
            return DataAccessFacade.HInvoiceRecordsDao.SearchHInvoiceRecords(hInvoiceRecords, pageUtil);
        }

        /// <summary>
        /// 根据ID删除
        /// </summary>
        /// <param name="hInvoiceRecords">开发票记录</param>
        /// <returns>是否成功</returns>
        public bool DeleteHInvoiceRecords(THInvoiceRecords hInvoiceRecords)
        {
            return DataAccessFacade.HInvoiceRecordsDao.DeleteHInvoiceRecords(hInvoiceRecords);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="hInvoiceRecords">开发票记录</param>
        /// <returns>是否成功</returns>
        public bool UpdateHInvoiceRecords(THInvoiceRecords hInvoiceRecords)
        {
            return DataAccessFacade.HInvoiceRecordsDao.UpdateHInvoiceRecords(hInvoiceRecords);
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="hInvoiceRecords">开发票记录</param>
        /// <returns>是否成功</returns>
        public bool SaveHInvoiceRecords(THInvoiceRecords hInvoiceRecords)
        {
            // Save and update return the DAO's boolean directly; no exception is raised here for a
            // false result.
            return DataAccessFacade.HInvoiceRecordsDao.SaveHInvoiceRecords(hInvoiceRecords);
        }
        #endregion
    }
}
