using System.Collections.Generic;
using System.ServiceModel;
using System.Security.Permissions;
using Model.SmsService;
namespace Model.SmsService
{
    [ServiceContract(ConfigurationName = "SmsService.ISFieldService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ISFieldService
    {

        [OperationContract]
        Model.SmsService.TSField[] SearchSField(Model.SmsService.TSField sField);

        [OperationContract]
        System.Collections.Generic.Dictionary<object, object>[] QuerySField(Model.SmsService.TSField sField);

        [OperationContract]
        bool DeleteSField(Model.SmsService.TSField sField);

        [OperationContract]
        bool UpdateSField(Model.SmsService.TSField sField);

        [OperationContract]
        bool SaveSField(Model.SmsService.TSField sField);
    }
}
