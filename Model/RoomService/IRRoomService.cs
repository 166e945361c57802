namespace Model.RoomService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RoomService.IRRoomService")]
    public interface IRRoomService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomService/ChangeRoom", ReplyAction="http://tempuri.org/IRRoomService/ChangeRoomResponse")]
        string ChangeRoom(string orderNo, TRRoom originRoom, TRRoom targetRoom, System.Nullable<float> newPrice, int isHandPrice, string activity_code);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomService/SearchRRoom", ReplyAction="http://tempuri.org/IRRoomService/SearchRRoomResponse")]
        TRRoom[] SearchRRoom(TRRoom rRoom);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IRRoomService/LS_SearchRRoom", ReplyAction = "http://tempuri.org/IRRoomService/LS_SearchRRoomResponse")]
        TRRoom[] LS_SearchRRoom(TRRoom rRoom);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomService/QueryRRoom", ReplyAction="http://tempuri.org/IRRoomService/QueryRRoomResponse")]
        TRRoom[] QueryRRoom(TRRoom rRoom);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomService/DeleteRRoom", ReplyAction="http://tempuri.org/IRRoomService/DeleteRRoomResponse")]
        string DeleteRRoom(TRRoom rRoom);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomService/UpdateRRoom", ReplyAction="http://tempuri.org/IRRoomService/UpdateRRoomResponse")]
        string UpdateRRoom(TRRoom rRoom);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IRRoomService/UpdateRRoom_code", ReplyAction = "http://tempuri.org/IRRoomService/UpdateRRoom_codeResponse")]
        string UpdateRRoom_code(TRRoom rRoom);
               
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomService/UpdateRoomLock", ReplyAction="http://tempuri.org/IRRoomService/UpdateRoomLockResponse")]
        string UpdateRoomLock(TRRoom rRoom);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomService/SaveRRoom", ReplyAction="http://tempuri.org/IRRoomService/SaveRRoomResponse")]
        string SaveRRoom(TRRoom rRoom);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomService/BatchSaveRRoom", ReplyAction="http://tempuri.org/IRRoomService/BatchSaveRRoomResponse")]
        string BatchSaveRRoom(TRRoom[] rRooms);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomService/UpdateorAddRRoom", ReplyAction="http://tempuri.org/IRRoomService/UpdateorAddRRoomResponse")]
        string UpdateorAddRRoom(TRRoom obj);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomService/QueryRoomOrder", ReplyAction="http://tempuri.org/IRRoomService/QueryRoomOrderResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryRoomOrder(TRRoom rRoom);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomService/QueryRoomOrderInfo", ReplyAction="http://tempuri.org/IRRoomService/QueryRoomOrderInfoResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryRoomOrderInfo(TRRoom rRoom);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomService/QueryRoomReserveInfo", ReplyAction="http://tempuri.org/IRRoomService/QueryRoomReserveInfoResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryRoomReserveInfo(TRRoom rRoom);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomService/QueryRoomManageInfoPage", ReplyAction="http://tempuri.org/IRRoomService/QueryRoomManageInfoPageResponse")]
        PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj QueryRoomManageInfoPage(TRRoom rRoom, PageUtil pageUtil);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomService/MakeCleanRoom", ReplyAction="http://tempuri.org/IRRoomService/MakeCleanRoomResponse")]
        string MakeCleanRoom(TRRoom rRoom, string cleanPerson);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomService/UpdateAllRoomLockCol", ReplyAction="http://tempuri.org/IRRoomService/UpdateAllRoomLockColResponse")]
        string UpdateAllRoomLockCol(TRRoom rRoom);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomService/FilterRoom", ReplyAction="http://tempuri.org/IRRoomService/FilterRoomResponse")]
        TRRoom[] FilterRoom(System.DateTime StartDate, System.DateTime EndDate, TRRoomType RoomType, string selectRoomType);
    }
}
