/*
 * Wraps HttpWebRequest for the server's outgoing HTTP calls. The HEAD probe turns every failure
 * into false. The GET and JSON POST helpers return the UTF-8 response body and let exceptions
 * reach the caller. All three share one 10-second timeout, and the interface classes post through
 * PostJson, either directly or through a wrapper that catches errors.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace MELREVIO.Server.Common
{
    /// <summary>
    /// HTTP 访问（接口文件下载地址、第三方设备接口）
    /// </summary>
    public static class HttpHelper
    {
        /// <summary>
        /// In milliseconds; HttpWebRequest.Timeout bounds GetResponse and GetRequestStream, so a
        /// silent host holds each call for up to 10 s before a WebException.
        /// </summary>
        private const int Timeout = 10000;

        /// <summary>
        /// 地址可访问（HEAD 请求得到成功应答）
        /// </summary>
        public static bool IsWebResourceAvailable(string url)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "HEAD";
                request.Timeout = Timeout;
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    // Error statuses usually surface as a WebException caught below; this check
                    // also rejects any 4xx or 5xx reply that does come back normally.
                    return (int)response.StatusCode < 400;
                }
            }
            catch (Exception)
            {
                // A bad URL, a DNS failure, a timeout and an error status all read as unavailable.
                return false;
            }
        }

        /// <summary>
        /// GET 请求，返回应答正文（UTF-8）
        /// </summary>
        public static string Get(string url)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Timeout = Timeout;
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                // Nothing is caught here, so a network or status error reaches the caller as a
                // WebException.
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// POST 一段 JSON，返回应答正文（UTF-8）
        /// </summary>
        public static string PostJson(string url, string json)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/json;charset=utf-8";
            request.Timeout = Timeout;
            byte[] body = Encoding.UTF8.GetBytes(json);
            // The body must be written and the stream closed before GetResponse sends the request;
            // the bytes are UTF-8 to match the charset in the content type.
            using (Stream s = request.GetRequestStream())
            {
                s.Write(body, 0, body.Length);
            }
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
