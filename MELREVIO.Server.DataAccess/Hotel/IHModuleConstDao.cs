/*
 * Gives read-only access to THModuleConst, with no write methods. A typed search and a
 * Hashtable-row query both work from one filter model.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHModuleConstDao

    {
        List<THModuleConst> SearchHModuleConst(THModuleConst hModuleConst);
        IList<Hashtable> QueryHModuleConst(THModuleConst hModuleConst);
    }
}
