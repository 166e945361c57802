/*
 * Reads and writes TWUnitAccount records through the TWUnitAccountMap statements. One query maps
 * rows onto TWUnitAccount objects. SelectTWUnitAccountDetail and SelectTWAccountsPayable take the
 * same record type but return Hashtable rows from their own statements, so each result's columns
 * are set by its mapping. Delete, update and save turn the database result into a bool through
 * Utils.inttobool or Utils.longtobool. The class holds no fields.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Depot;
using System.Collections;
using System.Transactions;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Depot.Impl
{
    public class WUnitAccountDao : BaseDao, IWUnitAccountDao
    {
        /// <summary>
        /// 查询商库
        /// </summary>
        /// <param name="wUnitAccount">商品库存</param>
        /// <returns>商库</returns>
        public List<TWUnitAccount> SearchWUnitAccount(TWUnitAccount wUnitAccount)
        {
            // The cast holds only if the base query returns a concrete List<TWUnitAccount>; any
            // other IList throws InvalidCastException.
            return (List<TWUnitAccount>)ExecuteQueryForList<TWUnitAccount>("TWUnitAccountMap.SelectTWUnitAccount", wUnitAccount);
        }

        /// <summary>
        /// 查询挂账明细
        /// </summary>
        /// <param name="wUnitAccount">查询参数</param>
        /// <returns>结果</returns>
        public IList<System.Collections.Hashtable> SelectTWUnitAccountDetail(TWUnitAccount wUnitAccount)
        {
            return ExecuteQueryForList<System.Collections.Hashtable>("TWUnitAccountMap.SelectTWUnitAccountDetail", wUnitAccount);
        }

        /// <summary>
        /// 查询挂账未结
        /// </summary>
        /// <param name="wUnitAccount">查询参数</param>
        /// <returns>结果</returns>
        public IList<System.Collections.Hashtable> SelectTWAccountsPayable(TWUnitAccount wUnitAccount)
        {
            // Uses the same parameter as SelectTWUnitAccountDetail, so the difference between the
            // two results lies entirely in their mapped statements.
            return ExecuteQueryForList<System.Collections.Hashtable>("TWUnitAccountMap.SelectTWAccountsPayable", wUnitAccount);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="wUnitAccount">商品库存</param>
        /// <returns>是否成功</returns>
        public bool DeleteWUnitAccount(TWUnitAccount wUnitAccount)
        {
            int re = ExecuteDelete("TWUnitAccountMap.DeleteTWUnitAccount", wUnitAccount);
            return Utils.inttobool(re);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="wUnitAccount">商品库存</param>
        /// <returns>是否成功</returns>
        public bool UpdateWUnitAccount(TWUnitAccount wUnitAccount)
        {
            int re = ExecuteUpdate("TWUnitAccountMap.UpdateTWUnitAccount", wUnitAccount);
            return Utils.inttobool(re);
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="wUnitAccount">商品库存</param>
        /// <returns>是否成功</returns>
        public bool SaveWUnitAccount(TWUnitAccount wUnitAccount)
        {
            // The key must come back as a boxed long. Null or another numeric type makes the
            // unboxing throw before the flag is computed.
            long id = (long)ExecuteInsert("TWUnitAccountMap.InsertTWUnitAccount", wUnitAccount);
            return Utils.longtobool(id);
        }

     
    }
}
