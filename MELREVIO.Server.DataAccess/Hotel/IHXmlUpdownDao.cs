/*
 * Defines access to THXmlUpdown records. The same model is the criteria for the typed and
 * Hashtable reads and the record for the bool-returning delete, update and save.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHXmlUpdownDao

    {
        List<THXmlUpdown> SearchHXmlUpdown(THXmlUpdown hXmlUpdown);
        IList<Hashtable> QueryHXmlUpdown(THXmlUpdown hXmlUpdown);
        bool DeleteHXmlUpdown(THXmlUpdown hXmlUpdown);
        bool UpdateHXmlUpdown(THXmlUpdown hXmlUpdown);
        bool SaveHXmlUpdown(THXmlUpdown hXmlUpdown);
    }
}
