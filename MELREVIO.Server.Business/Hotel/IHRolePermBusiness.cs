/*
 * Contract for THRolePerm with the same five operations as the role contract: a typed search, a
 * Hashtable query, and delete, update and save returning bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
namespace MELREVIO.Server.Business.Hotel
{
    public interface IHRolePermBusiness
    {
        List<THRolePerm> SearchHRolePerm(THRolePerm hRolePerm);
        IList<Hashtable> QueryHRolePerm(THRolePerm hRolePerm);
        bool DeleteHRolePerm(THRolePerm hRolePerm);
        bool UpdateHRolePerm(THRolePerm hRolePerm);
        bool SaveHRolePerm(THRolePerm hRolePerm);
    }
}
