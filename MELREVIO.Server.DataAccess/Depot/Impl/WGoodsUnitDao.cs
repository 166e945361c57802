/*
 * Reads and writes goods-unit records through the TWGoodsUnitMap statements: one typed query and
 * three change methods that each reduce the database result to a bool. The class holds no state,
 * so calls can come in any order.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Depot;
using System.Transactions;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Depot.Impl
{
    public class WGoodsUnitDao : BaseDao, IWGoodsUnitDao
    {
        /// <summary>
        /// 查询商库
        /// </summary>
        /// <param name="wGoodsUnit">商品库存</param>
        /// <returns>商库</returns>
        public List<TWGoodsUnit> SearchWGoodsUnit(TWGoodsUnit wGoodsUnit)
        {
            // Succeeds only if the base query returns a concrete List<TWGoodsUnit>; otherwise the
            // cast throws InvalidCastException.
            return (List<TWGoodsUnit>)ExecuteQueryForList<TWGoodsUnit>("TWGoodsUnitMap.SelectTWGoodsUnit", wGoodsUnit);
        }

        /// <summary>
        /// 删除商库
        /// </summary>
        /// <param name="wGoodsUnit">商品库存</param>
        /// <returns>是否成功</returns>
        public bool DeleteWGoodsUnit(TWGoodsUnit wGoodsUnit)
        {
            int re = ExecuteDelete("TWGoodsUnitMap.DeleteTWGoodsUnit", wGoodsUnit);
            return Utils.inttobool(re);
        }

        /// <summary>
        /// 更新商库
        /// </summary>
        /// <param name="wGoodsUnit">商品库存</param>
        /// <returns>是否成功</returns>
        public bool UpdateWGoodsUnit(TWGoodsUnit wGoodsUnit)
        {
            int re = ExecuteUpdate("TWGoodsUnitMap.UpdateTWGoodsUnit", wGoodsUnit);
            return Utils.inttobool(re);
        }

        /// <summary>
        /// 添加商库
        /// </summary>
        /// <param name="wGoodsUnit">商品库存</param>
        /// <returns>是否成功</returns>
        public bool SaveWGoodsUnit(TWGoodsUnit wGoodsUnit)
        {
            // The inserted key is unboxed to long, so the mapping must produce a boxed long.
            // Utils.longtobool then turns it into the success flag.
            long id = (long)ExecuteInsert("TWGoodsUnitMap.InsertTWGoodsUnit", wGoodsUnit);
            return Utils.longtobool(id);
        }
      
    }
}
