/*
 * WCF service contract for TMPointExchangeLog records. It has search, Hashtable query, delete,
 * update and save, each returning a list, rows or bool, plus one operation that also takes a
 * member.
 */
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Member;
using MELREVIO.Server.Models.User;


namespace MELREVIO.Server.Service.Member
{
    [ServiceContract]
    public interface IMPointExchangeLogService
    {
        [OperationContract]
        List<TMPointExchangeLog> SearchMPointExchangeLog(TMPointExchangeLog mPointExchangeLog);

        [OperationContract]
        IList<Hashtable> QueryMPointExchangeLog(TMPointExchangeLog mPointExchangeLog);

        [OperationContract]
        bool DeleteMPointExchangeLog(TMPointExchangeLog mPointExchangeLog);

        [OperationContract]
        bool UpdateMPointExchangeLog(TMPointExchangeLog mPointExchangeLog);

        [OperationContract]
        bool SaveMPointExchangeLog(TMPointExchangeLog mPointExchangeLog);

        /// <summary>
        /// The only operation here that takes two models, the log entry and a TUMember, and that
        /// returns a string rather than bool; both arguments travel in one call.
        /// </summary>
        [OperationContract]
        string SaveMPointExchLogAndMinusPoint(TMPointExchangeLog mPointExchangeLog, TUMember tuMember);
    }

    
}
