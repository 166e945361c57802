/*
 * Fetches interface zip files from a remote service into the server's own folders and checks which
 * ones are present. A configured endpoint is first asked for the real download URL, and its reply
 * is either that URL or a Chinese message. DownloadInterfaceFileFromWeb tells the two apart by
 * whether the text contains "http". It stores the downloaded bytes as brandType.zip under the
 * Lock, Id or Member folder for equipment type 1, 2 or 3.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Xml;
using MELREVIO.Server.Common;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.Service.FilesDownload.Impl
{
    [ServiceBehavior(IncludeExceptionDetailInFaults = true, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class ProcessInterfaceDownload : BaseService, IProcessInterfaceDownload
    {
        /// <summary>
        /// Returns null when the endpoint is unreachable or answers with an empty body. Returns a
        /// message when the reply says need="N" or the URL it names is unreachable. Otherwise
        /// returns the URL taken from the root's first child when that child is named url.
        /// </summary>
        private string GetDownLoadInterfaceFileUrl(string equipmentType, string brandType)
        {
            string message = null;
            // The setting is used as a plain prefix with no separator added, so it must end where
            // EquipmentUrl.do can follow directly.
            string url = ConfigurationManager.AppSettings["InterfaceFileDowloadUrl"] + "EquipmentUrl.do?equipmentType={0}&brandType={1}";
            url = string.Format(url, equipmentType, brandType);
            if (!HttpHelper.IsWebResourceAvailable(url))
            {
                return null;
            }
            string result = HttpHelper.Get(url);
            if ("".Equals(result) || result == null)
            {
                return null;
            }
            XmlDocument doc = XmlUtil.GetDoc(result);
            XmlElement root = doc.DocumentElement;
            string need = root.GetAttribute("need");
            if ("N".Equals(need))
            {
                message = "云端无此接口文件的下载资源,请联系软件商";
                return message;
            }

            XmlNodeList nodes = root.ChildNodes;
            // Only the first child is examined; a reply whose url element is not first leaves
            // message null.
            if (nodes.Item(0).Name == "url")
            {
                message = nodes.Item(0).InnerText; ;
            }
            if (!HttpHelper.IsWebResourceAvailable(message))
            {
                message = "无效的下载资源";
            }

            return message;
        }

        /// <summary> 
        /// 第三方上传调用方法(URL方式)
        /// 下载接口文件(会下载到服务端InterfaceFile 下对应的  Id， Lock， Member 对应的目录下 并自动生成文件MD5信息)
        /// </summary> 
        /// <param name="equipmentType"></param>
        /// <param name="brandType"></param>
        /// <returns></returns>
        public string DownloadInterfaceFileFromWeb(string equipmentType, string brandType)
        {
            // ERROR0 remains the result when the returned URL fails the availability check.
            string result = Constants.ERROR0;
            WebClient wc = new WebClient();
            string installPath = ServerInfo.ServerInstallPath;
            string filePath = null;
            string downloadUrl = GetDownLoadInterfaceFileUrl(equipmentType, brandType);
            if (downloadUrl == null)
            {
                result = "无效的下载资源";
            }
            else if (downloadUrl.Contains("http"))
            {

                if (HttpHelper.IsWebResourceAvailable(downloadUrl))
                {
                    //门锁接口文件下载
                    if (equipmentType == "1")
                    {
                        filePath = Path.Combine(installPath, "InterfaceFile", "Lock");
                    }
                    //身份证读卡器下载
                    else if (equipmentType == "2")
                    {
                        filePath = Path.Combine(installPath, "InterfaceFile", "Id");
                    }
                    //会员卡读卡器下载
                    else if (equipmentType == "3")
                    {
                        filePath = Path.Combine(installPath, "InterfaceFile", "Member");
                    }
                    try
                    {
                        // For an equipment type other than 1 to 3, filePath is still null,
                        // Directory.CreateDirectory(null) throws, and the catch reports 下载错误.
                        if (!Directory.Exists(filePath))
                        {
                            Directory.CreateDirectory(filePath);
                        }
                        // A brandType that would place the file outside the chosen folder makes
                        // CombineInFolder return null. That null is turned into an exception, so
                        // the same 下载错误 result is returned.
                        filePath = CombineInFolder(filePath, brandType + ".zip");
                        if (filePath == null)
                        {
                            throw new ArgumentException("brandType");
                        }
                        // The whole file is held in memory before writing, and FileMode.Create
                        // replaces any existing zip of the same name.
                        byte[] dataByte = wc.DownloadData(new Uri(downloadUrl));
                        BinaryWriter reBinaryWriter = new BinaryWriter(new FileStream(filePath, FileMode.Create));

                        reBinaryWriter.Write(dataByte);
                        reBinaryWriter.Flush();
                        reBinaryWriter.Close();

                        result = Constants.SUCCESS;
                    }
                    catch (Exception)
                    {
                        result = "下载错误";
                    }

                }
            }
            else
            {
                // A reply without "http" is one of the messages from GetDownLoadInterfaceFileUrl
                // and is passed to the caller unchanged.
                result = downloadUrl;
            }

            return result;
        }

        /// <summary> 
        /// 第三方上传调用方法(检查文件是否存在啊)
        /// </summary> 
        /// <param name="equipmentType"></param>
        /// <param name="brandType"></param>
        /// <returns></returns>
        public string CheckInterfaceFilePathInServer(string equipmentType, string brandType)
        {
            // Same lookup as the stream download service: a full path, or null for an unknown
            // equipment type, an escaping name or a missing file.
            string installPath = ServerInfo.ServerInstallPath;
            string filePath = null;
            //门锁接口文件下载
            if (equipmentType == "1")
            {
                filePath = Path.Combine(installPath, "InterfaceFile", "Lock");
                filePath = CombineInFolder(filePath, brandType + ".zip");
            }
            //身份证读卡器下载
            else if (equipmentType == "2")
            {
                filePath = Path.Combine(installPath, "InterfaceFile", "Id");
                filePath = CombineInFolder(filePath, brandType + ".zip");
            }
            //会员卡读卡器下载
            else if (equipmentType == "3")
            {
                filePath = Path.Combine(installPath, "InterfaceFile", "Member");
                filePath = CombineInFolder(filePath, brandType + ".zip");
            }

            //服务端不存在该文件，返回null
            if (!File.Exists(filePath))
            {
                filePath = null;
            }
            return filePath;
        }

        /// <summary>
        /// Resolves fileName inside folder and returns null if the normalized result falls outside
        /// it, including through .. segments.
        /// </summary>
        private static string CombineInFolder(string folder, string fileName)
        {
            string baseFull = Path.GetFullPath(folder);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFull += Path.DirectorySeparatorChar;
            }
            string full = Path.GetFullPath(Path.Combine(folder, fileName));
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase) ? full : null;
        }
    }
}
