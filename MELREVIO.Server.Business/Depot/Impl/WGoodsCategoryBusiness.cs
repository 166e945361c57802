/*
 * Forwards TWGoodsCategory search, delete, update and save calls one-to-one to WGoodsCategoryDao
 * through the inherited DataAccessFacade.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot.Impl
{
    public class WGoodsCategoryBusiness : BusinessDataAccessFacade, IWGoodsCategoryBusiness
    {
        public List<TWGoodsCategory> SearchWGoodsCategory(TWGoodsCategory wGoodsCategory)
        {
           // Returns the DAO's typed list directly; nothing here filters, sorts or copies it.
           return DataAccessFacade.WGoodsCategoryDao.SearchWGoodsCategory(wGoodsCategory);
        }

        public bool DeleteWGoodsCategory(TWGoodsCategory wGoodsCategory)
        {
            return DataAccessFacade.WGoodsCategoryDao.DeleteWGoodsCategory(wGoodsCategory);
        }

        public bool UpdateWGoodsCategory(TWGoodsCategory wGoodsCategory)
        {
            return DataAccessFacade.WGoodsCategoryDao.UpdateWGoodsCategory(wGoodsCategory);
        }

        public bool SaveWGoodsCategory(TWGoodsCategory wGoodsCategory)
        {
            // Save and the other writes report only the DAO's bool, and there is no exception
            // handling here, so exceptions from the DAO reach the caller.
            return DataAccessFacade.WGoodsCategoryDao.SaveWGoodsCategory(wGoodsCategory);
        }
    }
}
