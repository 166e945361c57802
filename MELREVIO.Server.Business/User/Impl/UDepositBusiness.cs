/*
 * Forwards deposit operations to DataAccessFacade.UDepositDao and returns each result unchanged.
 * Search returns TUDeposit objects, query returns Hashtable rows, and delete, update and save
 * return the DAO's flag.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using System.Collections;
using MELREVIO.Server.DataAccess.User;
namespace MELREVIO.Server.Business.User.Impl
{
    public class UDepositBusiness : BusinessDataAccessFacade, IUDepositBusiness
    {
        public List<TUDeposit> SearchUDeposit(TUDeposit uDeposit)
        {
            return DataAccessFacade.UDepositDao.SearchUDeposit(uDeposit);
        }
        /// <summary>
        /// Returns Hashtable rows rather than typed TUDeposit objects.
        /// </summary>
        public IList<Hashtable> QueryUDeposit(TUDeposit uDeposit)
        {
            return DataAccessFacade.UDepositDao.QueryUDeposit(uDeposit);
        }
        public bool DeleteUDeposit(TUDeposit uDeposit)
        {
            return DataAccessFacade.UDepositDao.DeleteUDeposit(uDeposit);
        }
        public bool UpdateUDeposit(TUDeposit uDeposit)
        {
            return DataAccessFacade.UDepositDao.UpdateUDeposit(uDeposit);
        }
        public bool SaveUDeposit(TUDeposit uDeposit)
        {
            return DataAccessFacade.UDepositDao.SaveUDeposit(uDeposit);
        }
    }
}
