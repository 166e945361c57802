/*
 * Declares data-access operations for TUTogether records, with a typed search, a Hashtable query
 * and bool delete, update and save. SearchUTogetherNew and UpdateUTogetherNew take a TUTogetherNew
 * instead, yet that search still returns TUTogether entities.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using System.Collections;

namespace MELREVIO.Server.DataAccess.User
{
    public interface IUTogetherDao
    {
        List<TUTogether> SearchUTogether(TUTogether uTogether);
        List<TUTogether> SearchUTogetherNew(TUTogetherNew uTogether);
        IList<Hashtable> QueryUTogether(TUTogether uTogether);

        bool DeleteUTogether(TUTogether uTogether);

        bool UpdateUTogether(TUTogether uTogether);

        bool SaveUTogether(TUTogether uTogether);

        bool UpdateUTogetherNew(TUTogetherNew uTogether);
    }
}
