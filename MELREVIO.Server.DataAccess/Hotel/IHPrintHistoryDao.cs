/*
 * Defines access to THPrintHistory records. The model is the filter for both the typed search and
 * the Hashtable query, and it is the record for delete, update and save, which each return a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHPrintHistoryDao

    {
        List<THPrintHistory> SearchHPrintHistory(THPrintHistory hPrintHistory);
        IList<Hashtable> QueryHPrintHistory(THPrintHistory hPrintHistory);
        bool DeleteHPrintHistory(THPrintHistory hPrintHistory);
        bool UpdateHPrintHistory(THPrintHistory hPrintHistory);
        bool SaveHPrintHistory(THPrintHistory hPrintHistory);
    }
}
