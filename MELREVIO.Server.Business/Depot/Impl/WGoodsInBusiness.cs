/*
 * Goods-in header service over WGoodsInDao, with two reads that return Hashtable rows, Search and
 * Query, plus delete, update and save. It also has SearchWGoodsIn_begin, which is keyed by a
 * detail object. Each method passes its argument straight to the same-named DAO method and returns
 * the result unchanged, while detail rows themselves go through the separate
 * WGoodsInDetailBusiness.
 */
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot.Impl
{
    public class WGoodsInBusiness : BusinessDataAccessFacade, IWGoodsInBusiness
    {
        /// <summary>
        /// 实现对商品入库单据主表查询
        /// </summary>
        /// <param name="wGoodsIn"></param>
        /// <returns></returns>
        public IList<Hashtable> SearchWGoodsIn(TWGoodsIn wGoodsIn)
        {
            // Search and Query take the same TWGoodsIn and both yield Hashtable rows; the columns
            // and filters that differ between them are set by the two DAO methods.
            return DataAccessFacade.WGoodsInDao.SearchWGoodsIn(wGoodsIn);
        }

        /// <summary>
        /// 实现对商品入库单据主表查询[专门为查询业务].
        /// </summary>
        /// <param name="wGoodsIn"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryWGoodsIn(TWGoodsIn wGoodsIn)
        {
            return DataAccessFacade.WGoodsInDao.QueryWGoodsIn(wGoodsIn);
        }

        /// <summary>
        /// 实现对商品入库单据主表的删除.
        /// </summary>
        /// <param name="wGoodsIn"></param>
        /// <returns></returns>
        public bool DeleteWGoodsIn(TWGoodsIn wGoodsIn)
        {
            return DataAccessFacade.WGoodsInDao.DeleteWGoodsIn(wGoodsIn);
        }

        /// <summary>
        /// 实现对商品入库单据主表的更新.
        /// </summary>
        /// <param name="wGoodsIn"></param>
        /// <returns></returns>
        public bool UpdateWGoodsIn(TWGoodsIn wGoodsIn)
        {
            return DataAccessFacade.WGoodsInDao.UpdateWGoodsIn(wGoodsIn);
        }

        /// <summary>
        /// 实现对商品入库单据主表的保存.
        /// </summary>
        /// <param name="wGoodsIn"></param>
        /// <returns></returns>
        public bool SaveWGoodsIn(TWGoodsIn wGoodsIn)
        {
            return DataAccessFacade.WGoodsInDao.SaveWGoodsIn(wGoodsIn);
        }
        /// <summary>
        /// 实现对商品入库单据主表的查询
        /// </summary>
        /// <param name="wGoodsInDetail"></param>
        /// <returns></returns>
        public IList<Hashtable> SearchWGoodsIn_begin(TWGoodsInDetail wGoodsInDetail)
        {
            // Takes a TWGoodsInDetail rather than a TWGoodsIn yet still calls the header DAO, so
            // this header lookup is driven by the fields of a detail row.
            return DataAccessFacade.WGoodsInDao.SearchWGoodsIn_begin(wGoodsInDetail);
        }


    }
}
