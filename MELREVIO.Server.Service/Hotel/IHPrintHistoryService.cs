/*
 * Declares the WCF contract for THPrintHistory. It has typed and Hashtable searches, save and
 * update returning bool, a delete returning a string, and one call that saves a print record
 * together with its bill links.
 */
using MELREVIO.Server.Models.Hotel;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Collections;

namespace MELREVIO.Server.Service.Hotel
{ 
    [ServiceContract]
    public interface IHPrintHistoryService
    {
        [OperationContract]
        List<THPrintHistory> SearchHPrintHistory(THPrintHistory hPrintHistory);
        [OperationContract]
        IList<Hashtable> QueryHPrintHistory(THPrintHistory hPrintHistory);
        [OperationContract]
        bool SaveHPrintHistory(THPrintHistory hPrintHistory);
        [OperationContract]
        bool UpdateHPrintHistory(THPrintHistory hPrintHistory);
        [OperationContract]
        string DeleteHPrintHistory(THPrintHistory hPrintHistory);
        /// <summary>
        /// Sends the print record and its THBillRelated list in a single request, so the service
        /// receives both at once.
        /// </summary>
        [OperationContract]
        Boolean SaveBillPrintInfo(THPrintHistory hPrintHistory, List<THBillRelated> hBillRelatedList);
    }
}
