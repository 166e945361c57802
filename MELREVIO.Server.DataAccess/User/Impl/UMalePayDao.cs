/*
 * Wraps the TUMalePayMap statements for TUMalePay records with search, Hashtable-row query,
 * delete, update and insert. Each forwards the model to an inherited BaseDao method, and writes
 * report a bool converted from the count.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.User;
using System.Collections;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.DataAccess.User.Impl
{
    public class UMalePayDao : BaseDao, IUMalePayDao
    {
        public List<TUMalePay> SearchUMalePay(TUMalePay uMalePay)
        {
            // No paging overload exists, so every matching row is loaded into one list.
            return (List<TUMalePay>)ExecuteQueryForList<TUMalePay>("TUMalePayMap.SelectTUMalePay",
            uMalePay);
        }

        public IList<Hashtable> QueryUMalePay(TUMalePay uMalePay)
        {
            return ExecuteQueryForList<Hashtable>("TUMalePayMap.QueryTUMalePay", uMalePay);
        }

        public bool DeleteUMalePay(TUMalePay uMalePay)
        {
            int count = ExecuteDelete("TUMalePayMap.DeleteTUMalePay", uMalePay);
            return Utils.inttobool(count);
        }

        public bool UpdateUMalePay(TUMalePay uMalePay)
        {
            int count = ExecuteUpdate("TUMalePayMap.UpdateTUMalePay", uMalePay);
            return Utils.inttobool(count);
        }

        public bool SaveUMalePay(TUMalePay uMalePay)
        {
            long count = (long)ExecuteInsert("TUMalePayMap.InsertTUMalePay", uMalePay);
            return Utils.longtobool(count);
        }
    }
}
