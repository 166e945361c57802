/*
 * Reads and writes stock-level records through the TWGoodsStoreMap statements. SearchWGoodsStore
 * maps rows onto TWGoodsStore objects. QueryWGoodsStore and QueryInventoryAlarm take the same
 * record type as their parameter but return untyped Hashtable rows, so their columns are set by
 * the mapped statements and read by key in the caller. Changes report success as a bool, via
 * Utils.inttobool for affected-row counts and Utils.longtobool for the inserted key.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Depot;
using System.Collections;
using System.Transactions;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Depot.Impl
{
    public class WGoodsStoreDao : BaseDao, IWGoodsStoreDao
    {
        /// <summary>
        /// 查询商库
        /// </summary>
        /// <param name="wGoodsStore">商品库存</param>
        /// <returns>商库</returns>
        public List<TWGoodsStore> SearchWGoodsStore(TWGoodsStore wGoodsStore)
        {
            // The cast holds only if the base query returns a concrete List<TWGoodsStore>;
            // otherwise it throws InvalidCastException.
            return (List<TWGoodsStore>)ExecuteQueryForList<TWGoodsStore>("TWGoodsStoreMap.SelectTWGoodsStore", wGoodsStore);
        }


        /// <summary>
        /// 商品综合查询
        /// </summary>
        /// <param name="wGoodsStore">商品库存</param>
        /// <returns>商库</returns>
        public IList<Hashtable> QueryWGoodsStore(TWGoodsStore wGoodsStore)
        {
            return ExecuteQueryForList<Hashtable>("TWGoodsStoreMap.QueryTWGoodsStore", wGoodsStore);
        }
        /// <summary>
        /// 库存报警
        /// </summary>
        /// <param name="wGoodsStore">商品库存</param>
        /// <returns>商库</returns>
        public IList<Hashtable> QueryInventoryAlarm(TWGoodsStore wGoodsStore)
        {
            // Takes the same parameter type as QueryWGoodsStore but runs a separate statement, so
            // whatever selects the alarm rows lives entirely in that statement's mapping.
            return ExecuteQueryForList<Hashtable>("TWGoodsStoreMap.QueryInventoryAlarm", wGoodsStore);
        }
        /// <summary>
        /// 删除商库
        /// </summary>
        /// <param name="wGoodsStore">商品库存</param>
        /// <returns>是否成功</returns>
        public bool DeleteWGoodsStore(TWGoodsStore wGoodsStore)
        {
            int re = ExecuteDelete("TWGoodsStoreMap.DeleteTWGoodsStore", wGoodsStore);
            return Utils.inttobool(re);
        }

        /// <summary>
        /// 更新商库
        /// </summary>
        /// <param name="wGoodsStore">商品库存</param>
        /// <returns>是否成功</returns>
        public bool UpdateWGoodsStore(TWGoodsStore wGoodsStore)
        {
            int re = ExecuteUpdate("TWGoodsStoreMap.UpdateTWGoodsStore", wGoodsStore);
            return Utils.inttobool(re);
        }

        /// <summary>
        /// 添加商库
        /// </summary>
        /// <param name="wGoodsStore">商品库存</param>
        /// <returns>是否成功</returns>
        public bool SaveWGoodsStore(TWGoodsStore wGoodsStore)
        {
            // Unboxing to long requires the insert to yield a boxed long. A null or int result
            // throws before the flag is computed.
            long id = (long)ExecuteInsert("TWGoodsStoreMap.InsertTWGoodsStore", wGoodsStore);
            return Utils.longtobool(id);
        }

       
    }
}
