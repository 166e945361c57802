/*
 * Serves goods records by forwarding every call to the WGoodsDao on the inherited
 * DataAccessFacade, adding no logic of its own. Results come in two shapes: SearchTwGoods returns
 * typed TWGoods entities, while SearchWGoods, QueryWGoods and SelectTWGoodsStore return untyped
 * Hashtable rows.
 */
using System.Collections.Generic;
using MELREVIO.Server.Business.Interface;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot.Impl
{
    public class WGoodsBusiness : BusinessDataAccessFacade, IWGoodsBusiness
    {
        /// <summary> 物品信息用户查询</summary> 
        public IList<System.Collections.Hashtable> SearchWGoods(TWGoods wGoods)
        {
            return DataAccessFacade.WGoodsDao.SearchWGoods(wGoods);
        }

        /// <summary> 物品信息用户查询</summary> 
        public List<TWGoods> SearchTwGoods(TWGoods wGoods)
        {
            return DataAccessFacade.WGoodsDao.SearchTwGoods(wGoods);
        }

        /// <summary> 物品信息用户删除</summary> 
        public bool DeleteWGoods(TWGoods wGoods)
        {
            // The boolean comes straight from the DAO; a false result is neither retried nor
            // turned into an error here.
            return DataAccessFacade.WGoodsDao.DeleteWGoods(wGoods);
        }

        /// <summary> 物品信息编辑</summary>
        public bool UpdateWGoods(TWGoods wGoods)
        {
            return DataAccessFacade.WGoodsDao.UpdateWGoods(wGoods);
        }

        /// <summary> 物品信息增加</summary> 
        public bool SaveWGoods(TWGoods wGoods)
        {
            return DataAccessFacade.WGoodsDao.SaveWGoods(wGoods);
        }


        /// <summary>
        /// The noid string is handed on untouched together with the filter.
        /// </summary>
        public IList<System.Collections.Hashtable> QueryWGoods(TWGoods wGoods, string noid)
        {
            return DataAccessFacade.WGoodsDao.QueryWGoods(wGoods, noid);
        }


        public IList<System.Collections.Hashtable> SelectTWGoodsStore(TWGoods wGoods)
        {
            return DataAccessFacade.WGoodsDao.SelectTWGoodsStore(wGoods);
        }
    }
}
