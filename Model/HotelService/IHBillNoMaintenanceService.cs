using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Model.HotelService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(ConfigurationName = "HotelService.IHBillNoMaintenanceService")]
    public interface IHBillNoMaintenanceService
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHBillNoMaintenanceService/SearchHBillNoMaintenance", ReplyAction = "http://tempuri.org/IHBillNoMaintenanceService/SearchHBillNoMaintenanceResponse")]
        Model.HotelService.THBillNoMaintenance[] SearchHBillNoMaintenance(Model.HotelService.THBillNoMaintenance hBillNoMaintenance);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHBillNoMaintenanceService/QueryHBillNoMaintenance", ReplyAction = "http://tempuri.org/IHBillNoMaintenanceService/QueryHBillNoMaintenanceResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryHBillNoMaintenance(Model.HotelService.THBillNoMaintenance hBillNoMaintenance);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHBillNoMaintenanceService/SaveHBillNoMaintenance", ReplyAction = "http://tempuri.org/IHBillNoMaintenanceService/SaveHBillNoMaintenanceResponse")]
        bool SaveHBillNoMaintenance(Model.HotelService.THBillNoMaintenance hBillNoMaintenance);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHBillNoMaintenanceService/UpdateHBillNoMaintenance", ReplyAction = "http://tempuri.org/IHBillNoMaintenanceService/UpdateHBillNoMaintenanceResponse")]
        bool UpdateHBillNoMaintenance(Model.HotelService.THBillNoMaintenance hBillNoMaintenance);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHBillNoMaintenanceService/DeleteHBillNoMaintenance", ReplyAction = "http://tempuri.org/IHBillNoMaintenanceService/DeleteHBillNoMaintenanceResponse")]
        string DeleteHBillNoMaintenance(Model.HotelService.THBillNoMaintenance hBillNoMaintenance);
    }
}
