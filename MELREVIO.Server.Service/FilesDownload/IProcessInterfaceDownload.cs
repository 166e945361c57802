using System;
using System.ServiceModel;
using System.ServiceModel.Web;

using MELREVIO.Server.DataAccess;

namespace MELREVIO.Server.Service.FilesDownload
{
    /// <summary>
    /// DownloadInterfaceFileFromWeb returns Constants.SUCCESS, Constants.ERROR0 or a message text;
    /// CheckInterfaceFilePathInServer returns the full zip path, or null when no such file exists.
    /// </summary>
    [ServiceContract]
    public interface IProcessInterfaceDownload
    {

        /// <summary>
        /// 文件下载
        /// </summary>
        /// <param name="equipmentType"></param>
        /// <param name="brandType"></param>
        /// <returns></returns>
        [OperationContract]
        String DownloadInterfaceFileFromWeb(string equipmentType, string brandType);

        /// <summary>
        /// 获取文件最新的物理地址
        /// </summary>
        /// <param name="equipmentType"></param>
        /// <param name="brandType"></param>
        /// <returns></returns>
        [OperationContract]
        string CheckInterfaceFilePathInServer(string equipmentType, string brandType);
    }
}
