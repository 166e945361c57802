namespace Model.WWarehouseService {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WWarehouseService.IWLossOverflowDetailService")]
    public interface IWLossOverflowDetailService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWLossOverflowDetailService/SearchWLossOverflowDetail", ReplyAction="http://tempuri.org/IWLossOverflowDetailService/SearchWLossOverflowDetailResponse")]
        Model.WWarehouseService.TWLossOverflowDetail[] SearchWLossOverflowDetail(Model.WWarehouseService.TWLossOverflowDetail wLossOverflowDetail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWLossOverflowDetailService/DeleteWLossOverflowDetail", ReplyAction="http://tempuri.org/IWLossOverflowDetailService/DeleteWLossOverflowDetailResponse")]
        bool DeleteWLossOverflowDetail(Model.WWarehouseService.TWLossOverflowDetail wLossOverflowDetail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWLossOverflowDetailService/UpdateWLossOverflowDetail", ReplyAction="http://tempuri.org/IWLossOverflowDetailService/UpdateWLossOverflowDetailResponse")]
        bool UpdateWLossOverflowDetail(Model.WWarehouseService.TWLossOverflowDetail wLossOverflowDetail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWLossOverflowDetailService/SaveWLossOverflowDetail", ReplyAction="http://tempuri.org/IWLossOverflowDetailService/SaveWLossOverflowDetailResponse")]
        bool SaveWLossOverflowDetail(Model.WWarehouseService.TWLossOverflowDetail wLossOverflowDetail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWLossOverflowDetailService/UpdateorAddWLossOverflowDetail", ReplyAction="http://tempuri.org/IWLossOverflowDetailService/UpdateorAddWLossOverflowDetailResponse")]
        string UpdateorAddWLossOverflowDetail(Model.WWarehouseService.TWLossOverflowDetail obj);
    }
}
