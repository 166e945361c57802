/*
 * Wraps the THBillRelated statements in BaseDao calls. Each method hands its model object to one
 * statement id and returns typed rows, Hashtable rows, or a bool built by Utils from the affected
 * count or insert key. No fields are kept, so calls share no state.
 */
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Hotel;
using System.Collections.Generic;
using System.Collections;

namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class HBillRelatedDao : BaseDao, IHBillRelatedDao
    {
        public List<THBillRelated> SearchHBillRelated(THBillRelated hBillRelated)
        {
            // The base call must return a List<THBillRelated> or this cast throws
            // InvalidCastException.
            return (List<THBillRelated>)ExecuteQueryForList<THBillRelated>("THBillRelatedMap.SelectTHBillRelated", hBillRelated);
        }

        public IList<Hashtable> QueryHBillRelated(THBillRelated hBillRelated)
        {
            return this.ExecuteQueryForList<Hashtable>(
                "THBillRelatedMap.QueryTHBillRelated",
                hBillRelated
                );
        }

        public bool DeleteHBillRelated(THBillRelated hBillRelated)
        {
            int deleteCount = ExecuteDelete("THBillRelatedMap.DeleteTHBillRelated", hBillRelated);
            // Only the bool from Utils.inttobool leaves the method, so a caller cannot tell how
            // many rows were deleted.
            return Utils.inttobool(deleteCount);
        }

        public bool UpdateHBillRelated(THBillRelated hBillRelated)
        {
            int updateCount = ExecuteUpdate("THBillRelatedMap.UpdateTHBillRelated", hBillRelated);
            return Utils.inttobool(updateCount);
        }

        public bool SaveHBillRelated(THBillRelated hBillRelated)
        {
            long insertKey = (long)ExecuteInsert("THBillRelatedMap.InsertTHBillRelated", hBillRelated);
            return Utils.longtobool(insertKey);
        }
    }
}
