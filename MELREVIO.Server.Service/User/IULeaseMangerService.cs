/*
 * Declares the WCF contract for TULeaseManger records: typed search, Hashtable queries, and
 * delete, update, save and UpdateorAdd operations that all return String.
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
    public interface IULeaseMangerService
    {
        [OperationContract]
        List<TULeaseManger> SearchULeaseManger(TULeaseManger uLeaseManger);
        [OperationContract]
        IList<Hashtable> QueryULeaseManger(TULeaseManger uLeaseManger);
        [OperationContract]
        String DeleteULeaseManger(TULeaseManger uLeaseManger);
        [OperationContract]
        String UpdateULeaseManger(TULeaseManger uLeaseManger);
        [OperationContract]
        String SaveULeaseManger(TULeaseManger uLeaseManger);
        /// <summary>
        /// Update and add in one call; the parameter is named obj but has the same type as in the
        /// other members.
        /// </summary>
        [OperationContract]
        String UpdateorAddULeaseManger(TULeaseManger obj);
    }
}
