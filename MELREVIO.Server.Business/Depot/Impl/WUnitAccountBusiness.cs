/*
 * Forwards unit account operations to DataAccessFacade.WUnitAccountDao. A TWUnitAccount criteria
 * object drives three different reads: a typed list search, a payable query and a detail query,
 * with the last two returning IList<Hashtable> rows whose keys come from the DAO. Delete, update
 * and save return the DAO's bool unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot.Impl
{
    /// <summary>
    /// 单位往来子业务接口实现类。
    /// @class WUnitAccountBusiness
    /// @extends BusinessDataAccessFacade、IWUnitAccountBusiness
    /// @date 2012-07-17
    /// </summary>
    public class WUnitAccountBusiness : BusinessDataAccessFacade, IWUnitAccountBusiness
    {
        public List<TWUnitAccount> SearchWUnitAccount(TWUnitAccount wUnitAccount)
        {
            return DataAccessFacade.WUnitAccountDao.SearchWUnitAccount(wUnitAccount);
        }
        /// <summary>
        /// Takes the same input type as SearchWUnitAccount but runs a separate DAO query with
        /// untyped rows, and that query decides which criteria fields it reads.
        /// </summary>
        public IList<Hashtable> SelectTWAccountsPayable(TWUnitAccount wUnitAccount)
        {
            return DataAccessFacade.WUnitAccountDao.SelectTWAccountsPayable(wUnitAccount);
        }
        public IList<Hashtable> SelectTWUnitAccountDetail(TWUnitAccount wUnitAccount)
        {
            return DataAccessFacade.WUnitAccountDao.SelectTWUnitAccountDetail(wUnitAccount);
        }

        public bool DeleteWUnitAccount(TWUnitAccount wUnitAccount)
        {
            return DataAccessFacade.WUnitAccountDao.DeleteWUnitAccount(wUnitAccount);
        }

        public bool UpdateWUnitAccount(TWUnitAccount wUnitAccount)
        {
            return DataAccessFacade.WUnitAccountDao.UpdateWUnitAccount(wUnitAccount);
        }

        public bool SaveWUnitAccount(TWUnitAccount wUnitAccount)
        {
            return DataAccessFacade.WUnitAccountDao.SaveWUnitAccount(wUnitAccount);
        }
    }
}
