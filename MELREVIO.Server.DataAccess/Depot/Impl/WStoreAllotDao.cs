/*
 * Reads and writes stock-transfer records through the TWStoreAllotMap statements.
 * SearchWStoreAllot maps rows onto TWStoreAllot objects, while QueryWStoreAllot returns Hashtable
 * rows for the same parameter type. Delete, update and save collapse their results into a bool. No
 * fields are kept between calls.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Depot;
using System.Collections;
using System.Transactions;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Depot.Impl
{
    public class WStoreAllotDao : BaseDao, IWStoreAllotDao
    {
        /// <summary>
        /// 查询调拨
        /// </summary>
        /// <param name="wStoreAllot">商品库存</param>
        /// <returns>商库</returns>
        public List<TWStoreAllot> SearchWStoreAllot(TWStoreAllot wStoreAllot)
        {
            // The cast holds only if the base query returns a concrete List<TWStoreAllot>; any
            // other IList throws InvalidCastException.
            return (List<TWStoreAllot>)ExecuteQueryForList<TWStoreAllot>("TWStoreAllotMap.SelectTWStoreAllot", wStoreAllot);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="wStoreAllot">商品库存</param>
        /// <returns>是否成功</returns>
        public bool DeleteWStoreAllot(TWStoreAllot wStoreAllot)
        {
            int re = ExecuteDelete("TWStoreAllotMap.DeleteTWStoreAllot", wStoreAllot);
            return Utils.inttobool(re);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="wStoreAllot">商品库存</param>
        /// <returns>是否成功</returns>
        public bool UpdateWStoreAllot(TWStoreAllot wStoreAllot)
        {
            int re = ExecuteUpdate("TWStoreAllotMap.UpdateTWStoreAllot", wStoreAllot);
            return Utils.inttobool(re);
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="wStoreAllot">商品库存</param>
        /// <returns>是否成功</returns>
        public bool SaveWStoreAllot(TWStoreAllot wStoreAllot)
        {
            // ExecuteInsert must yield a boxed long for this unboxing to succeed. Utils.longtobool
            // then produces the returned flag.
            long id = (long)ExecuteInsert("TWStoreAllotMap.InsertTWStoreAllot", wStoreAllot);
            return Utils.longtobool(id);
        }

        /// <summary>
        /// 综合查询
        /// </summary>
        /// <param name="wStoreAllot">调拨</param>
        /// <returns>商库</returns>
        public IList<System.Collections.Hashtable> QueryWStoreAllot(TWStoreAllot wStoreAllot)
        {
            // The columns in each Hashtable row are set by the QueryTWStoreAllot mapping, so
            // callers read them by key rather than through TWStoreAllot properties.
            return ExecuteQueryForList<System.Collections.Hashtable>("TWStoreAllotMap.QueryTWStoreAllot", wStoreAllot);
        }

    }
}
