using System.Collections.Generic;
using System.ServiceModel;
using System.Security.Permissions;
using Model.SmsService;
namespace Model.SmsService
{
    [ServiceContract(ConfigurationName = "SmsService.ISQueueService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ISQueueService
    {

        [OperationContract]
        PageOfTSQueue7jXc6ZlT SearchSQueue(TSQueue sQueue, PageUtil pageUtil);

        [OperationContract]
        System.Collections.Generic.Dictionary<object, object>[] QuerySQueue(Model.SmsService.TSQueue sQueue);

        [OperationContract]
        bool DeleteSQueue(Model.SmsService.TSQueue sQueue);

        [OperationContract]
        bool UpdateSQueue(Model.SmsService.TSQueue sQueue);

        [OperationContract]
        bool SaveSQueue(Model.SmsService.TSQueue sQueue);

        [OperationContract]
        void SendSmsAngin(Model.SmsService.TSQueue tsQueue);

        [OperationContract]
        Model.HotelService.THHotel[] SeachHotelSign(Model.HotelService.THHotel hHotel);

        [OperationContract]
        bool UpdateHotelSign(Model.HotelService.THHotel hHotel);
    }
}
