/*
 * Wraps the room DAO and, in the overloads that also take u_qlycode and hotelcode, logs each
 * change through HXmlUpdownBusiness. When u_qlycode is non-empty, the rooms matching rRoom are
 * fetched with SearchRRoom and one THXmlUpdown entry is saved per room. Each entry carries the two
 * hotel codes, a BusinessType, an operation code ("1" save, "2" delete, "3" update) and a room
 * key. Delete logs before calling the DAO; save and update log only after the DAO reports success.
 * The remaining methods forward to the DAO unchanged.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Room;
using System.Collections;
using MELREVIO.Server.DataAccess.Room;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Business.Hotel;
using MELREVIO.Server.Models.Hotel;
using static MELREVIO.Server.Models.Hotel.Bussinesstype;

namespace MELREVIO.Server.Business.Room.Impl
{
    public class RRoomBusiness : BusinessDataAccessFacade, IRRoomBusiness
    {
        public List<TRRoom> SearchRRoom(TRRoom rRoom)
        {
            return DataAccessFacade.RRoomDao.SearchRRoom(rRoom);
        }
        public List<TRRoom> QueryRRoom(TRRoom rRoom)
        {
            return DataAccessFacade.RRoomDao.QueryRRoom(rRoom);
        }
        public bool DeleteRRoom(TRRoom rRoom)
        {
            return DataAccessFacade.RRoomDao.DeleteRRoom(rRoom);
        }
        /// <summary>
        /// The lookup must come before the delete, because afterwards the removed rows would no
        /// longer be returned by SearchRRoom. Entries are therefore written even if the delete then
        /// fails.
        /// </summary>
        public bool DeleteRRoom(TRRoom rRoom, string u_qlycode, string hotelcode)
        {
            // A null or empty u_qlycode skips all logging, so this overload then acts exactly like
            // the single-argument DeleteRRoom.
            if (!string.IsNullOrEmpty(u_qlycode))
            {
                List<TRRoom> rRoom1 = DataAccessFacade.RRoomDao.SearchRRoom(rRoom);
                foreach (TRRoom r in rRoom1)
                {
                    // One entry per matching room, keyed by its Id as a string. For example, if
                    // three rooms match rRoom, three "2" entries are saved before anything is
                    // deleted.
                    this.BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(new THXmlUpdown { Hotelcode = hotelcode, QlyHotelcode = u_qlycode }, BusinessType.RoomTypeConfig, "2", r.Id.ToString(), string.Empty, string.Empty, string.Empty);
                }
            }
            return DataAccessFacade.RRoomDao.DeleteRRoom(rRoom);
        }

        public bool UpdateRRoom(TRRoom rRoom)
        {
            return DataAccessFacade.RRoomDao.UpdateRRoom(rRoom);
        }

        /// <summary>
        /// Unlike the other overloads, this one logs BusinessType.RoomInfo and uses the room's
        /// RoomCode and RoomStateCode instead of its Id.
        /// </summary>
        public bool UpdateRRoom(TRRoom rRoom, string u_qlycode, string hotelcode)
        {
            bool result = DataAccessFacade.RRoomDao.UpdateRRoom(rRoom);
            if (result && !string.IsNullOrEmpty(u_qlycode))
            {
                // The search runs after the write and reuses the same rRoom, so only rooms that
                // SearchRRoom still returns for it get an entry.
                List<TRRoom> rRoom1= DataAccessFacade.RRoomDao.SearchRRoom(rRoom);
                foreach (TRRoom r in rRoom1)
                {
                    this.BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(new THXmlUpdown { Hotelcode = hotelcode, QlyHotelcode = u_qlycode }, BusinessType.RoomInfo, "3", r.RoomCode, r.RoomStateCode, string.Empty, string.Empty);
                }
            }
            // Only the DAO result decides this value. Nothing here catches exceptions, so a
            // failing HXmlUpdown save propagates instead of turning the result false.
            return result;
        }
          
        public bool UpdateRRoom_code(TRRoom rRoom)
        {
            return DataAccessFacade.RRoomDao.UpdateRRoom_code(rRoom);
        }

        /// <summary>
        /// Same flow as UpdateRRoom, but it logs RoomTypeConfig with the room Id, as the delete and
        /// save overloads do.
        /// </summary>
        public bool UpdateRRoom_code(TRRoom rRoom, string u_qlycode, string hotelcode)
        {
            bool result = DataAccessFacade.RRoomDao.UpdateRRoom_code(rRoom);
            if (result&&!string.IsNullOrEmpty(u_qlycode))
            {
                List<TRRoom> rRoom1 = DataAccessFacade.RRoomDao.SearchRRoom(rRoom);
                foreach (TRRoom r in rRoom1)
                {
                    this.BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(new THXmlUpdown { Hotelcode = hotelcode, QlyHotelcode = u_qlycode }, BusinessType.RoomTypeConfig, "3", r.Id.ToString(), string.Empty, string.Empty, string.Empty);
                }
            }
            return result;
        }

        /// <summary>
        /// Lock changes have no u_qlycode overload, so they never produce HXmlUpdown entries.
        /// </summary>
        public bool UpdateRoomLock(TRRoom rRoom)
        {
            return DataAccessFacade.RRoomDao.UpdateRoomLock(rRoom);
        }
        public bool SaveRRoom(TRRoom rRoom)
        {
            return DataAccessFacade.RRoomDao.SaveRRoom(rRoom);
        }

        /// <summary>
        /// Ids are read from the rows SearchRRoom returns after the save rather than from rRoom, so
        /// a key assigned during the save is what gets logged.
        /// </summary>
        public bool SaveRRoom(TRRoom rRoom, string u_qlycode, string hotelcode)
        {
            bool result = DataAccessFacade.RRoomDao.SaveRRoom(rRoom);
            if (result && !string.IsNullOrEmpty(u_qlycode))
            {
                List<TRRoom> rRoom1 = DataAccessFacade.RRoomDao.SearchRRoom(rRoom);
                foreach (TRRoom r in rRoom1)
                {
                    this.BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(new THXmlUpdown { Hotelcode = hotelcode, QlyHotelcode = u_qlycode }, BusinessType.RoomTypeConfig, "1", r.Id.ToString(), string.Empty, string.Empty, string.Empty);
                }
            }
            return result;
        }
        public IList<Hashtable> QueryRoomOrder(TRRoom rRoom)
        {
            return DataAccessFacade.RRoomDao.QueryRoomOrder(rRoom);
        }

        public IList<Hashtable> QueryRoomReserveInfo(TRRoom rRoom)
        {
            return DataAccessFacade.RRoomDao.QueryRoomReserveInfo(rRoom);
        }

        public IList<Hashtable> QueryRoomOrderInfo(TRRoom rRoom)
        {
            return DataAccessFacade.RRoomDao.QueryRoomOrderInfo(rRoom);
        }

        /// <summary>
        /// Takes a raw Hashtable of parameters instead of a TRRoom, so the keys it must contain are
        /// set by the DAO.
        /// </summary>
        public IList<Hashtable> QueryRRoom_qly(Hashtable hashtable)
        {
            return DataAccessFacade.RRoomDao.QueryRRoom_qly(hashtable);
        }

        public IList<Hashtable> QueryRoomManageInfoPage(TRRoom rRoom, PageUtil pageUtil)
        {
            return DataAccessFacade.RRoomDao.QueryRoomManageInfoPage(rRoom, pageUtil);
        }

        public bool UpdateAllRoomLockCol(TRRoom rRoom)
        {
            return DataAccessFacade.RRoomDao.UpdateAllRoomLockCol(rRoom);
        }

        /// <summary>
        /// Selected by hotel code alone, and returned as Hashtable rows.
        /// </summary>
        public IList<Hashtable> GetLianFangBalance(string hotelCode)
        {
            return DataAccessFacade.RRoomDao.GetLianFangBalance(hotelCode);
        }
    }
}
