/*
 * Contract for TMChangeCardLog entries: a typed search, a Hashtable-row query, and delete, update
 * and save methods that each take one entry and return a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Member;
using System.Collections;
namespace MELREVIO.Server.Business.Member
{
    public interface ITMChangeCardLogBusiness
    {
        List<TMChangeCardLog> SearchTMChangeCardLog(TMChangeCardLog mTmChangeCardLog);
        IList<Hashtable> QueryTMChangeCardLog(TMChangeCardLog mTmChangeCardLog);
        bool DeleteTMChangeCardLog(TMChangeCardLog mTmChangeCardLog);
        bool UpdateTMChangeCardLog(TMChangeCardLog mTmChangeCardLog);
        bool SaveTMChangeCardLog(TMChangeCardLog mTmChangeCardLog);
    }
}
