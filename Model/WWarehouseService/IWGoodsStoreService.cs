namespace Model.WWarehouseService {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WWarehouseService.IWGoodsStoreService")]
    public interface IWGoodsStoreService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsStoreService/SearchWGoodsStore", ReplyAction="http://tempuri.org/IWGoodsStoreService/SearchWGoodsStoreResponse")]
        Model.WWarehouseService.TWGoodsStore[] SearchWGoodsStore(Model.WWarehouseService.TWGoodsStore wGoodsStore);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsStoreService/QueryWGoodsStore", ReplyAction="http://tempuri.org/IWGoodsStoreService/QueryWGoodsStoreResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryWGoodsStore(Model.WWarehouseService.TWGoodsStore wGoodsStore);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsStoreService/DeleteWGoodsStore", ReplyAction="http://tempuri.org/IWGoodsStoreService/DeleteWGoodsStoreResponse")]
        bool DeleteWGoodsStore(Model.WWarehouseService.TWGoodsStore wGoodsStore);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsStoreService/UpdateWGoodsStore", ReplyAction="http://tempuri.org/IWGoodsStoreService/UpdateWGoodsStoreResponse")]
        bool UpdateWGoodsStore(Model.WWarehouseService.TWGoodsStore wGoodsStore);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsStoreService/SaveWGoodsStore", ReplyAction="http://tempuri.org/IWGoodsStoreService/SaveWGoodsStoreResponse")]
        bool SaveWGoodsStore(Model.WWarehouseService.TWGoodsStore wGoodsStore);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsStoreService/UpdateorAddWGoodsStore", ReplyAction="http://tempuri.org/IWGoodsStoreService/UpdateorAddWGoodsStoreResponse")]
        string UpdateorAddWGoodsStore(Model.WWarehouseService.TWGoodsStore obj);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsStoreService/QueryInventoryAlarm", ReplyAction="http://tempuri.org/IWGoodsStoreService/QueryInventoryAlarmResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryInventoryAlarm(Model.WWarehouseService.TWGoodsStore wGoodsStore);
    }
}
