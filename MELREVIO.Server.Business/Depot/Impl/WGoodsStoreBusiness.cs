/*
 * Forwards goods stock-level operations to the WGoodsStoreDao on the inherited DataAccessFacade.
 * SearchWGoodsStore returns typed TWGoodsStore entities, QueryWGoodsStore and QueryInventoryAlarm
 * return Hashtable rows, and the writes return the DAO's boolean.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot.Impl
{
    /// <summary>
    /// Has no fields; all data access goes through the base class.
    /// </summary>
    public class WGoodsStoreBusiness : BusinessDataAccessFacade, IWGoodsStoreBusiness
    {
        /// <summary> 物品库存信息查询</summary> 
        public List<TWGoodsStore> SearchWGoodsStore(TWGoodsStore wGoodsStore)
        {
            return DataAccessFacade.WGoodsStoreDao.SearchWGoodsStore(wGoodsStore);
        }

        /// <summary> 物品库存信息查询</summary>
        public IList<System.Collections.Hashtable> QueryWGoodsStore(TWGoodsStore wGoodsStore)
        {
            return DataAccessFacade.WGoodsStoreDao.QueryWGoodsStore(wGoodsStore);
        }

        /// <summary> 物品库存信息删除</summary> 
        public bool DeleteWGoodsStore(TWGoodsStore wGoodsStore)
        {
            return DataAccessFacade.WGoodsStoreDao.DeleteWGoodsStore(wGoodsStore);
        }

        /// <summary> 物品库存信息编辑</summary>
        public bool UpdateWGoodsStore(TWGoodsStore wGoodsStore)
        {
            return DataAccessFacade.WGoodsStoreDao.UpdateWGoodsStore(wGoodsStore);
        }

        /// <summary> 物品库存信息增加</summary> 
        public bool SaveWGoodsStore(TWGoodsStore wGoodsStore)
        {
            return DataAccessFacade.WGoodsStoreDao.SaveWGoodsStore(wGoodsStore);
        }



        /// <summary>
        /// Alarm rows come from a dedicated DAO query; this layer applies no thresholds or
        /// comparisons, so whatever decides which rows raise an alarm is not done here.
        /// </summary>
        public IList<System.Collections.Hashtable> QueryInventoryAlarm(TWGoodsStore wGoodsStore)
        {
            return DataAccessFacade.WGoodsStoreDao.QueryInventoryAlarm(wGoodsStore);
        }
    }
}
