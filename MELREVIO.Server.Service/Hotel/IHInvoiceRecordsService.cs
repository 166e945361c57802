/*
 * Declares the WCF contract for THInvoiceRecords. It has save and delete returning bool, a paged
 * search returning Page<THInvoiceRecords>, and an aggregate query that returns its figures in a
 * Hashtable.
 */
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Utils;

using System.Collections;
using System.ServiceModel;

namespace MELREVIO.Server.Service.Hotel
{ 
    [ServiceContract]
    public interface IHInvoiceRecordsService
    {
        [OperationContract]
        bool SaveHInvoiceRecords(THInvoiceRecords hInvoiceRecords);
        [OperationContract]
        Page<THInvoiceRecords> SearchHInvoiceRecords(THInvoiceRecords thInvoiceRecords, PageUtil  pageUtil);
        [OperationContract]
        bool DeleteHInvoiceRecords(THInvoiceRecords hInvoiceRecords);
        /// <summary>
        /// The Hashtable result has no typed shape in the contract, so its keys must agree between
        /// service and caller.
        /// </summary>
        [OperationContract]
        Hashtable GetHInvoiecAggregated(THInvoiceRecords thInvoiceRecords);
    }
}
