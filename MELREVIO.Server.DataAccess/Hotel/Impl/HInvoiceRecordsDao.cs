/*
 * Reads and writes THInvoiceRecords through BaseDao, with searches that can be paged through a
 * PageUtil. The search uses one statement for both paths. Delete, update and save return a bool
 * computed by Utils from the count or key. The class keeps no state.
 */
using System.Collections.Generic;

using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.Common.Utils;

using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class HInvoiceRecordsDao : BaseDao, IHInvoiceRecordsDao
    {
        public List<THInvoiceRecords> SearchHInvoiceRecords(THInvoiceRecords hInvoiceRecords, PageUtil pageUtil)
        {
            // Without a PageUtil the search is unpaged and returns every matching invoice row.
            if (pageUtil == null)
            {
                return (List<THInvoiceRecords>)ExecuteQueryForList<THInvoiceRecords>("THInvoiceRecordsMap.SelectTHInvoiceRecords", hInvoiceRecords);
            }

            // Both branches run SelectTHInvoiceRecords; paging only adds the start row from
            // getStartRow(PageIndex) and a row limit of Pagesize.
            return (List<THInvoiceRecords>)ExecuteQueryForList<THInvoiceRecords>
                ("THInvoiceRecordsMap.SelectTHInvoiceRecords", hInvoiceRecords, pageUtil.getStartRow(pageUtil.PageIndex), pageUtil.Pagesize);
        }

        public bool DeleteHInvoiceRecords(THInvoiceRecords hInvoiceRecords)
        {
            int deleteCount = ExecuteDelete("THInvoiceRecordsMap.DeleteTHInvoiceRecords", hInvoiceRecords);
            return Utils.inttobool(deleteCount);
        }

        public bool UpdateHInvoiceRecords(THInvoiceRecords hInvoiceRecords)
        {
            int updateCount = ExecuteUpdate("THInvoiceRecordsMap.UpdateTHInvoiceRecords", hInvoiceRecords);
            return Utils.inttobool(updateCount);
        }

        public bool SaveHInvoiceRecords(THInvoiceRecords hInvoiceRecords)
        {
            long insertKey = (long)ExecuteInsert("THInvoiceRecordsMap.InsertTHInvoiceRecords", hInvoiceRecords);
            return Utils.longtobool(insertKey);
        }
    }
}
