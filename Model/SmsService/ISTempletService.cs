using System.Collections.Generic;
using System.ServiceModel;
using System.Security.Permissions;
using Model.SmsService;
namespace Model.SmsService
{
    [ServiceContract(ConfigurationName = "SmsService.ISTempletService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ISTempletService
    {

        [OperationContract]
        Model.SmsService.TSTemplet[] SearchSTemplet(Model.SmsService.TSTemplet sTemplet);

        [OperationContract]
        System.Collections.Generic.Dictionary<object, object>[] QuerySTemplet(Model.SmsService.TSTemplet sTemplet);

        [OperationContract]
        bool DeleteSTemplet(Model.SmsService.TSTemplet sTemplet);

        [OperationContract]
        bool UpdateSTemplet(Model.SmsService.TSTemplet sTemplet);

        [OperationContract]
        bool SaveSTemplet(Model.SmsService.TSTemplet sTemplet);
    }
}
