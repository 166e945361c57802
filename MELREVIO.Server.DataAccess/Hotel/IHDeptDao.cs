/*
 * Defines the data-access contract for THDept. Besides the typed SearchHDept, QueryHDept takes the
 * same criteria model and returns its rows as Hashtable maps.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHDeptDao

    {
        List<THDept> SearchHDept(THDept hDept);
        IList<Hashtable> QueryHDept(THDept hDept);
        bool DeleteHDept(THDept hDept);
        bool UpdateHDept(THDept hDept);
        bool SaveHDept(THDept hDept);
    }
}
