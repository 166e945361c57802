/*
 * WCF service contract for TMChangeCardLog records. It offers a typed search, a Hashtable query,
 * and bool-returning delete, update and save operations.
 */
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Member;


namespace MELREVIO.Server.Service.Member
{
    [ServiceContract]
    public interface ITMChangeCardLogService
    {
        [OperationContract]
        List<TMChangeCardLog> SearchTMChangeCardLog(TMChangeCardLog mTmChangeCardLog);

        /// <summary>
        /// Returns Hashtable rows rather than TMChangeCardLog objects, so callers read values by
        /// key.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryTMChangeCardLog(TMChangeCardLog mTmChangeCardLog);

        [OperationContract]
        bool DeleteTMChangeCardLog(TMChangeCardLog mTmChangeCardLog);

        [OperationContract]
        bool UpdateTMChangeCardLog(TMChangeCardLog mTmChangeCardLog);

        [OperationContract]
        bool SaveTMChangeCardLog(TMChangeCardLog mTmChangeCardLog);
    }

    
}
