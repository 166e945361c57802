/*
 * Declares the WCF contract for TUHistoryOrder records: two typed search operations, Hashtable
 * queries, and Boolean-returning delete, update and two save operations.
 */
using System;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using System.ServiceModel;
using System.Collections;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Service.User
{
    [ServiceContract]
    public interface IUHistoryOrderService
    {
        [OperationContract]
        List<TUHistoryOrder> SearchUHistoryOrder(TUHistoryOrder uHistoryOrder);
        /// <summary>
        /// Same signature as SearchUHistoryOrder; it is a distinct operation, so a client picks it
        /// by name.
        /// </summary>
        [OperationContract]
        List<TUHistoryOrder> LS_SearchUHistoryOrder(TUHistoryOrder uHistoryOrder);
        [OperationContract]
        IList<Hashtable> QueryUHistoryOrder(TUHistoryOrder uHistoryOrder);
        [OperationContract]
        Boolean DeleteUHistoryOrder(TUHistoryOrder uHistoryOrder);
        [OperationContract]
        Boolean UpdateUHistoryOrder(TUHistoryOrder uHistoryOrder);
        [OperationContract]
        Boolean SaveUHistoryOrder(TUHistoryOrder uHistoryOrder);
        /// <summary>
        /// A second save with the same signature as SaveUHistoryOrder, published as its own
        /// operation.
        /// </summary>
        [OperationContract]
        Boolean SaveUHistoryOrder_into(TUHistoryOrder uHistoryOrder);
    }
}
