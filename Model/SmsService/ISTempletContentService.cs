using System.Collections.Generic;
using System.ServiceModel;
using System.Security.Permissions;
using Model.SmsService;
namespace Model.SmsService
{
    [ServiceContract(ConfigurationName = "SmsService.ISTempletContentService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ISTempletContentService
    {

        [OperationContract]
        Model.SmsService.TSTempletcontent[] SearchSTempletContent(Model.SmsService.TSTempletcontent sTempletcontent);

        [OperationContract]
        System.Collections.Generic.Dictionary<object, object>[] QuerySTempletContent(Model.SmsService.TSTempletcontent sTempletcontent);

        [OperationContract]
        bool DeleteSTempletContent(Model.SmsService.TSTempletcontent sTempletcontent);

        [OperationContract]
        bool UpdateSTempletContent(Model.SmsService.TSTempletcontent sTempletcontent);

        [OperationContract]
        bool SaveSTempletContent(Model.SmsService.TSTempletcontent sTempletcontent);
    }
}
