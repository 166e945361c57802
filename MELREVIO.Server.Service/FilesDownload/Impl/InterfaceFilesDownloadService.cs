/*
 * Serves a brand-specific interface zip to clients as a download stream. The equipment type picks
 * a folder under the server install path, and the brand name becomes the file name. The resulting
 * path is kept inside that folder before the file is opened and wrapped in CusStreamReader for the
 * web response.
 */
using MELREVIO.Server.Common;
using MELREVIO.Server.Core.Common.Utils;
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace MELREVIO.Server.Service.FilesDownload.Impl
{
    /// <summary>
    /// 接口文件下载服务类
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class InterfaceFilesDownloadService : BaseService, IInterfaceFilesDownloadService
    {
        /// <summary>
        /// Returns null in three cases: an equipment type other than "1", "2" or "3", a name that
        /// resolves outside the chosen folder, or a file that does not exist, since
        /// File.Exists(null) is false.
        /// </summary>
        private string GetInterfaceFilePathInServer(string equipmentType, string brandType)
        {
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

        private static string CombineInFolder(string folder, string fileName)
        {
            // The trailing separator makes the prefix test match whole folder names, so a sibling
            // such as Lock2 does not pass for Lock.
            string baseFull = Path.GetFullPath(folder);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFull += Path.DirectorySeparatorChar;
            }
            string full = Path.GetFullPath(Path.Combine(folder, fileName));
            // Example: folder .../InterfaceFile/Lock with fileName ../Id/x.zip normalizes to
            // .../InterfaceFile/Id/x.zip, which lacks the Lock prefix, so null is returned.
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase) ? full : null;
        }

        #region 下载指定的文件

        /// <summary> 
        /// 第三方上传调用方法(文件流方式)
        /// </summary> 
        /// <param name="equipmentType"></param>
        /// <param name="brandType"></param>
        /// <returns>字节流</returns>
        public Stream DownloadInterfaceFileStream(string equipmentType, string brandType)
        {
            long startPoint = 0;//下载文件的起始点
            long len = 0;       //下载文件的长度    
            InterfaceFileInfo fileInfo = new InterfaceFileInfo();//文件下载信息类
            try
            {
                // Exceptions from path resolution are only written to the console; filepath then
                // stays null and the existence check below raises the fault.
                var filepath = GetInterfaceFilePathInServer(equipmentType, brandType);
                if (!string.IsNullOrWhiteSpace(filepath))
                {//确定下载文件的物理路径
                    fileInfo.filepath = filepath;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            //查看要下载的物理文件是否存在，若不存在返回抛出异常
            if (!File.Exists(fileInfo.filepath))
            {
                throw new FaultException("没找到文件：" + fileInfo.filepath);
            }
            FileInfo file = new FileInfo(fileInfo.filepath);
            fileInfo.FileLength = file.Length;
            // With startPoint and len both zero the whole file is sent; a 5000-byte file gives len
            // 5000.
            if (len == 0)
            {
                len = fileInfo.FileLength - startPoint;
            }
            OutgoingWebResponseContext wbctx = WebOperationContext.Current.OutgoingResponse;
            wbctx.ContentType = "application/force-download";
            CusStreamReader stream = new CusStreamReader(
                new FileStream(fileInfo.filepath, FileMode.Open, FileAccess.Read, FileShare.Read), startPoint, len);
            stream.Reading += delegate(long remain) { };
            
            return stream;
        }
        #endregion

    }

}
