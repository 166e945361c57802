/*
 * Contract for THShift records with an optionally paged search, a separate time-based selection, a
 * Hashtable query and writes that return bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
using MELREVIO.Server.Models.Utils;
namespace MELREVIO.Server.Business.Hotel
{
    public interface IHShiftBusiness
    {
        /// <summary>
        /// pageUtil defaults to null, so callers that do not page can leave it out.
        /// </summary>
        List<THShift> SearchHShift(THShift hShift, PageUtil pageUtil = null);
        List<THShift> SelectHShiftByTime(THShift hShift);
        IList<Hashtable> QueryHShift(THShift hShift);
        bool DeleteHShift(THShift hShift);
        bool UpdateHShift(THShift hShift);
        bool SaveHShift(THShift hShift);
    }
}
