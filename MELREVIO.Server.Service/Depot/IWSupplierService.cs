/*
 * Declares the WCF contract for TWSupplier records. The typed search returns TWSupplier lists,
 * while QueryWSupplier returns Hashtable rows whose keys a client must know by name. Update-or-add
 * is the only call here that also takes a TWSupplierSchedule, so a supplier and its schedule reach
 * the server together. The separate save and update calls carry the supplier alone.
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

using MELREVIO.Server.DataAccess.Depot;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Service.Depot
{
    [ServiceContract]
    public interface IWSupplierService
    {
        /// <summary>
        /// 查询供应商
        /// </summary>
        /// <param name="wSupplier"></param>
        /// <returns></returns>
        [OperationContract]
        List<TWSupplier> SearchWSupplier(TWSupplier wSupplier);

        /// <summary>
        /// 保存供应商
        /// </summary>
        /// <param name="wSupplier"></param>
        /// <returns></returns>
        [OperationContract]
        bool SaveWSupplier(TWSupplier wSupplier);

        /// <summary>
        /// 更新供应商
        /// </summary>
        /// <param name="wSupplier"></param>
        /// <returns></returns>
        [OperationContract]
        bool UpdateWSupplier(TWSupplier wSupplier);

        /// <summary>
        /// 删除供应商
        /// </summary>
        /// <param name="wSupplier"></param>
        /// <returns></returns>
        [OperationContract]
        bool DeleteWSupplier(TWSupplier wSupplier);

        /// <summary>
        /// 保存或者更新供应商
        /// </summary>
        /// <param name="obj">供应商资料</param>
        /// <param name="wSS">供应商配送信息</param>
        /// <returns></returns>
        [OperationContract]
        string UpdateorAddWSupplier(TWSupplier obj, TWSupplierSchedule wSS);

        /// <summary>
        /// Each Hashtable is one row with object-typed values, so the caller looks up keys and
        /// casts each value.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryWSupplier(TWSupplier wSupplier);
    }
}
