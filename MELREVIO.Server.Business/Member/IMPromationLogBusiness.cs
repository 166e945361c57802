/*
 * Contract for TMPromotionLog records: a typed search, a Hashtable-row query, and delete, update
 * and save methods that each take one entry and return a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Member;
using System.Collections;
namespace MELREVIO.Server.Business.Member
{
    public interface IMPromationLogBusiness
    {
        List<TMPromotionLog> SearchMPromotionLog(TMPromotionLog mPromotionLog);
        IList<Hashtable> QueryMPromotionLog(TMPromotionLog mPromotionLog);
        bool DeleteMPromotionLog(TMPromotionLog mPromotionLog);
        bool UpdateMPromotionLog(TMPromotionLog mPromotionLog);
        bool SaveMPromotionLog(TMPromotionLog mPromotionLog);
    }
}
