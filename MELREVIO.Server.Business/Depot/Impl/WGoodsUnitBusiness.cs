/*
 * Pass-through business class for goods unit records: search, delete, update and save each forward
 * their TWGoodsUnit argument to DataAccessFacade.WGoodsUnitDao and return its list or success flag
 * as is.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot.Impl
{
    /// <summary>
    /// 单位维护子业务接口实现类。
    /// @class WGoodsUnitBusiness
    /// @extends BusinessDataAccessFacade、IWGoodsUnitBusiness
    /// @date 2012-07-17
    /// </summary>
    public class WGoodsUnitBusiness : BusinessDataAccessFacade, IWGoodsUnitBusiness
    {
        public List<TWGoodsUnit> SearchWGoodsUnit(TWGoodsUnit wGoodsUnit)
        {
            return DataAccessFacade.WGoodsUnitDao.SearchWGoodsUnit(wGoodsUnit);
        }

        public bool DeleteWGoodsUnit(TWGoodsUnit wGoodsUnit)
        {
            // The bool is the DAO's own result, and no check or rollback happens at this layer.
            return DataAccessFacade.WGoodsUnitDao.DeleteWGoodsUnit(wGoodsUnit);
        }

        public bool UpdateWGoodsUnit(TWGoodsUnit wGoodsUnit)
        {
            return DataAccessFacade.WGoodsUnitDao.UpdateWGoodsUnit(wGoodsUnit);
        }

        public bool SaveWGoodsUnit(TWGoodsUnit wGoodsUnit)
        {
            return DataAccessFacade.WGoodsUnitDao.SaveWGoodsUnit(wGoodsUnit);
        }
    }
}
