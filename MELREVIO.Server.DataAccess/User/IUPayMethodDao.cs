/*
 * Declares the standard data-access set for pay methods: a typed search, a Hashtable query, and
 * delete, update and save that report success as bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using System.Collections;

namespace MELREVIO.Server.DataAccess.User
{
    public interface IUPayMethodDao
    {
        List<TUPayMethod> SearchUPayMethod(TUPayMethod uPayMethod);

        IList<Hashtable> QueryUPayMethod(TUPayMethod uPayMethod);

        bool DeleteUPayMethod(TUPayMethod uPayMethod);

        bool UpdateUPayMethod(TUPayMethod uPayMethod);

        bool SaveUPayMethod(TUPayMethod uPayMethod);
    }
}
