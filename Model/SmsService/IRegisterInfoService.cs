using System.Collections.Generic;
using System.ServiceModel;
using System.Security.Permissions;
using Model.SmsService;
namespace Model.SmsService
{
    [ServiceContract(ConfigurationName = "SmsService.IRegisterInfoService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IRegisterInfoService
    {

        [OperationContract]
        Model.SmsService.TSRegisterInfo[] SearchSRegisterInfo(Model.SmsService.TSRegisterInfo sRegisterInfo);

        [OperationContract]
        System.Collections.Generic.Dictionary<object, object>[] QuerySRegisterInfo(Model.SmsService.TSRegisterInfo sRegisterInfo);

        [OperationContract]
        bool DeleteSRegisterInfo(Model.SmsService.TSRegisterInfo sRegisterInfo);

        [OperationContract]
        bool UpdateSRegisterInfo(Model.SmsService.TSRegisterInfo sRegisterInfo);

        [OperationContract]
        bool SaveSRegisterInfo(Model.SmsService.TSRegisterInfo sRegisterInfo);
    }
}
