/*
 * Defines the data-access contract for THRole. It offers a typed search, a Hashtable-row query,
 * and bool-returning delete, update and save.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHRoleDao

    {
        List<THRole> SearchHRole(THRole hRole);
        IList<Hashtable> QueryHRole(THRole hRole);
        bool DeleteHRole(THRole hRole);
        bool UpdateHRole(THRole hRole);
        bool SaveHRole(THRole hRole);
    }
}
