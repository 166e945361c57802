/*
 * Reads and writes loss and overflow slip lines through the TWLossOverflowDetailMap statements,
 * returning a typed list for the query and bool flags for delete, update and save. The flags come
 * from Utils.inttobool for affected-row counts and Utils.longtobool for the inserted key. No
 * fields are held.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Depot;
using System.Transactions;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Depot.Impl
{
    public class WLossOverflowDetailDao : BaseDao, IWLossOverflowDetailDao
    {
        /// <summary>
        /// 查询商库
        /// </summary>
        /// <param name="wLossOverflowDetail">商品库存</param>
        /// <returns>商库</returns>
        public List<TWLossOverflowDetail> SearchWLossOverflowDetail(TWLossOverflowDetail wLossOverflowDetail)
        {
            // The result is cast to List<TWLossOverflowDetail>. This holds only if the base query
            // returns that concrete type; any other IList throws InvalidCastException.
            return (List<TWLossOverflowDetail>)ExecuteQueryForList<TWLossOverflowDetail>("TWLossOverflowDetailMap.SelectTWLossOverflowDetail", wLossOverflowDetail);
        }



        /// <summary>
        /// 删除商库
        /// </summary>
        /// <param name="wLossOverflowDetail">商品库存</param>
        /// <returns>是否成功</returns>
        public bool DeleteWLossOverflowDetail(TWLossOverflowDetail wLossOverflowDetail)
        {
            int re = ExecuteDelete("TWLossOverflowDetailMap.DeleteTWLossOverflowDetail", wLossOverflowDetail);
            return Utils.inttobool(re);
        }

        /// <summary>
        /// 更新商库
        /// </summary>
        /// <param name="wLossOverflowDetail">商品库存</param>
        /// <returns>是否成功</returns>
        public bool UpdateWLossOverflowDetail(TWLossOverflowDetail wLossOverflowDetail)
        {
            // Which columns change and which rows are matched are set by the mapped statement.
            // This method only forwards the record and converts the count.
            int re = ExecuteUpdate("TWLossOverflowDetailMap.UpdateTWLossOverflowDetail", wLossOverflowDetail);
            return Utils.inttobool(re);
        }

        /// <summary>
        /// 添加商库
        /// </summary>
        /// <param name="wLossOverflowDetail">商品库存</param>
        /// <returns>是否成功</returns>
        public bool SaveWLossOverflowDetail(TWLossOverflowDetail wLossOverflowDetail)
        {
            long id = (long)ExecuteInsert("TWLossOverflowDetailMap.InsertTWLossOverflowDetail", wLossOverflowDetail);
            return Utils.longtobool(id);
        }
    }
}
