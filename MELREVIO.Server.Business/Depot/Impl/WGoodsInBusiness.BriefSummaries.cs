/*
 * Passes stock-in order operations to the WGoodsInDao on the inherited DataAccessFacade without
 * adding logic. The two reads, SearchWGoodsIn and QueryWGoodsIn, take the same filter type and
 * both return Hashtable rows, so they differ only in which DAO method they reach.
 */
using System.Collections.Generic;
using MELREVIO.Server.Business.Interface;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot.Impl
{
    public class WGoodsInBusiness : BusinessDataAccessFacade, IWGoodsInBusiness
    {
        /// <summary> 入库单信息用户查询</summary> 
        public IList<System.Collections.Hashtable> SearchWGoodsIn(TWGoodsIn wGoodsIn)
        {
            return DataAccessFacade.WGoodsInDao.SearchWGoodsIn(wGoodsIn);
        }

        /// <summary> 入库单信息用户查询</summary>
        public IList<System.Collections.Hashtable> QueryWGoodsIn(TWGoodsIn wGoodsIn)
        {
            return DataAccessFacade.WGoodsInDao.QueryWGoodsIn(wGoodsIn);
        }

        /// <summary> 入库单信息用户删除</summary> 
        public bool DeleteWGoodsIn(TWGoodsIn wGoodsIn)
        {
            // The deletion result is the DAO's boolean, passed back as is.
            return DataAccessFacade.WGoodsInDao.DeleteWGoodsIn(wGoodsIn);
        }

        /// <summary> 入库单信息编辑</summary>
        public bool UpdateWGoodsIn(TWGoodsIn wGoodsIn)
        {
            return DataAccessFacade.WGoodsInDao.UpdateWGoodsIn(wGoodsIn);
        }

        /// <summary> 入库单信息增加</summary> 
        public bool SaveWGoodsIn(TWGoodsIn wGoodsIn)
        {
            return DataAccessFacade.WGoodsInDao.SaveWGoodsIn(wGoodsIn);
        }

        /// <summary> 入库单信息用户查询</summary>
        public IList<System.Collections.Hashtable> SearchWGoodsIn_begin(TWGoodsInDetail wGoodsInDetail)
        {
            // Unlike the other reads, this one is filtered by a stock-in detail entity, yet it is
            // still served by the header-level WGoodsInDao.
            return DataAccessFacade.WGoodsInDao.SearchWGoodsIn_begin(wGoodsInDetail);
        }
    }
}
