/*
 * Declares the data-access set for taxi registrations: a typed TUTaxiRegistra search, a Hashtable
 * query, and delete, update and save that each report success as a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using System.Collections;

namespace MELREVIO.Server.DataAccess.User
{
    public interface IUTaxiRegistraDao
    {
        List<TUTaxiRegistra> SearchUTaxiRegistra(TUTaxiRegistra uTaxiRegistra);

        IList<Hashtable> QueryUTaxiRegistra(TUTaxiRegistra uTaxiRegistra);

        bool DeleteUTaxiRegistra(TUTaxiRegistra uTaxiRegistra);

        bool UpdateUTaxiRegistra(TUTaxiRegistra uTaxiRegistra);

        bool SaveUTaxiRegistra(TUTaxiRegistra uTaxiRegistra);
    }
}
