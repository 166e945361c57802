using System;

namespace Model.RoomService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RoomService.IRSpecialRoomPriceService")]
    public interface IRSpecialRoomPriceService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRSpecialRoomPriceService/SearchRSpecialRoomPrice", ReplyAction="http://tempuri.org/IRSpecialRoomPriceService/SearchRSpecialRoomPriceResponse")]
        TRSpecialRoomPrice[] SearchRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRSpecialRoomPriceService/QueryRSpecialRoomPrice", ReplyAction="http://tempuri.org/IRSpecialRoomPriceService/QueryRSpecialRoomPriceResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRSpecialRoomPriceService/DeleteRSpecialRoomPrice", ReplyAction="http://tempuri.org/IRSpecialRoomPriceService/DeleteRSpecialRoomPriceResponse")]
        string DeleteRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRSpecialRoomPriceService/UpdateRSpecialRoomPrice", ReplyAction="http://tempuri.org/IRSpecialRoomPriceService/UpdateRSpecialRoomPriceResponse")]
        string UpdateRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRSpecialRoomPriceService/SaveRSpecialRoomPrice", ReplyAction="http://tempuri.org/IRSpecialRoomPriceService/SaveRSpecialRoomPriceResponse")]
        string SaveRSpecialRoomPrice(TRSpecialRoomPrice[] trHourRoomPrices);
    }
}
