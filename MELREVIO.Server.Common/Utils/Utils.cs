/*
 * Reads the server version and the switches and addresses for the room-control, room-registration,
 * TV and police interfaces from small XML files. Setting is the only reader: each accessor and
 * ThirdPartyConfig call it, and it re-parses the file every time, so edits take effect on the next
 * call without a restart. setApiPoliceType is the only writer and rebuilds ApiPolice.Config whole.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.NewModel.ApiPolice;

namespace MELREVIO.Server.Common.Utils
{
    /// <summary>
    /// 服务端设置：版本号与程序目录下第三方接口配置文件（&lt;add key="…" value="…" /&gt;）中的开关
    /// </summary>
    public static class Utils
    {
        private const string PassengerControlConfig = "Passengercontrol.Config";
        private const string RegisterRoomConfig = "RegisterRoom.Config";
        private const string TvSystemConfig = "ItvSystemRoom.Config";
        private const string ApiPoliceConfig = "ApiPolice.Config";

        /// <summary>
        /// 服务端版本号
        /// </summary>
        public static Version CurrentVersion
        {
            // GetEntryAssembly returns null when there is no managed entry point, so the version
            // then falls back to this library's own.
            get { return (Assembly.GetEntryAssembly() ?? typeof(Utils).Assembly).GetName().Version; }
        }

        internal static string Setting(string file, string key)
        {
            // The path is relative to the process's current working directory, not to the
            // AppDomain.BaseDirectory that ServerInfo reports.
            string path = Path.Combine(Environment.CurrentDirectory, file);
            if (!File.Exists(path))
            {
                // A missing file reads as every key being empty, which the "1" checks treat as
                // off.
                return "";
            }
            Hashtable ht = ConfigUtil.GetKeyValueByXmlDoc(ConfigUtil.Load(path));
            // A missing key gives null from the Hashtable and becomes "", so callers never receive
            // null.
            return (string)ht[key] ?? "";
        }

        /// <summary>
        /// 客控接口：是否开启
        /// </summary>
        public static string Isopen()
        {
            // The raw text is returned, and callers compare it with "1" themselves.
            return Setting(PassengerControlConfig, "isopen");
        }

        /// <summary>
        /// 客控接口：厂家（Feierde、ZhongYiXing…）
        /// </summary>
        public static string Processtype()
        {
            return Setting(PassengerControlConfig, "processtype");
        }

        /// <summary>
        /// 客控接口：地址
        /// </summary>
        public static string Ipaddress()
        {
            return Setting(PassengerControlConfig, "ipaddress");
        }

        /// <summary>
        /// 房间登记接口：是否开启（"1"）
        /// </summary>
        public static string IsRoot()
        {
            return Setting(RegisterRoomConfig, "isroot");
        }

        /// <summary>
        /// 房间登记接口：厂家
        /// </summary>
        public static string RegistType()
        {
            return Setting(RegisterRoomConfig, "registtype");
        }

        /// <summary>
        /// 房间登记接口：地址
        /// </summary>
        public static string RegistAddress()
        {
            return Setting(RegisterRoomConfig, "address");
        }

        /// <summary>
        /// 电视系统接口：地址
        /// </summary>
        public static string TvAddress()
        {
            return Setting(TvSystemConfig, "address");
        }

        /// <summary>
        /// 电视系统接口：是否开启（"1"）
        /// </summary>
        public static string TvIsRoot()
        {
            return Setting(TvSystemConfig, "isroot");
        }

        /// <summary>
        /// 电视系统接口：厂家
        /// </summary>
        public static string TvType()
        {
            return Setting(TvSystemConfig, "type");
        }

        /// <summary>
        /// 公安接口设置
        /// </summary>
        public static ApiPoliceType GetApiPoliceType()
        {
            // IsOpen is true only for exactly "1"; a missing file or key gives false and an empty
            // TypeName.
            return new ApiPoliceType
            {
                IsOpen = Setting(ApiPoliceConfig, "isopen") == "1",
                TypeName = Setting(ApiPoliceConfig, "typename")
            };
        }

        /// <summary>
        /// 保存公安接口设置
        /// </summary>
        public static string setApiPoliceType(ApiPoliceType apiPoliceType)
        {
            // The document is built from scratch, so any other keys in ApiPolice.Config are
            // dropped on save.
            var doc = new XmlDocument();
            XmlElement root = doc.CreateElement("configuration");
            doc.AppendChild(root);
            // A null TypeName is stored as "", which reads back as an empty name.
            foreach (var pair in new[] { new[] { "isopen", apiPoliceType.IsOpen ? "1" : "0" }, new[] { "typename", apiPoliceType.TypeName ?? "" } })
            {
                XmlElement add = doc.CreateElement("add");
                add.SetAttribute("key", pair[0]);
                add.SetAttribute("value", pair[1]);
                root.AppendChild(add);
            }
            // The file is overwritten in place, and an I/O error throws instead of returning a
            // status, so SUCCESS means the write finished.
            doc.Save(Path.Combine(Environment.CurrentDirectory, ApiPoliceConfig));
            return Constants.SUCCESS;
        }
    }
}
