namespace Model.RoomService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RoomService.IRRoomHourService")]
    public interface IRRoomHourService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomHourService/SaveRHourRoom", ReplyAction="http://tempuri.org/IRRoomHourService/SaveRHourRoomResponse")]
        string SaveRHourRoom(TRHourRoom trHourRoom);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomHourService/SearchRHourRoom", ReplyAction="http://tempuri.org/IRRoomHourService/SearchRHourRoomResponse")]
        TRHourRoom[] SearchRHourRoom(TRHourRoom trHourRoom);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IRRoomHourService/LS_SearchRHourRoom", ReplyAction = "http://tempuri.org/IRRoomHourService/LS_SearchRHourRoomResponse")]
        TRHourRoom[] LS_SearchRHourRoom(TRHourRoom trHourRoom);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomHourService/UpdateRHourRoom", ReplyAction="http://tempuri.org/IRRoomHourService/UpdateRHourRoomResponse")]
        string UpdateRHourRoom(TRHourRoom trHourRoom);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomHourService/DeleteRHourRoom", ReplyAction="http://tempuri.org/IRRoomHourService/DeleteRHourRoomResponse")]
        string DeleteRHourRoom(TRHourRoom trHourRoom);
    }
}
