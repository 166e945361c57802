using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace MELREVIO.Server.Service.FilesDownload
{
    /// <summary>
    /// 锁控制器接口文件下载信息类
    /// </summary>
    [DataContract]
    public class InterfaceFileInfo
    {
        /// <summary>
        /// 填写要下载文件的相应属性
        /// </summary>       
        public String filepath;//下载文件路径

        //文件名称
        [DataMember]
        public String FileName { get; set; }

        //文件大小
        [DataMember]
        public long FileLength { get; set; }

        //结对路径
        [DataMember]
        public String MapPath { get; set; }
    }
}
