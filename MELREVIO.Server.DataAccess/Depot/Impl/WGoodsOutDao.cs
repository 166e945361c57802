/*
 * Reads and writes goods-issue header records through the TWGoodsOutMap statements, in the same
 * shape as the receipt header access. Both queries return rows as Hashtables keyed by column.
 * Delete, update and save collapse the database result into a bool. The class keeps no fields
 * between calls.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Depot;
using System.Collections;
using System.Transactions;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Depot.Impl
{
    public class WGoodsOutDao : BaseDao, IWGoodsOutDao
    {
        /// <summary>
        /// 查询入库
        /// </summary>
        /// <param name="wGoodsOut">入库</param>
        /// <returns>商库</returns>
        public IList<System.Collections.Hashtable> SearchWGoodsOut(TWGoodsOut wGoodsOut)
        {
            return ExecuteQueryForList<System.Collections.Hashtable>("TWGoodsOutMap.SelectTWGoodsOut", wGoodsOut);
        }

        
        /// <summary>
        /// 出库单综合查询
        /// </summary>
        /// <param name="wGoodsOut">入库</param>
        /// <returns>商库</returns>
        public IList<System.Collections.Hashtable> QueryWGoodsOut(TWGoodsOut wGoodsOut)
        {
            return ExecuteQueryForList<System.Collections.Hashtable>("TWGoodsOutMap.QueryTWGoodsOut", wGoodsOut);
        }

        /// <summary>
        /// 删除商库
        /// </summary>
        /// <param name="wGoodsOut">商品库存</param>
        /// <returns>是否成功</returns>
        public bool DeleteWGoodsOut(TWGoodsOut wGoodsOut)
        {
            // The whole record is passed as the statement parameter, so which of its fields pick
            // the rows to delete is decided by the mapping, not by this method.
            int re = ExecuteDelete("TWGoodsOutMap.DeleteTWGoodsOut", wGoodsOut);
            return Utils.inttobool(re);
        }

        /// <summary>
        /// 更新商库
        /// </summary>
        /// <param name="wGoodsOut">商品库存</param>
        /// <returns>是否成功</returns>
        public bool UpdateWGoodsOut(TWGoodsOut wGoodsOut)
        {
            int re = ExecuteUpdate("TWGoodsOutMap.UpdateTWGoodsOut", wGoodsOut);
            return Utils.inttobool(re);
        }

        /// <summary>
        /// 添加商库
        /// </summary>
        /// <param name="wGoodsOut">商品库存</param>
        /// <returns>是否成功</returns>
        public bool SaveWGoodsOut(TWGoodsOut wGoodsOut)
        {
            // The key from ExecuteInsert must come back as a boxed long for this cast to succeed.
            // Utils.longtobool then reduces it to the success flag.
            long id = (long)ExecuteInsert("TWGoodsOutMap.InsertTWGoodsOut", wGoodsOut);
            return Utils.longtobool(id);
        }

    }
}
