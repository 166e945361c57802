using System.ServiceModel;
using System.Security.Permissions;
using Model.UpdateService;
namespace Model.UpdateService
{
    [ServiceContract(ConfigurationName = "UpdateService.IUpdateService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IUpdateService
    {

        [OperationContract]
        bool IsUpdate();

        [OperationContract]
        bool HasDownloadPacket();

        [OperationContract]
        bool HasUpdateForS();

        [OperationContract]
        bool HasUpdateForC(string cVersionNo);

        [OperationContract]
        void StartUpdateExe();

        [OperationContract]
        void DownLoadPacket();
    }
}
