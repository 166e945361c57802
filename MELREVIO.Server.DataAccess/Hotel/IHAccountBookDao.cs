/*
 * Declares data access for THAccountBook records. Both searches take a PageUtil along with the
 * entity and return IList<THAccountBook>. The writes are delete, two update variants and insert,
 * each returning a bool.
 */
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Core;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHAccountBookDao
    {
        /// <summary>
        /// Unlike ICommonMDao.QueryObjectPage, this does not pass PageUtil by ref, so an
        /// implementation cannot replace the caller's variable.
        /// </summary>
        IList<THAccountBook> SearchHAccountBook(THAccountBook hAccounts, PageUtil pageUtil);

        IList<THAccountBook> SearchHAccountBookNew(THAccountBook hAccounts, PageUtil pageUtil);
        bool DeleteHAccountBook(THAccountBook hAccounts);
        bool  UpdateHAccountBook(THAccountBook hAccounts);
		bool UpdateTHAccountBookNew(THAccountBook hAccounts); 
		bool InsertHAccountBook(THAccountBook hAccounts);
    }
}
