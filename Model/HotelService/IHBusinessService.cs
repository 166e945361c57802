using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Model.HotelService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(ConfigurationName = "HotelService.IHBusinessService")]
    public interface IHBusinessService
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHBusinessService/SearchHBusiness", ReplyAction = "http://tempuri.org/IHBusinessService/SearchHBusinessResponse")]
        Model.HotelService.THBusiness[] SearchHBusiness(Model.HotelService.THBusiness hBusiness);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHBusinessService/QueryHBusiness", ReplyAction = "http://tempuri.org/IHBusinessService/QueryHBusinessResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryHBusiness(Model.HotelService.THBusiness hBusiness);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHBusinessService/DeleteHBusiness", ReplyAction = "http://tempuri.org/IHBusinessService/DeleteHBusinessResponse")]
        string DeleteHBusiness(Model.HotelService.THBusiness hBusiness);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHBusinessService/UpdateHBusiness", ReplyAction = "http://tempuri.org/IHBusinessService/UpdateHBusinessResponse")]
        string UpdateHBusiness(Model.HotelService.THBusiness hBusiness);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHBusinessService/SaveHBusiness", ReplyAction = "http://tempuri.org/IHBusinessService/SaveHBusinessResponse")]
        string SaveHBusiness(Model.HotelService.THBusiness hBusiness);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHBusinessService/UpdateorAddHBusiness", ReplyAction = "http://tempuri.org/IHBusinessService/UpdateorAddHBusinessResponse")]
        string UpdateorAddHBusiness(Model.HotelService.THBusiness obj);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHBusinessService/QuerySumBusinessReport", ReplyAction = "http://tempuri.org/IHBusinessService/QuerySumBusinessReportResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QuerySumBusinessReport(Model.HotelService.THBusiness hBusiness);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHBusinessService/QuerySumBusiness", ReplyAction = "http://tempuri.org/IHBusinessService/QuerySumBusinessResponse")]
        Model.HotelService.THSumBusiness QuerySumBusiness(Model.HotelService.THBusiness hBusiness);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHBusinessService/QueryDailyAccounts", ReplyAction = "http://tempuri.org/IHBusinessService/QueryDailyAccountsResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryDailyAccounts(Model.HotelService.THBusiness hBusiness);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHBusinessService/SelectAllYear", ReplyAction = "http://tempuri.org/IHBusinessService/SelectAllYearResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SelectAllYear();

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHBusinessService/SelectAllMonth", ReplyAction = "http://tempuri.org/IHBusinessService/SelectAllMonthResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SelectAllMonth();

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHBusinessService/ServerVersion", ReplyAction = "http://tempuri.org/IHBusinessService/ServerVersionResponse")]
        string ServerVersion();

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHBusinessService/QuerySumBusinessForYear", ReplyAction = "http://tempuri.org/IHBusinessService/QuerySumBusinessForYearResponse")]
        Model.HotelService.THBusiness[] QuerySumBusinessForYear(Model.HotelService.THBusiness hBusiness);
    }
}
