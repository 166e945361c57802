/*
 * Goods-out header service over WGoodsOutDao, in which Search and Query both return Hashtable rows
 * and delete, update and save return the DAO's bool. Each method forwards its argument unchanged
 * to the same-named DAO method.
 */
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot.Impl
{
    public class WGoodsOutBusiness : BusinessDataAccessFacade, IWGoodsOutBusiness
    {
        /// <summary>
        /// 实现对商品出库单据主表查询
        /// </summary>
        /// <param name="wGoodsOut"></param>
        /// <returns></returns>
        public IList<Hashtable> SearchWGoodsOut(TWGoodsOut wGoodsOut)
        {
            // Rows come back as Hashtables, so callers read fields by the column keys that the
            // DAO's query produces.
            return DataAccessFacade.WGoodsOutDao.SearchWGoodsOut(wGoodsOut);
        }

        /// <summary>
        /// 实现对视图表[客户商品出库账单查询]中的主表信息记录查询
        /// </summary>
        /// <param name="wGoodsOut"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryWGoodsOut(TWGoodsOut wGoodsOut)
        {
            // Same input and output types as SearchWGoodsOut; the difference lies wholly in the
            // DAO method called.
            return DataAccessFacade.WGoodsOutDao.QueryWGoodsOut(wGoodsOut);
        }

        /// <summary>
        /// 实现对商品出库单据主表的删除.
        /// </summary>
        /// <param name="wGoodsOut"></param>
        /// <returns></returns>
        public bool DeleteWGoodsOut(TWGoodsOut wGoodsOut)
        {
            return DataAccessFacade.WGoodsOutDao.DeleteWGoodsOut(wGoodsOut);
        }

        /// <summary>
        /// 实现对商品出库单据主表的更新
        /// </summary>
        /// <param name="wGoodsOut"></param>
        /// <returns></returns>
        public bool UpdateWGoodsOut(TWGoodsOut wGoodsOut)
        {            
            return DataAccessFacade.WGoodsOutDao.UpdateWGoodsOut(wGoodsOut);

        }
        /// <summary>
        /// 实现对商品出库单据主表的保存
        /// </summary>
        /// <param name="wGoodsOut"></param>
        /// <returns></returns>
        public bool SaveWGoodsOut(TWGoodsOut wGoodsOut)
        {
            // No transaction or check wraps the write here, so any exception from the DAO reaches
            // the caller.
            return DataAccessFacade.WGoodsOutDao.SaveWGoodsOut(wGoodsOut);
        }

    }
}
