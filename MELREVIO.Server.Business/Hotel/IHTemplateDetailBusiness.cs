/*
 * Contract for THTemplateDetail rows, shaped like the THTemplate contract: SearchHTemplateDetail
 * returns a typed list, QueryHTemplateDetail returns Hashtable rows, and the three write methods
 * each return a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
using MELREVIO.Server.Models.Utils;
namespace MELREVIO.Server.Business.Hotel
{
    public interface IHTemplateDetailBusiness
    {
        List<THTemplateDetail> SearchHTemplateDetail(THTemplateDetail hTemplateDetail);
        IList<Hashtable> QueryHTemplateDetail(THTemplateDetail hTemplateDetail);
        bool DeleteHTemplateDetail(THTemplateDetail hTemplateDetail);
        bool UpdateHTemplateDetail(THTemplateDetail hTemplateDetail);
        bool SaveHTemplateDetail(THTemplateDetail hTemplateDetail);
    }
}
