/*
 * Detail-row service for goods-in documents over WGoodsInDetailDao, the counterpart of the header
 * service WGoodsInBusiness. It offers a general search and SearchWGoodsInDetailByGoodsCode, both
 * returning typed TWGoodsInDetail lists, plus delete, update and save. Each method forwards its
 * argument unchanged and returns the DAO's result.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot.Impl
{
    public class WGoodsInDetailBusiness : BusinessDataAccessFacade, IWGoodsInDetailBusiness
    {
        /// <summary>
        /// 实现对商品入库单据从表的查询
        /// </summary>
        /// <param name="wGoodsInDetail"></param>
        /// <returns></returns>
        public List<TWGoodsInDetail> SearchWGoodsInDetail(TWGoodsInDetail wGoodsInDetail)
        {
            return DataAccessFacade.WGoodsInDetailDao.SearchWGoodsInDetail(wGoodsInDetail);
        }
        /// <summary>
        /// 实现对商品入库单据从表的查询
        /// </summary>
        /// <param name="wGoodsInDetail"></param>
        /// <returns></returns>
        public List<TWGoodsInDetail> SearchWGoodsInDetailByGoodsCode(TWGoodsInDetail wGoodsInDetail)
        {
            // Same input and output types as SearchWGoodsInDetail; only the DAO method differs, so
            // the fields of the argument it uses are decided there.
            return DataAccessFacade.WGoodsInDetailDao.SearchWGoodsInDetailByGoodsCode(wGoodsInDetail);
        }

        /// <summary>
        /// 实现对商品入库单据从表的删除
        /// </summary>
        /// <param name="wGoodsInDetail"></param>
        /// <returns></returns>
        public bool DeleteWGoodsInDetail(TWGoodsInDetail wGoodsInDetail)
        {
            return DataAccessFacade.WGoodsInDetailDao.DeleteWGoodsInDetail(wGoodsInDetail);
        }
        /// <summary>
        /// 实现对商品入库单据从表的更新
        /// </summary>
        /// <param name="wGoodsInDetail"></param>
        /// <returns></returns>
        public bool UpdateWGoodsInDetail(TWGoodsInDetail wGoodsInDetail)
        {
            return DataAccessFacade.WGoodsInDetailDao.UpdateWGoodsInDetail(wGoodsInDetail);
        }

        /// <summary>
        /// 实现对商品入库单据从表的保存
        /// </summary>
        /// <param name="wGoodsInDetail"></param>
        /// <returns></returns>
        public bool SaveWGoodsInDetail(TWGoodsInDetail wGoodsInDetail)
        {
            // Only WGoodsInDetailDao is called here; header records are written separately through
            // WGoodsInBusiness.
            return DataAccessFacade.WGoodsInDetailDao.SaveWGoodsInDetail(wGoodsInDetail);
        }
    }
}
