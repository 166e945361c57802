/*
 * Declares the data-access set for TUProjectRela: a typed search, a Hashtable query, and
 * bool-returning delete, update and save, each taking one TUProjectRela as filter or payload.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using System.Collections;

namespace MELREVIO.Server.DataAccess.User
{
    public interface IUProjectRelaDao
    {
        List<TUProjectRela> SearchUProjectRela(TUProjectRela uProjectRela);
        IList<Hashtable> QueryUProjectRela(TUProjectRela uProjectRela);
        bool DeleteUProjectRela(TUProjectRela uProjectRela);
        bool UpdateUProjectRela(TUProjectRela uProjectRela);
        bool SaveUProjectRela(TUProjectRela uProjectRela);
    }
}
