using System;

namespace Model.MemberService {    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="MemberService.ITMStoreValueModeService")]
    public interface ITMStoreValueModeService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMStoreValueModeService/SearchTMStoreValueMode", ReplyAction="http://tempuri.org/ITMStoreValueModeService/SearchTMStoreValueModeResponse")]
        TMStoreValueMode[] SearchTMStoreValueMode(TMStoreValueMode mTMStoreValueMode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMStoreValueModeService/QueryTMStoreValueMode", ReplyAction="http://tempuri.org/ITMStoreValueModeService/QueryTMStoreValueModeResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryTMStoreValueMode(TMStoreValueMode mTMStoreValueMode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMStoreValueModeService/DeleteTMStoreValueMode", ReplyAction="http://tempuri.org/ITMStoreValueModeService/DeleteTMStoreValueModeResponse")]
        bool DeleteTMStoreValueMode(TMStoreValueMode mTMStoreValueMode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMStoreValueModeService/UpdateTMStoreValueMode", ReplyAction="http://tempuri.org/ITMStoreValueModeService/UpdateTMStoreValueModeResponse")]
        bool UpdateTMStoreValueMode(TMStoreValueMode mTMStoreValueMode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMStoreValueModeService/SaveTMStoreValueMode", ReplyAction="http://tempuri.org/ITMStoreValueModeService/SaveTMStoreValueModeResponse")]
        bool SaveTMStoreValueMode(TMStoreValueMode mTMStoreValueMode);
    }
}
