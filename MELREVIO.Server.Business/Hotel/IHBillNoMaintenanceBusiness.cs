/*
 * Declares the THBillNoMaintenance contract. It offers both a typed List search and a
 * Hashtable-row Query for the same argument, plus delete, update and save calls that return bool.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Business.Hotel
{
   public interface IHBillNoMaintenanceBusiness
    {
       List<THBillNoMaintenance> SearchHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance);
       IList<Hashtable> QueryHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance);
       bool DeleteHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance);
       bool UpdateHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance);
       bool SaveHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance);
    }
}
