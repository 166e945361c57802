/*
 * Declares data access for THBusiness records. Alongside search, query, delete, update and save,
 * it has Hashtable report queries and a typed per-year summary.
 */
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Core;
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHBusinessDao
    {
        List<THBusiness> SearchHBusiness(THBusiness hBusiness);
        IList<Hashtable> QueryHBusiness(THBusiness hBusiness);
        bool DeleteHBusiness(THBusiness hBusiness);
        bool  UpdateHBusiness(THBusiness hBusiness);
		bool SaveHBusiness(THBusiness hBusiness);

        IList<Hashtable> QuerySumBusinessReport(THBusiness hBusiness);

        /// <summary>
        /// These two selects take no argument at all, unlike every other member of this interface.
        /// </summary>
        IList<Hashtable> SelectAllYear();
        IList<Hashtable> SelectAllMonth();
        /// <summary>
        /// Unlike the other report reads here, this returns typed THBusiness objects rather than
        /// Hashtable rows.
        /// </summary>
        IList<THBusiness> QuerySumBusinessForYear(THBusiness hBusiness);
    }
}
