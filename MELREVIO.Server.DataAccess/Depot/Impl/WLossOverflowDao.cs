/*
 * Reads and writes loss and overflow slip headers through the TWLossOverflowMap statements.
 * SearchWLossOverflow and QueryWLossOverflow both return Hashtable rows keyed by column name. They
 * use different statements, so each returns the columns its own mapping selects. Delete and update
 * pass the affected-row count to Utils.inttobool, and save passes the inserted key to
 * Utils.longtobool. The class keeps no fields between calls.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Depot;
using System.Collections;
using System.Transactions;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Depot.Impl
{
    public class WLossOverflowDao : BaseDao, IWLossOverflowDao
    {
        /// <summary>
        /// 查询入库
        /// </summary>
        /// <param name="wLossOverflow">入库</param>
        /// <returns>商库</returns>
        public IList<System.Collections.Hashtable> SearchWLossOverflow(TWLossOverflow wLossOverflow)
        {
            return ExecuteQueryForList<System.Collections.Hashtable>("TWLossOverflowMap.SelectTWLossOverflow", wLossOverflow);
        }

        /// <summary>
        /// 报溢单综合查询
        /// </summary>
        /// <param name="wLossOverflow">入库</param>
        /// <returns>商库</returns>
        public IList<System.Collections.Hashtable> QueryWLossOverflow(TWLossOverflow wLossOverflow)
        {
            return ExecuteQueryForList<System.Collections.Hashtable>("TWLossOverflowMap.QueryTWLossOverflow", wLossOverflow);
        }

        /// <summary>
        /// 删除商库
        /// </summary>
        /// <param name="wLossOverflow">商品库存</param>
        /// <returns>是否成功</returns>
        public bool DeleteWLossOverflow(TWLossOverflow wLossOverflow)
        {
            // The whole record is the statement parameter, so which of its fields identify the
            // rows to remove is fixed by the mapping.
            int re = ExecuteDelete("TWLossOverflowMap.DeleteTWLossOverflow", wLossOverflow);
            return Utils.inttobool(re);
        }

        /// <summary>
        /// 更新商库
        /// </summary>
        /// <param name="wLossOverflow">商品库存</param>
        /// <returns>是否成功</returns>
        public bool UpdateWLossOverflow(TWLossOverflow wLossOverflow)
        {
            int re = ExecuteUpdate("TWLossOverflowMap.UpdateTWLossOverflow", wLossOverflow);
            return Utils.inttobool(re);
        }

        /// <summary>
        /// 添加商库
        /// </summary>
        /// <param name="wLossOverflow">商品库存</param>
        /// <returns>是否成功</returns>
        public bool SaveWLossOverflow(TWLossOverflow wLossOverflow)
        {
            // The cast needs a boxed long from ExecuteInsert; null or a different numeric type
            // makes it throw before Utils.longtobool runs.
            long id = (long)ExecuteInsert("TWLossOverflowMap.InsertTWLossOverflow", wLossOverflow);
            return Utils.longtobool(id);
        }


    }
}
