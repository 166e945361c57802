/*
 * Declares the WCF contract for THEventPointExchRoom records. It offers a list search plus delete,
 * update and save operations that each take one record and report success as bool.
 */
using MELREVIO.Server.NewModel.Hotel;
using System.Collections.Generic;
using System.ServiceModel;

namespace MELREVIO.Server.Service.Hotel
{ 
    [ServiceContract]
    public interface IHEventPointExchRoomService
    {
        [OperationContract]
        List<THEventPointExchRoom> SearchTHEventPointExchRoom(THEventPointExchRoom THEventPointExchRoom);
        [OperationContract]
        bool DeleteTHEventPointExchRoom(THEventPointExchRoom THEventPointExchRoom);
        [OperationContract]
        bool UpdateTHEventPointExchRoom(THEventPointExchRoom THEventPointExchRoom);
        [OperationContract]
        bool SaveTHEventPointExchRoom(THEventPointExchRoom THEventPointExchRoom);
    }
}
