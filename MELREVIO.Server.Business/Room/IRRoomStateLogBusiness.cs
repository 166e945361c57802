/*
 * Declares the business contract for TRRoomStateLog records, with a paged typed search, an unpaged
 * typed search, a Hashtable-row query, and bool-returning delete, update and save.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Business.Room
{
    /// <summary>
    /// 业务访问层接口
    /// </summary>
    public interface IRRoomStateLogBusiness
    {
        /// <summary>
        /// Paged form: takes a PageUtil and returns an IList, whereas the unpaged search below
        /// returns a List.
        /// </summary>
        IList<TRRoomStateLog> SearchRRoomStateLogPage(TRRoomStateLog rRoomStateLog, PageUtil pageUtil); 
        List<TRRoomStateLog> SearchRRoomStateLog(TRRoomStateLog rRoomStateLog);
        IList<Hashtable> QueryRRoomStateLog(TRRoomStateLog rRoomStateLog);
        bool DeleteRRoomStateLog(TRRoomStateLog rRoomStateLog);
        bool UpdateRRoomStateLog(TRRoomStateLog rRoomStateLog);
        bool SaveRRoomStateLog(TRRoomStateLog rRoomStateLog);
    }
}
