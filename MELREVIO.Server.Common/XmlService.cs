/*
 * Uploads pending data records to the central server whose URL comes from the MelrevioServiceUrl
 * app setting, sending each record serialised as JSON. Every upload first runs the IsInter
 * connectivity check. A missing URL, an unreachable server or an exception while posting is
 * reported as false, never thrown.
 */
using System;
using System.Configuration;
using MELREVIO.Server.Models.Hotel;
using Newtonsoft.Json;

namespace MELREVIO.Server.Common
{
    /// <summary>
    /// 与云端（中心服务器）的数据交换：地址为 appSettings 的 MelrevioServiceUrl，未配置或连不上即为不联网
    /// </summary>
    public static class XmlService
    {
        private static string Url
        {
            get { return ConfigurationManager.AppSettings["MelrevioServiceUrl"]; }
        }

        /// <summary>
        /// 能连上云端
        /// </summary>
        public static bool IsInter
        {
            // An empty or missing setting short-circuits here, so no network probe is made.
            get { return !string.IsNullOrEmpty(Url) && HttpHelper.IsWebResourceAvailable(Url); }
        }

        /// <summary>
        /// 上传一条待上传的数据记录；不联网或上传失败时返回 false，记录留待下次上传
        /// </summary>
        public static bool upload(THXmlUpdown xmlUpdown)
        {
            if (!IsInter)
            {
                return false;
            }
            try
            {
                HttpHelper.PostJson(Url, JsonConvert.SerializeObject(xmlUpdown));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
