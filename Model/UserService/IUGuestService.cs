using System.Collections.Generic;
using System.ServiceModel;
using System.Security.Permissions;
using Model.UserService;
namespace Model.UserService
{
    [ServiceContract(ConfigurationName = "UserService.IUGuestService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IUGuestService
    {

        [OperationContract]
        Model.UserService.TUGuest[] SearchUGuest(Model.UserService.TUGuest uGuest);

        [OperationContract]
        PageOfTUGuestn3ZdZiqW SearchCheckInUGuest(Model.UserService.TUGuest uGuest, PageUtil pageUtil);

        [OperationContract]
        PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj SearchCheckInUGuestInfo(System.Collections.Generic.Dictionary<object, object> uGuest, PageUtil pageUtil);

        [OperationContract]
        System.Collections.Generic.Dictionary<object, object>[] QueryUGuest(Model.UserService.TUGuest uGuest);

        [OperationContract]
        bool DeleteUGuest(Model.UserService.TUGuest uGuest);

        [OperationContract]
        bool UpdateUGuest(Model.UserService.TUGuest uGuest,string orderNo,bool isEdit);

        [OperationContract]
        bool SaveUGuest(Model.UserService.TUGuest uGuest);

        [OperationContract]
        PageOfTUGuestn3ZdZiqW SearchUGuestPage(Model.UserService.TUGuest uGuest, PageUtil pageUtil);
    }
}
