/*
 * Declares the business contract for TRRepairPlan records: typed and Hashtable-row reads,
 * bool-returning writes, and two further typed reads, one of them paged.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.Utils;
namespace MELREVIO.Server.Business.Room
{
    /// <summary>
    /// 业务访问层接口
    /// </summary>
    public interface IRRepairPlanBusiness
    {
        List<TRRepairPlan> SearchRRepairPlan(TRRepairPlan rRepairPlan);
        IList<Hashtable> QueryRRepairPlan(TRRepairPlan rRepairPlan);
        bool DeleteRRepairPlan(TRRepairPlan rRepairPlan);
        bool UpdateRRepairPlan(TRRepairPlan rRepairPlan);
        bool SaveRRepairPlan(TRRepairPlan rRepairPlan);
        /// <summary>
        /// Takes a PageUtil beside the filter model and returns an IList rather than the List used
        /// by SearchRRepairPlan.
        /// </summary>
        IList<TRRepairPlan> QueryRepairRecordPage(TRRepairPlan rRepairPlan, PageUtil pageUtil);
        List<TRRepairPlan> SearchArrayHasRRepairPlan(TRRepairPlan rRepairPlan);//用于C#工具方法
    }
}
