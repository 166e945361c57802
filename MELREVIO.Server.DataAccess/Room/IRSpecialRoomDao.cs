using System.Collections.Generic;
using MELREVIO.Server.Models.Room;

namespace MELREVIO.Server.DataAccess.Room
{
    /// <summary>
    /// Data access for TRSpecialRoom records. Both queries return typed TRSpecialRoom lists, and no
    /// Hashtable rows come back. Writes return bool.
    /// </summary>
    public interface IRSpecialRoomDao
    {
        /// <summary>
        ///  特价房List查询
        /// </summary>
        /// <param name="tRSpecialRoom"></param>
        /// <returns></returns>
        List<TRSpecialRoom> SearchRSpecialRoom(TRSpecialRoom rSpecialRoom);

        /// <summary>
        /// 特价房Hashtable查询
        /// </summary>
        /// <param name="tRSpecialRoom"></param>
        /// <returns></returns>
        List<TRSpecialRoom> QueryRSpecialRoom(TRSpecialRoom rSpecialRoom);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteRSpecialRoom(TRSpecialRoom rSpecialRoom);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateRSpecialRoom(TRSpecialRoom rSpecialRoom);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveRSpecialRoom(TRSpecialRoom rSpecialRoom);
    }
}
