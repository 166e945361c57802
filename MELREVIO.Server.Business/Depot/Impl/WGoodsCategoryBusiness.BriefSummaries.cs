/*
 * Forwards goods-category search, delete, update and save calls unchanged to the WGoodsCategoryDao
 * on the inherited DataAccessFacade. The entity passed in serves as both filter and payload, and
 * nothing here checks it, so a null or empty entity reaches the data layer as is.
 */
using System.Collections.Generic;
using MELREVIO.Server.Business.Interface;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot.Impl
{
    public class WGoodsCategoryBusiness : BusinessDataAccessFacade, IWGoodsCategoryBusiness
    {
        /// <summary> 物品类型信息用户查询</summary> 
        public List<TWGoodsCategory> SearchWGoodsCategory(TWGoodsCategory wGoodsCategory)
        {
            // Returns the list the DAO produced, with no filtering or sorting added here.
            return DataAccessFacade.WGoodsCategoryDao.SearchWGoodsCategory(wGoodsCategory);
        }

        /// <summary> 物品类型信息用户删除</summary> 
        public bool DeleteWGoodsCategory(TWGoodsCategory wGoodsCategory)
        {
            return DataAccessFacade.WGoodsCategoryDao.DeleteWGoodsCategory(wGoodsCategory);
        }

        /// <summary> 物品类型信息编辑</summary>
        public bool UpdateWGoodsCategory(TWGoodsCategory wGoodsCategory)
        {
            return DataAccessFacade.WGoodsCategoryDao.UpdateWGoodsCategory(wGoodsCategory);
        }

        /// <summary> 物品类型信息增加</summary> 
        public bool SaveWGoodsCategory(TWGoodsCategory wGoodsCategory)
        {
            return DataAccessFacade.WGoodsCategoryDao.SaveWGoodsCategory(wGoodsCategory);
        }
    }
}
