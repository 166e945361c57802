/*
 * Exposes a REST-style WCF GET whose single path segment binds to p and whose answer is a Stream,
 * published under the operation name DownloadFileStreamExt.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.IO;

using MELREVIO.Server.DataAccess;

namespace MELREVIO.Server.Service.FilesDownload
{
    [ServiceContract]
    public interface IFilesDownloadService
    {
        /// <summary>
        /// 文件下载
        /// </summary>
        /// <param name="p">文件名</param>
        /// <returns></returns>
        [OperationContract(Name = "DownloadFileStreamExt")]
        [WebGet(UriTemplate = "{p}")]
        Stream DownloadFileStream(string p);
    }
}
