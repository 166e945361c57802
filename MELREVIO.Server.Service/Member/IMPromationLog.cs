/*
 * WCF service contract for TMPromotionLog records. It offers search, Hashtable query, and
 * bool-returning delete, update and save operations.
 */
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Member;


namespace MELREVIO.Server.Service.Member
{
    [ServiceContract]
    public interface IMPromationLogService
    {
        [OperationContract]
        List<TMPromotionLog> SearchMPromotionLog(TMPromotionLog mPromotionLog);

        /// <summary>
        /// Returns untyped Hashtable rows, unlike SearchMPromotionLog, which returns TMPromotionLog
        /// objects.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryMPromotionLog(TMPromotionLog mPromotionLog);

        [OperationContract]
        bool DeleteMPromotionLog(TMPromotionLog mPromotionLog);

        [OperationContract]
        bool UpdateMPromotionLog(TMPromotionLog mPromotionLog);

        [OperationContract]
        bool SaveMPromotionLog(TMPromotionLog mPromotionLog);
    }

    
}
