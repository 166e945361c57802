/*
 * Defines the data-access contract for TMPointExchangeLog in the Member namespace. It has a typed
 * search and a Hashtable-row query over one filter model, and delete, update and save each return
 * a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Member;
using System.Collections;
namespace MELREVIO.Server.DataAccess.Member
{
    public interface IMPointExchangeLogDao

    {
        List<TMPointExchangeLog> SearchMPointExchangeLog(TMPointExchangeLog mPointExchangeLog);
        IList<Hashtable> QueryMPointExchangeLog(TMPointExchangeLog mPointExchangeLog);
        bool DeleteMPointExchangeLog(TMPointExchangeLog mPointExchangeLog);
        bool UpdateMPointExchangeLog(TMPointExchangeLog mPointExchangeLog);
        bool SaveMPointExchangeLog(TMPointExchangeLog mPointExchangeLog);
    }
}
