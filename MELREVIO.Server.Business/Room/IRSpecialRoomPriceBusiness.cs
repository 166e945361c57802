/*
 * Declares the business contract for TRSpecialRoomPrice records, offering SearchRSpecialRoomPrice
 * for typed models, QueryRSpecialRoomPrice for Hashtable rows, and delete, update and save calls
 * returning a bool.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Room;

namespace MELREVIO.Server.Business.Room
{
    /// <summary>
    /// 业务诀灞츔果
    /// </summary>
    public interface IRSpecialRoomPriceBusiness
    {
        List<TRSpecialRoomPrice> SearchRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice);
        IList<Hashtable> QueryRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice);
        bool DeleteRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice);
        bool UpdateRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice);
        bool SaveRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice);
    }
}
