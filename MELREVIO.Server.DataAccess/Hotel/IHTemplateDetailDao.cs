/*
 * Defines the data-access contract for THTemplateDetail. The same model drives
 * SearchHTemplateDetail for typed results and QueryHTemplateDetail for Hashtable rows, and it is
 * the record passed to the three bool-returning writes.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHTemplateDetailDao

    {
        List<THTemplateDetail> SearchHTemplateDetail(THTemplateDetail hTemplateDetail);
        IList<Hashtable> QueryHTemplateDetail(THTemplateDetail hTemplateDetail);
        bool DeleteHTemplateDetail(THTemplateDetail hTemplateDetail);
        bool UpdateHTemplateDetail(THTemplateDetail hTemplateDetail);
        bool SaveHTemplateDetail(THTemplateDetail hTemplateDetail);
    }
}
