/*
 * Contract for THUserRole records with a typed search, a Hashtable-row query, and delete, update
 * and save methods that return bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
namespace MELREVIO.Server.Business.Hotel
{
    public interface IHUserRoleBusiness
    {
        List<THUserRole> SearchHUserRole(THUserRole hUserRole);
        IList<Hashtable> QueryHUserRole(THUserRole hUserRole);
        bool DeleteHUserRole(THUserRole hUserRole);
        bool UpdateHUserRole(THUserRole hUserRole);
        bool SaveHUserRole(THUserRole hUserRole);
    }
}
