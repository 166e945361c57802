/*
 * Forwards guest operations to DataAccessFacade.UGuestDao without checks. There are two paged
 * check-in searches (one typed, one taking and returning Hashtables), a paged guest search, and
 * the usual query and write methods. SaveUGuest returns a long instead of a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.DataAccess.User;
using System.Collections;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
namespace MELREVIO.Server.Business.User.Impl
{
    public class UGuestBusiness : BusinessDataAccessFacade, IUGuestBusiness
    {
        public List<TUGuest> SearchUGuest(TUGuest uGuest)
        {
            return DataAccessFacade.UGuestDao.SearchUGuest(uGuest);
        }

        /// <summary>
        /// Calls the DAO method SearchChecInUGuest; the PageUtil is passed on unchanged.
        /// </summary>
        public IList<TUGuest> SearchCheckInUGuest(TUGuest uGuest,PageUtil pageUtil)
        {
            return DataAccessFacade.UGuestDao.SearchChecInUGuest(uGuest,pageUtil);
        }

        /// <summary>
        /// Parameters arrive as a raw Hashtable, so the keys it must hold are set by the DAO.
        /// </summary>
        public IList<Hashtable> SearchCheckInUGuestInfo(Hashtable hasTable, PageUtil pageUtil)
        {
            return DataAccessFacade.UGuestDao.SearchCheckInUGuestInfo(hasTable, pageUtil);
        }
        public IList<Hashtable> QueryUGuest(TUGuest uGuest)
        {
            return DataAccessFacade.UGuestDao.QueryUGuest(uGuest);
        }
        public bool DeleteUGuest(TUGuest uGuest)
        {
            return DataAccessFacade.UGuestDao.DeleteUGuest(uGuest);
        }
        public bool UpdateUGuest(TUGuest uGuest)
        {
            return DataAccessFacade.UGuestDao.UpdateUGuest(uGuest);
        }
        /// <summary>
        /// Returns the long value the DAO produces, not a success flag as the other save methods in
        /// these classes do.
        /// </summary>
        public long SaveUGuest(TUGuest uGuest)
        {
            return DataAccessFacade.UGuestDao.SaveUGuest(uGuest);
        }

        /// <summary>
        /// A paged counterpart to SearchUGuest. It returns IList and forwards the PageUtil as
        /// given.
        /// </summary>
        public IList<TUGuest> SearchUGuestPage(TUGuest uGuest, PageUtil pageUtil)
        {
            return DataAccessFacade.UGuestDao.SearchUGuestPage(uGuest,pageUtil);
        }
    }
}
