/*
 * Declares the THBusiness contract. Delete, update and save each have an overload that takes two
 * extra strings beside the model, and its report reads return Hashtable rows or THBusiness lists.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;
using System.Collections;

namespace MELREVIO.Server.Business.Hotel
{
    public interface IHBusinessBusiness
    {
        List<THBusiness> SearchHBusiness(THBusiness hBusiness);
        IList<Hashtable> QueryHBusiness(THBusiness hBusiness);
        bool DeleteHBusiness(THBusiness hBusiness);
        bool DeleteHBusiness(THBusiness hBusiness, string qlycode, string hotelcode);
        bool UpdateHBusiness(THBusiness hBusiness);
        bool UpdateHBusiness(THBusiness hBusiness, string u_qlycode, string hotelcode);
        bool SaveHBusiness(THBusiness hBusiness);
        bool SaveHBusiness(THBusiness hBusiness, string qly_code, string hotelcode);
        IList<Hashtable> QuerySumBusinessReport(THBusiness hBusiness);

        /// <summary>
        /// This member and SelectAllMonth are the only ones in this contract that take no argument.
        /// </summary>
        IList<Hashtable> SelectAllYear();

        IList<Hashtable> SelectAllMonth();


        IList<THBusiness> QuerySumBusinessForYear(THBusiness hBusiness);

    }
}
