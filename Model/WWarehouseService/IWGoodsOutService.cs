namespace Model.WWarehouseService {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WWarehouseService.IWGoodsOutService")]
    public interface IWGoodsOutService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsOutService/SearchWGoodsOut", ReplyAction="http://tempuri.org/IWGoodsOutService/SearchWGoodsOutResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SearchWGoodsOut(Model.WWarehouseService.TWGoodsOut wGoodsOut);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsOutService/QueryWGoodsOut", ReplyAction="http://tempuri.org/IWGoodsOutService/QueryWGoodsOutResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryWGoodsOut(Model.WWarehouseService.TWGoodsOut wGoodsOut);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsOutService/DeleteWGoodsOut", ReplyAction="http://tempuri.org/IWGoodsOutService/DeleteWGoodsOutResponse")]
        bool DeleteWGoodsOut(Model.WWarehouseService.TWGoodsOut wGoodsOut);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsOutService/UpdateWGoodsOut", ReplyAction="http://tempuri.org/IWGoodsOutService/UpdateWGoodsOutResponse")]
        bool UpdateWGoodsOut(Model.WWarehouseService.TWGoodsOut wGoodsOut);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsOutService/SaveWGoodsOut", ReplyAction="http://tempuri.org/IWGoodsOutService/SaveWGoodsOutResponse")]
        bool SaveWGoodsOut(Model.WWarehouseService.TWGoodsOut wGoodsOut, Model.WWarehouseService.TWGoodsOutDetail[] wGoodsOutDetail, Model.WWarehouseService.TWUnitAccount wUnitAccount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsOutService/UpdateorAddWGoodsOut", ReplyAction="http://tempuri.org/IWGoodsOutService/UpdateorAddWGoodsOutResponse")]
        string UpdateorAddWGoodsOut(Model.WWarehouseService.TWGoodsOut obj);
    }
}
