/*
 * Forwards room-type operations to DataAccessFacade.RRoomTypeDao without checks. Searches return
 * TRRoomType objects and queries return Hashtable rows; delete, update and save return the DAO's
 * flag.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Room;
using System.Collections;
namespace MELREVIO.Server.Business.Room.Impl
{
    public class RRoomTypeBusiness : BusinessDataAccessFacade, IRRoomTypeBusiness
    {
        public List<TRRoomType> SearchRRoomType(TRRoomType rRoomType)
        {
            return DataAccessFacade.RRoomTypeDao.SearchRRoomType(rRoomType);
        }

        public IList<Hashtable> QueryRRoomType(TRRoomType rRoomType)
        {
            return DataAccessFacade.RRoomTypeDao.QueryRRoomType(rRoomType);
        }

        /// <summary>
        /// Takes a TRRoomType like the other methods, but returns Hashtable rows from a separate
        /// DAO method; which columns they hold is decided there.
        /// </summary>
        public IList<Hashtable> SelectAllStandardByRoomType(TRRoomType rRoomType)
        {
            return DataAccessFacade.RRoomTypeDao.SelectAllStandardByRoomType(rRoomType);
        }

        public bool DeleteRRoomType(TRRoomType rRoomType)
        {
            return DataAccessFacade.RRoomTypeDao.DeleteRRoomType(rRoomType);
        }

        public bool UpdateRRoomType(TRRoomType rRoomType)
        {
            return DataAccessFacade.RRoomTypeDao.UpdateRRoomType(rRoomType);
        }

        public bool SaveRRoomType(TRRoomType rRoomType)
        {
            return DataAccessFacade.RRoomTypeDao.SaveRRoomType(rRoomType);
        }
    }
}
