namespace Model.MemberService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="MemberService.ITMChangeCardLogService")]
    public interface ITMChangeCardLogService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMChangeCardLogService/SearchTMChangeCardLog", ReplyAction="http://tempuri.org/ITMChangeCardLogService/SearchTMChangeCardLogResponse")]
        TMChangeCardLog[] SearchTMChangeCardLog(TMChangeCardLog mTmChangeCardLog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMChangeCardLogService/QueryTMChangeCardLog", ReplyAction="http://tempuri.org/ITMChangeCardLogService/QueryTMChangeCardLogResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryTMChangeCardLog(TMChangeCardLog mTmChangeCardLog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMChangeCardLogService/DeleteTMChangeCardLog", ReplyAction="http://tempuri.org/ITMChangeCardLogService/DeleteTMChangeCardLogResponse")]
        bool DeleteTMChangeCardLog(TMChangeCardLog mTmChangeCardLog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMChangeCardLogService/UpdateTMChangeCardLog", ReplyAction="http://tempuri.org/ITMChangeCardLogService/UpdateTMChangeCardLogResponse")]
        bool UpdateTMChangeCardLog(TMChangeCardLog mTmChangeCardLog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMChangeCardLogService/SaveTMChangeCardLog", ReplyAction="http://tempuri.org/ITMChangeCardLogService/SaveTMChangeCardLogResponse")]
        bool SaveTMChangeCardLog(TMChangeCardLog mTmChangeCardLog);
    }
}
