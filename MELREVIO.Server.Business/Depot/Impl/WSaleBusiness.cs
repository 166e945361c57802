/*
 * Forwards sale operations to DataAccessFacade.WSaleDao. The three reads take different criteria
 * types (TWSale, TWSaleTotal, TwSaleAccount) and all return IList<Hashtable> rows, while delete
 * and update return the DAO's bool.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot.Impl
{
    /// <summary>
    ///商品销售子业务接口实现类。
    /// @class WSaleBusiness
    /// @extends BusinessDataAccessFacade、IWSaleBusiness
    /// @date 2012-07-17
    /// </summary>
    public class WSaleBusiness : BusinessDataAccessFacade, IWSaleBusiness
    {
        public IList<Hashtable> SearchWSale(TWSale wSale)
        {
            return DataAccessFacade.WSaleDao.SearchWSale(wSale);
        }
        public IList<Hashtable> SearWSaleTotal(TWSaleTotal wSaleAccount)
        {
            return DataAccessFacade.WSaleDao.SearWSaleTotal(wSaleAccount);
        }
        public IList<Hashtable> SearWSaleByAccount(TwSaleAccount wSaleAccount)
        {
            return DataAccessFacade.WSaleDao.SearWSaleByAccount(wSaleAccount);
        }

        public bool DeleteWSale(TWSale wSale)
        {
            return DataAccessFacade.WSaleDao.DeleteWSale(wSale);
        }

        public bool UpdateWSale(TWSale wSale)
        {
            return DataAccessFacade.WSaleDao.UpdateWSale(wSale);
        }

        /// <summary>
        /// Unlike the bool-returning save methods beside it, this passes back a long from the DAO,
        /// and callers must use the DAO's meaning of that number.
        /// </summary>
        public long SaveWSale(TWSale wSale)
        {
            return DataAccessFacade.WSaleDao.SaveWSale(wSale);
        }
    }
}
