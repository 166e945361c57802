/*
 * Role records (THRole) get a typed search, a Hashtable-row query, and delete, update and save
 * methods that return bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
namespace MELREVIO.Server.Business.Hotel
{
    public interface IHRoleBusiness
    {
        List<THRole> SearchHRole(THRole hRole);
        IList<Hashtable> QueryHRole(THRole hRole);
        bool DeleteHRole(THRole hRole);
        bool UpdateHRole(THRole hRole);
        bool SaveHRole(THRole hRole);
    }
}
