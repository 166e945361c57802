/*
 * Declares the WCF contract for unit account books, in two groups. The older operations take a
 * THUnitAccount or a Hashtable of criteria and return typed lists, Hashtable rows or Page<T>
 * results. They sit alongside save, update, delete, transfer, batch-save and account-clearing
 * calls. The later operations take a UnitInPara and return lists of UnitResultPara for settled and
 * unsettled data and their details. Every paged operation here takes PageUtil by value, so paging
 * results come back only inside the returned Page, not through the argument.
 */
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Utils;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.NewModel.Hotel;
using System.Collections;

namespace MELREVIO.Server.Service.Hotel
{
    [ServiceContract]
    public interface IHUnitAccountService
    {
        #region 原来的
        /// <summary>
        /// Typed search with no paging; LS_SearchHUnitAccount below has the same signature.
        /// </summary>
        [OperationContract]
        List<THUnitAccount> SearchHUnitAccount(THUnitAccount hUnitAccount);
        /// <summary>
        /// 查询单位账簿
        /// </summary>
        /// <param name="hUnitAccount"></param>
        /// <returns></returns>
        [OperationContract]
        List<THUnitAccount> LS_SearchHUnitAccount(THUnitAccount hUnitAccount);
        /// <summary>
        /// 查询单位账簿
        /// </summary>
        /// <param name="hUnitAccount"></param>
        /// <returns></returns>
        [OperationContract]
        IList<Hashtable> SelectUnitAccount(THUnitAccount hUnitAccount);
        /// <summary>
        /// 分页查询单位账簿
        /// </summary>
        /// <param name="hUnitAccount"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        [OperationContract]
        Page<Hashtable> SelectUnitAccountPage(THUnitAccount hUnitAccount, PageUtil pageUtil);
        /// <summary>
        /// Paged typed search; this and the next two operations share one signature and differ only
        /// by name.
        /// </summary>
        [OperationContract]
        Page<THUnitAccount> SearchHUnitAccountPage(THUnitAccount hUnitAccount, PageUtil pageUtil);
        [OperationContract]
        Page<THUnitAccount> SearchAccountByUnitNamePage(THUnitAccount hUnitAccount, PageUtil pageUtil);
        [OperationContract]
        Page<THUnitAccount> SearchMediAccountByMediNamePage(THUnitAccount hUnitAccount, PageUtil pageUtil);
        /// <summary>
        /// Criteria come as a Hashtable rather than a THUnitAccount, so the contract does not check
        /// the keys; caller and service must agree on them.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryHUnitAccount(Hashtable hasTable);
        /// <summary>
        /// Paged form of QueryHUnitAccount, taking the same Hashtable criteria.
        /// </summary>
        [OperationContract]
        Page<Hashtable> QueryHUnitAccountPage(Hashtable hasTable, PageUtil pageUtil);
        /// <summary>
        /// Takes and returns Hashtables, so the totals have no typed shape in the contract.
        /// </summary>
        [OperationContract]
        Hashtable GetHUnitAccountAggregated(Hashtable hashtable);	//统计
        /// <summary>
        /// Returns a string, while update returns bool and save returns a long, so callers check
        /// each write differently.
        /// </summary>
        [OperationContract]
        string DeleteHUnitAccount(THUnitAccount hUnitAccount);  
        [OperationContract]
        bool UpdateHUnitAccount(THUnitAccount hUnitAccount); 
        /// <summary>
        /// Returns a long rather than a success flag; what that number holds is set by the service.
        /// </summary>
        [OperationContract]
        long SaveHUnitAccount(THUnitAccount hUnitAccount); 
        /// <summary>
        /// 单位转账
        /// </summary>
        /// <param name="hUnitAccount"></param>
        /// <returns></returns>
        [OperationContract]
        string SaveUnitRefundHAccounts(THUnitAccount hUnitAccount);
        /// <summary>
        /// 批量新增账簿
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <param name="flag">1：单位账簿</param>
        /// <returns></returns>
        [OperationContract]
        string SaveUnitAccountSet(IList<THUnitAccount> hAccounts,int flag);

        /// <summary>
        /// 修改或新增账簿
        /// </summary>
        /// <param name="hUnitAccount"></param>
        /// <returns></returns>
        [OperationContract]
        string UpdateorAddHUnitAccount(THUnitAccount hUnitAccount);
        /// <summary>
        /// 清账
        /// </summary>
        /// <param name="pendingAccountsList"></param>
        /// <param name="settlementAccountsList"></param>
        /// <returns></returns>
        [OperationContract]
        string AccountsClear(List<THUnitAccount> pendingAccountsList, List<THUnitAccount> settlementAccountsList);
        /// <summary>
        /// 清账 第三方民航
        /// </summary>
        /// <param name="pendingAccountsList"></param>
        /// <param name="settlementAccountsList"></param>
        /// <returns></returns>
        [OperationContract]
        string AccountsClear_Third(List<THUnitAccount> pendingAccountsList, List<THUnitAccount> settlementAccountsList);
        /// <summary>
        /// 查询账簿其他
        /// </summary>
        /// <param name="hasTable"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        [OperationContract]
        Page<Hashtable> SearchHAccountPage(Hashtable hasTable, PageUtil pageUtil);

        #endregion



        /// <summary>
        /// 查询单位未结账数据
        /// </summary>
        /// <param name="hashtable"></param>
        /// <returns></returns>
        [OperationContract]
        List<UnitResultPara> SelectUnitUnSettleAccountList(UnitInPara hashtable);
        /// <summary>
        /// 查询单位已结账数据
        /// </summary>
        /// <param name="hashtable"></param>
        /// <returns></returns>
        [OperationContract]
        List<UnitResultPara> SelectUnitSettleAccountList(UnitInPara hashtable);


        /// <summary>
        /// 查询单位未结账明细
        /// </summary>
        /// <param name="hashtable"></param>
        /// <returns></returns>
        [OperationContract]
        List<UnitResultPara> SelectUnitGuaDetail(UnitInPara hashtable);

        /// <summary>
        /// 查询媒介未结账明细
        /// </summary>
        /// <param name="hashtable"></param>
        /// <returns></returns>
        [OperationContract]
        List<UnitResultPara> SelectMediGuaDetail(UnitInPara hashtable);
    }


}
