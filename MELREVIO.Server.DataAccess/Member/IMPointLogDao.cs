/*
 * Defines access to TMPointLog records. The same model serves the typed search, the Hashtable
 * query and the three bool-returning writes.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Member;
using System.Collections;
namespace MELREVIO.Server.DataAccess.Member
{
    public interface IMPointLogDao

    {
        List<TMPointLog> SearchMPointLog(TMPointLog mPointLog);
        IList<Hashtable> QueryMPointLog(TMPointLog mPointLog);
        bool DeleteMPointLog(TMPointLog mPointLog);
        bool UpdateMPointLog(TMPointLog mPointLog);
        bool SaveMPointLog(TMPointLog mPointLog);
    }
}
