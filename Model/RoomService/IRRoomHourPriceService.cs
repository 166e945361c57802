namespace Model.RoomService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RoomService.IRRoomHourPriceService")]
    public interface IRRoomHourPriceService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomHourPriceService/SaveRHourRoomPrice", ReplyAction="http://tempuri.org/IRRoomHourPriceService/SaveRHourRoomPriceResponse")]
        string SaveRHourRoomPrice(TRHourRoomPrice[] trHourRoomPrices);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomHourPriceService/SearchRHourRoomPrice", ReplyAction="http://tempuri.org/IRRoomHourPriceService/SearchRHourRoomPriceResponse")]
        TRHourRoomPrice[] SearchRHourRoomPrice(TRHourRoomPrice rHourRoomPrice);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRoomHourPriceService/DeleteRHourRoomPrice", ReplyAction="http://tempuri.org/IRRoomHourPriceService/DeleteRHourRoomPriceResponse")]
        string DeleteRHourRoomPrice(TRHourRoomPrice rHourRoomPrice);
    }
}
