namespace Model.WWarehouseService {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WWarehouseService.IWAllotDetailService")]
    public interface IWAllotDetailService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWAllotDetailService/SearchWAllotDetail", ReplyAction="http://tempuri.org/IWAllotDetailService/SearchWAllotDetailResponse")]
        Model.WWarehouseService.TWAllotDetail[] SearchWAllotDetail(Model.WWarehouseService.TWAllotDetail wAllotDetail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWAllotDetailService/DeleteWAllotDetail", ReplyAction="http://tempuri.org/IWAllotDetailService/DeleteWAllotDetailResponse")]
        bool DeleteWAllotDetail(Model.WWarehouseService.TWAllotDetail wAllotDetail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWAllotDetailService/UpdateWAllotDetail", ReplyAction="http://tempuri.org/IWAllotDetailService/UpdateWAllotDetailResponse")]
        bool UpdateWAllotDetail(Model.WWarehouseService.TWAllotDetail wAllotDetail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWAllotDetailService/SaveWAllotDetail", ReplyAction="http://tempuri.org/IWAllotDetailService/SaveWAllotDetailResponse")]
        bool SaveWAllotDetail(Model.WWarehouseService.TWAllotDetail wAllotDetail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWAllotDetailService/UpdateorAddWAllotDetail", ReplyAction="http://tempuri.org/IWAllotDetailService/UpdateorAddWAllotDetailResponse")]
        string UpdateorAddWAllotDetail(Model.WWarehouseService.TWAllotDetail obj);
    }
}
