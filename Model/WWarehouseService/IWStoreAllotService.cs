namespace Model.WWarehouseService {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WWarehouseService.IWStoreAllotService")]
    public interface IWStoreAllotService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWStoreAllotService/SearchWStoreAllot", ReplyAction="http://tempuri.org/IWStoreAllotService/SearchWStoreAllotResponse")]
        Model.WWarehouseService.TWStoreAllot[] SearchWStoreAllot(Model.WWarehouseService.TWStoreAllot wStoreAllot);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWStoreAllotService/DeleteWStoreAllot", ReplyAction="http://tempuri.org/IWStoreAllotService/DeleteWStoreAllotResponse")]
        bool DeleteWStoreAllot(Model.WWarehouseService.TWStoreAllot wStoreAllot);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWStoreAllotService/UpdateWStoreAllot", ReplyAction="http://tempuri.org/IWStoreAllotService/UpdateWStoreAllotResponse")]
        bool UpdateWStoreAllot(Model.WWarehouseService.TWStoreAllot wStoreAllot);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWStoreAllotService/SaveWStoreAllot", ReplyAction="http://tempuri.org/IWStoreAllotService/SaveWStoreAllotResponse")]
        string SaveWStoreAllot(Model.WWarehouseService.TWStoreAllot wStoreAllot, Model.WWarehouseService.TWAllotDetail[] wAllotDetail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWStoreAllotService/UpdateorAddWStoreAllot", ReplyAction="http://tempuri.org/IWStoreAllotService/UpdateorAddWStoreAllotResponse")]
        string UpdateorAddWStoreAllot(Model.WWarehouseService.TWStoreAllot obj);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWStoreAllotService/QueryWStoreAllot", ReplyAction="http://tempuri.org/IWStoreAllotService/QueryWStoreAllotResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryWStoreAllot(Model.WWarehouseService.TWStoreAllot wStoreAllot);
    }
}
