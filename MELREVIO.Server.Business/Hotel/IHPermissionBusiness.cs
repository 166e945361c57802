/*
 * SearchHPermission returns typed THPermission objects and QueryHPermission returns Hashtable
 * rows, while the three writes each take one record and return a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;

namespace MELREVIO.Server.Business.Hotel
{
    public interface IHPermissionBusiness
    {
        List<THPermission> SearchHPermission(THPermission hPermission);
        IList<Hashtable> QueryHPermission(THPermission hPermission);
        bool DeleteHPermission(THPermission hPermission);
        bool UpdateHPermission(THPermission hPermission);
        bool SaveHPermission(THPermission hPermission);
    }
}
