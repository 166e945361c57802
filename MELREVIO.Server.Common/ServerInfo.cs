/*
 * Reports the server program's folder, taken from the app domain's base directory rather than the
 * process's working directory.
 */
using System;

namespace MELREVIO.Server.Common
{
    /// <summary>
    /// 服务端安装信息
    /// </summary>
    public static class ServerInfo
    {
        /// <summary>
        /// 服务端程序目录（接口文件放在其下）
        /// </summary>
        public static string ServerInstallPath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }
    }
}
