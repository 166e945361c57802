/*
 * Forwards special-room operations to DataAccessFacade.RSpecialRoomDao and returns each result
 * unchanged. There is no validation here, so any rule on TRSpecialRoom must live in the DAO or in
 * callers.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Room;
namespace MELREVIO.Server.Business.Room.Impl
{
    public class RSpecialRoomBusiness : BusinessDataAccessFacade, IRSpecialRoomBusiness
    {
        public List<TRSpecialRoom> SearchRSpecialRoom(TRSpecialRoom rSpecialRoom)
        {
            return DataAccessFacade.RSpecialRoomDao.SearchRSpecialRoom(rSpecialRoom);
        }
        /// <summary>
        /// Unlike most Query methods in these classes, this returns a typed TRSpecialRoom list
        /// rather than Hashtable rows.
        /// </summary>
        public List<TRSpecialRoom> QueryRSpecialRoom(TRSpecialRoom rSpecialRoom)
        {
            return DataAccessFacade.RSpecialRoomDao.QueryRSpecialRoom(rSpecialRoom);
        }
        public bool DeleteRSpecialRoom(TRSpecialRoom rSpecialRoom)
        {
            return DataAccessFacade.RSpecialRoomDao.DeleteRSpecialRoom(rSpecialRoom);
        }
        public bool UpdateRSpecialRoom(TRSpecialRoom rSpecialRoom)
        {
            return DataAccessFacade.RSpecialRoomDao.UpdateRSpecialRoom(rSpecialRoom);
        }
        public bool SaveRSpecialRoom(TRSpecialRoom rSpecialRoom)
        {
            return DataAccessFacade.RSpecialRoomDao.SaveRSpecialRoom(rSpecialRoom);
        }
    }
}
