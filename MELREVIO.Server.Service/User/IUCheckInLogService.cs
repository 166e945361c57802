/*
 * Declares the WCF contract for TUCheckInLog records: paged search, Hashtable queries, and writes
 * that return String for delete and UpdateorAdd but Boolean for save.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Collections;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Service.User
{
    [ServiceContract]
    public interface IUCheckInLogService
    {
        [OperationContract]
        Page<TUCheckInLog> SearchUCheckInLog(TUCheckInLog uCheckInLog, PageUtil pageUtil);
        /// <summary>
        /// Returns a String, unlike SaveUCheckInLog's Boolean, so callers must handle two result
        /// styles in one contract.
        /// </summary>
        [OperationContract]
        String DeleteUCheckInLog(TUCheckInLog uCheckInLog);
        [OperationContract]
        String UpdateorAddUCheckInLog(TUCheckInLog uCheckInLog);
        [OperationContract]
        IList<Hashtable> QueryUCheckInLog(TUCheckInLog uCheckInLog);
        [OperationContract]
        Boolean SaveUCheckInLog(TUCheckInLog uCheckInLog);
    }
}
