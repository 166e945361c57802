/*
 * Declares data access for TWGoodsStore records. It offers a typed-list search, two queries that
 * return Hashtable rows (one of them for inventory alarms), and delete, update and save calls
 * returning a bool.
 */
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Core;
namespace MELREVIO.Server.DataAccess.Depot
{
    public interface IWGoodsStoreDao
    {
        List<TWGoodsStore> SearchWGoodsStore(TWGoodsStore wGoodsStore);
        IList<Hashtable> QueryWGoodsStore(TWGoodsStore wGoodsStore);
        bool DeleteWGoodsStore(TWGoodsStore wGoodsStore);
        bool  UpdateWGoodsStore(TWGoodsStore wGoodsStore);
		bool SaveWGoodsStore(TWGoodsStore wGoodsStore);
        IList<Hashtable> QueryInventoryAlarm(TWGoodsStore wGoodsStore);
    }
}
