namespace Model.WWarehouseService {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WWarehouseService.IWGoodsCategoryService")]
    public interface IWGoodsCategoryService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsCategoryService/SearchWGoodsCategory", ReplyAction="http://tempuri.org/IWGoodsCategoryService/SearchWGoodsCategoryResponse")]
        Model.WWarehouseService.TWGoodsCategory[] SearchWGoodsCategory(Model.WWarehouseService.TWGoodsCategory wGoodsCategory);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsCategoryService/SaveWGoodsCategory", ReplyAction="http://tempuri.org/IWGoodsCategoryService/SaveWGoodsCategoryResponse")]
        bool SaveWGoodsCategory(Model.WWarehouseService.TWGoodsCategory wGoodsCategory);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsCategoryService/UpdateWGoodsCategory", ReplyAction="http://tempuri.org/IWGoodsCategoryService/UpdateWGoodsCategoryResponse")]
        bool UpdateWGoodsCategory(Model.WWarehouseService.TWGoodsCategory wGoodsCategory);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsCategoryService/DeleteWGoodsCategory", ReplyAction="http://tempuri.org/IWGoodsCategoryService/DeleteWGoodsCategoryResponse")]
        string DeleteWGoodsCategory(Model.WWarehouseService.TWGoodsCategory wGoodsCategory);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsCategoryService/UpdateorAddWGoodsCategory", ReplyAction="http://tempuri.org/IWGoodsCategoryService/UpdateorAddWGoodsCategoryResponse")]
        string UpdateorAddWGoodsCategory(Model.WWarehouseService.TWGoodsCategory obj);
    }
}
