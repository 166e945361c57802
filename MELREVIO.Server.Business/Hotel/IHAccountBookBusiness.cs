/*
 * Declares the THAccountBook contract. Both of its searches take a PageUtil and return
 * IList<THAccountBook>, next to delete, insert and two update calls that return bool.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Business.Hotel
{
    public interface IHAccountBookBusiness
    {
        IList<THAccountBook> SearchHAccountBook(THAccountBook hAccounts, PageUtil pageUtil);
        IList<THAccountBook> SearchHAccountBookNew(THAccountBook hAccounts, PageUtil pageUtil);
        bool DeleteHAccountBook(THAccountBook hAccounts);
        bool UpdateHAccountBook(THAccountBook hAccounts);
        /// <summary>
        /// Has the same signature as UpdateHAccountBook, so callers must choose between the two by
        /// name.
        /// </summary>
        bool UpdateTHAccountBookNew(THAccountBook hAccounts);
        bool InsertHAccountBook(THAccountBook hAccounts);
    }
}
