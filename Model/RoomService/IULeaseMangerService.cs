using System.Collections.Generic;
using System.ServiceModel;
using System.Security.Permissions;
using Model.RoomService;

namespace Model.RoomService
{
    [ServiceContract(ConfigurationName = "RoomService.IULeaseMangerService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IULeaseMangerService
    {

        [OperationContract]
        Model.RoomService.TULeaseManger[] SearchULeaseManger(Model.RoomService.TULeaseManger uLeaseManger);

        [OperationContract]
        System.Collections.Generic.Dictionary<object, object>[] QueryULeaseManger(Model.RoomService.TULeaseManger uLeaseManger);

        [OperationContract]
        string DeleteULeaseManger(Model.RoomService.TULeaseManger uLeaseManger);

        [OperationContract]
        string UpdateULeaseManger(Model.RoomService.TULeaseManger uLeaseManger);

        [OperationContract]
        string SaveULeaseManger(Model.RoomService.TULeaseManger uLeaseManger);

        [OperationContract]
        string UpdateorAddULeaseManger(Model.RoomService.TULeaseManger obj);

    }


}
