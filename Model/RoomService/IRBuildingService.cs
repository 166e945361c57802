namespace Model.RoomService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RoomService.IRBuildingService")]
    public interface IRBuildingService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRBuildingService/SearchRBuilding", ReplyAction="http://tempuri.org/IRBuildingService/SearchRBuildingResponse")]
        TRBuilding[] SearchRBuilding(TRBuilding rBuilding);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRBuildingService/QueryRBuilding", ReplyAction="http://tempuri.org/IRBuildingService/QueryRBuildingResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryRBuilding(TRBuilding rBuilding);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRBuildingService/DeleteRBuilding", ReplyAction="http://tempuri.org/IRBuildingService/DeleteRBuildingResponse")]
        string DeleteRBuilding(TRBuilding rBuilding);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRBuildingService/UpdateRBuilding", ReplyAction="http://tempuri.org/IRBuildingService/UpdateRBuildingResponse")]
        string UpdateRBuilding(TRBuilding rBuilding);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRBuildingService/SaveRBuilding", ReplyAction="http://tempuri.org/IRBuildingService/SaveRBuildingResponse")]
        string SaveRBuilding(TRBuilding rBuilding);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRBuildingService/UpdateorAddRBuilding", ReplyAction="http://tempuri.org/IRBuildingService/UpdateorAddRBuildingResponse")]
        string UpdateorAddRBuilding(TRBuilding obj);
    }
}
