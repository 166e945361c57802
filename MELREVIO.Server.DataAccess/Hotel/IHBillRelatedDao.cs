/*
 * Declares data access for THBillRelated records. It has a typed-list search and a query that
 * returns Hashtable rows, and delete, update and save each return a bool.
 */
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Core;
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHBillRelatedDao
    {
        List<THBillRelated> SearchHBillRelated(THBillRelated hBillRelated);
        IList<Hashtable> QueryHBillRelated(THBillRelated hBillRelated);
        bool DeleteHBillRelated(THBillRelated hBillRelated);
        bool  UpdateHBillRelated(THBillRelated hBillRelated);
		bool SaveHBillRelated(THBillRelated hBillRelated);
    }
}
