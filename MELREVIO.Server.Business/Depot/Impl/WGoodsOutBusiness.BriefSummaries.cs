/*
 * Forwards stock-out order reads and writes to the WGoodsOutDao on the inherited DataAccessFacade.
 * Reads come back as Hashtable rows rather than TWGoodsOut entities, so callers pick values out by
 * key.
 */
using System.Collections.Generic;
using MELREVIO.Server.Business.Interface;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot.Impl
{
    public class WGoodsOutBusiness : BusinessDataAccessFacade, IWGoodsOutBusiness
    {
        /// <summary> 出库单信息用户查询</summary> 
        public IList<System.Collections.Hashtable> SearchWGoodsOut(TWGoodsOut wGoodsOut)
        {
            return DataAccessFacade.WGoodsOutDao.SearchWGoodsOut(wGoodsOut);
        }


        /// <summary>
        /// Has the same signature and result type as SearchWGoodsOut but reaches a different DAO
        /// query.
        /// </summary>
        public IList<System.Collections.Hashtable> QueryWGoodsOut(TWGoodsOut wGoodsOut)
        {
            return DataAccessFacade.WGoodsOutDao.QueryWGoodsOut(wGoodsOut);
        }

        /// <summary> 出库单信息用户删除</summary> 
        public bool DeleteWGoodsOut(TWGoodsOut wGoodsOut)
        {
            return DataAccessFacade.WGoodsOutDao.DeleteWGoodsOut(wGoodsOut);
        }

        /// <summary> 出库单信息编辑</summary>
        public bool UpdateWGoodsOut(TWGoodsOut wGoodsOut)
        {
            // Any exception from the DAO propagates to the caller, since nothing here catches it.
            return DataAccessFacade.WGoodsOutDao.UpdateWGoodsOut(wGoodsOut);
        }

        /// <summary> 出库单信息增加</summary> 
        public bool SaveWGoodsOut(TWGoodsOut wGoodsOut)
        {
            return DataAccessFacade.WGoodsOutDao.SaveWGoodsOut(wGoodsOut);
        }
    }
}
