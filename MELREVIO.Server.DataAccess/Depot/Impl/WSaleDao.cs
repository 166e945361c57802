/*
 * Reads and writes sales slips through the TWSaleMap statements. Three queries return Hashtable
 * rows, each through its own statement: one filtered by a TWSale record, one by a TWSaleTotal
 * record and one by a TwSaleAccount record. Delete and update reduce the affected-row count to a
 * bool. SaveWSale, unlike every other save method in these classes, returns the inserted key as a
 * long instead of a flag.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Depot;
using System.Collections;
using System.Transactions;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.DataAccess.Depot.Impl
{
    public class WSaleDao : BaseDao, IWSaleDao
    {
        /// <summary>
        /// 查询入库
        /// </summary>
        /// <param name="wSale">销售单</param>
        /// <returns>商库</returns>
        public IList<System.Collections.Hashtable> SearchWSale(TWSale wSale)
        {
            return ExecuteQueryForList<System.Collections.Hashtable>("TWSaleMap.SelectTWSale", wSale);
        }

        /// <summary>
        /// 查销售统计
        /// </summary>
        /// <param name="wSaleAccount">销售单统计</param>
        /// <returns>统计信息</returns>
        public IList<System.Collections.Hashtable> SearWSaleTotal(TWSaleTotal wSaleAccount)
        {
            // The statement is chosen by name only, so the parameter must carry whatever
            // TWSaleMap.SelectTWSaleTotal reads. Nothing in this method checks it.
            return ExecuteQueryForList<System.Collections.Hashtable>("TWSaleMap.SelectTWSaleTotal", wSaleAccount);
        }

        /// <summary>
        /// 按挂账查
        /// </summary>
        /// <param name="wSaleAccount">销售单统计</param>
        /// <returns>统计信息</returns>
        public IList<System.Collections.Hashtable> SearWSaleByAccount(TwSaleAccount wSaleAccount)
        {
            return ExecuteQueryForList<System.Collections.Hashtable>("TWSaleMap.SelectTWSaleAccount", wSaleAccount);
        }

        /// <summary>
        /// 删除商库
        /// </summary>
        /// <param name="wSale">商品库存</param>
        /// <returns>是否成功</returns>
        public bool DeleteWSale(TWSale wSale)
        {
            int re = ExecuteDelete("TWSaleMap.DeleteTWSale", wSale);
            return Utils.inttobool(re);
        }

        /// <summary>
        /// 更新商库
        /// </summary>
        /// <param name="wSale">商品库存</param>
        /// <returns>是否成功</returns>
        public bool UpdateWSale(TWSale wSale)
        {
            int re = ExecuteUpdate("TWSaleMap.UpdateTWSale", wSale);
            return Utils.inttobool(re);
        }

        /// <summary>
        /// 添加商库
        /// </summary>
        /// <param name="wSale">商品库存</param>
        /// <returns>是否成功</returns>
        public long SaveWSale(TWSale wSale)
        {
            // The inserted key is unboxed to long and returned unchanged. A null result or a
            // non-long boxed value makes the cast throw, so callers get either a key or an
            // exception, never a false flag.
            return (long)ExecuteInsert("TWSaleMap.InsertTWSale", wSale);
        }

    }
}
