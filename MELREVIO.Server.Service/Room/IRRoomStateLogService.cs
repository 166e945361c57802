/*
 * Declares the WCF contract for TRRoomStateLog records: paged and unpaged search, Hashtable
 * queries, and delete, update and save operations that each return a string.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Room;
using System.ServiceModel;
using MELREVIO.Server.Models.Utils;
using System.Collections;

namespace MELREVIO.Server.Service.Room
{
    [ServiceContract]
    public interface IRRoomStateLogService
    {
        /// <summary>
        /// The only paged member here; it pairs the filter object with a PageUtil and returns a
        /// Page of TRRoomStateLog.
        /// </summary>
        [OperationContract]
        Page<TRRoomStateLog> SearchRRoomStateLogPage(TRRoomStateLog rRoomStateLog, PageUtil pageUtil);
        [OperationContract]
        List<TRRoomStateLog> SearchRRoomStateLog(TRRoomStateLog rRoomStateLog);
        [OperationContract]
        IList<Hashtable> QueryRRoomStateLog(TRRoomStateLog rRoomStateLog);
        [OperationContract]
        string DeleteRRoomStateLog(TRRoomStateLog rRoomStateLog);
        [OperationContract]
        string UpdateRRoomStateLog(TRRoomStateLog rRoomStateLog);
        [OperationContract]
        string SaveRRoomStateLog(TRRoomStateLog rRoomStateLog);
    }
}
