namespace Model.WWarehouseService {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WWarehouseService.IWGoodsInService")]
    public interface IWGoodsInService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsInService/SearchWGoodsIn", ReplyAction="http://tempuri.org/IWGoodsInService/SearchWGoodsInResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SearchWGoodsIn(Model.WWarehouseService.TWGoodsIn wGoodsIn);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsInService/QueryWGoodsIn", ReplyAction="http://tempuri.org/IWGoodsInService/QueryWGoodsInResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryWGoodsIn(Model.WWarehouseService.TWGoodsIn wGoodsIn);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsInService/DeleteWGoodsIn", ReplyAction="http://tempuri.org/IWGoodsInService/DeleteWGoodsInResponse")]
        bool DeleteWGoodsIn(Model.WWarehouseService.TWGoodsIn wGoodsIn);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsInService/UpdateWGoodsIn", ReplyAction="http://tempuri.org/IWGoodsInService/UpdateWGoodsInResponse")]
        bool UpdateWGoodsIn(Model.WWarehouseService.TWGoodsIn wGoodsIn);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsInService/SaveWGoodsIn", ReplyAction="http://tempuri.org/IWGoodsInService/SaveWGoodsInResponse")]
        bool SaveWGoodsIn(Model.WWarehouseService.TWGoodsIn wGoodsIn, Model.WWarehouseService.TWGoodsInDetail[] wGoodsInDetail, Model.WWarehouseService.TWUnitAccount wUnitAccount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsInService/UpdateorAddWGoodsIn", ReplyAction="http://tempuri.org/IWGoodsInService/UpdateorAddWGoodsInResponse")]
        string UpdateorAddWGoodsIn(Model.WWarehouseService.TWGoodsIn obj);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsInService/SearchWGoodsIn_begin", ReplyAction="http://tempuri.org/IWGoodsInService/SearchWGoodsIn_beginResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SearchWGoodsIn_begin(Model.WWarehouseService.TWGoodsInDetail wGoodsInDetail);
    }
}
