/*
 * Updates repair plans and pages repair records through the Room helper, converting the page
 * contract with DataPage<TRRepairPlan>.From.
 */
using Model.HotelService;
using Model.RoomService;
using Model.UserModels;

namespace Model.ServiceConnect
{
    /// <summary>
    /// 房间服务：维修记录（房务管理 RoomManager 调用）
    /// </summary>
    public static partial class RoomConnect
    {
        /// <summary>
        /// 修改维修计划（维修完成登记结果）
        /// </summary>
        public static string UpdateRRepairPlan(TRRepairPlan plan)
        {
            // The service's string result is returned unchanged.
            return Room<IRRepairPlanService, string>(c => c.UpdateRRepairPlan(plan));
        }

        /// <summary>
        /// 维修记录分页查询
        /// </summary>
        public static DataPage<TRRepairPlan> QueryRepairRecordPage(TRRepairPlan plan, PageUtil pageUtil)
        {
            return DataPage<TRRepairPlan>.From(Room<IRRepairPlanService, PageOfTRRepairPlanG1akbdYz>(c => c.QueryRepairRecordPage(plan, pageUtil)));
        }
    }
}
