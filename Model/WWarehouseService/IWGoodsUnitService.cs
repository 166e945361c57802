namespace Model.WWarehouseService {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WWarehouseService.IWGoodsUnitService")]
    public interface IWGoodsUnitService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsUnitService/SearchWGoodsUnit", ReplyAction="http://tempuri.org/IWGoodsUnitService/SearchWGoodsUnitResponse")]
        Model.WWarehouseService.TWGoodsUnit[] SearchWGoodsUnit(Model.WWarehouseService.TWGoodsUnit wGoodsUnit);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsUnitService/SaveWGoodsUnit", ReplyAction="http://tempuri.org/IWGoodsUnitService/SaveWGoodsUnitResponse")]
        bool SaveWGoodsUnit(Model.WWarehouseService.TWGoodsUnit wGoodsUnit);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsUnitService/UpdateWGoodsUnit", ReplyAction="http://tempuri.org/IWGoodsUnitService/UpdateWGoodsUnitResponse")]
        bool UpdateWGoodsUnit(Model.WWarehouseService.TWGoodsUnit wGoodsUnit);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsUnitService/DeleteWGoodsUnit", ReplyAction="http://tempuri.org/IWGoodsUnitService/DeleteWGoodsUnitResponse")]
        bool DeleteWGoodsUnit(Model.WWarehouseService.TWGoodsUnit wGoodsUnit);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsUnitService/UpdateorAddWGoodsUnit", ReplyAction="http://tempuri.org/IWGoodsUnitService/UpdateorAddWGoodsUnitResponse")]
        string UpdateorAddWGoodsUnit(Model.WWarehouseService.TWGoodsUnit obj);
    }
}
