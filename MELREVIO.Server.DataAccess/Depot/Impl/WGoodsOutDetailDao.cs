/*
 * Reads and writes goods-issue line records through the TWGoodsOutDetailMap statements, returning
 * typed TWGoodsOutDetail lists for queries and bool flags for changes. Counts from delete and
 * update go through Utils.inttobool, and the inserted key goes through Utils.longtobool. The class
 * holds no fields.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Depot;
using System.Transactions;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Depot.Impl
{
    public class WGoodsOutDetailDao : BaseDao, IWGoodsOutDetailDao
    {
        /// <summary>
        /// 查询商库
        /// </summary>
        /// <param name="wGoodsOutDetail">商品库存</param>
        /// <returns>商库</returns>
        public List<TWGoodsOutDetail> SearchWGoodsOutDetail(TWGoodsOutDetail wGoodsOutDetail)
        {
            // The cast to List<TWGoodsOutDetail> relies on the base query returning that concrete
            // type; any other IList implementation throws InvalidCastException here.
            return (List<TWGoodsOutDetail>)ExecuteQueryForList<TWGoodsOutDetail>("TWGoodsOutDetailMap.SelectTWGoodsOutDetail", wGoodsOutDetail);
        }



        /// <summary>
        /// 删除商库
        /// </summary>
        /// <param name="wGoodsOutDetail">商品库存</param>
        /// <returns>是否成功</returns>
        public bool DeleteWGoodsOutDetail(TWGoodsOutDetail wGoodsOutDetail)
        {
            int re = ExecuteDelete("TWGoodsOutDetailMap.DeleteTWGoodsOutDetail", wGoodsOutDetail);
            return Utils.inttobool(re);
        }

        /// <summary>
        /// 更新商库
        /// </summary>
        /// <param name="wGoodsOutDetail">商品库存</param>
        /// <returns>是否成功</returns>
        public bool UpdateWGoodsOutDetail(TWGoodsOutDetail wGoodsOutDetail)
        {
            // Which columns are written and which row is matched both come from the mapped update
            // statement. This method only forwards the record and interprets the count.
            int re = ExecuteUpdate("TWGoodsOutDetailMap.UpdateTWGoodsOutDetail", wGoodsOutDetail);
            return Utils.inttobool(re);
        }

        /// <summary>
        /// 添加商库
        /// </summary>
        /// <param name="wGoodsOutDetail">商品库存</param>
        /// <returns>是否成功</returns>
        public bool SaveWGoodsOutDetail(TWGoodsOutDetail wGoodsOutDetail)
        {
            long id = (long)ExecuteInsert("TWGoodsOutDetailMap.InsertTWGoodsOutDetail", wGoodsOutDetail);
            return Utils.longtobool(id);
        }
    }
}
