/*
 * Reads and writes THBillNoMaintenance records by passing the model object as the parameter to one
 * named statement through the inherited BaseDao helpers. Search returns typed models, Query
 * returns untyped Hashtable rows, and Delete, Update and Save turn the affected count or insert
 * key into a bool through Utils. The methods hold no state of their own, so they can be called in
 * any order.
 */
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Hotel;
using System.Collections.Generic;
using System.Collections;

namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class HBillNoMaintenanceDao : BaseDao, IHBillNoMaintenanceDao
    {
        public List<THBillNoMaintenance> SearchHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance)
        {
            // The cast needs ExecuteQueryForList to return a List<THBillNoMaintenance>; another
            // IList implementation would raise InvalidCastException.
            return (List<THBillNoMaintenance>)ExecuteQueryForList<THBillNoMaintenance>("THBillNoMaintenanceMap.SelectTHBillNoMaintenance", hBillNoMaintenance);
        }

        public IList<Hashtable> QueryHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance)
        {
            // Rows arrive as Hashtable objects, so callers read each column by key instead of
            // through typed properties.
            return this.ExecuteQueryForList<Hashtable>(
                "THBillNoMaintenanceMap.QueryTHBillNoMaintenance",
                hBillNoMaintenance
                );
        }

        public bool DeleteHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance)
        {
            int deleteCount = ExecuteDelete("THBillNoMaintenanceMap.DeleteTHBillNoMaintenance", hBillNoMaintenance);
            return Utils.inttobool(deleteCount);
        }

        public bool UpdateHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance)
        {
            int updateCount = ExecuteUpdate("THBillNoMaintenanceMap.UpdateTHBillNoMaintenance", hBillNoMaintenance);
            return Utils.inttobool(updateCount);
        }

        public bool SaveHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance)
        {
            // The insert key is used only to produce the bool and is then dropped, so callers
            // never receive the new key.
            long insertKey = (long)ExecuteInsert("THBillNoMaintenanceMap.InsertTHBillNoMaintenance", hBillNoMaintenance);
            return Utils.longtobool(insertKey);
        }
    }
}
