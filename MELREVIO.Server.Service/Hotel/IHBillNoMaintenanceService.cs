/*
 * Declares the WCF contract for THBillNoMaintenance records. Reads come in two shapes over the
 * same filter: a typed list and Hashtable rows. Save and update report a bool, and delete returns
 * a string. There is no update-or-add call, so a client chooses save or update itself.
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
    /// <summary>
    /// Renaming any method changes its WCF operation name, which clients bind to.
    /// </summary>
    [ServiceContract]
    public interface IHBillNoMaintenanceService
    {
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="hBillNoMaintenance"></param>
        /// <returns></returns>
        [OperationContract]
        List<THBillNoMaintenance> SearchHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance);

        /// <summary>
        /// Each Hashtable is one row with object-typed values, so callers cast each value after
        /// looking up its key. The THBillNoMaintenance argument acts only as the filter.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance);

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="hBillNoMaintenance"></param>
        /// <returns></returns>
        [OperationContract]
        bool SaveHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance);

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="hBillNoMaintenance"></param>
        /// <returns></returns>
        [OperationContract]
        bool UpdateHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance);

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="hBillNoMaintenance"></param>
        /// <returns></returns>
        [OperationContract]
        string DeleteHBillNoMaintenance(THBillNoMaintenance hBillNoMaintenance);
    }
}
