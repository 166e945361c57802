namespace Model.RoomService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RoomService.IRRoomTypeService")]
    public interface IRRoomTypeService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomTypeService/SearchRRoomType", ReplyAction="http://tempuri.org/IRRoomTypeService/SearchRRoomTypeResponse")]
        TRRoomType[] SearchRRoomType(TRRoomType rRoomType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomTypeService/QueryRRoomType", ReplyAction="http://tempuri.org/IRRoomTypeService/QueryRRoomTypeResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryRRoomType(TRRoomType rRoomType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomTypeService/SelectAllStandardByRoomType", ReplyAction="http://tempuri.org/IRRoomTypeService/SelectAllStandardByRoomTypeResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SelectAllStandardByRoomType(TRRoomType rRoomType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomTypeService/DeleteRRoomType", ReplyAction="http://tempuri.org/IRRoomTypeService/DeleteRRoomTypeResponse")]
        string DeleteRRoomType(TRRoomType rRoomType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomTypeService/UpdateRRoomType", ReplyAction="http://tempuri.org/IRRoomTypeService/UpdateRRoomTypeResponse")]
        string UpdateRRoomType(TRRoomType rRoomType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomTypeService/SaveRRoomType", ReplyAction="http://tempuri.org/IRRoomTypeService/SaveRRoomTypeResponse")]
        string SaveRRoomType(TRRoomType rRoomType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomTypeService/UpdateorAddRRoomType", ReplyAction="http://tempuri.org/IRRoomTypeService/UpdateorAddRRoomTypeResponse")]
        string UpdateorAddRRoomType(TRRoomType obj);
    }
}
