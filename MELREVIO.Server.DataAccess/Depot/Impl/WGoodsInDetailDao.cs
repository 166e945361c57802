/*
 * Reads and writes goods-receipt line records through the TWGoodsInDetailMap statements, mapping
 * query rows straight onto TWGoodsInDetail objects. Delete, update and save each reduce the
 * database result to a bool. Affected-row counts go through Utils.inttobool and the inserted key
 * goes through Utils.longtobool. The instance holds no state of its own.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Depot;
using System.Transactions;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Depot.Impl
{
    public class WGoodsInDetailDao : BaseDao, IWGoodsInDetailDao
    {
        /// <summary>
        /// 查询商库
        /// </summary>
        /// <param name="wGoodsInDetail">商品库存</param>
        /// <returns>商库</returns>
        public List<TWGoodsInDetail> SearchWGoodsInDetail(TWGoodsInDetail wGoodsInDetail)
        {
            // The list from ExecuteQueryForList is cast to the concrete List type. This succeeds
            // only if the base returns a List<TWGoodsInDetail>; any other IList implementation
            // throws InvalidCastException.
            return (List<TWGoodsInDetail>)ExecuteQueryForList<TWGoodsInDetail>("TWGoodsInDetailMap.SelectTWGoodsInDetail", wGoodsInDetail);
        }
        /// <summary>
        /// 查询商品（不考虑单号）
        /// </summary>
        /// <param name="wGoodsInDetail">商品库存</param>
        /// <returns>商库</returns>
        public List<TWGoodsInDetail> SearchWGoodsInDetailByGoodsCode(TWGoodsInDetail wGoodsInDetail)
        {
            // Maps rows the same way as SearchWGoodsInDetail but runs a separate statement, so
            // whatever filter it applies is set in that statement's mapping, not in this method.
            return (List<TWGoodsInDetail>)ExecuteQueryForList<TWGoodsInDetail>("TWGoodsInDetailMap.SelectTWGoodsInDetailByGoodsCode", wGoodsInDetail);
        }

        

        /// <summary>
        /// 删除商库
        /// </summary>
        /// <param name="wGoodsInDetail">商品库存</param>
        /// <returns>是否成功</returns>
        public bool DeleteWGoodsInDetail(TWGoodsInDetail wGoodsInDetail)
        {
            int re = ExecuteDelete("TWGoodsInDetailMap.DeleteTWGoodsInDetail", wGoodsInDetail);
            return Utils.inttobool(re);
        }

        /// <summary>
        /// 更新商库
        /// </summary>
        /// <param name="wGoodsInDetail">商品库存</param>
        /// <returns>是否成功</returns>
        public bool UpdateWGoodsInDetail(TWGoodsInDetail wGoodsInDetail)
        {
            int re = ExecuteUpdate("TWGoodsInDetailMap.UpdateTWGoodsInDetail", wGoodsInDetail);
            return Utils.inttobool(re);
        }

        /// <summary>
        /// 添加商库
        /// </summary>
        /// <param name="wGoodsInDetail">商品库存</param>
        /// <returns>是否成功</returns>
        public bool SaveWGoodsInDetail(TWGoodsInDetail wGoodsInDetail)
        {
            long id = (long)ExecuteInsert("TWGoodsInDetailMap.InsertTWGoodsInDetail", wGoodsInDetail);
            return Utils.longtobool(id);
        }
       
    }
}
