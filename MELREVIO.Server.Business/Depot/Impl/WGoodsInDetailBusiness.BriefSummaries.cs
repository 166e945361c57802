/*
 * Forwards stock-in detail line operations to the WGoodsInDetailDao on the inherited
 * DataAccessFacade. Each method is a single call with no checks, so the behaviour on null, missing
 * or duplicate records is whatever the data layer does.
 */
using System.Collections.Generic;
using MELREVIO.Server.Business.Interface;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot.Impl
{
    public class WGoodsInDetailBusiness : BusinessDataAccessFacade, IWGoodsInDetailBusiness
    {
        /// <summary> 入库单明细信息用户查询</summary> 
       
        public List<TWGoodsInDetail> SearchWGoodsInDetail(TWGoodsInDetail wGoodsInDetail)
        {
            return DataAccessFacade.WGoodsInDetailDao.SearchWGoodsInDetail(wGoodsInDetail);
        }

        /// <summary> 入库单明细信息用户查询(根据物品编号查询)</summary> 
        public List<TWGoodsInDetail> SearchWGoodsInDetailByGoodsCode(TWGoodsInDetail wGoodsInDetail)
        {
            // Takes the same entity type as SearchWGoodsInDetail but reaches a separate DAO query,
            // so which fields filter the rows depends on that query.
            return DataAccessFacade.WGoodsInDetailDao.SearchWGoodsInDetailByGoodsCode(wGoodsInDetail);
        }

        /// <summary> 入库单明细信息用户删除</summary> 
        public bool DeleteWGoodsInDetail(TWGoodsInDetail wGoodsInDetail)
        {
            return DataAccessFacade.WGoodsInDetailDao.DeleteWGoodsInDetail(wGoodsInDetail);
        }

        /// <summary> 入库单明细信息编辑</summary>
        public bool UpdateWGoodsInDetail(TWGoodsInDetail wGoodsInDetail)
        {
            return DataAccessFacade.WGoodsInDetailDao.UpdateWGoodsInDetail(wGoodsInDetail);
        }

        /// <summary> 入库单明细信息增加</summary> 
        public bool SaveWGoodsInDetail(TWGoodsInDetail wGoodsInDetail)
        {
            // No key or default is generated here; the entity goes to the DAO exactly as received.
            return DataAccessFacade.WGoodsInDetailDao.SaveWGoodsInDetail(wGoodsInDetail);
        }
    }
}
