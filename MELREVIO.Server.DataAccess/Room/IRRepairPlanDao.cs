using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.DataAccess.Room
{
    /// <summary>
    /// Data access for TRRepairPlan records. Two unpaged typed searches take the same filter.
    /// QueryRepairRecordPage also takes a PageUtil and returns IList rather than List. Writes
    /// return bool.
    /// </summary>
    public interface IRRepairPlanDao
    {
         /// <summary>
        ///  房间维修计划List查询
        /// </summary>
        /// <param name="tRRepairPlan"></param>
        /// <returns></returns>
        List<TRRepairPlan> SearchRRepairPlan(TRRepairPlan rRepairPlan);
        /// <summary>
        ///  房间维修计划扩展List查询
        /// </summary>
        /// <param name="tRRepairPlan"></param>
        /// <returns></returns>
         List<TRRepairPlan> SearchArrayHasRRepairPlan(TRRepairPlan rRepairPlan);

        /// <summary>
        /// 房间维修计划Hashtable查询
        /// </summary>
        /// <param name="tRRepairPlan"></param>
        /// <returns></returns>
        IList<Hashtable> QueryRRepairPlan(TRRepairPlan rRepairPlan);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteRRepairPlan(TRRepairPlan rRepairPlan);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateRRepairPlan(TRRepairPlan rRepairPlan);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveRRepairPlan(TRRepairPlan rRepairPlan);

        /// <summary>
        /// 分页查询 维修记录
        /// </summary>
        /// <param name="tRRepairPlan"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        IList<TRRepairPlan> QueryRepairRecordPage(TRRepairPlan rRepairPlan, PageUtil pageUtil);
    }
}
