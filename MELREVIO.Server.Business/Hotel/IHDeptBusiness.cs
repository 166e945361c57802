/*
 * Declares the THDept contract: a typed search, a Hashtable-row query, and delete, update and save
 * calls that return bool.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Business.Hotel
{
    public interface IHDeptBusiness
    {
        List<THDept> SearchHDept(THDept hDept);
        IList<Hashtable> QueryHDept(THDept hDept);
        bool DeleteHDept(THDept hDept);
        bool UpdateHDept(THDept hDept);
        bool SaveHDept(THDept hDept);
    }
}
