using System;

namespace Model.MemberService {    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="MemberService.ITMRelationMemberStandardService")]
    public interface ITMRelationMemberStandardService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMRelationMemberStandardService/SearchTMRelationMemberStandard", ReplyAction="http://tempuri.org/ITMRelationMemberStandardService/SearchTMRelationMemberStandardResponse")]
        TMRelationMemberStandard[] SearchTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMRelationMemberStandardService/QueryTMRelationMemberStandard", ReplyAction="http://tempuri.org/ITMRelationMemberStandardService/QueryTMRelationMemberStandardRespo" +
            "nse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMRelationMemberStandardService/DeleteTMRelationMemberStandard", ReplyAction="http://tempuri.org/ITMRelationMemberStandardService/DeleteTMRelationMemberStandardRespo" +
            "nse")]
        bool DeleteTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMRelationMemberStandardService/UpdateTMRelationMemberStandard", ReplyAction="http://tempuri.org/ITMRelationMemberStandardService/UpdateTMRelationMemberStandardRespo" +
            "nse")]
        bool UpdateTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITMRelationMemberStandardService/SaveTMRelationMemberStandard", ReplyAction="http://tempuri.org/ITMRelationMemberStandardService/SaveTMRelationMemberStandardRespon" +
            "se")]
        bool SaveTMRelationMemberStandard(TMRelationMemberStandard mTMRelationMemberStandard);
    }
}
