/*
 * WCF service contract for TRRepairPlan records, with search, Hashtable query, delete, update,
 * save and paged repair-record queries. Two _Job methods lack OperationContract, so clients cannot
 * call them over the service; only code that holds the interface directly can reach them.
 */
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.Utils;


namespace MELREVIO.Server.Service.Room
{
    [ServiceContract]
    public interface IRRepairPlanService
    {
        [OperationContract]
        List<TRRepairPlan> SearchRRepairPlan(TRRepairPlan rRepairPlan);

        [OperationContract]
        IList<Hashtable> QueryRRepairPlan(TRRepairPlan rRepairPlan);

        [OperationContract]
        string DeleteRRepairPlan(TRRepairPlan rRepairPlan);

        [OperationContract]
        string UpdateRRepairPlan(TRRepairPlan rRepairPlan);

        /// <summary>
        /// Has no OperationContract, so it stays off the service endpoint even though it matches
        /// UpdateRRepairPlan's signature.
        /// </summary>
        string UpdateRRepairPlan_Job(TRRepairPlan rRepairPlan);


        /// <summary>
        /// 保存维修计划 (根据客房ID和已经在客房修复中的格式改变客房状态)
        /// </summary>
        [OperationContract]
        string SaveRRepairPlan(TRRepairPlan rRepairPlan);

        /// <summary>
        /// 维修记录分页
        /// </summary>
        [OperationContract]
        Page<TRRepairPlan> QueryRepairRecordPage(TRRepairPlan rRepairPlan, PageUtil pageUtil);

        /// <summary>
        /// Not exposed over WCF because it lacks OperationContract; it has the same arguments and
        /// Page result as QueryRepairRecordPage.
        /// </summary>
        Page<TRRepairPlan> QueryRepairRecordPage_Job(TRRepairPlan rRepairPlan, PageUtil pageUtil);

    }

}
