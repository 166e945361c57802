using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.DataAccess.Room
{
    /// <summary>
    /// Data access for TRRoomStateLog records. Both the paged and the unpaged search take the same
    /// filter. The paged one returns IList, the unpaged one List. Writes return bool.
    /// </summary>
    public interface IRRoomStateLogDao
    {
        /// <summary>
        ///  房间状态变更记录 分页 查询
        /// </summary>
        /// <param name="tRRoomStateLog"></param>
        /// <returns></returns>
        IList<TRRoomStateLog> SearchRRoomStateLogPage(TRRoomStateLog rRoomStateLog, PageUtil pageUtil);
        /// <summary>
        ///  房间状态变更记录List查询
        /// </summary>
        /// <param name="tRRoomStateLog"></param>
        /// <returns></returns>
        List<TRRoomStateLog> SearchRRoomStateLog(TRRoomStateLog rRoomStateLog);

        /// <summary>
        /// 房间状态变更记录Hashtable查询
        /// </summary>
        /// <param name="tRRoomStateLog"></param>
        /// <returns></returns>
        IList<Hashtable> QueryRRoomStateLog(TRRoomStateLog rRoomStateLog);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteRRoomStateLog(TRRoomStateLog rRoomStateLog);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateRRoomStateLog(TRRoomStateLog rRoomStateLog);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveRRoomStateLog(TRRoomStateLog rRoomStateLog);
    }
}
