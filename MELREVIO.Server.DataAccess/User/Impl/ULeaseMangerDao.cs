/*
 * Forwards TULeaseManger models to the TULeaseMangerMap statements for typed search, Hashtable-row
 * query, delete, update and insert, each executed by an inherited BaseDao method. Writes report
 * their outcome as a bool converted from the returned count or insert result.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.User;
using System.Collections;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.DataAccess.User.Impl
{
    public class ULeaseMangerDao : BaseDao, IULeaseMangerDao
    {
        public List<TULeaseManger> SearchULeaseManger(TULeaseManger uLeaseManger)
        {
            // No paging here; the whole SelectTULeaseManger result is cast to List<TULeaseManger>,
            // which throws if the runtime list type differs.
            return (List<TULeaseManger>)ExecuteQueryForList<TULeaseManger>("TULeaseMangerMap.SelectTULeaseManger",
            uLeaseManger);
           
        }

        public IList<Hashtable> QueryULeaseManger(TULeaseManger uLeaseManger)
        {
            return ExecuteQueryForList<Hashtable>("TULeaseMangerMap.QueryTULeaseManger", uLeaseManger);
        }

        public bool DeleteULeaseManger(TULeaseManger uLeaseManger)
        {
            int count = ExecuteDelete("TULeaseMangerMap.DeleteTULeaseManger", uLeaseManger);
            return Utils.inttobool(count);
        }

        public bool UpdateULeaseManger(TULeaseManger uLeaseManger)
        {
            int count = ExecuteUpdate("TULeaseMangerMap.UpdateTULeaseManger", uLeaseManger);
            return Utils.inttobool(count);
        }

        public bool SaveULeaseManger(TULeaseManger uLeaseManger)
        {
            long count = (long)ExecuteInsert("TULeaseMangerMap.InsertTULeaseManger", uLeaseManger);
            return Utils.longtobool(count);
        }
    }
}
