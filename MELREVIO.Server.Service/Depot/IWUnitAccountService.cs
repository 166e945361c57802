/*
 * Declares the WCF contract for TWUnitAccount records. A single TWUnitAccount acts as the filter
 * for the typed search and for the two Hashtable queries, SelectTWAccountsPayable and
 * SelectTWUnitAccountDetail. The same type is the payload for the delete, update, save and
 * update-or-add calls.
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
    public interface IWUnitAccountService
    {
        [OperationContract]
        List<TWUnitAccount> SearchWUnitAccount(TWUnitAccount wUnitAccount);

        [OperationContract]
        IList<Hashtable> SelectTWAccountsPayable(TWUnitAccount wUnitAccount);

        [OperationContract]
        IList<Hashtable> SelectTWUnitAccountDetail(TWUnitAccount wUnitAccount);

        [OperationContract]
        bool DeleteWUnitAccount(TWUnitAccount wUnitAccount);

        [OperationContract]
        bool UpdateWUnitAccount(TWUnitAccount wUnitAccount);

        [OperationContract]
        bool SaveWUnitAccount(TWUnitAccount wUnitAccount);

        /// <summary>
        /// Returns a string, where the separate save and update calls return only a bool.
        /// </summary>
        [OperationContract]
        string UpdateorAddWUnitAccount(TWUnitAccount obj);
    }
}
