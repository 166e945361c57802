/*
 * Forwards special-room-price operations to DataAccessFacade.RSpecialRoomPriceDao and passes every
 * result straight back. Search yields TRSpecialRoomPrice objects and query yields Hashtable rows.
 * The boolean methods report only what the DAO returns.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Room;
using System.Collections;
namespace MELREVIO.Server.Business.Room.Impl
{
    public class RSpecialRoomPriceBusiness : BusinessDataAccessFacade, IRSpecialRoomPriceBusiness
    {
        public List<TRSpecialRoomPrice> SearchRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice)
        {
            return DataAccessFacade.RSpecialRoomPriceDao.SearchRSpecialRoomPrice(rSpecialRoomPrice);
        }
        public IList<Hashtable> QueryRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice)
        {
            return DataAccessFacade.RSpecialRoomPriceDao.QueryRSpecialRoomPrice(rSpecialRoomPrice);
        }


        /// <summary>
        /// No lookup or guard precedes the delete; the DAO alone decides which rows the given
        /// object removes.
        /// </summary>
        public bool DeleteRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice)
        {
            return DataAccessFacade.RSpecialRoomPriceDao.DeleteRSpecialRoomPrice(rSpecialRoomPrice);
        }
        public bool UpdateRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice)
        {
            return DataAccessFacade.RSpecialRoomPriceDao.UpdateRSpecialRoomPrice(rSpecialRoomPrice);
        }
        public bool SaveRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice)
        {
            return DataAccessFacade.RSpecialRoomPriceDao.SaveRSpecialRoomPrice(rSpecialRoomPrice);
        }
    }
}
