/*
 * Read-only contract for THModuleConst with no write methods, only a typed search and a
 * Hashtable-row query.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
namespace MELREVIO.Server.Business.Hotel
{
    public interface IHModuleConstBusiness
    {
        List<THModuleConst> SearchHModuleConst(THModuleConst hModuleConst);
        IList<Hashtable> QueryHModuleConst(THModuleConst permission);
    }
}
