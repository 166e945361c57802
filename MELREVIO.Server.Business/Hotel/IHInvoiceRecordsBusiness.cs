/*
 * Contract for THInvoiceRecords: search is paged through a PageUtil argument and returns a typed
 * list, while delete, update and save each return a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Business.Hotel
{
    public interface IHInvoiceRecordsBusiness
    {
        List<THInvoiceRecords> SearchHInvoiceRecords(THInvoiceRecords hInvoiceRecords, PageUtil pageUtil);
        bool DeleteHInvoiceRecords(THInvoiceRecords hInvoiceRecords);
        bool UpdateHInvoiceRecords(THInvoiceRecords hInvoiceRecords);
        bool SaveHInvoiceRecords(THInvoiceRecords hInvoiceRecords);
    }
}
