/*
 * Declares the TWWarehouse contract. Its search also takes a string noid, and its query returns
 * rows as Dictionary<string, object> instead of the Hashtable rows used by the other contracts
 * here.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot
{
   public interface IWWarehouseBusiness
    {
       List<TWWarehouse> SearchWWarehouse(TWWarehouse wwarehouse, string noid);
       List<Dictionary<string, object>> QueryWWarehouse(TWWarehouse wwarehouse);
       bool DeleteWWarehouse(TWWarehouse wwarehouse);
       bool UpdateWWarehouse(TWWarehouse wwarehouse);
       bool SaveWWarehouse(TWWarehouse wwarehouse);
    }
}
