using System.ServiceModel;
using System.ServiceModel.Web;

using MELREVIO.Server.DataAccess;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Service.FilesDownload
{
    /// <summary>
    /// 更新接口
    /// </summary>
    [ServiceContract]
    public interface IUpdateService
    {
        /// <summary>
        /// 服务端是否需要进行更新
        /// true：说明服务端与客户端不一致，应提示客户端更新
        /// </summary>
        [OperationContract]
        bool IsUpdate();
        /// <summary>
        /// 是否存在下载包
        /// true：存在，客户端应该进行下载
        /// </summary>
        [OperationContract]
        bool HasDownloadPacket();
        /// <summary>
        /// 服务端是否有更新，及时更新
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool HasUpdateForS();
        /// <summary>
        /// 客户端程序是否有更新
        /// </summary>
        /// <param name="cVersionNo"></param>
        /// <returns></returns>
        [OperationContract]
        bool HasUpdateForC(string cVersionNo);
        /// <summary>
        /// 启动更新程序
        /// </summary>
        [OperationContract]
        void StartUpdateExe();
        /// <summary>
        /// 下载更新文件
        /// </summary>
        [OperationContract]
        void DownLoadPacket();
        /// <summary>
        /// 上次更新结果
        /// </summary>
        [OperationContract]
        THUpdateLog GetLastUpdateLog();
    }
}
