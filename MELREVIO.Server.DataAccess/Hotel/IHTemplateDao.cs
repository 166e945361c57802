/*
 * Defines access to THTemplate records. It offers a typed search and a Hashtable-row query over
 * one filter model, plus delete, update and save, each returning a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHTemplateDao

    {
        List<THTemplate> SearchHTemplate(THTemplate hTemplate);
        IList<Hashtable> QueryHTemplate(THTemplate hTemplate);
        bool DeleteHTemplate(THTemplate hTemplate);
        bool UpdateHTemplate(THTemplate hTemplate);
        bool SaveHTemplate(THTemplate hTemplate);
    }
}
