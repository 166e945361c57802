/*
 * Declares the WCF contract for TUMalePay records: search and Hashtable query by example object,
 * plus Boolean-returning delete, update and save.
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
    public interface IUMalePayService
    {
        /// <summary>
        /// There is no paged variant, so a search returns all matches in one list.
        /// </summary>
        [OperationContract]
        List<TUMalePay> SearchUMalePay(TUMalePay uMalePay);
        [OperationContract]
        IList<Hashtable> QueryUMalePay(TUMalePay uMalePay);
        [OperationContract]
        Boolean DeleteUMalePay(TUMalePay uMalePay);
        [OperationContract]
        Boolean UpdateUMalePay(TUMalePay uMalePay);
        [OperationContract]
        Boolean SaveUMalePay(TUMalePay uMalePay);
    }
}
