/*
 * Declares the THEmpl contract: a typed search, a Hashtable-row query, and delete, update and save
 * calls that return bool.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Business.Hotel
{
    public interface IHEmplBusiness
    {
        List<THEmpl> SearchHEmpl(THEmpl hEmpl);
        IList<Hashtable> QueryHEmpl(THEmpl hEmpl);
        bool DeleteHEmpl(THEmpl hEmpl);
        bool UpdateHEmpl(THEmpl hEmpl);
        bool SaveHEmpl(THEmpl hEmpl);
    }
}
