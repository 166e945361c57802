/*
 * Declares a WCF service contract over TWSale records. The search returns rows as a list of
 * Hashtable. Delete, update and save answer with a bool, and update-or-add answers with a string.
 * Two further searches filter by TwSaleAccount and by TWSaleTotal.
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
    public interface IWSaleService
    {
        [OperationContract]
        IList<Hashtable> SearchWSale(TWSale wSale);

        [OperationContract]
        bool DeleteWSale(TWSale wSale);

        [OperationContract]
        bool UpdateWSale(TWSale wSale);

        [OperationContract]
        bool SaveWSale(TWSale wSale);

        [OperationContract]
        string UpdateorAddWSale(TWSale obj);
        
        [OperationContract]
        IList<Hashtable> SearWSaleByAccount(TwSaleAccount wSaleAccount);

        /// <summary>
        /// The parameter is named wSaleAccount, but it carries a TWSaleTotal filter.
        /// </summary>
        [OperationContract]
        IList<Hashtable> SearWSaleTotal(TWSaleTotal wSaleAccount);
    }
}
