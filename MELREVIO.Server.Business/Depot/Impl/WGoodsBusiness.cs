/*
 * Goods service over WGoodsDao that offers two read shapes for the same TWGoods input: untyped
 * Hashtable rows and typed TWGoods objects. It also offers delete, update and save, a query that
 * additionally takes a noid string, and a store lookup. Every method forwards to the same-named
 * DAO method and returns its result unchanged.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Models.Hotel;
using System.Collections;

namespace MELREVIO.Server.Business.Depot.Impl
{
    public class WGoodsBusiness : BusinessDataAccessFacade, IWGoodsBusiness
    {

        /// <summary>
        /// 实现对商品基本信息的获取
        /// </summary>
        /// <param name="wGoods"></param>
        /// <returns></returns>
        public IList<System.Collections.Hashtable> SearchWGoods(TWGoods wGoods)
        {
            // Returns Hashtable rows rather than TWGoods objects, so the keys available to callers
            // are the columns that the DAO's query produces.
            return DataAccessFacade.WGoodsDao.SearchWGoods(wGoods);
        }

        /// <summary>
        /// 实现对[仓库商品]信息的查询
        /// </summary>
        /// <param name="wGoods"></param>
        /// <returns></returns>
        public List<TWGoods> SearchTwGoods(TWGoods wGoods)
        {
            // Typed counterpart of SearchWGoods, for callers that need TWGoods objects.
            return DataAccessFacade.WGoodsDao.SearchTwGoods(wGoods);
        }

        /// <summary>
        /// 实现给删除商品基本信息
        /// </summary>
        /// <param name="wGoods"></param>
        /// <returns></returns>
        public bool DeleteWGoods(TWGoods wGoods)
        {
            return DataAccessFacade.WGoodsDao.DeleteWGoods(wGoods);
        }

        /// <summary>
        /// 实现给修改商品信息
        /// </summary>
        /// <param name="wGoods"></param>
        /// <returns></returns>
        public bool UpdateWGoods(TWGoods wGoods)
        {
            return DataAccessFacade.WGoodsDao.UpdateWGoods(wGoods);
        }

        /// <summary>
        /// 实现给添加商品信息
        /// </summary>
        /// <param name="wGoods"></param>
        /// <returns></returns>
        public bool SaveWGoods(TWGoods wGoods)
        {
            return DataAccessFacade.WGoodsDao.SaveWGoods(wGoods);
        }

        /// <summary>
        /// 实现对商品信息的查询
        /// </summary>
        /// <param name="wGoods"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryWGoods(TWGoods wGoods,string noid)
        {		       
            // noid is passed through untouched; this class does not read or validate it.
            return DataAccessFacade.WGoodsDao.QueryWGoods(wGoods,noid);
		   
        }

        public IList<Hashtable> SelectTWGoodsStore(TWGoods wGoods)
        {
            // Also returns Hashtable rows, keyed by whatever columns the DAO's query selects.
            return DataAccessFacade.WGoodsDao.SelectTWGoodsStore(wGoods);
        }
    }
}
