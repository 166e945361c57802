/*
 * Declares the business contract for TRSpecialRoom records; both reads return typed TRSpecialRoom
 * lists, and delete, update and save each return a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Room;

namespace MELREVIO.Server.Business.Room
{
    /// <summary>
    /// 业务诀灞츔果
    /// </summary>
    public interface IRSpecialRoomBusiness
    {
        List<TRSpecialRoom> SearchRSpecialRoom(TRSpecialRoom rSpecialRoom);
        List<TRSpecialRoom> QueryRSpecialRoom(TRSpecialRoom rSpecialRoom);
        bool DeleteRSpecialRoom(TRSpecialRoom rSpecialRoom);
        bool UpdateRSpecialRoom(TRSpecialRoom rSpecialRoom);
        bool SaveRSpecialRoom(TRSpecialRoom rSpecialRoom);
    }
}
