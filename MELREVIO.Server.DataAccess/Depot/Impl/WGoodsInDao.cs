/*
 * Reads and writes goods-receipt header records through named mapped statements in the
 * TWGoodsInMap namespace, which BaseDao provides. The two header queries return each row as a
 * Hashtable, so callers read columns by key. Delete and update pass the affected-row count to
 * Utils.inttobool, and save passes the inserted key to Utils.longtobool. SearchWGoodsIn_begin is
 * the exception: it takes a detail record and builds a fresh map from only two of its fields. The
 * class keeps no fields, so its methods can be called in any order.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Depot;
using System.Collections;
using System.Transactions;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.DataAccess.Depot.Impl
{
    public class WGoodsInDao : BaseDao, IWGoodsInDao
    {
        /// <summary>
        /// 查询入库
        /// </summary>
        /// <param name="wGoodsIn">入库</param>
        /// <returns>商库</returns>
        public IList<System.Collections.Hashtable> SearchWGoodsIn(TWGoodsIn wGoodsIn)
        {
            return ExecuteQueryForList<System.Collections.Hashtable>("TWGoodsInMap.SelectTWGoodsIn", wGoodsIn);
        }

        /// <summary>
        /// 入库单综合查询
        /// </summary>
        /// <param name="wGoodsIn">入库</param>
        /// <returns>商库</returns>
        public IList<System.Collections.Hashtable> QueryWGoodsIn(TWGoodsIn wGoodsIn)
        {
            return ExecuteQueryForList<System.Collections.Hashtable>("TWGoodsInMap.QueryTWGoodsIn", wGoodsIn);
        }

        /// <summary>
        /// 删除商库
        /// </summary>
        /// <param name="wGoodsIn">商品库存</param>
        /// <returns>是否成功</returns>
        public bool DeleteWGoodsIn(TWGoodsIn wGoodsIn)
        {
            int re = ExecuteDelete("TWGoodsInMap.DeleteTWGoodsIn", wGoodsIn);
            return Utils.inttobool(re);
        }

        /// <summary>
        /// 更新商库
        /// </summary>
        /// <param name="wGoodsIn">商品库存</param>
        /// <returns>是否成功</returns>
        public bool UpdateWGoodsIn(TWGoodsIn wGoodsIn)
        {
            int re = ExecuteUpdate("TWGoodsInMap.UpdateTWGoodsIn", wGoodsIn);
            return Utils.inttobool(re);
        }

        /// <summary>
        /// 添加商库
        /// </summary>
        /// <param name="wGoodsIn">商品库存</param>
        /// <returns>是否成功</returns>
        public bool SaveWGoodsIn(TWGoodsIn wGoodsIn)
        {
            // ExecuteInsert's result is unboxed to long, so the mapped insert must yield a boxed
            // long. A null or another numeric type makes this cast throw before Utils.longtobool
            // is reached.
            long id = (long)ExecuteInsert("TWGoodsInMap.InsertTWGoodsIn", wGoodsIn);
            return Utils.longtobool(id);
        }

        /// <summary>
        /// 按商品查询入库
        /// </summary>
        /// <param name="wGoodsInDetail">入库明细</param>
        /// <returns>入库</returns>
        public IList<System.Collections.Hashtable> SearchWGoodsIn_begin(TWGoodsInDetail wGoodsInDetail)
        {
            // Only HotelCode and GoodsCode reach the statement, so any other field set on the
            // detail record has no effect on this query. A null record throws on the first
            // property read.
            Hashtable map = new Hashtable();
            map.Add("HotelCode", wGoodsInDetail.HotelCode);
            map.Add("GoodsCode", wGoodsInDetail.GoodsCode);
            return ExecuteQueryForList<System.Collections.Hashtable>("TWGoodsInMap.SearchWGoodsIn_begin", map);
        }
    }
}
