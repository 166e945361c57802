namespace Model.WWarehouseService {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WWarehouseService.IWGoodsOutDetailService")]
    public interface IWGoodsOutDetailService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsOutDetailService/SearchWGoodsOutDetail", ReplyAction="http://tempuri.org/IWGoodsOutDetailService/SearchWGoodsOutDetailResponse")]
        Model.WWarehouseService.TWGoodsOutDetail[] SearchWGoodsOutDetail(Model.WWarehouseService.TWGoodsOutDetail wGoodsOutDetail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsOutDetailService/DeleteWGoodsOutDetail", ReplyAction="http://tempuri.org/IWGoodsOutDetailService/DeleteWGoodsOutDetailResponse")]
        bool DeleteWGoodsOutDetail(Model.WWarehouseService.TWGoodsOutDetail wGoodsOutDetail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsOutDetailService/UpdateWGoodsOutDetail", ReplyAction="http://tempuri.org/IWGoodsOutDetailService/UpdateWGoodsOutDetailResponse")]
        bool UpdateWGoodsOutDetail(Model.WWarehouseService.TWGoodsOutDetail wGoodsOutDetail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsOutDetailService/SaveWGoodsOutDetail", ReplyAction="http://tempuri.org/IWGoodsOutDetailService/SaveWGoodsOutDetailResponse")]
        bool SaveWGoodsOutDetail(Model.WWarehouseService.TWGoodsOutDetail wGoodsOutDetail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsOutDetailService/UpdateorAddWGoodsOutDetail", ReplyAction="http://tempuri.org/IWGoodsOutDetailService/UpdateorAddWGoodsOutDetailResponse")]
        string UpdateorAddWGoodsOutDetail(Model.WWarehouseService.TWGoodsOutDetail obj);
    }
}
