/*
 * Reads and writes TRBuilding records via the TRBuildingMap statements, passing the building
 * object to BaseDao in each method. Search gives typed TRBuilding lists and Query gives Hashtable
 * rows. Delete, update and save each reduce the numeric statement result to a bool with the Utils
 * helpers.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.DataAccess;
using System.Collections;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Room.Impl
{
    public class RBuildingDao : BaseDao, IRBuildingDao
    {
        public List<TRBuilding> SearchRBuilding(TRBuilding rBuilding)
        {
            // The cast throws InvalidCastException unless the returned object is a
            // List<TRBuilding>.
            return (List<TRBuilding>)ExecuteQueryForList<TRBuilding>("TRBuildingMap.SelectTRBuilding", rBuilding);
        }
        public IList<Hashtable> QueryRBuilding(TRBuilding rBuilding)
        {
            return ExecuteQueryForList<Hashtable>("TRBuildingMap.QueryTRBuilding", rBuilding);
        }
        public bool DeleteRBuilding(TRBuilding rBuilding)
        {
            int result = ExecuteDelete("TRBuildingMap.DeleteTRBuilding", rBuilding);
            return Utils.inttobool(result);
        }
        public bool UpdateRBuilding(TRBuilding rBuilding)
        {
            int result = ExecuteUpdate("TRBuildingMap.UpdateTRBuilding", rBuilding);
            return Utils.inttobool(result);
        }
        public bool SaveRBuilding(TRBuilding rBuilding)
        {
            long result = (long)ExecuteInsert("TRBuildingMap.InsertTRBuilding", rBuilding);
            return Utils.longtobool(result);
        }
    }
}
