using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Utils;
namespace MELREVIO.Server.DataAccess.Hotel
{
    /// <summary>
    /// Only the search is paged through PageUtil. Delete, update and insert act on one
    /// THInvoiceRecords and return a bool.
    /// </summary>
    public interface IHInvoiceRecordsDao

    {
        /// <summary>
        /// 查询发票记录
        /// </summary>
        /// <param name="hInvoiceRecords"></param>
        /// <returns></returns>
        List<THInvoiceRecords> SearchHInvoiceRecords(THInvoiceRecords hInvoiceRecords, PageUtil pageUtil);
        /// <summary>
        /// 删除发票记录
        /// </summary>
        /// <param name="hInvoiceRecords"></param>
        /// <returns></returns>
        bool DeleteHInvoiceRecords(THInvoiceRecords hInvoiceRecords);
        /// <summary>
        /// 更新发票记录
        /// </summary>
        /// <param name="hInvoiceRecords"></param>
        /// <returns></returns>
        bool UpdateHInvoiceRecords(THInvoiceRecords hInvoiceRecords);
        /// <summary>
        /// 插入发票记录
        /// </summary>
        /// <param name="hInvoiceRecords"></param>
        /// <returns></returns>
        bool SaveHInvoiceRecords(THInvoiceRecords hInvoiceRecords);
    }
}
