/*
 * Exposes a WCF GET at /do that binds its equipmentType and brandType query values to the two
 * string arguments and answers with a Stream; for example, /do?equipmentType=A&brandType=B calls
 * it with "A" and "B".
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.IO;

using MELREVIO.Server.DataAccess;

namespace MELREVIO.Server.Service.FilesDownload
{
    [ServiceContract]
    public interface IInterfaceFilesDownloadService
    {
        /// <summary>
        /// 后台-接口设备-文件下载
        /// </summary>
        /// <param name="equipmentType"></param>
        /// <param name="brandType"></param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "/do?equipmentType={equipmentType}&brandType={brandType}")]
        Stream DownloadInterfaceFileStream(string equipmentType, string brandType);
    }
}
