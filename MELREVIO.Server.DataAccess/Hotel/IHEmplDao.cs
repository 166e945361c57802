/*
 * Defines the data-access contract for THEmpl. SearchHEmpl returns typed objects and QueryHEmpl
 * returns Hashtable rows for the same filter model.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHEmplDao

    {
        List<THEmpl> SearchHEmpl(THEmpl hEmpl);
        IList<Hashtable> QueryHEmpl(THEmpl hEmpl);
        bool DeleteHEmpl(THEmpl hEmpl);
        bool UpdateHEmpl(THEmpl hEmpl);
        bool SaveHEmpl(THEmpl hEmpl);
    }
}
