/*
 * Declares data-access operations for protocol units. It offers three unpaged typed search
 * variants, one paged typed search, Hashtable queries, and bool-returning delete, update and save.
 * A performance-total read also takes a unit as its filter.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using System.Collections;
using MELREVIO.Server.NewModel.Hotel;

namespace MELREVIO.Server.DataAccess.User
{
    public interface IUProtocolUnitDao
    {
        List<TUProtocolUnit> SearchUProtocolUnit(TUProtocolUnit uProtocolUnit);

        List<TUProtocolUnit> SearchUProtocolUnitNew(TUProtocolUnit uProtocolUnit);

        List<TUProtocolUnit> SearchUProtocolUnit_third(TUProtocolUnit uProtocolUnit);

        IList<Hashtable> QueryUProtocolUnit(TUProtocolUnit uProtocolUnit);

        IList<Hashtable> QueryUProtocolUnitFeat(TUProtocolUnit uProtocolUnit);

        /// <summary>
        /// Returns typed entities like the other searches, limited by the PageUtil.
        /// </summary>
        List<TUProtocolUnit> SearchUProtocolUnitPage(TUProtocolUnit uProtocolUnit, PageUtil pageUtil);

        bool DeleteUProtocolUnit(TUProtocolUnit uProtocolUnit);

        bool UpdateUProtocolUnit(TUProtocolUnit uProtocolUnit);

        bool SaveUProtocolUnit(TUProtocolUnit uProtocolUnit);

        /// <summary>
        /// Returns typed UnitPerformanceTotal rows; the parameter is named hAccounts but is typed
        /// TUProtocolUnit.
        /// </summary>
        IList<UnitPerformanceTotal> SelectUnitPerformanceTotal(TUProtocolUnit hAccounts);
    }
}
