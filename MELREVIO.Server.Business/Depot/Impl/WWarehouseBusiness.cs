/*
 * Warehouse business layer that forwards each call to DataAccessFacade.WWarehouseDao and returns
 * its result unchanged, with no checks added.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot.Impl
{
    /// <summary>
    /// 仓库子业务接口实现类。
    /// @class WWarehouseBusiness
    /// @extends BusinessDataAccessFacade、IWWarehouseBusiness
    /// @date 2012-07-17
    /// </summary>
    public class WWarehouseBusiness : BusinessDataAccessFacade, IWWarehouseBusiness
    {
        /// <summary>
        /// noid is passed to the DAO unchanged beside the criteria object, and this layer gives it
        /// no meaning.
        /// </summary>
        public List<TWWarehouse> SearchWWarehouse(TWWarehouse wwarehouse,string noid)
        {
            return DataAccessFacade.WWarehouseDao.SearchWWarehouse(wwarehouse,noid);
        }
        /// <summary>
        /// Rows come back as List&lt;Dictionary&lt;string, object&gt;&gt; rather than the Hashtable
        /// rows used by the query methods of the other business classes, so callers cast each value
        /// from object.
        /// </summary>
        public List<Dictionary<string, object>> QueryWWarehouse(TWWarehouse wwarehouse)
        {
            return DataAccessFacade.WWarehouseDao.QueryWWarehouse(wwarehouse);
        }

        public bool DeleteWWarehouse(TWWarehouse wwarehouse)
        {
            return DataAccessFacade.WWarehouseDao.DeleteWWarehouse(wwarehouse);
        }

        public bool UpdateWWarehouse(TWWarehouse wwarehouse)
        {
            return DataAccessFacade.WWarehouseDao.UpdateWWarehouse(wwarehouse);
        }

        public bool SaveWWarehouse(TWWarehouse wwarehouse)
        {
            return DataAccessFacade.WWarehouseDao.SaveWWarehouse(wwarehouse);
        }
    }
}
