/*
 * Contract for THTemplate records: a typed search, a Hashtable-row query, and delete, update and
 * save methods that each take one template and return a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
using MELREVIO.Server.Models.Utils;
namespace MELREVIO.Server.Business.Hotel
{
    public interface IHTemplateBusiness
    {
        List<THTemplate> SearchHTemplate(THTemplate hTemplate);
        IList<Hashtable> QueryHTemplate(THTemplate hTemplate);
        bool DeleteHTemplate(THTemplate hTemplate);
        bool UpdateHTemplate(THTemplate hTemplate);
        bool SaveHTemplate(THTemplate hTemplate);
    }
}
