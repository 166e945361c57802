/*
 * Contract for TMPointExchangeLog records in the Member namespace: a typed search, a Hashtable-row
 * query, and delete, update and save operations that each take one log entry and return a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Member;
using System.Collections;

namespace MELREVIO.Server.Business.Member
{
    public interface IMPointExchangeLogBusiness
    {

        List<TMPointExchangeLog> SearchMPointExchangeLog(TMPointExchangeLog mPointExchangeLog);
        IList<Hashtable> QueryMPointExchangeLog(TMPointExchangeLog mPointExchangeLog);
        bool DeleteMPointExchangeLog(TMPointExchangeLog mPointExchangeLog);
        bool UpdateMPointExchangeLog(TMPointExchangeLog mPointExchangeLog);
        bool SaveMPointExchangeLog(TMPointExchangeLog mPointExchangeLog);
    }
}
