/*
 * Exposes search, update, insert and delete for THGuestcontrol records by passing each call's
 * argument unchanged to the matching method of DataAccessFacade.HGuestcontroDao and returning that
 * method's result as is.
 */
using System.Collections.Generic;
using log4net;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Business.Hotel.Impl
{
	public class HGuestcontrolBusiness : BusinessDataAccessFacade,IHGuestcontrolBusiness
	{
        public List<THGuestcontrol> SearchGuestcontrol(THGuestcontrol thguest)
        {
            return DataAccessFacade.HGuestcontroDao.SearchGuestcontrol(thguest);
        }

        /// <summary>
        /// Adds no checks of its own, so a null or partial record reaches the DAO exactly as given.
        /// </summary>
        public bool UpdateGuestcontrol(THGuestcontrol thguestcontrol)
        {

            return DataAccessFacade.HGuestcontroDao.UpdateGuestcontrol(thguestcontrol);
        }

        public bool InsertGuestcontrol(THGuestcontrol thguestcontrol)
        {
            return DataAccessFacade.HGuestcontroDao.InsertGuestcontrol(thguestcontrol);
        }

        public bool DeleteGuestcontrol(THGuestcontrol thguestcontrol)
        {
            return DataAccessFacade.HGuestcontroDao.DeleteGuestcontrol(thguestcontrol);
        }
	}
}
