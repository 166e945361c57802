/*
 * Pass-through business class for stock allotment records that forwards every call with its
 * TWStoreAllot argument to DataAccessFacade.WStoreAllotDao. There are two reads: SearchWStoreAllot
 * yields typed TWStoreAllot objects and QueryWStoreAllot yields untyped Hashtable rows.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot.Impl
{
    /// <summary>
    /// 商品调配子业务接口实现类。
    /// @class WStoreAllotBusiness
    /// @extends BusinessDataAccessFacade、IWStoreAllotBusiness
    /// @date 2012-07-17
    /// </summary>
    public class WStoreAllotBusiness : BusinessDataAccessFacade, IWStoreAllotBusiness
    {
        public List<TWStoreAllot> SearchWStoreAllot(TWStoreAllot wStoreAllot)
        {
            return DataAccessFacade.WStoreAllotDao.SearchWStoreAllot(wStoreAllot);
        }

        public bool DeleteWStoreAllot(TWStoreAllot wStoreAllot)
        {
            return DataAccessFacade.WStoreAllotDao.DeleteWStoreAllot(wStoreAllot);
        }

        public bool UpdateWStoreAllot(TWStoreAllot wStoreAllot)
        {
            return DataAccessFacade.WStoreAllotDao.UpdateWStoreAllot(wStoreAllot);
        }

        public bool SaveWStoreAllot(TWStoreAllot wStoreAllot)
        {
            return DataAccessFacade.WStoreAllotDao.SaveWStoreAllot(wStoreAllot);
        }
        /// <summary>
        /// The column keys of each Hashtable come from the DAO's query, so renaming columns there
        /// changes what callers indexing these rows find.
        /// </summary>
        public IList<Hashtable> QueryWStoreAllot(TWStoreAllot wStoreAllot)
        {
            return DataAccessFacade.WStoreAllotDao.QueryWStoreAllot(wStoreAllot);
        }


    }
}
