/*
 * Defines access to TMAccrule rules. Only the search takes an extra noid string next to the filter
 * model; the query and the writes use the model alone.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Market;
using System.Collections;
namespace MELREVIO.Server.DataAccess.Market
{
    public interface IMAccruleDao

    {
        List<TMAccrule> SearchMAccrule(TMAccrule mAccrule,string noid);
        IList<Hashtable> QueryMAccrule(TMAccrule mAccrule);
        bool DeleteMAccrule(TMAccrule mAccrule);
        bool UpdateMAccrule(TMAccrule mAccrule);
        bool SaveMAccrule(TMAccrule mAccrule);
    }
}
