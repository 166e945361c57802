/*
 * Declares the data-access set for wake services: a typed TUWakeService search, a Hashtable query,
 * and bool-returning delete, update and save.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using System.Collections;

namespace MELREVIO.Server.DataAccess.User
{
    public interface IUWakeServiceDao
    {
        List<TUWakeService> SearchUWakeService(TUWakeService uWakeService);

        IList<Hashtable> QueryUWakeService(TUWakeService uWakeService);

        bool DeleteUWakeService(TUWakeService uWakeService);

        bool UpdateUWakeService(TUWakeService uWakeService);

        bool SaveUWakeService(TUWakeService uWakeService);
    }
}
