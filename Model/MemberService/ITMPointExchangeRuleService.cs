using System;

namespace Model.MemberService {    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="MemberService.ITMPointExchangeRuleService")]
    public interface ITMPointExchangeRuleService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMPointExchangeRuleService/SearchTMPointExchangeRule", ReplyAction="http://tempuri.org/ITMPointExchangeRuleService/SearchTMPointExchangeRuleResponse")]
        TMPointExchangeRule[] SearchTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMPointExchangeRuleService/QueryTMPointExchangeRule", ReplyAction="http://tempuri.org/ITMPointExchangeRuleService/QueryTMPointExchangeRuleResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMPointExchangeRuleService/DeleteTMPointExchangeRule", ReplyAction="http://tempuri.org/ITMPointExchangeRuleService/DeleteTMPointExchangeRuleResponse")]
        bool DeleteTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMPointExchangeRuleService/UpdateTMPointExchangeRule", ReplyAction="http://tempuri.org/ITMPointExchangeRuleService/UpdateTMPointExchangeRuleResponse")]
        bool UpdateTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMPointExchangeRuleService/SaveTMPointExchangeRule", ReplyAction="http://tempuri.org/ITMPointExchangeRuleService/SaveTMPointExchangeRuleResponse")]
        bool SaveTMPointExchangeRule(TMPointExchangeRule mTMPointExchangeRule);
    }
}
