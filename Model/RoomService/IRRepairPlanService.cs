using System;

namespace Model.RoomService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RoomService.IRRepairPlanService")]
    public interface IRRepairPlanService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRepairPlanService/SearchRRepairPlan", ReplyAction="http://tempuri.org/IRRepairPlanService/SearchRRepairPlanResponse")]
        TRRepairPlan[] SearchRRepairPlan(TRRepairPlan rRepairPlan);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRepairPlanService/QueryRRepairPlan", ReplyAction="http://tempuri.org/IRRepairPlanService/QueryRRepairPlanResponse")]
        System.Collections.Generic.Dictionary<object, object>[] QueryRRepairPlan(TRRepairPlan rRepairPlan);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRepairPlanService/DeleteRRepairPlan", ReplyAction="http://tempuri.org/IRRepairPlanService/DeleteRRepairPlanResponse")]
        string DeleteRRepairPlan(TRRepairPlan rRepairPlan);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRepairPlanService/UpdateRRepairPlan", ReplyAction="http://tempuri.org/IRRepairPlanService/UpdateRRepairPlanResponse")]
        string UpdateRRepairPlan(TRRepairPlan rRepairPlan);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRepairPlanService/SaveRRepairPlan", ReplyAction="http://tempuri.org/IRRepairPlanService/SaveRRepairPlanResponse")]
        string SaveRRepairPlan(TRRepairPlan rRepairPlan);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRRepairPlanService/QueryRepairRecordPage", ReplyAction="http://tempuri.org/IRRepairPlanService/QueryRepairRecordPageResponse")]
        PageOfTRRepairPlanG1akbdYz QueryRepairRecordPage(TRRepairPlan rRepairPlan, PageUtil pageUtil);
    }
}
