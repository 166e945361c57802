/*
 * Defines the data-access contract for THUser. It has a typed search, a Hashtable query, save and
 * delete, and two separate update calls, UpdateHUser and UpdateHUser_Server, with the same
 * signature.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHUserDao

    {
        List<THUser> SearchHUser(THUser hUser);
        IList<Hashtable> QueryHUser(THUser hUser);
        bool DeleteHUser(THUser hUser);
        bool UpdateHUser(THUser hUser);
        bool UpdateHUser_Server(THUser hUser);
        bool SaveHUser(THUser hUser);
    }
}
