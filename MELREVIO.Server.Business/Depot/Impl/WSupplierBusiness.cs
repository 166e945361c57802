/*
 * Supplier maintenance with no logic of its own: each method forwards to
 * DataAccessFacade.WSupplierDao and returns its result, either typed TWSupplier objects for the
 * search or Hashtable rows for the query.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot.Impl
{
    /// <summary>
    /// 供应商子业务接口实现类。
    /// @class WSupplierBusiness
    /// @extends BusinessDataAccessFacade、IWSupplierBusiness
    /// @date 2012-07-17
    /// </summary>
    public class WSupplierBusiness : BusinessDataAccessFacade, IWSupplierBusiness
    {
        /// <summary>
        /// The extra id string travels untouched beside the criteria object, and how it narrows the
        /// search is up to the DAO.
        /// </summary>
        public List<TWSupplier> SearchWSupplier(TWSupplier wSupplier, string id)
        {
            return DataAccessFacade.WSupplierDao.SearchWSupplier(wSupplier,id);
        }

        public bool DeleteWSupplier(TWSupplier wSupplier)
        {
            return DataAccessFacade.WSupplierDao.DeleteWSupplier(wSupplier);
        }

        public bool UpdateWSupplier(TWSupplier wSupplier)
        {
            return DataAccessFacade.WSupplierDao.UpdateWSupplier(wSupplier);
        }

        public bool SaveWSupplier(TWSupplier wSupplier)
        {
            return DataAccessFacade.WSupplierDao.SaveWSupplier(wSupplier);
        }
        public IList<Hashtable> QueryWSupplier(TWSupplier wSupplier)
        {
            return DataAccessFacade.WSupplierDao.QueryWSupplier(wSupplier);
        }
    }
}
