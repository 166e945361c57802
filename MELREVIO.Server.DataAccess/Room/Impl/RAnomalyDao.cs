/*
 * Reads and writes TRAnomaly records via the TRAnomalyMap statements, always passing the anomaly
 * object to BaseDao as the parameter. Search returns typed TRAnomaly lists and Query returns
 * Hashtable rows. Delete and update return a bool from Utils.inttobool, while save returns the
 * insert result as a long without conversion.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.DataAccess;
using System.Collections;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Room.Impl
{
    public class RAnomalyDao : BaseDao, IRAnomalyDao
    {
        public List<TRAnomaly> SearchRAnomaly(TRAnomaly rAnomaly)
        {
            return (List<TRAnomaly>)ExecuteQueryForList<TRAnomaly>("TRAnomalyMap.SelectTRAnomaly", rAnomaly);
        }
        public IList<Hashtable> QueryRAnomaly(TRAnomaly rAnomaly)
        {
            return ExecuteQueryForList<Hashtable>("TRAnomalyMap.QueryTRAnomaly", rAnomaly);
        }
        public bool DeleteRAnomaly(TRAnomaly rAnomaly)
        {
            int result = ExecuteDelete("TRAnomalyMap.DeleteTRAnomaly", rAnomaly);
            return Utils.inttobool(result);
        }
        public bool UpdateRAnomaly(TRAnomaly rAnomaly)
        {
            int result = ExecuteUpdate("TRAnomalyMap.UpdateTRAnomaly", rAnomaly);
            return Utils.inttobool(result);
        }
        public long SaveRAnomaly(TRAnomaly rAnomaly)
        {
            // Unlike the delete and update methods, no bool conversion is applied here; the caller
            // gets the long value the insert produced.
            return (long)ExecuteInsert("TRAnomalyMap.InsertTRAnomaly", rAnomaly);
        }
    }
}
