/*
 * Declares the WCF contract for TWSupplierSchedule records. It has one search that returns
 * Hashtable rows, plus save, update and delete calls that each report only a bool. There is no
 * update-or-add operation.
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
    public interface IWSupplierScheduleService
    {
        /// <summary>
        /// The parameter is named wSupplier, but it carries a TWSupplierSchedule filter.
        /// </summary>
        [OperationContract]
        IList<Hashtable> SearchWSupplierSchedule(TWSupplierSchedule wSupplier);
        
        [OperationContract]
        bool SaveWSupplierSchedule(TWSupplierSchedule wSupplierSchedule);

        [OperationContract]
        bool UpdateWSupplierSchedule(TWSupplierSchedule wSupplierSchedule);

        [OperationContract]
        bool DeleteWSupplierSchedule(TWSupplierSchedule wSupplierSchedule);
    }
}
