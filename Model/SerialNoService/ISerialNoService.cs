using System.ServiceModel;
using System.Security.Permissions;
using Model.SerialNoService;
namespace Model.SerialNoService
{
    [ServiceContract(ConfigurationName = "SerialNoService.ISerialNoService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ISerialNoService
    {

        [OperationContract]
        string GetSerialNo(string code);

        [OperationContract]
        string GetBillNo(string code);

        [OperationContract]
        bool UpdateSerial(Model.SerialNoService.THSerial thserial);
    }
}
