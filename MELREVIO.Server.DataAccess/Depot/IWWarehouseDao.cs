/*
 * Declares data access for TWWarehouse records. The typed search also takes a noid string, and the
 * query returns rows as string-keyed Dictionary lists instead of Hashtables.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Core;
namespace MELREVIO.Server.DataAccess.Depot
{
    public interface IWWarehouseDao
    {
        List<TWWarehouse> SearchWWarehouse(TWWarehouse wwarehouse, string noid);
        List<Dictionary<string, object>> QueryWWarehouse(TWWarehouse wwarehouse);
        bool DeleteWWarehouse(TWWarehouse wwarehouse);
        bool UpdateWWarehouse(TWWarehouse wwarehouse);
		bool SaveWWarehouse(TWWarehouse wwarehouse);
    }
}
