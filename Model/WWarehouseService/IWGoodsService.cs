namespace Model.WWarehouseService {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WWarehouseService.IWGoodsService")]
    public interface IWGoodsService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsService/SearchWGoods", ReplyAction="http://tempuri.org/IWGoodsService/SearchWGoodsResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SearchWGoods(Model.WWarehouseService.TWGoods wGoods);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsService/SearchTWGoods", ReplyAction="http://tempuri.org/IWGoodsService/SearchTWGoodsResponse")]
        Model.WWarehouseService.TWGoods[] SearchTWGoods(Model.WWarehouseService.TWGoods wGoods);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsService/DeleteWGoods", ReplyAction="http://tempuri.org/IWGoodsService/DeleteWGoodsResponse")]
        bool DeleteWGoods(Model.WWarehouseService.TWGoods wGoods);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsService/UpdateWGoods", ReplyAction="http://tempuri.org/IWGoodsService/UpdateWGoodsResponse")]
        bool UpdateWGoods(Model.WWarehouseService.TWGoods wGoods);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsService/SaveWGoods", ReplyAction="http://tempuri.org/IWGoodsService/SaveWGoodsResponse")]
        bool SaveWGoods(Model.WWarehouseService.TWGoods wGoods);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsService/UpdateorAddWGoods", ReplyAction="http://tempuri.org/IWGoodsService/UpdateorAddWGoodsResponse")]
        string UpdateorAddWGoods(Model.WWarehouseService.TWGoods obj);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsService/SaveWGoods_in", ReplyAction="http://tempuri.org/IWGoodsService/SaveWGoods_inResponse")]
        string SaveWGoods_in(Model.WWarehouseService.TWGoods wGoods, Model.WWarehouseService.TWGoodsIn wGoodsIn, Model.WWarehouseService.TWGoodsInDetail[] wGoodsInDetail, Model.WWarehouseService.TWUnitAccount wUnitAccount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsService/SelectTWGoodsStore", ReplyAction="http://tempuri.org/IWGoodsService/SelectTWGoodsStoreResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SelectTWGoodsStore(Model.WWarehouseService.TWGoods wGoods);
    }
}
