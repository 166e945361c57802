namespace Model.WWarehouseService {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WWarehouseService.IWSaleService")]
    public interface IWSaleService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWSaleService/SearchWSale", ReplyAction="http://tempuri.org/IWSaleService/SearchWSaleResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SearchWSale(Model.WWarehouseService.TWSale wSale);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWSaleService/DeleteWSale", ReplyAction="http://tempuri.org/IWSaleService/DeleteWSaleResponse")]
        bool DeleteWSale(Model.WWarehouseService.TWSale wSale);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWSaleService/UpdateWSale", ReplyAction="http://tempuri.org/IWSaleService/UpdateWSaleResponse")]
        bool UpdateWSale(Model.WWarehouseService.TWSale wSale);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWSaleService/SaveWSale", ReplyAction="http://tempuri.org/IWSaleService/SaveWSaleResponse")]
        bool SaveWSale(Model.WWarehouseService.TWSale wSale);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWSaleService/UpdateorAddWSale", ReplyAction="http://tempuri.org/IWSaleService/UpdateorAddWSaleResponse")]
        string UpdateorAddWSale(Model.WWarehouseService.TWSale obj);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWSaleService/SearWSaleByAccount", ReplyAction="http://tempuri.org/IWSaleService/SearWSaleByAccountResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SearWSaleByAccount(Model.WWarehouseService.TwSaleAccount wSaleAccount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWSaleService/SearWSaleTotal", ReplyAction="http://tempuri.org/IWSaleService/SearWSaleTotalResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SearWSaleTotal(Model.WWarehouseService.TWSaleTotal wSaleAccount);
    }
}
