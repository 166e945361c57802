/*
 * Declares data access for TWGoodsCategory records. Each method takes one TWGoodsCategory: the
 * search returns a typed list, and the writes return a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Core;
namespace MELREVIO.Server.DataAccess.Depot
{
    public interface IWGoodsCategoryDao
    {
        List<TWGoodsCategory> SearchWGoodsCategory(TWGoodsCategory wGoodsCategory);
        bool DeleteWGoodsCategory(TWGoodsCategory wGoodsCategory);
        bool  UpdateWGoodsCategory(TWGoodsCategory wGoodsCategory);
		bool SaveWGoodsCategory(TWGoodsCategory wGoodsCategory);
    }
}
