/*
 * Contract for THYserverClicent records, plus a generic Query that takes a table name, a column
 * list and a where string and returns Hashtable rows.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
namespace MELREVIO.Server.Business.Hotel
{
    public interface IHYserverClicentBusiness
    {
        List<THYserverClicent> SearchHYserverClicent(THYserverClicent hYserverClicent);
        IList<Hashtable> QueryHYserverClicent(THYserverClicent hYserverClicent);
        /// <summary>
        /// All three arguments are plain strings, so the compiler does not check the table, the
        /// columns or the condition.
        /// </summary>
        IList<Hashtable> Query(string tablename, string columns, string where);
        bool DeleteHYserverClicent(THYserverClicent hYserverClicent);
        bool UpdateHYserverClicent(THYserverClicent hYserverClicent);
        bool SaveHYserverClicent(THYserverClicent hYserverClicent);
    }
}
