/*
 * Declares the WCF contract for shift handover records. THShift drives the paged search, the
 * time-based search, update, delete and update-or-add, while the report and summary operations
 * take THAccounts instead. The writes return strings, and the summary comes back as a Hashtable.
 */
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Utils;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Collections;

namespace MELREVIO.Server.Service.Hotel
{ 
    [ServiceContract]
    public interface IHShiftService
    {
        /// <summary>
        /// PageUtil is passed by value, so paging results come back only in the returned Page.
        /// </summary>
        [OperationContract]
        Page<THShift> SearchHShift(THShift hShift, PageUtil pageUtil);
        /// <summary>
        /// 根据查询条件查询交班工号
        /// </summary>
        /// <param name="hShift"></param>
        /// <returns></returns>
        [OperationContract]
        List<THShift> SelectHShiftByTime(THShift hShift);
        //新增交班数据
        [OperationContract]
        string SaveHShiftReport(THAccounts hAccount);
        //修改交班数据
        [OperationContract]
        string UpdateHShift(THShift hShift);
        //删除交班数据
        [OperationContract]
        string DeleteHShift(THShift hShift);
        //新增交班
        [OperationContract]
        string UpdateorAddHShift(THShift hShift);

        /// <summary>
        /// Returns Hashtable rows rather than typed THShift objects for the same criteria type.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryHShift(THShift hShift);

        /// <summary>
        /// 根据选项查询交班信息
        /// </summary> 
        /// <param name="hAccount"></param>
        /// <returns></returns>
        [OperationContract]
        Hashtable QueryHShiftSummary(THAccounts hAccount);

        /// <summary>
        /// 再次交班重新生成报表
        /// </summary>
        /// <param name="hAccount"></param>
        /// <param name="starttime"></param>
        /// <param name="endtime"></param>
        /// <returns></returns>
        [OperationContract]
        string SaveAgainShiftReports(THAccounts hAccount, DateTime starttime, DateTime endtime, short whether, string nextno);

        /// <summary>
        /// Takes THAccounts and returns one THShift rather than a list.
        /// </summary>
        [OperationContract]
        THShift SearchHShiftReport(THAccounts hAccount);
    }
}
