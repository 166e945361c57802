/*
 * Declares the WCF contract for THXmlUpdown records; the static import brings the nested
 * BusinessType into scope for the save call.
 */
using MELREVIO.Server.Models.Hotel;
using static MELREVIO.Server.Models.Hotel.Bussinesstype;
using System.Collections.Generic;
using System.ServiceModel;

namespace MELREVIO.Server.Service.Hotel
{ 
    [ServiceContract]
    public interface IHXmlUpdownService
    {
        [OperationContract]
        List<THXmlUpdown> SearchHXmlUpdown(THXmlUpdown hXmlUpdown);

        /// <summary>
        /// Returns void, so a caller sees failure only as a WCF fault, never as a result value.
        /// </summary>
        [OperationContract]
        void SaveHXmlUpdown(THXmlUpdown hXmlUpdown, BusinessType yt, string action, string where_id, string where_code, string where_parame, string islink);

        [OperationContract]
        string UpdateHXmlUpdown(THXmlUpdown hXmlUpdown);
        //WCF下载新增数
        [OperationContract]
        string SaveYserverClicent(THYserverClicent obj);

       /// <summary>
       /// Delete returns bool, unlike update, which returns a string.
       /// </summary>
       [OperationContract]
        bool DelteHXmlUpdown(THXmlUpdown hXmlUpdown);
    }
}
