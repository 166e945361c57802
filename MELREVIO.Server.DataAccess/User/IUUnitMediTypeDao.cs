/*
 * Declares the data-access set for TUUnitMediType: a typed search, an untyped Hashtable query, and
 * delete, update and save that each return a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using System.Collections;

namespace MELREVIO.Server.DataAccess.User
{
    public interface IUUnitMediTypeDao
    {
        List<TUUnitMediType> SearchUUnitMediType(TUUnitMediType uUnitMediType);

        IList<Hashtable> QueryUUnitMediType(TUUnitMediType uUnitMediType);

        bool DeleteUUnitMediType(TUUnitMediType uUnitMediType);

        bool UpdateUUnitMediType(TUUnitMediType uUnitMediType);

        bool SaveUUnitMediType(TUUnitMediType uUnitMediType);
    }
}
