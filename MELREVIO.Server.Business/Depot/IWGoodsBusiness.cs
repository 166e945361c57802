/*
 * Declares the goods contract: typed TWGoods searches and writes alongside three reads that return
 * untyped Hashtable rows instead of entities.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;
using System.Collections;

namespace MELREVIO.Server.Business.Depot
{
    /// <summary> 物品信息出口业务类</summary> 
    public interface IWGoodsBusiness
    {
        /// <summary> 物品信息用户查询</summary> 
        IList<System.Collections.Hashtable> SearchWGoods(TWGoods wGoods);

        /// <summary> 物品信息用户查询</summary> 
        List<TWGoods> SearchTwGoods(TWGoods wGoods);

        /// <summary> 物品信息用户删除</summary> 
        bool DeleteWGoods(TWGoods wGoods);

        /// <summary> 物品信息编辑</summary>
        bool UpdateWGoods(TWGoods wGoods);

        /// <summary> 物品信息增加</summary> 
        bool SaveWGoods(TWGoods wGoods);


        /// <summary>
        /// Takes an extra noid string along with the goods filter and returns Hashtable rows.
        /// </summary>
        IList<System.Collections.Hashtable> QueryWGoods(TWGoods wGoods, string noid);


        /// <summary>
        /// Returns Hashtable rows for a goods filter rather than TWGoods entities.
        /// </summary>
        IList<System.Collections.Hashtable> SelectTWGoodsStore(TWGoods wGoods);
    }
}
