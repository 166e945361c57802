namespace Model.UserService {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="UserService.IUHistoryOrderService")]
    public interface IUHistoryOrderService {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUHistoryOrderService/SearchUHistoryOrder", ReplyAction="http://tempuri.org/IUHistoryOrderService/SearchUHistoryOrderResponse")]
        TUHistoryOrder[] SearchUHistoryOrder(TUHistoryOrder uHistoryOrder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUHistoryOrderService/LS_SearchUHistoryOrder", ReplyAction="http://tempuri.org/IUHistoryOrderService/LS_SearchUHistoryOrderResponse")]
        TUHistoryOrder[] LS_SearchUHistoryOrder(TUHistoryOrder uHistoryOrder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUHistoryOrderService/QueryUHistoryOrder", ReplyAction="http://tempuri.org/IUHistoryOrderService/QueryUHistoryOrderResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryUHistoryOrder(TUHistoryOrder uHistoryOrder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUHistoryOrderService/DeleteUHistoryOrder", ReplyAction="http://tempuri.org/IUHistoryOrderService/DeleteUHistoryOrderResponse")]
        bool DeleteUHistoryOrder(TUHistoryOrder uHistoryOrder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUHistoryOrderService/UpdateUHistoryOrder", ReplyAction="http://tempuri.org/IUHistoryOrderService/UpdateUHistoryOrderResponse")]
        bool UpdateUHistoryOrder(TUHistoryOrder uHistoryOrder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUHistoryOrderService/SaveUHistoryOrder", ReplyAction="http://tempuri.org/IUHistoryOrderService/SaveUHistoryOrderResponse")]
        bool SaveUHistoryOrder(TUHistoryOrder uHistoryOrder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUHistoryOrderService/SaveUHistoryOrder_into", ReplyAction="http://tempuri.org/IUHistoryOrderService/SaveUHistoryOrder_intoResponse")]
        bool SaveUHistoryOrder_into(TUHistoryOrder uHistoryOrder);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="UserService.IUMaleModelService")]
    public interface IUMaleModelService {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMaleModelService/SearchUMaleModel", ReplyAction="http://tempuri.org/IUMaleModelService/SearchUMaleModelResponse")]
        TUMaleModel[] SearchUMaleModel(TUMaleModel uMaleModel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMaleModelService/QueryUMaleModel", ReplyAction="http://tempuri.org/IUMaleModelService/QueryUMaleModelResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryUMaleModel(TUMaleModel uMaleModel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMaleModelService/DeleteUMaleModel", ReplyAction="http://tempuri.org/IUMaleModelService/DeleteUMaleModelResponse")]
        bool DeleteUMaleModel(TUMaleModel uMaleModel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMaleModelService/UpdateUMaleModel", ReplyAction="http://tempuri.org/IUMaleModelService/UpdateUMaleModelResponse")]
        bool UpdateUMaleModel(TUMaleModel uMaleModel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMaleModelService/SaveUMaleModel", ReplyAction="http://tempuri.org/IUMaleModelService/SaveUMaleModelResponse")]
        bool SaveUMaleModel(TUMaleModel uMaleModel);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="UserService.IUMalePayService")]
    public interface IUMalePayService {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMalePayService/SearchUMalePay", ReplyAction="http://tempuri.org/IUMalePayService/SearchUMalePayResponse")]
        TUMalePay[] SearchUMalePay(TUMalePay uMalePay);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMalePayService/QueryUMalePay", ReplyAction="http://tempuri.org/IUMalePayService/QueryUMalePayResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryUMalePay(TUMalePay uMalePay);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMalePayService/DeleteUMalePay", ReplyAction="http://tempuri.org/IUMalePayService/DeleteUMalePayResponse")]
        bool DeleteUMalePay(TUMalePay uMalePay);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMalePayService/UpdateUMalePay", ReplyAction="http://tempuri.org/IUMalePayService/UpdateUMalePayResponse")]
        bool UpdateUMalePay(TUMalePay uMalePay);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMalePayService/SaveUMalePay", ReplyAction="http://tempuri.org/IUMalePayService/SaveUMalePayResponse")]
        bool SaveUMalePay(TUMalePay uMalePay);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="UserService.IUMedRakeBackService")]
    public interface IUMedRakeBackService {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMedRakeBackService/SearchUMedRakeBack", ReplyAction="http://tempuri.org/IUMedRakeBackService/SearchUMedRakeBackResponse")]
        TUMedRakeBack[] SearchUMedRakeBack(TUMedRakeBack uMedRakeBack);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMedRakeBackService/SearchUMedRakeBackPage", ReplyAction="http://tempuri.org/IUMedRakeBackService/SearchUMedRakeBackPageResponse")]
        PageOfTUMedRakeBackn3ZdZiqW SearchUMedRakeBackPage(TUMedRakeBack uMedRakeBack, PageUtil pageUtil);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMedRakeBackService/QueryUMedRakeBack", ReplyAction="http://tempuri.org/IUMedRakeBackService/QueryUMedRakeBackResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryUMedRakeBack(System.Collections.Generic.Dictionary<object, object> hasTable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMedRakeBackService/QueryUMedRakeBackPage", ReplyAction="http://tempuri.org/IUMedRakeBackService/QueryUMedRakeBackPageResponse")]
        PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj QueryUMedRakeBackPage(System.Collections.Generic.Dictionary<object, object> hasTable, PageUtil pageUtil);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMedRakeBackService/DeleteUMedRakeBack", ReplyAction="http://tempuri.org/IUMedRakeBackService/DeleteUMedRakeBackResponse")]
        string DeleteUMedRakeBack(TUMedRakeBack uMedRakeBack);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMedRakeBackService/UpdateUMedRakeBack", ReplyAction="http://tempuri.org/IUMedRakeBackService/UpdateUMedRakeBackResponse")]
        bool UpdateUMedRakeBack(TUMedRakeBack uMedRakeBack);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMedRakeBackService/SaveUMedRakeBack", ReplyAction="http://tempuri.org/IUMedRakeBackService/SaveUMedRakeBackResponse")]
        bool SaveUMedRakeBack(TUMedRakeBack uMedRakeBack);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMedRakeBackService/UpdateorAddUMedRakeBack", ReplyAction="http://tempuri.org/IUMedRakeBackService/UpdateorAddUMedRakeBackResponse")]
        string UpdateorAddUMedRakeBack(TUMedRakeBack uMedRakeBack);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="UserService.IUMemberService")]
    public interface IUMemberService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMemberService/SearchUMember", ReplyAction="http://tempuri.org/IUMemberService/SearchUMemberResponse")]
        TUMember[] SearchUMember(TUMember uMember);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMemberService/QueryUMember", ReplyAction="http://tempuri.org/IUMemberService/QueryUMemberResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryUMember(TUMember uMember);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMemberService/SaveUMember", ReplyAction="http://tempuri.org/IUMemberService/SaveUMemberResponse")]
        long SaveUMember(TUMember uMember);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMemberService/UpdateUMember", ReplyAction="http://tempuri.org/IUMemberService/UpdateUMemberResponse")]
        bool UpdateUMember(TUMember uMember);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMemberService/DeleteUMember", ReplyAction="http://tempuri.org/IUMemberService/DeleteUMemberResponse")]
        string DeleteUMember(TUMember uMember);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMemberService/UpdateorAddUMember", ReplyAction="http://tempuri.org/IUMemberService/UpdateorAddUMemberResponse")]
        string UpdateorAddUMember(TUMember obj);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMemberService/SaveUMemberAndUGuest", ReplyAction="http://tempuri.org/IUMemberService/SaveUMemberAndUGuestResponse")]
        long SaveUMemberAndUGuest(TUMember tuMember, TUGuest tuGuest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMemberService/UpdateUMemberAndUGuest", ReplyAction="http://tempuri.org/IUMemberService/UpdateUMemberAndUGuestResponse")]
        string UpdateUMemberAndUGuest(TUMember tuMember, TUGuest tuGuest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMemberService/SaveRecharge", ReplyAction="http://tempuri.org/IUMemberService/SaveRechargeResponse")]
        long[] SaveRecharge(TUMember member, float rechargeMoney, float giftMoney, bool isMoneyOrCard);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMemberService/SaveRecharge_ThirdParty", ReplyAction="http://tempuri.org/IUMemberService/SaveRecharge_ThirdPartyResponse")]
        long[] SaveRecharge_ThirdParty(TUMember member, float rechargeMoney, float giftMoney, bool isMoneyOrCard);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMemberService/UpdateChangedCard", ReplyAction="http://tempuri.org/IUMemberService/UpdateChangedCardResponse")]
        string UpdateChangedCard(TUMember member, string newCardNo, string remark);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMemberService/UpdatePwd", ReplyAction="http://tempuri.org/IUMemberService/UpdatePwdResponse")]
        string UpdatePwd(TUMember member, string oldPwd, string newPwd, string okNewPwd, bool isRemOldPwd);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMemberService/QueryTuMemberHis", ReplyAction="http://tempuri.org/IUMemberService/QueryTuMemberHisResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryTuMemberHis(TUMember uMember);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMemberService/QueryTuMembeRecharge", ReplyAction="http://tempuri.org/IUMemberService/QueryTuMembeRechargeResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryTuMembeRecharge(TUMember uMember);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMemberService/QueryUMemberList", ReplyAction="http://tempuri.org/IUMemberService/QueryUMemberListResponse")]
        PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj QueryUMemberList(TUMember uMember, PageUtil pageUtil);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMemberService/SaveUMemberAndUGuest_ThirdParty", ReplyAction="http://tempuri.org/IUMemberService/SaveUMemberAndUGuest_ThirdPartyResponse")]
        long SaveUMemberAndUGuest_ThirdParty(TUMember tuMember, TUGuest tuGuest);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="UserService.IUMemberTypeService")]
    public interface IUMemberTypeService {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMemberTypeService/SearchUMemberType", ReplyAction="http://tempuri.org/IUMemberTypeService/SearchUMemberTypeResponse")]
        TUMemberType[] SearchUMemberType(TUMemberType uMemberType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMemberTypeService/LS_SearchUMemberType", ReplyAction="http://tempuri.org/IUMemberTypeService/LS_SearchUMemberTypeResponse")]
        TUMemberType[] LS_SearchUMemberType(TUMemberType uMemberType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMemberTypeService/DeleteUMemberType", ReplyAction="http://tempuri.org/IUMemberTypeService/DeleteUMemberTypeResponse")]
        string DeleteUMemberType(TUMemberType uMemberType);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUMemberTypeService/UpdateorAddUMemberType", ReplyAction = "http://tempuri.org/IUMemberTypeService/UpdateorAddUMemberTypeResponse")]
        string UpdateorAddUMemberType(TUMemberType uMemberType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMemberTypeService/QueryUMemberType", ReplyAction="http://tempuri.org/IUMemberTypeService/QueryUMemberTypeResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryUMemberType(TUMemberType uMemberType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMemberTypeService/SelectTUMemberType_qly", ReplyAction="http://tempuri.org/IUMemberTypeService/SelectTUMemberType_qlyResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SelectTUMemberType_qly(System.Collections.Generic.Dictionary<object, object> hashtable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMemberTypeService/SelectTRHourRoomPrice_qly", ReplyAction="http://tempuri.org/IUMemberTypeService/SelectTRHourRoomPrice_qlyResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SelectTRHourRoomPrice_qly(System.Collections.Generic.Dictionary<object, object> hashtable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUMemberTypeService/SelectTRSpecialRoomPrice_qly", ReplyAction="http://tempuri.org/IUMemberTypeService/SelectTRSpecialRoomPrice_qlyResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SelectTRSpecialRoomPrice_qly(System.Collections.Generic.Dictionary<object, object> hashtable);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="UserService.IUOrderRelaService")]
    public interface IUOrderRelaService {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUOrderRelaService/SearchOrderByRelaCode", ReplyAction="http://tempuri.org/IUOrderRelaService/SearchOrderByRelaCodeResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SearchOrderByRelaCode(TUOrderRela uOrderRela);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUOrderRelaService/SearchUAccountOtherDeatil", ReplyAction="http://tempuri.org/IUOrderRelaService/SearchUAccountOtherDeatilResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SearchUAccountOtherDeatil(TUOrderRela uOrderRela);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUOrderRelaService/SearchUHistoryRelaCode", ReplyAction="http://tempuri.org/IUOrderRelaService/SearchUHistoryRelaCodeResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SearchUHistoryRelaCode(TUOrderRela uOrderRela);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUOrderRelaService/SearchUOrderRela", ReplyAction="http://tempuri.org/IUOrderRelaService/SearchUOrderRelaResponse")]
        TUOrderRela[] SearchUOrderRela(TUOrderRela uOrderRela);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUOrderRelaService/QueryCheckinFeat", ReplyAction="http://tempuri.org/IUOrderRelaService/QueryCheckinFeatResponse")]
        PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj QueryCheckinFeat(TUOrderRela uOrderRela, PageUtil pageUtil);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUOrderRelaService/QueryUOrderRela", ReplyAction="http://tempuri.org/IUOrderRelaService/QueryUOrderRelaResponse")]
        PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj QueryUOrderRela(TUOrderRela uOrderRela, PageUtil pageUtil);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUOrderRelaService/QueryUOrderRelaAcc", ReplyAction="http://tempuri.org/IUOrderRelaService/QueryUOrderRelaAccResponse")]
        PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj QueryUOrderRelaAcc(TUOrderRela uOrderRela, PageUtil pageUtil, System.Nullable<System.DateTime> accountTime);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUOrderRelaService/DeleteUOrderRela", ReplyAction="http://tempuri.org/IUOrderRelaService/DeleteUOrderRelaResponse")]
        string DeleteUOrderRela(TUOrderRela uOrderRela);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUOrderRelaService/UpdateUOrderRela", ReplyAction="http://tempuri.org/IUOrderRelaService/UpdateUOrderRelaResponse")]
        string UpdateUOrderRela(TUOrderRela uOrderRela);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUOrderRelaService/SaveUOrderRela", ReplyAction="http://tempuri.org/IUOrderRelaService/SaveUOrderRelaResponse")]
        string SaveUOrderRela(TUOrderRela uOrderRela);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUOrderRelaService/GetOrderAccountAggregated", ReplyAction="http://tempuri.org/IUOrderRelaService/GetOrderAccountAggregatedResponse")]
        System.Collections.Generic.Dictionary<object, object> GetOrderAccountAggregated(TUOrderRela uOrderRela);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUOrderRelaService/QueryAllTUOrderRela", ReplyAction="http://tempuri.org/IUOrderRelaService/QueryAllTUOrderRelaResponse")]
        PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj QueryAllTUOrderRela(TUOrderRela uOrderRela, PageUtil pageUtil);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUOrderRelaService/GetNormalTUOrderListByOrderNo", ReplyAction="http://tempuri.org/IUOrderRelaService/GetNormalTUOrderListByOrderNoResponse")]
        System.Collections.Generic.Dictionary<object, object>[] GetNormalTUOrderListByOrderNo(string[] orderNoList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUOrderRelaService/GetNormalTUOrderModelList", ReplyAction="http://tempuri.org/IUOrderRelaService/GetNormalTUOrderModelListResponse")]
        NormalTUOrderModel[] GetNormalTUOrderModelList(string[] orderNoList);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="UserService.IUOrderService")]
    public partial interface IUOrderService {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUOrderService/SearchAllOrderRela", ReplyAction="http://tempuri.org/IUOrderService/SearchAllOrderRelaResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SearchAllOrderRela(TUOrder uOrder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUOrderService/SearchUOrder", ReplyAction="http://tempuri.org/IUOrderService/SearchUOrderResponse")]
        TUOrder[] SearchUOrder(TUOrder uOrder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUOrderService/LS_SearchUOrder", ReplyAction="http://tempuri.org/IUOrderService/LS_SearchUOrderResponse")]
        TUOrder[] LS_SearchUOrder(TUOrder uOrder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUOrderService/QueryUOrder", ReplyAction="http://tempuri.org/IUOrderService/QueryUOrderResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryUOrder(TUOrder uOrder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUOrderService/QueryUOrderAcc", ReplyAction="http://tempuri.org/IUOrderService/QueryUOrderAccResponse")]
        PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj QueryUOrderAcc(TUOrder uOrder, PageUtil pageUtil);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUOrderService/DeleteUOrder", ReplyAction="http://tempuri.org/IUOrderService/DeleteUOrderResponse")]
        string DeleteUOrder(TUOrder uOrder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUOrderService/UpdateUOrder", ReplyAction="http://tempuri.org/IUOrderService/UpdateUOrderResponse")]
        string UpdateUOrder(TUOrder uOrder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUOrderService/UpdateUOrderJob", ReplyAction="http://tempuri.org/IUOrderService/UpdateUOrderJobResponse")]
        string UpdateUOrderJob(TUOrder uOrder, string HotelCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUOrderService/SaveUOrder", ReplyAction="http://tempuri.org/IUOrderService/SaveUOrderResponse")]
        string SaveUOrder(TUOrder uOrder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUOrderService/UpdateorAddUOrder", ReplyAction="http://tempuri.org/IUOrderService/UpdateorAddUOrderResponse")]
        string UpdateorAddUOrder(TUOrder obj);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUOrderService/SearchOrderInfo", ReplyAction="http://tempuri.org/IUOrderService/SearchOrderInfoResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SearchOrderInfo(TUOrder uOrder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUOrderService/SearchOrderByOrderRela", ReplyAction="http://tempuri.org/IUOrderService/SearchOrderByOrderRelaResponse")]
        System.Collections.Generic.Dictionary<object, object>[] SearchOrderByOrderRela(TUOrder uOrder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUOrderService/SetOrderByAl", ReplyAction="http://tempuri.org/IUOrderService/SetOrderByAlResponse")]
        string SetOrderByAl(TUOrder uOrder);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IUOrderService/ChangeInStandard", ReplyAction = "http://tempuri.org/IUOrderService/ChangeInStandardResponse")]
        bool ChangeInStandard(TUOrder uOrder);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="UserService.IUPayMethodService")]
    public interface IUPayMethodService {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUPayMethodService/SearchUPayMethod", ReplyAction="http://tempuri.org/IUPayMethodService/SearchUPayMethodResponse")]
        TUPayMethod[] SearchUPayMethod(TUPayMethod uPayMethod);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUPayMethodService/QueryUPayMethod", ReplyAction="http://tempuri.org/IUPayMethodService/QueryUPayMethodResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryUPayMethod(TUPayMethod uPayMethod);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUPayMethodService/SaveUPayMethod", ReplyAction="http://tempuri.org/IUPayMethodService/SaveUPayMethodResponse")]
        bool SaveUPayMethod(TUPayMethod uPayMethod);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUPayMethodService/UpdateUPayMethod", ReplyAction="http://tempuri.org/IUPayMethodService/UpdateUPayMethodResponse")]
        bool UpdateUPayMethod(TUPayMethod uPayMethod);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUPayMethodService/DeleteUPayMethod", ReplyAction="http://tempuri.org/IUPayMethodService/DeleteUPayMethodResponse")]
        string DeleteUPayMethod(TUPayMethod uPayMethod);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUPayMethodService/UpdateorAddUPayMethod", ReplyAction="http://tempuri.org/IUPayMethodService/UpdateorAddUPayMethodResponse")]
        string UpdateorAddUPayMethod(TUPayMethod obj);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="UserService.IUProjectRelaService")]
    public interface IUProjectRelaService {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUProjectRelaService/SearchUProjectRela", ReplyAction="http://tempuri.org/IUProjectRelaService/SearchUProjectRelaResponse")]
        TUProjectRela[] SearchUProjectRela(TUProjectRela uProjectRela);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUProjectRelaService/QueryUProjectRela", ReplyAction="http://tempuri.org/IUProjectRelaService/QueryUProjectRelaResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryUProjectRela(TUProjectRela uProjectRela);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUProjectRelaService/DeleteUProjectRela", ReplyAction="http://tempuri.org/IUProjectRelaService/DeleteUProjectRelaResponse")]
        bool DeleteUProjectRela(TUProjectRela uProjectRela);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUProjectRelaService/UpdateUProjectRela", ReplyAction="http://tempuri.org/IUProjectRelaService/UpdateUProjectRelaResponse")]
        bool UpdateUProjectRela(TUProjectRela uProjectRela);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUProjectRelaService/SaveUProjectRela", ReplyAction="http://tempuri.org/IUProjectRelaService/SaveUProjectRelaResponse")]
        bool SaveUProjectRela(TUProjectRela uProjectRela);
    }
}
