namespace Model.RoomService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RoomService.IRRoomStateLogService")]
    public interface IRRoomStateLogService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomStateLogService/SearchRRoomStateLogPage", ReplyAction="http://tempuri.org/IRRoomStateLogService/SearchRRoomStateLogPageResponse")]
        PageOfTRRoomStateLogG1akbdYz SearchRRoomStateLogPage(TRRoomStateLog rRoomStateLog, PageUtil pageUtil);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomStateLogService/SearchRRoomStateLog", ReplyAction="http://tempuri.org/IRRoomStateLogService/SearchRRoomStateLogResponse")]
        TRRoomStateLog[] SearchRRoomStateLog(TRRoomStateLog rRoomStateLog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomStateLogService/QueryRRoomStateLog", ReplyAction="http://tempuri.org/IRRoomStateLogService/QueryRRoomStateLogResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryRRoomStateLog(TRRoomStateLog rRoomStateLog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomStateLogService/DeleteRRoomStateLog", ReplyAction="http://tempuri.org/IRRoomStateLogService/DeleteRRoomStateLogResponse")]
        string DeleteRRoomStateLog(TRRoomStateLog rRoomStateLog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomStateLogService/UpdateRRoomStateLog", ReplyAction="http://tempuri.org/IRRoomStateLogService/UpdateRRoomStateLogResponse")]
        string UpdateRRoomStateLog(TRRoomStateLog rRoomStateLog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomStateLogService/SaveRRoomStateLog", ReplyAction="http://tempuri.org/IRRoomStateLogService/SaveRRoomStateLogResponse")]
        string SaveRRoomStateLog(TRRoomStateLog rRoomStateLog);
    }
}
