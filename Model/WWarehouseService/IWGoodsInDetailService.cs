namespace Model.WWarehouseService {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WWarehouseService.IWGoodsInDetailService")]
    public interface IWGoodsInDetailService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsInDetailService/SearchWGoodsInDetail", ReplyAction="http://tempuri.org/IWGoodsInDetailService/SearchWGoodsInDetailResponse")]
        Model.WWarehouseService.TWGoodsInDetail[] SearchWGoodsInDetail(Model.WWarehouseService.TWGoodsInDetail wGoodsInDetail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsInDetailService/DeleteWGoodsInDetail", ReplyAction="http://tempuri.org/IWGoodsInDetailService/DeleteWGoodsInDetailResponse")]
        bool DeleteWGoodsInDetail(Model.WWarehouseService.TWGoodsInDetail wGoodsInDetail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsInDetailService/UpdateWGoodsInDetail", ReplyAction="http://tempuri.org/IWGoodsInDetailService/UpdateWGoodsInDetailResponse")]
        bool UpdateWGoodsInDetail(Model.WWarehouseService.TWGoodsInDetail wGoodsInDetail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsInDetailService/SaveWGoodsInDetail", ReplyAction="http://tempuri.org/IWGoodsInDetailService/SaveWGoodsInDetailResponse")]
        bool SaveWGoodsInDetail(Model.WWarehouseService.TWGoodsInDetail wGoodsInDetail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWGoodsInDetailService/UpdateorAddWGoodsInDetail", ReplyAction="http://tempuri.org/IWGoodsInDetailService/UpdateorAddWGoodsInDetailResponse")]
        string UpdateorAddWGoodsInDetail(Model.WWarehouseService.TWGoodsInDetail obj);
    }
}
