/*
 * Declares the WCF contract for TRSpecialRoom records, where every operation takes one
 * TRSpecialRoom; the three reads return typed lists and the writes return strings.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Room;
using System.ServiceModel;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Service.Room
{
    [ServiceContract]
    public interface IRSpecialRoomService
    {
        [OperationContract]
        List<TRSpecialRoom> SearchRSpecialRoom(TRSpecialRoom rSpecialRoom);
        /// <summary>
        /// Same parameter and result types as SearchRSpecialRoom, but a separate operation, so
        /// clients choose between them by name.
        /// </summary>
        [OperationContract]
        List<TRSpecialRoom> LS_SearchRSpecialRoom(TRSpecialRoom rSpecialRoom);
        [OperationContract]
        List<TRSpecialRoom> QueryRSpecialRoom(TRSpecialRoom rSpecialRoom);
        [OperationContract]
        string DeleteRSpecialRoom(TRSpecialRoom rSpecialRoom);
        [OperationContract]
        string UpdateRSpecialRoom(TRSpecialRoom rSpecialRoom);
        [OperationContract]
        string SaveRSpecialRoom(TRSpecialRoom rSpecialRoom);
      
    }
}
