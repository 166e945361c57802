/*
 * Defines access to THUpdateLog records. One model acts as both filter and record, with a typed
 * search, a Hashtable query and bool-returning delete, update and save.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHUpdateLogDao

    {
        List<THUpdateLog> SearchHUpdateLog(THUpdateLog hUpdateLog);
        IList<Hashtable> QueryHUpdateLog(THUpdateLog hUpdateLog);
        bool DeleteHUpdateLog(THUpdateLog hUpdateLog);
        bool UpdateHUpdateLog(THUpdateLog hUpdateLog);
        bool SaveHUpdateLog(THUpdateLog hUpdateLog);
    }
}
