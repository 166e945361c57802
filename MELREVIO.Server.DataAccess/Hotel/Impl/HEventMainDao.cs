/*
 * Accesses THEventMain records from the NewModel namespace through BaseDao statement ids. The
 * usual search, delete, update and save methods take a THEventMain object, and two extra searches
 * filter by event point and by event room through their own statements. Two info queries take a
 * Hashtable of parameters and return Hashtable rows. Write methods return a bool produced by
 * Utils, and no state is kept.
 */
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.NewModel.Hotel;
using System.Collections.Generic;
using System.Collections;

namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class HEventMainDao : BaseDao, IHEventMainDao
    {
        public List<THEventMain> SearchTHEventMain(THEventMain THEventMain)
        {
            return (List<THEventMain>)ExecuteQueryForList<THEventMain>("THEventMainMap.SelectTHEventMain", THEventMain);
        }

        public bool DeleteTHEventMaint(THEventMain THEventMain)
        {
            int deleteCount = ExecuteDelete("THEventMainMap.DeleteTHEventMain", THEventMain);
            return Utils.inttobool(deleteCount);
        }

        public bool UpdateTHEventMain(THEventMain THEventMain)
        {
            int updateCount = ExecuteUpdate("THEventMainMap.UpdateTHEventMain", THEventMain);
            return Utils.inttobool(updateCount);
        }

        public bool SaveTHEventMain(THEventMain THEventMain)
        {
            long insertKey = (long)ExecuteInsert("THEventMainMap.InsertTHEventMain", THEventMain);
            return Utils.longtobool(insertKey);
        }

        public List<THEventMain> SearchTHEventMainByEventPoint(THEventMain THEventMain)
        {
            // Uses the same model as SearchTHEventMain but a different statement, so the fields
            // that must be set on THEventMain depend on that statement.
            return (List<THEventMain>)ExecuteQueryForList<THEventMain>("THEventMainMap.SelectTHEventMainByEventPoint", THEventMain);
        }

        public List<THEventMain> SelectTHEventMainByEventRoom(THEventMain THEventMain)
        {
            return (List<THEventMain>)ExecuteQueryForList<THEventMain>("THEventMainMap.SelectTHEventMainByEventRoom", THEventMain);
        }

        public IList<Hashtable> QueryTHEventExchInfo(Hashtable hashtable)
        {
            // The parameter is a Hashtable rather than a model, so the caller must supply whatever
            // keys the statement reads; misnamed keys are not caught here.
            return this.ExecuteQueryForList<Hashtable>(
                "THEventMainMap.QueryTHEventExchInfo",
                hashtable
                );
        }

        public IList<Hashtable> QueryTHEventRoomInfo(Hashtable hashtable)
        {
            return this.ExecuteQueryForList<Hashtable>(
                "THEventMainMap.QueryTHEventRoomInfo",
                hashtable
                );
        }
    }
}
