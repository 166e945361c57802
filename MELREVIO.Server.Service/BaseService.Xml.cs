/*
 * Shared BaseService helpers that pass straight through to the hotel XML-upload business layer:
 * one turns a message object into XML text, the other records a row for later upload.
 */
using System;
using MELREVIO.Server.Models.Hotel;
using static MELREVIO.Server.Models.Hotel.Bussinesstype;

namespace MELREVIO.Server.Service
{
    /// <summary>
    /// 各服务共用：接口报文序列化、待上传数据记录
    /// </summary>
    public partial class BaseService
    {
        /// <summary>
        /// 报文对象 → XML 文本（无命名空间声明）
        /// </summary>
        public string SerialZe(Type type, object obj)
        {
            // The static serializer is called directly on the implementation class, not through
            // BusinessFacade.
            return MELREVIO.Server.Business.Hotel.Impl.HXmlUpdownBusiness.Serializer(type, obj);
        }

        /// <summary>
        /// 记一条待上传云端的数据（t_h_xml_updown）
        /// </summary>
        public void SaveHXmlUpdown(THXmlUpdown hXmlUpdown, BusinessType yt, string action, string whereid, string whereparame1, string whereparame2, string islink)
        {
            BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(hXmlUpdown, yt, action, whereid, whereparame1, whereparame2, islink);
        }
    }
}
