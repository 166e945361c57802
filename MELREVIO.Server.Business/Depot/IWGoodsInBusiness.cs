/*
 * Declares stock-in order operations, with both reads returning Hashtable rows and the three
 * writes returning a success flag.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;
using System.Collections;

namespace MELREVIO.Server.Business.Depot
{
    /// <summary> 入库单信息出口业务类</summary> 
    public interface IWGoodsInBusiness
    {
        /// <summary> 入库单信息用户查询</summary> 
        IList<System.Collections.Hashtable> SearchWGoodsIn(TWGoodsIn wGoodsIn);

        /// <summary> 入库单信息用户查询</summary>
        IList<System.Collections.Hashtable> QueryWGoodsIn(TWGoodsIn wGoodsIn);

        /// <summary> 入库单信息用户删除</summary> 
        bool DeleteWGoodsIn(TWGoodsIn wGoodsIn);

        /// <summary> 入库单信息编辑</summary>
        bool UpdateWGoodsIn(TWGoodsIn wGoodsIn);

        /// <summary> 入库单信息增加</summary> 
        bool SaveWGoodsIn(TWGoodsIn wGoodsIn);

        /// <summary>
        /// Filtered by a stock-in detail entity rather than the order header type that the rest of
        /// this contract uses.
        /// </summary>
        IList<System.Collections.Hashtable> SearchWGoodsIn_begin(TWGoodsInDetail wGoodsInDetail);
    }
}
