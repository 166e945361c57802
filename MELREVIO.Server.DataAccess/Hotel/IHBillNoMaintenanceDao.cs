/*
 * Declares data access for THBillNoMaintenance records. It has a typed-list search and a query
 * that returns Hashtable rows, plus delete, update and save calls that each return a bool.
 */
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Core;
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHBillNoMaintenanceDao
    {
        List<THBillNoMaintenance> SearchHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance);

        IList<Hashtable> QueryHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance);
        bool DeleteHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance);
        bool  UpdateHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance);
		bool SaveHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance);
    }
}
