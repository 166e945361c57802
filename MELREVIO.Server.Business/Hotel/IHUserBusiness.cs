/*
 * Contract for THUser records; besides the usual search, query and writes, it has
 * UpdateHUser_Server, which shares UpdateHUser's signature.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
namespace MELREVIO.Server.Business.Hotel
{
    public interface IHUserBusiness
    {
        List<THUser> SearchHUser(THUser hUser);
        IList<Hashtable> QueryHUser(THUser hUser);
        bool DeleteHUser(THUser hUser);
        bool UpdateHUser(THUser hUser);
        bool UpdateHUser_Server(THUser hUser);
        bool SaveHUser(THUser hUser);
    }
}
