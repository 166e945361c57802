/*
 * Wraps HHotelDao for hotel records. Every method with a body forwards its argument to the DAO
 * method of the same name and returns that result unchanged, with no checks here. Besides the
 * usual search, query, delete, update and save, it offers a separate server-side update, two
 * queries driven by raw Hashtable parameters, and a lookup of hotels by link code.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MELREVIO.Server.DataAccess;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Business.Hotel.Impl
{
    /// <summary>
    ///	HHotelBusiness(酒店表业务层类)
    /// </summary>
    public class HHotelBusiness : BusinessDataAccessFacade, IHHotelBusiness
    {
		  	public List<THHotel> SearchHHotel(THHotel hHotel)
        {
            return DataAccessFacade.HHotelDao.SearchHHotel(hHotel);
        }

        public IList<System.Collections.Hashtable> QueryHHotel(THHotel hHotel)
        {
            return DataAccessFacade.HHotelDao.QueryHHotel(hHotel);
        }

        public bool DeleteHHotel(THHotel hHotel)
        {
            return DataAccessFacade.HHotelDao.DeleteHHotel(hHotel);
        }

        public bool UpdateHHotel(THHotel hHotel)
        {
            return DataAccessFacade.HHotelDao.UpdateHHotel(hHotel);
        }


        /// <summary>
        /// Calls a separate DAO update from UpdateHHotel, so the two can write different sets of
        /// fields.
        /// </summary>
        public bool UpdateHHotel_Server(THHotel hHotel)
        {
            return DataAccessFacade.HHotelDao.UpdateHHotel_Server(hHotel);
        }


        public bool SaveHHotel(THHotel hHotel)
        {
            return DataAccessFacade.HHotelDao.SaveHHotel(hHotel);
        }

        /// <summary>
        /// Both _qly queries take a raw Hashtable, so parameter keys reach the DAO without typed
        /// checking.
        /// </summary>
        public IList<System.Collections.Hashtable> QueryHHotel_qly(System.Collections.Hashtable hashtable)
        {
            return DataAccessFacade.HHotelDao.QueryHHotel_qly(hashtable);
        }

        public IList<System.Collections.Hashtable> QueryTHHotel_qlylink(System.Collections.Hashtable hastable)
        {
            return DataAccessFacade.HHotelDao.QueryTHHotel_qlylink(hastable);
        }

        /// <summary>
        /// Returns an ObservableCollection rather than a List, so a caller can bind to it and
        /// observe later changes.
        /// </summary>
        public ObservableCollection<THHotel> SearchHotelsWidthLinkCode(string linkCode)
        {
            return DataAccessFacade.HHotelDao.SearchHotelsWidthLinkCode(linkCode);
        }

        public void UpdateHotelCode(string code, string sessionID)
        {
        }



    }
}
