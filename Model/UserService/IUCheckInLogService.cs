using System.Collections.Generic;
using System.ServiceModel;
using System.Security.Permissions;
using Model.UserService;
namespace Model.UserService
{
    [ServiceContract(ConfigurationName = "UserService.IUCheckInLogService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IUCheckInLogService
    {

        [OperationContract]
        PageOfTUCheckInLogn3ZdZiqW SearchUCheckInLog(Model.UserService.TUCheckInLog uCheckInLog, Model.HotelService.PageUtil pageUtil);

        [OperationContract]
        string DeleteUCheckInLog(Model.UserService.TUCheckInLog uCheckInLog);

        [OperationContract]
        string UpdateorAddUCheckInLog(Model.UserService.TUCheckInLog uCheckInLog);

        [OperationContract]
        System.Collections.Generic.Dictionary<object, object>[] QueryUCheckInLog(Model.UserService.TUCheckInLog uCheckInLog);

        [OperationContract]
        bool SaveUCheckInLog(Model.UserService.TUCheckInLog uCheckInLog);
    }
}
