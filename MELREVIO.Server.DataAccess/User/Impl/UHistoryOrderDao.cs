/*
 * Runs history-order statements from TUHistoryOrderMap through BaseDao. It offers typed search,
 * two Hashtable-row queries, a Hashtable-criteria info search and the usual delete and update. It
 * has two separate insert statements. Model-based methods take a TUHistoryOrder.
 * QueryUHistoryOrder_qly and SearchNormalHistoryOrderInfo take a Hashtable of criteria. Each write
 * returns a bool converted from its count or insert result.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using System.Collections;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.DataAccess.User;

namespace MELREVIO.Server.DataAccess.User.Impl
{
    public class UHistoryOrderDao : BaseDao, IUHistoryOrderDao
    {
        public List<TUHistoryOrder> SearchUHistoryOrder(TUHistoryOrder uHistoryOrder)
        {
            return (List<TUHistoryOrder>)ExecuteQueryForList<TUHistoryOrder>("TUHistoryOrderMap.SelectTUHistoryOrder", uHistoryOrder);
        }

        /// <summary>
        /// The criteria go as a Hashtable, not a TUHistoryOrder, unchanged to the
        /// QueryThistoryTUOrder_qly statement, whose name is spelled differently from the method.
        /// </summary>
        public IList<Hashtable> QueryUHistoryOrder_qly(Hashtable uHistoryOrder)
        {
            return ExecuteQueryForList<Hashtable>("TUHistoryOrderMap.QueryThistoryTUOrder_qly", uHistoryOrder);
        }

        public IList<Hashtable> QueryUHistoryOrder(TUHistoryOrder uHistoryOrder)
        {
            return ExecuteQueryForList<Hashtable>("TUHistoryOrderMap.QueryTUHistoryOrder", uHistoryOrder);
        }

        public bool DeleteUHistoryOrder(TUHistoryOrder uHistoryOrder)
        {
            int count = ExecuteDelete("TUHistoryOrderMap.DeleteTUHistoryOrder", uHistoryOrder);
            return Utils.inttobool(count);
        }

        public bool UpdateUHistoryOrder(TUHistoryOrder uHistoryOrder)
        {
            int count = ExecuteUpdate("TUHistoryOrderMap.UpdateTUHistoryOrder", uHistoryOrder);
            return Utils.inttobool(count);
        }

        public bool SaveUHistoryOrder(TUHistoryOrder uHistoryOrder)
        {
            long count = (long)ExecuteInsert("TUHistoryOrderMap.InsertTUHistoryOrder", uHistoryOrder);
            return Utils.longtobool(count);
        }
        /// <summary>
        /// Converts its result the same way as SaveUHistoryOrder, but runs the separate
        /// InsertTUHistoryOrder_into statement.
        /// </summary>
        public bool SaveUHistoryOrder_into(TUHistoryOrder uHistoryOrder)
        {
            long count = (long)ExecuteInsert("TUHistoryOrderMap.InsertTUHistoryOrder_into", uHistoryOrder);
            return Utils.longtobool(count);
        }
        /// <summary>
        /// Like QueryUHistoryOrder_qly, this takes raw Hashtable criteria and returns untyped rows,
        /// with no paging.
        /// </summary>
        public IList<Hashtable> SearchNormalHistoryOrderInfo(Hashtable hashtable)
        {
            return ExecuteQueryForList<Hashtable>("TUHistoryOrderMap.SearchNormalHistoryOrderInfo", hashtable);
        }
    }
}
