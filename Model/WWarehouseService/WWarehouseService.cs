namespace Model.WWarehouseService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WWarehouseService.IWSupplierService")]
    public interface IWSupplierService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWSupplierService/SearchWSupplier", ReplyAction="http://tempuri.org/IWSupplierService/SearchWSupplierResponse")]
        TWSupplier[] SearchWSupplier(TWSupplier wSupplier);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWSupplierService/SaveWSupplier", ReplyAction="http://tempuri.org/IWSupplierService/SaveWSupplierResponse")]
        bool SaveWSupplier(TWSupplier wSupplier);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWSupplierService/UpdateWSupplier", ReplyAction="http://tempuri.org/IWSupplierService/UpdateWSupplierResponse")]
        bool UpdateWSupplier(TWSupplier wSupplier);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWSupplierService/DeleteWSupplier", ReplyAction="http://tempuri.org/IWSupplierService/DeleteWSupplierResponse")]
        bool DeleteWSupplier(TWSupplier wSupplier);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWSupplierService/UpdateorAddWSupplier", ReplyAction="http://tempuri.org/IWSupplierService/UpdateorAddWSupplierResponse")]
        string UpdateorAddWSupplier(TWSupplier obj, TWSupplierSchedule wSS);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWSupplierService/QueryWSupplier", ReplyAction="http://tempuri.org/IWSupplierService/QueryWSupplierResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryWSupplier(TWSupplier wSupplier);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WWarehouseService.IWUnitAccountService")]
    public interface IWUnitAccountService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWUnitAccountService/SearchWUnitAccount", ReplyAction="http://tempuri.org/IWUnitAccountService/SearchWUnitAccountResponse")]
        TWUnitAccount[] SearchWUnitAccount(TWUnitAccount wUnitAccount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWUnitAccountService/SelectTWAccountsPayable", ReplyAction="http://tempuri.org/IWUnitAccountService/SelectTWAccountsPayableResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SelectTWAccountsPayable(TWUnitAccount wUnitAccount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWUnitAccountService/SelectTWUnitAccountDetail", ReplyAction="http://tempuri.org/IWUnitAccountService/SelectTWUnitAccountDetailResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SelectTWUnitAccountDetail(TWUnitAccount wUnitAccount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWUnitAccountService/DeleteWUnitAccount", ReplyAction="http://tempuri.org/IWUnitAccountService/DeleteWUnitAccountResponse")]
        bool DeleteWUnitAccount(TWUnitAccount wUnitAccount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWUnitAccountService/UpdateWUnitAccount", ReplyAction="http://tempuri.org/IWUnitAccountService/UpdateWUnitAccountResponse")]
        bool UpdateWUnitAccount(TWUnitAccount wUnitAccount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWUnitAccountService/SaveWUnitAccount", ReplyAction="http://tempuri.org/IWUnitAccountService/SaveWUnitAccountResponse")]
        bool SaveWUnitAccount(TWUnitAccount wUnitAccount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWUnitAccountService/UpdateorAddWUnitAccount", ReplyAction="http://tempuri.org/IWUnitAccountService/UpdateorAddWUnitAccountResponse")]
        string UpdateorAddWUnitAccount(TWUnitAccount obj);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WWarehouseService.IWWarehouseService")]
    public interface IWWarehouseService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWWarehouseService/SearchWWarehouse", ReplyAction="http://tempuri.org/IWWarehouseService/SearchWWarehouseResponse")]
        TWWarehouse[] SearchWWarehouse(TWWarehouse wwarehouse);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWWarehouseService/QueryWWarehouse", ReplyAction="http://tempuri.org/IWWarehouseService/QueryWWarehouseResponse")]
        System.Collections.Generic.Dictionary<string, object>[] QueryWWarehouse(TWWarehouse wwarehouse);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWWarehouseService/SaveWWarehouse", ReplyAction="http://tempuri.org/IWWarehouseService/SaveWWarehouseResponse")]
        bool SaveWWarehouse(TWWarehouse wwarehouse);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWWarehouseService/UpdateWWarehouse", ReplyAction="http://tempuri.org/IWWarehouseService/UpdateWWarehouseResponse")]
        bool UpdateWWarehouse(TWWarehouse wwarehouse);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWWarehouseService/DeleteWWarehouse", ReplyAction="http://tempuri.org/IWWarehouseService/DeleteWWarehouseResponse")]
        string DeleteWWarehouse(TWWarehouse wwarehouse);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWWarehouseService/UpdateorAddWWarehouse", ReplyAction="http://tempuri.org/IWWarehouseService/UpdateorAddWWarehouseResponse")]
        string UpdateorAddWWarehouse(TWWarehouse obj);
    }
}
