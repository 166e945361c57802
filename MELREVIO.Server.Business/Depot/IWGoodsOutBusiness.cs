/*
 * Declares stock-out order operations: two reads returning Hashtable rows and three writes
 * returning a success flag.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;
using System.Collections;

namespace MELREVIO.Server.Business.Depot
{
    /// <summary> 出库单信息出口业务类</summary> 
    public interface IWGoodsOutBusiness
    {
        /// <summary> 出库单信息用户查询</summary> 
        IList<System.Collections.Hashtable> SearchWGoodsOut(TWGoodsOut wGoodsOut);

        /// <summary>
        /// Same input and result types as SearchWGoodsOut, but implementations route it to a
        /// separate query.
        /// </summary>
        IList<System.Collections.Hashtable> QueryWGoodsOut(TWGoodsOut wGoodsOut);

        /// <summary> 出库单信息用户删除</summary> 
        bool DeleteWGoodsOut(TWGoodsOut wGoodsOut);

        /// <summary> 出库单信息编辑</summary>
        bool UpdateWGoodsOut(TWGoodsOut wGoodsOut);

        /// <summary> 出库单信息增加</summary> 
        bool SaveWGoodsOut(TWGoodsOut wGoodsOut);
    }
}
