/*
 * Declares the WCF contract for TWWarehouse records, with two read shapes. One is a typed
 * TWWarehouse list. The other is a list of string-keyed dictionaries whose values are
 * object-typed, so the client must cast them. Writes split by result type: save and update report
 * a bool, while delete and update-or-add return a string.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Security;
using System.ServiceModel.Syndication;

using MELREVIO.Server.DataAccess;
using MELREVIO.Server.DataAccess.Depot;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Business.Depot;

namespace MELREVIO.Server.Service.Depot
{
    /// <summary>
    /// 仓库定义设置
    /// </summary>
    [ServiceContract]
    public interface IWWarehouseService
    {
        /// <summary>
        /// 仓库查询
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        System.Collections.Generic.List<TWWarehouse> SearchWWarehouse(TWWarehouse wwarehouse);

        /// <summary>
        /// 通用查询方法
        /// </summary>
        /// <param name="wwarehouse"></param>
        /// <returns></returns>
        [OperationContract]
        System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, object>> QueryWWarehouse(TWWarehouse wwarehouse);

        /// <summary>
        /// 保存仓库
        /// </summary>
        /// <param name="wwarehouse"></param>
        /// <returns></returns>
        [OperationContract]
        bool SaveWWarehouse(TWWarehouse wwarehouse);

        /// <summary>
        /// 更新仓库
        /// </summary>
        /// <param name="wwarehouse"></param>
        /// <returns></returns>
        [OperationContract]
        bool UpdateWWarehouse(TWWarehouse wwarehouse);

        /// <summary>
        /// 删除仓库
        /// </summary>
        /// <param name="wwarehouse"></param>
        /// <returns></returns>
        [OperationContract]
        string DeleteWWarehouse(TWWarehouse wwarehouse);

        /// <summary>
        /// One call covers both insert and update of a TWWarehouse. As with delete, the caller
        /// reads the string result to learn the outcome.
        /// </summary>
        [OperationContract]
        string UpdateorAddWWarehouse(TWWarehouse obj);
    }
}
