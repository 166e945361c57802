/*
 * Declares data-access operations for reserved rooms. Most lookups take a TUReserveRoom, but
 * SelectDestineRoom takes the parent TUReserve. SelectDestineRoomInfo and SearchUReserveRoom_qly
 * take Hashtable criteria, and only SelectDestineRoomInfo is paged.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using System.Collections;

namespace MELREVIO.Server.DataAccess.User
{
    public interface IUReserveRoomDao
    {
        /// <summary>
        /// 获取自动离店的数据
        /// </summary>
        /// <param name="uReserveRoom"></param>
        /// <returns></returns>
        List<TUReserveRoom> QueryUReserveRoomJob(TUReserveRoom uReserveRoom);

        /// <summary>
        /// NoIn is optional, so callers may pass only the reservation.
        /// </summary>
        IList<Hashtable> SelectDestineRoom(TUReserve uReserve, string NoIn = "");

        IList<Hashtable> SelectDestineRoomInfo(Hashtable hasTable, PageUtil pageUtil);

        IList<Hashtable> SearchUReserveRoom(TUReserveRoom uReserveRoom);

        IList<Hashtable> QueryUReserveRoom(TUReserveRoom uReserveRoom);

        bool DeleteUReserveRoom(TUReserveRoom uReserveRoom);

        bool UpdateUReserveRoom(TUReserveRoom uReserveRoom);

        bool SaveUReserveRoom(TUReserveRoom uReserveRoom);

        IList<Hashtable> SearchUReserveRoom_day(TUReserveRoom uReserveRoom);

        IList<Hashtable> SearchUReserveRoom_qly(Hashtable hashtable);

        /// <summary>
        /// Takes the same TUReserveRoom input as QueryUReserveRoom but returns typed entities
        /// instead of Hashtable rows.
        /// </summary>
        IList<TUReserveRoom> QueryUReserveRoomRetunObject(TUReserveRoom uReserveRoom);
    }
}
