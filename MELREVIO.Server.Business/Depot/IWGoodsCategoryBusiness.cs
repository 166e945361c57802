using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot
{
    /// <summary> 物品类型信息出口业务类</summary> 
    public interface IWGoodsCategoryBusiness
    {
        /// <summary> 物品类型信息用户查询</summary> 
        List<TWGoodsCategory> SearchWGoodsCategory(TWGoodsCategory wGoodsCategory);

        /// <summary> 物品类型信息用户删除</summary> 
        bool DeleteWGoodsCategory(TWGoodsCategory wGoodsCategory);

        /// <summary> 物品类型信息编辑</summary>
        bool UpdateWGoodsCategory(TWGoodsCategory wGoodsCategory);

        /// <summary> 物品类型信息增加</summary> 
        bool SaveWGoodsCategory(TWGoodsCategory wGoodsCategory);
    }
}
