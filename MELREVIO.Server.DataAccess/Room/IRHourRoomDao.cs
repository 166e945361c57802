using System.Collections.Generic;
using MELREVIO.Server.Models.Room;

namespace MELREVIO.Server.DataAccess.Room
{
    /// <summary>
    /// Data access for TRHourRoom records. Both queries return typed TRHourRoom lists, so this DAO
    /// hands back no Hashtable rows.
    /// </summary>
    public interface IRHourRoomDao
    {
        /// <summary>
        ///  钟点房List查询
        /// </summary>
        /// <param name="rHourRoom"></param>
        /// <returns></returns>
        List<TRHourRoom> SearchRHourRoom(TRHourRoom rHourRoom);

        /// <summary>
        /// 钟点房Hashtable查询
        /// </summary>
        /// <param name="rHourRoom"></param>
        /// <returns></returns>
        List<TRHourRoom> QueryRHourRoom(TRHourRoom rHourRoom);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteRHourRoom(TRHourRoom rHourRoom);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateRHourRoom(TRHourRoom rHourRoom);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveRHourRoom(TRHourRoom rHourRoom);
    }
}
