namespace Model.WWarehouseService {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WWarehouseService.IWLossOverflowService")]
    public interface IWLossOverflowService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWLossOverflowService/SearchWLossOverflow", ReplyAction="http://tempuri.org/IWLossOverflowService/SearchWLossOverflowResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SearchWLossOverflow(Model.WWarehouseService.TWLossOverflow wLossOverflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWLossOverflowService/QueryWLossOverflow", ReplyAction="http://tempuri.org/IWLossOverflowService/QueryWLossOverflowResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryWLossOverflow(Model.WWarehouseService.TWLossOverflow wLossOverflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWLossOverflowService/DeleteWLossOverflow", ReplyAction="http://tempuri.org/IWLossOverflowService/DeleteWLossOverflowResponse")]
        bool DeleteWLossOverflow(Model.WWarehouseService.TWLossOverflow wLossOverflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWLossOverflowService/UpdateWLossOverflow", ReplyAction="http://tempuri.org/IWLossOverflowService/UpdateWLossOverflowResponse")]
        bool UpdateWLossOverflow(Model.WWarehouseService.TWLossOverflow wLossOverflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWLossOverflowService/SaveWLossOverflow", ReplyAction="http://tempuri.org/IWLossOverflowService/SaveWLossOverflowResponse")]
        bool SaveWLossOverflow(Model.WWarehouseService.TWLossOverflow wLossOverflow, Model.WWarehouseService.TWLossOverflowDetail[] wLossOverflowDetail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWLossOverflowService/UpdateorAddWLossOverflow", ReplyAction="http://tempuri.org/IWLossOverflowService/UpdateorAddWLossOverflowResponse")]
        string UpdateorAddWLossOverflow(Model.WWarehouseService.TWLossOverflow obj);
    }
}
