/*
 * Declares the WCF contract for THDept records: a typed search, a Hashtable query, save and update
 * calls that report a bool, and delete and update-or-add calls that return a string. Every
 * operation takes one THDept, used either as a filter or as the payload.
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

using MELREVIO.Server.DataAccess.Hotel;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Service.Hotel
{
    [ServiceContract]
    public interface IDeptService
    {
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="hDept"></param>
        /// <returns></returns>
        [OperationContract]
        List<THDept> SearchHDept(THDept hDept);

        /// <summary>
        /// Uses the same filter as SearchHDept, but each row comes back as a Hashtable with
        /// object-typed values.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryHDept(THDept hDept);

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="hDept"></param>
        /// <returns></returns>
        [OperationContract]
        bool SaveHDept(THDept hDept);

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="hDept"></param>
        /// <returns></returns>
        [OperationContract]
        bool UpdateHDept(THDept hDept);

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="hDept"></param>
        /// <returns></returns>
        [OperationContract]
        string DeleteHDept(THDept hDept);

        /// <summary>
        /// A single call for insert or update, whose result is a string rather than a bool.
        /// </summary>
        [OperationContract]
        string UpdateorAddHDept(THDept obj);
    }
}
