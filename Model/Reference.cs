#pragma warning disable 1591

namespace Model.HotelService {
    using System;
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.IThStandardService")]
    public interface IThStandardService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IThStandardService/SaveHStandard", ReplyAction="http://tempuri.org/IThStandardService/SaveHStandardResponse")]
        string SaveHStandard(THStandard hStandard);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IThStandardService/SearchHStandard", ReplyAction="http://tempuri.org/IThStandardService/SearchHStandardResponse")]
        Model.HotelService.THStandard[] SearchHStandard(Model.HotelService.THStandard hStandard);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IThStandardService/QueryHStandard", ReplyAction="http://tempuri.org/IThStandardService/QueryHStandardResponse")]
        Model.HotelService.THStandard[] QueryHStandard(Model.HotelService.THStandard hStandard);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IThStandardService/DeleteHStandard", ReplyAction="http://tempuri.org/IThStandardService/DeleteHStandardResponse")]
        string DeleteHStandard(Model.HotelService.THStandard hStandard);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IThStandardService/UpdateHStandard", ReplyAction="http://tempuri.org/IThStandardService/UpdateHStandardResponse")]
        string UpdateHStandard(Model.HotelService.THStandard hStandard);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IThStandardService/GetThStandard", ReplyAction="http://tempuri.org/IThStandardService/GetThStandardResponse")]
        Model.HotelService.THStandard[] GetThStandard(string hotelCode, string checkinType, string customType, string customCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IThStandardService/GetRoomPrice", ReplyAction="http://tempuri.org/IThStandardService/GetRoomPriceResponse")]
        Model.HotelService.RoomPriceModelNew[] GetRoomPrice(string[] roomTypeCode, string checkinType, string customType, string customCode, string checkinStandCode, string hotelCode);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.IUpdateLogService")]
    public interface IUpdateLogService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUpdateLogService/SearchHUpdateLog", ReplyAction="http://tempuri.org/IUpdateLogService/SearchHUpdateLogResponse")]
        Model.HotelService.THUpdateLog[] SearchHUpdateLog(Model.HotelService.THUpdateLog hUpdateLog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUpdateLogService/QueryHUpdateLog", ReplyAction="http://tempuri.org/IUpdateLogService/QueryHUpdateLogResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryHUpdateLog(Model.HotelService.THUpdateLog hUpdateLog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUpdateLogService/SaveHUpdateLog", ReplyAction="http://tempuri.org/IUpdateLogService/SaveHUpdateLogResponse")]
        bool SaveHUpdateLog(Model.HotelService.THUpdateLog hUpdateLog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUpdateLogService/UpdateHUpdateLog", ReplyAction="http://tempuri.org/IUpdateLogService/UpdateHUpdateLogResponse")]
        bool UpdateHUpdateLog(Model.HotelService.THUpdateLog hUpdateLog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUpdateLogService/DeleteHUpdateLog", ReplyAction="http://tempuri.org/IUpdateLogService/DeleteHUpdateLogResponse")]
        string DeleteHUpdateLog(Model.HotelService.THUpdateLog hUpdateLog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUpdateLogService/UpdateorAddHUpdateLog", ReplyAction="http://tempuri.org/IUpdateLogService/UpdateorAddHUpdateLogResponse")]
        string UpdateorAddHUpdateLog(Model.HotelService.THUpdateLog obj);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.IUserHotelService")]
    public interface IUserHotelService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserHotelService/SearchHUserHotel", ReplyAction="http://tempuri.org/IUserHotelService/SearchHUserHotelResponse")]
        Model.HotelService.THUserHotel[] SearchHUserHotel(Model.HotelService.THUserHotel hUserHotel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserHotelService/QueryHUserHotel", ReplyAction="http://tempuri.org/IUserHotelService/QueryHUserHotelResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryHUserHotel(Model.HotelService.THUserHotel hUserHotel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserHotelService/SaveHUserHotel", ReplyAction="http://tempuri.org/IUserHotelService/SaveHUserHotelResponse")]
        bool SaveHUserHotel(Model.HotelService.THUserHotel hUserHotel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserHotelService/UpdateHUserHotel", ReplyAction="http://tempuri.org/IUserHotelService/UpdateHUserHotelResponse")]
        bool UpdateHUserHotel(Model.HotelService.THUserHotel hUserHotel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserHotelService/DeleteHUserHotel", ReplyAction="http://tempuri.org/IUserHotelService/DeleteHUserHotelResponse")]
        string DeleteHUserHotel(Model.HotelService.THUserHotel hUserHotel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserHotelService/UpdateorAddHUserHotel", ReplyAction="http://tempuri.org/IUserHotelService/UpdateorAddHUserHotelResponse")]
        string UpdateorAddHUserHotel(Model.HotelService.THUserHotel obj);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.IUserRoleService")]
    public interface IUserRoleService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserRoleService/SearchHUserRole", ReplyAction="http://tempuri.org/IUserRoleService/SearchHUserRoleResponse")]
        Model.HotelService.THUserRole[] SearchHUserRole(Model.HotelService.THUserRole hUserRole);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserRoleService/QueryHUserRole", ReplyAction="http://tempuri.org/IUserRoleService/QueryHUserRoleResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryHUserRole(Model.HotelService.THUserRole hUserRole);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserRoleService/SaveHUserRole", ReplyAction="http://tempuri.org/IUserRoleService/SaveHUserRoleResponse")]
        bool SaveHUserRole(Model.HotelService.THUserRole hUserRole);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserRoleService/UpdateHUserRole", ReplyAction="http://tempuri.org/IUserRoleService/UpdateHUserRoleResponse")]
        bool UpdateHUserRole(Model.HotelService.THUserRole hUserRole);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserRoleService/DeleteHUserRole", ReplyAction="http://tempuri.org/IUserRoleService/DeleteHUserRoleResponse")]
        string DeleteHUserRole(Model.HotelService.THUserRole hUserRole);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserRoleService/UpdateorAddHUserRole", ReplyAction="http://tempuri.org/IUserRoleService/UpdateorAddHUserRoleResponse")]
        string UpdateorAddHUserRole(Model.HotelService.THUserRole obj);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HotelService.IUserService")]
    public interface IUserService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SearchHUser", ReplyAction="http://tempuri.org/IUserService/SearchHUserResponse")]
        Model.HotelService.THUser[] SearchHUser(Model.HotelService.THUser hUser);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/QueryHUser", ReplyAction="http://tempuri.org/IUserService/QueryHUserResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryHUser(Model.HotelService.THUser hUser);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SaveHUser", ReplyAction="http://tempuri.org/IUserService/SaveHUserResponse")]
        bool SaveHUser(Model.HotelService.THUser hUser);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/UpdateHUser", ReplyAction="http://tempuri.org/IUserService/UpdateHUserResponse")]
        bool UpdateHUser(Model.HotelService.THUser hUser);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/DeleteHUser", ReplyAction="http://tempuri.org/IUserService/DeleteHUserResponse")]
        string DeleteHUser(Model.HotelService.THUser hUser);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/UpdateorAddHUser", ReplyAction="http://tempuri.org/IUserService/UpdateorAddHUserResponse")]
        string UpdateorAddHUser(Model.HotelService.THUser obj);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/UpdateHUser_server", ReplyAction="http://tempuri.org/IUserService/UpdateHUser_serverResponse")]
        bool UpdateHUser_server(Model.HotelService.THUser hUser);
    }
}

namespace Model.LongPollingSer {
    using System;
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="LongPollingSer.ILongPollingService")]
    public interface ILongPollingService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILongPollingService/LongPollingSer", ReplyAction="http://tempuri.org/ILongPollingService/LongPollingSerResponse")]
        string[] LongPollingSer(string sessionId);
    }
}

namespace Model.MarketService {
    using System;
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="MarketService.IMAccruleService")]
    public interface IMAccruleService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMAccruleService/SearchMAccrule", ReplyAction="http://tempuri.org/IMAccruleService/SearchMAccruleResponse")]
        Model.MarketService.TMAccrule[] SearchMAccrule(Model.MarketService.TMAccrule mAccrule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMAccruleService/SaveMAccrule", ReplyAction="http://tempuri.org/IMAccruleService/SaveMAccruleResponse")]
        bool SaveMAccrule(Model.MarketService.TMAccrule mAccrule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMAccruleService/UpdateMAccrule", ReplyAction="http://tempuri.org/IMAccruleService/UpdateMAccruleResponse")]
        bool UpdateMAccrule(Model.MarketService.TMAccrule mAccrule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMAccruleService/DeleteMAccrule", ReplyAction="http://tempuri.org/IMAccruleService/DeleteMAccruleResponse")]
        string DeleteMAccrule(Model.MarketService.TMAccrule mAccrule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMAccruleService/UpdateorAddMAccrule", ReplyAction="http://tempuri.org/IMAccruleService/UpdateorAddMAccruleResponse")]
        string UpdateorAddMAccrule(Model.MarketService.TMAccrule mAccrule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMAccruleService/QueryMAccrule", ReplyAction="http://tempuri.org/IMAccruleService/QueryMAccruleResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryMAccrule(Model.MarketService.TMAccrule mAccrule);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="MarketService.IMPromotionruleService")]
    public interface IMPromotionruleService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMPromotionruleService/SearchMPromotionrule", ReplyAction="http://tempuri.org/IMPromotionruleService/SearchMPromotionruleResponse")]
        Model.MarketService.TMPromotionrule[] SearchMPromotionrule(Model.MarketService.TMPromotionrule mPromotionrule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMPromotionruleService/SaveMPromotionrule", ReplyAction="http://tempuri.org/IMPromotionruleService/SaveMPromotionruleResponse")]
        bool SaveMPromotionrule(Model.MarketService.TMPromotionrule mPromotionrule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMPromotionruleService/UpdateMPromotionrule", ReplyAction="http://tempuri.org/IMPromotionruleService/UpdateMPromotionruleResponse")]
        bool UpdateMPromotionrule(Model.MarketService.TMPromotionrule mPromotionrule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMPromotionruleService/DeleteMPromotionrule", ReplyAction="http://tempuri.org/IMPromotionruleService/DeleteMPromotionruleResponse")]
        string DeleteMPromotionrule(Model.MarketService.TMPromotionrule mPromotionrule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMPromotionruleService/UpdateorAddMPromotionrule", ReplyAction="http://tempuri.org/IMPromotionruleService/UpdateorAddMPromotionruleResponse")]
        string UpdateorAddMPromotionrule(Model.MarketService.TMPromotionrule mPromotionrule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMPromotionruleService/QueryMPromotionrule", ReplyAction="http://tempuri.org/IMPromotionruleService/QueryMPromotionruleResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryMPromotionrule(Model.MarketService.TMPromotionrule mPromotionrule);
    }
}

namespace Model.MemberService {
    using System;
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="MemberService.IMPointExchangeLogService")]
    public interface IMPointExchangeLogService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMPointExchangeLogService/SearchMPointExchangeLog", ReplyAction="http://tempuri.org/IMPointExchangeLogService/SearchMPointExchangeLogResponse")]
        Model.MemberService.TMPointExchangeLog[] SearchMPointExchangeLog(Model.MemberService.TMPointExchangeLog mPointExchangeLog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMPointExchangeLogService/QueryMPointExchangeLog", ReplyAction="http://tempuri.org/IMPointExchangeLogService/QueryMPointExchangeLogResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryMPointExchangeLog(Model.MemberService.TMPointExchangeLog mPointExchangeLog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMPointExchangeLogService/DeleteMPointExchangeLog", ReplyAction="http://tempuri.org/IMPointExchangeLogService/DeleteMPointExchangeLogResponse")]
        bool DeleteMPointExchangeLog(Model.MemberService.TMPointExchangeLog mPointExchangeLog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMPointExchangeLogService/UpdateMPointExchangeLog", ReplyAction="http://tempuri.org/IMPointExchangeLogService/UpdateMPointExchangeLogResponse")]
        bool UpdateMPointExchangeLog(Model.MemberService.TMPointExchangeLog mPointExchangeLog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMPointExchangeLogService/SaveMPointExchangeLog", ReplyAction="http://tempuri.org/IMPointExchangeLogService/SaveMPointExchangeLogResponse")]
        bool SaveMPointExchangeLog(Model.MemberService.TMPointExchangeLog mPointExchangeLog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMPointExchangeLogService/SaveMPointExchLogAndMinusPoint", ReplyAction="http://tempuri.org/IMPointExchangeLogService/SaveMPointExchLogAndMinusPointResponse")]
        string SaveMPointExchLogAndMinusPoint(Model.MemberService.TMPointExchangeLog mPointExchangeLog, Model.UserService.TUMember tuMember);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="MemberService.IMPointLogService")]
    public interface IMPointLogService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMPointLogService/SearchMPointLog", ReplyAction="http://tempuri.org/IMPointLogService/SearchMPointLogResponse")]
        Model.MemberService.TMPointLog[] SearchMPointLog(Model.MemberService.TMPointLog mPointLog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMPointLogService/QueryMPointLog", ReplyAction="http://tempuri.org/IMPointLogService/QueryMPointLogResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryMPointLog(Model.MemberService.TMPointLog mPointLog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMPointLogService/DeleteMPointLog", ReplyAction="http://tempuri.org/IMPointLogService/DeleteMPointLogResponse")]
        bool DeleteMPointLog(Model.MemberService.TMPointLog mPointLog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMPointLogService/UpdateMPointLog", ReplyAction="http://tempuri.org/IMPointLogService/UpdateMPointLogResponse")]
        bool UpdateMPointLog(Model.MemberService.TMPointLog mPointLog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMPointLogService/SaveMPointLog", ReplyAction="http://tempuri.org/IMPointLogService/SaveMPointLogResponse")]
        bool SaveMPointLog(Model.MemberService.TMPointLog mPointLog);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="MemberService.IMPromationLogService")]
    public interface IMPromationLogService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMPromationLogService/SearchMPromotionLog", ReplyAction="http://tempuri.org/IMPromationLogService/SearchMPromotionLogResponse")]
        Model.MemberService.TMPromotionLog[] SearchMPromotionLog(Model.MemberService.TMPromotionLog mPromotionLog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMPromationLogService/QueryMPromotionLog", ReplyAction="http://tempuri.org/IMPromationLogService/QueryMPromotionLogResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryMPromotionLog(Model.MemberService.TMPromotionLog mPromotionLog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMPromationLogService/DeleteMPromotionLog", ReplyAction="http://tempuri.org/IMPromationLogService/DeleteMPromotionLogResponse")]
        bool DeleteMPromotionLog(Model.MemberService.TMPromotionLog mPromotionLog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMPromationLogService/UpdateMPromotionLog", ReplyAction="http://tempuri.org/IMPromationLogService/UpdateMPromotionLogResponse")]
        bool UpdateMPromotionLog(Model.MemberService.TMPromotionLog mPromotionLog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMPromationLogService/SaveMPromotionLog", ReplyAction="http://tempuri.org/IMPromationLogService/SaveMPromotionLogResponse")]
        bool SaveMPromotionLog(Model.MemberService.TMPromotionLog mPromotionLog);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="MemberService.IMemberConsumeService")]
    public interface IMemberConsumeService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMemberConsumeService/SearchMemberCousume", ReplyAction="http://tempuri.org/IMemberConsumeService/SearchMemberCousumeResponse")]
        Model.MemberService.PageOfTMemberCousume8KSj5eXO SearchMemberCousume(Model.UserService.TUMember tuMember, Model.HotelService.PageUtil pageUtil);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMemberConsumeService/QueryTuMembeCardConsume", ReplyAction="http://tempuri.org/IMemberConsumeService/QueryTuMembeCardConsumeResponse")]
        Model.MemberService.PageOfTMemberCardConsume8KSj5eXO QueryTuMembeCardConsume(Model.UserService.TUMember tuMember, Model.HotelService.PageUtil pageUtil);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMemberConsumeService/QueryTuMemberSales", ReplyAction="http://tempuri.org/IMemberConsumeService/QueryTuMemberSalesResponse")]
        Model.MemberService.PageOfTMemberCardSales8KSj5eXO QueryTuMemberSales(Model.UserService.TUMember tuMember, Model.HotelService.PageUtil pageUtil);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMemberConsumeService/QueryMemberConsumptionRanking", ReplyAction="http://tempuri.org/IMemberConsumeService/QueryMemberConsumptionRankingResponse")]
        Model.MemberService.MemberConsumptionRanking[] QueryMemberConsumptionRanking(Model.MemberService.ReportInPutPar rip);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMemberConsumeService/QueryMemberConsumptionRankingDetails", ReplyAction="http://tempuri.org/IMemberConsumeService/QueryMemberConsumptionRankingDetailsResponse")]
        Model.MemberService.MemberConsumptionRankingDetails[] QueryMemberConsumptionRankingDetails(Model.MemberService.ReportInPutPar rip);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="MemberService.ITMActivitiesService")]
    public interface ITMActivitiesService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMActivitiesService/SearchTMActivities", ReplyAction="http://tempuri.org/ITMActivitiesService/SearchTMActivitiesResponse")]
        Model.MemberService.TMActivities[] SearchTMActivities(Model.MemberService.TMActivities mTMActivities);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMActivitiesService/QueryColsestAct", ReplyAction="http://tempuri.org/ITMActivitiesService/QueryColsestActResponse")]
        Model.MemberService.TMActivities[] QueryColsestAct(Model.MemberService.TMActivities mTMActivities);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMActivitiesService/QueryTMActivities", ReplyAction="http://tempuri.org/ITMActivitiesService/QueryTMActivitiesResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryTMActivities(Model.MemberService.TMActivities mTMActivities);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMActivitiesService/QueryEffectiveTMActivities", ReplyAction="http://tempuri.org/ITMActivitiesService/QueryEffectiveTMActivitiesResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryEffectiveTMActivities(Model.MemberService.TMActivities mTMActivities);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMActivitiesService/QueryTmPointExchangeRule", ReplyAction="http://tempuri.org/ITMActivitiesService/QueryTmPointExchangeRuleResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryTmPointExchangeRule(Model.MemberService.TMActivities mTMActivities);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMActivitiesService/QueryTMPointAccrule", ReplyAction="http://tempuri.org/ITMActivitiesService/QueryTMPointAccruleResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryTMPointAccrule(Model.MemberService.TMActivities mTMActivities);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMActivitiesService/DeletePointExchangeRuleActivivies", ReplyAction="http://tempuri.org/ITMActivitiesService/DeletePointExchangeRuleActiviviesResponse")]
        string DeletePointExchangeRuleActivivies(Model.MemberService.TMPointExchangeRule mTMPointExchangeRule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMActivitiesService/SavePointExchangeRuleActivivies", ReplyAction="http://tempuri.org/ITMActivitiesService/SavePointExchangeRuleActiviviesResponse")]
        string SavePointExchangeRuleActivivies(Model.MemberService.TMPointExchangeRule mTMPointExchangeRule, Model.MemberService.TMActivities mTMActivities);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMActivitiesService/DeletePointActivivies", ReplyAction="http://tempuri.org/ITMActivitiesService/DeletePointActiviviesResponse")]
        string DeletePointActivivies(Model.MarketService.TMAccrule mTMAccrule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMActivitiesService/SavePointActivivies", ReplyAction="http://tempuri.org/ITMActivitiesService/SavePointActiviviesResponse")]
        string SavePointActivivies(Model.MarketService.TMAccrule mTMAccrule, Model.MemberService.TMActivities mTMActivities);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMActivitiesService/SaveRechargeActivivies", ReplyAction="http://tempuri.org/ITMActivitiesService/SaveRechargeActiviviesResponse")]
        string SaveRechargeActivivies(Model.MemberService.TMActivities mTMActivities, Model.MemberService.TMAmountPresentRule[] ruleList, Model.MemberService.TMStoreValueMode[] modeList, Model.MemberService.TMAmountPresentRule[] deleteRuleList, Model.MemberService.TMStoreValueMode[] deleteModeList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMActivitiesService/DeleteRechargeActivivies", ReplyAction="http://tempuri.org/ITMActivitiesService/DeleteRechargeActiviviesResponse")]
        string DeleteRechargeActivivies(Model.MemberService.TMActivities mTMActivities, Model.MemberService.TMAmountPresentRule[] ruleList, Model.MemberService.TMStoreValueMode[] modeList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMActivitiesService/DeleteRechargeRule", ReplyAction="http://tempuri.org/ITMActivitiesService/DeleteRechargeRuleResponse")]
        string DeleteRechargeRule(Model.MemberService.TMAmountPresentRule ruleList, Model.MemberService.TMStoreValueMode modeList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMActivitiesService/ComputePresnetMoney", ReplyAction="http://tempuri.org/ITMActivitiesService/ComputePresnetMoneyResponse")]
        float ComputePresnetMoney(float rechargeMoney, int cardId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMActivitiesService/DeleteTMActivities", ReplyAction="http://tempuri.org/ITMActivitiesService/DeleteTMActivitiesResponse")]
        bool DeleteTMActivities(Model.MemberService.TMActivities mTMActivities);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMActivitiesService/UpdateTMActivities", ReplyAction="http://tempuri.org/ITMActivitiesService/UpdateTMActivitiesResponse")]
        bool UpdateTMActivities(Model.MemberService.TMActivities mTMActivities);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMActivitiesService/SaveTMActivities", ReplyAction="http://tempuri.org/ITMActivitiesService/SaveTMActivitiesResponse")]
        long SaveTMActivities(Model.MemberService.TMActivities mTMActivities);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="MemberService.ITMAmountPresentRuleService")]
    public interface ITMAmountPresentRuleService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMAmountPresentRuleService/SearchTMAmountPresentRule", ReplyAction="http://tempuri.org/ITMAmountPresentRuleService/SearchTMAmountPresentRuleResponse")]
        Model.MemberService.TMAmountPresentRule[] SearchTMAmountPresentRule(Model.MemberService.TMAmountPresentRule mTMAmountPresentRule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMAmountPresentRuleService/QueryTMAmountPresentRule", ReplyAction="http://tempuri.org/ITMAmountPresentRuleService/QueryTMAmountPresentRuleResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryTMAmountPresentRule(Model.MemberService.TMAmountPresentRule mTMAmountPresentRule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMAmountPresentRuleService/DeleteTMAmountPresentRule", ReplyAction="http://tempuri.org/ITMAmountPresentRuleService/DeleteTMAmountPresentRuleResponse")]
        bool DeleteTMAmountPresentRule(Model.MemberService.TMAmountPresentRule mTMAmountPresentRule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMAmountPresentRuleService/UpdateTMAmountPresentRule", ReplyAction="http://tempuri.org/ITMAmountPresentRuleService/UpdateTMAmountPresentRuleResponse")]
        bool UpdateTMAmountPresentRule(Model.MemberService.TMAmountPresentRule mTMAmountPresentRule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMAmountPresentRuleService/SaveTMAmountPresentRule", ReplyAction="http://tempuri.org/ITMAmountPresentRuleService/SaveTMAmountPresentRuleResponse")]
        bool SaveTMAmountPresentRule(Model.MemberService.TMAmountPresentRule mTMAmountPresentRule);
    }
}
#pragma warning restore 1591
