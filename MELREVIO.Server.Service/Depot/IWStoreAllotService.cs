/*
 * Declares the WCF contract for TWStoreAllot records, where one TWStoreAllot serves as both filter
 * and payload. Results come back either as typed TWStoreAllot lists or as Hashtable rows. Save is
 * the only call that also carries TWAllotDetail lines, so a record and its details travel in one
 * request.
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
    public interface IWStoreAllotService
    {

        [OperationContract]
        List<TWStoreAllot> SearchWStoreAllot(TWStoreAllot wStoreAllot);

        [OperationContract]
        bool DeleteWStoreAllot(TWStoreAllot wStoreAllot);

        [OperationContract]
        bool UpdateWStoreAllot(TWStoreAllot wStoreAllot);

        /// <summary>
        /// Returns a string, while the delete and update calls return a bool.
        /// </summary>
        [OperationContract]
        string SaveWStoreAllot(TWStoreAllot wStoreAllot, List<TWAllotDetail> wAllotDetail);

        [OperationContract]
        string UpdateorAddWStoreAllot(TWStoreAllot obj);

        /// <summary>
        /// 店内调拨查询
        /// </summary>
        /// <param name="wStoreAllot"></param>
        /// <returns></returns>
        [OperationContract]
        IList<Hashtable> QueryWStoreAllot(TWStoreAllot wStoreAllot);

    }
}
