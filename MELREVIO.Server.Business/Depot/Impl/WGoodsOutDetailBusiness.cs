/*
 * Business-layer class for goods-out detail records that holds no logic of its own. Each of its
 * four methods hands its TWGoodsOutDetail straight to DataAccessFacade.WGoodsOutDetailDao and
 * returns the DAO's result unchanged, so any filtering, validation or transaction handling lives
 * in the DAO.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot.Impl
{
    /// <summary>
    /// 出库管理子业务接口实现类。
    /// @class WGoodsOutDetailBusiness
    /// @extends BusinessDataAccessFacade、IWGoodsOutDetailBusiness
    /// @date 2012-07-17
    /// </summary>
    public class WGoodsOutDetailBusiness : BusinessDataAccessFacade, IWGoodsOutDetailBusiness
    {
        public List<TWGoodsOutDetail> SearchWGoodsOutDetail(TWGoodsOutDetail wGoodsOutDetail)
        {
            // The argument acts as the search criteria, and the DAO decides which of its fields
            // are used to build the returned list.
            return DataAccessFacade.WGoodsOutDetailDao.SearchWGoodsOutDetail(wGoodsOutDetail);
        }

        public bool DeleteWGoodsOutDetail(TWGoodsOutDetail wGoodsOutDetail)
        {
            return DataAccessFacade.WGoodsOutDetailDao.DeleteWGoodsOutDetail(wGoodsOutDetail);
        }

        public bool UpdateWGoodsOutDetail(TWGoodsOutDetail wGoodsOutDetail)
        {
            return DataAccessFacade.WGoodsOutDetailDao.UpdateWGoodsOutDetail(wGoodsOutDetail);
        }

        public bool SaveWGoodsOutDetail(TWGoodsOutDetail wGoodsOutDetail)
        {
            return DataAccessFacade.WGoodsOutDetailDao.SaveWGoodsOutDetail(wGoodsOutDetail);
        }

    }
}
