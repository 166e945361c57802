/*
 * Contract for THXmlUpdown records. It adds two write paths keyed by a BusinessType, an action
 * string and where-values, plus SetOrderByAl, which takes a TUOrder with hotelCode and u_qlycode
 * strings and returns a string.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.User;
using static MELREVIO.Server.Models.Hotel.Bussinesstype;
using System.Collections;
using MELREVIO.Server.Common;
namespace MELREVIO.Server.Business.Hotel
{
    public interface IHXmlUpdownBusiness
    {
        List<THXmlUpdown> SearchHXmlUpdown(THXmlUpdown hXmlUpdown);
        IList<Hashtable> QueryHXmlUpdown(THXmlUpdown hXmlUpdown);
        bool DeleteHXmlUpdown(THXmlUpdown hXmlUpdown);
        bool UpdateHXmlUpdown(THXmlUpdown hXmlUpdown);
        bool SaveHXmlUpdown(THXmlUpdown hXmlUpdown);
        /// <summary>
        /// SaveHXml returns a string and needs every argument, while the SaveHXmlUpdown overload
        /// below returns nothing and defaults where_code, where_parame and islink to empty strings.
        /// </summary>
        string SaveHXml(THXmlUpdown hXmlUpdown, BusinessType yt, string action, string whereid, string whereparame1, string whereparame2, string islink);
        void SaveHXmlUpdown(THXmlUpdown hXmlUpdown, BusinessType yt, string action, string where_id, string where_code = "", string where_parame = "", string islink = "");
        string SetOrderByAl(TUOrder uOrder, string hotelCode, string u_qlycode);
    }
}
