/*
 * Declares the WCF contract for THBankAccount records. Save, update and update-or-add each take a
 * TWUnitAccount beside the bank account, so one request carries both. Delete and the two searches
 * take the THBankAccount alone. The search returns typed THBankAccount lists, while
 * QueryHBankAccount returns Hashtable rows.
 */
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Security;
using System.ServiceModel.Syndication;

using MELREVIO.Server.DataAccess;
using MELREVIO.Server.DataAccess.Hotel;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Service.Hotel
{
    /// <summary>
    /// Each method becomes a WCF operation named after the method, so renaming one changes the
    /// contract that clients are built against.
    /// </summary>
    [ServiceContract]
    public interface IBankAccountService
    {
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="hBankAccount"></param>
        /// <returns></returns>
        [OperationContract]
        List<THBankAccount> SearchHBankAccount(THBankAccount hBankAccount);

        //增加单位余额
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="hBankAccount"></param>
        /// <returns></returns>
        [OperationContract]
        bool SaveHBankAccount(THBankAccount hBankAccount, TWUnitAccount wUnitAccount);

       


        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="hBankAccount"></param>
        /// <returns></returns>
        [OperationContract]
        bool UpdateHBankAccount(THBankAccount hBankAccount, TWUnitAccount wUnitAccount);

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="hBankAccount"></param>
        /// <returns></returns>
        [OperationContract]
        bool DeleteHBankAccount(THBankAccount hBankAccount);

        

        /// <summary>
        /// 保存或者更新
        /// </summary>
        /// <param name="hBankAccount"></param>
        /// <returns></returns>
        [OperationContract]
        string UpdateorAddHBankAccount(THBankAccount hBankAccount, TWUnitAccount wUnitAccount);

        /// <summary>
        /// Returns one Hashtable per row with object-typed values, unlike the typed list from
        /// SearchHBankAccount. Callers must know the keys and cast each value.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryHBankAccount(THBankAccount hBankAccount);
    }
}
