using System.ServiceModel;
using System.Security.Permissions;
namespace Model.UserService
{
    [ServiceContract(ConfigurationName = "UserService.ISetLinkService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ISetLinkService
    {

        [OperationContract]
        bool ExistSessionId(string sessionId);
    }
}
