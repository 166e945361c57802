using System.ServiceModel;
using System.Security.Permissions;
using Model.RoomService;
namespace Model.RoomService
{
    [ServiceContract(ConfigurationName = "RoomService.IRSpecialRoomService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IRSpecialRoomService
    {

        [OperationContract]
        Model.RoomService.TRSpecialRoom[] SearchRSpecialRoom(Model.RoomService.TRSpecialRoom rSpecialRoom);

        [OperationContract]
        Model.RoomService.TRSpecialRoom[] LS_SearchRSpecialRoom(Model.RoomService.TRSpecialRoom rSpecialRoom);

        [OperationContract]
        Model.RoomService.TRSpecialRoom[] QueryRSpecialRoom(Model.RoomService.TRSpecialRoom rSpecialRoom);

        [OperationContract]
        string DeleteRSpecialRoom(Model.RoomService.TRSpecialRoom rSpecialRoom);

        [OperationContract]
        string UpdateRSpecialRoom(Model.RoomService.TRSpecialRoom rSpecialRoom);

        [OperationContract]
        string SaveRSpecialRoom(Model.RoomService.TRSpecialRoom rSpecialRoom);
    }

}
