namespace Model.RoomService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RoomService.IRAnomalyService")]
    public interface IRAnomalyService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRAnomalyService/SearchRAnomaly", ReplyAction="http://tempuri.org/IRAnomalyService/SearchRAnomalyResponse")]
        TRAnomaly[] SearchRAnomaly(TRAnomaly rAnomaly);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRAnomalyService/QueryRAnomaly", ReplyAction="http://tempuri.org/IRAnomalyService/QueryRAnomalyResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryRAnomaly(TRAnomaly rAnomaly);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRAnomalyService/DeleteRAnomaly", ReplyAction="http://tempuri.org/IRAnomalyService/DeleteRAnomalyResponse")]
        string DeleteRAnomaly(TRAnomaly rAnomaly);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRAnomalyService/UpdateRAnomaly", ReplyAction="http://tempuri.org/IRAnomalyService/UpdateRAnomalyResponse")]
        string UpdateRAnomaly(TRAnomaly rAnomaly);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRAnomalyService/SaveRAnomaly", ReplyAction="http://tempuri.org/IRAnomalyService/SaveRAnomalyResponse")]
        long SaveRAnomaly(TRAnomaly rAnomaly);
    }
}
