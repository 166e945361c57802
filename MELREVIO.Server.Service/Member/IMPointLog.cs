/*
 * WCF service contract for TMPointLog records. It offers a typed search, a Hashtable query, and
 * delete, update and save operations that each return bool.
 */
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Member;


namespace MELREVIO.Server.Service.Member
{
    [ServiceContract]
    public interface IMPointLogService
    {
        [OperationContract]
        List<TMPointLog> SearchMPointLog(TMPointLog mPointLog);

        /// <summary>
        /// Returns Hashtable rows, so fields are read by key rather than through TMPointLog
        /// properties.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryMPointLog(TMPointLog mPointLog);

        [OperationContract]
        bool DeleteMPointLog(TMPointLog mPointLog);

        [OperationContract]
        bool UpdateMPointLog(TMPointLog mPointLog);

        [OperationContract]
        bool SaveMPointLog(TMPointLog mPointLog);
    }

    
}
