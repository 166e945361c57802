/*
 * Declares the WCF contract for THBillRelated records. A typed search and a Hashtable query share
 * the same THBillRelated filter. Save and update report a bool, and delete returns a string. There
 * is no combined update-or-add operation, so a client calls save or update explicitly.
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
    public interface IHBillRelatedService
    {
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="hBillRelated"></param>
        /// <returns></returns>
        [OperationContract]
        List<THBillRelated> SearchHBillRelated(THBillRelated hBillRelated);

        /// <summary>
        /// Returns one Hashtable per row instead of typed THBillRelated objects, so callers read
        /// values by key and cast them from object.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryHBillRelated(THBillRelated hBillRelated);

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="hBillRelated"></param>
        /// <returns></returns>
        [OperationContract]
        bool SaveHBillRelated(THBillRelated hBillRelated);

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="hBillRelated"></param>
        /// <returns></returns>
        [OperationContract]
        bool UpdateHBillRelated(THBillRelated hBillRelated);

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="hBillRelated"></param>
        /// <returns></returns>
        [OperationContract]
        string DeleteHBillRelated(THBillRelated hBillRelated);
    }
}
