/*
 * Reads an ID card through a plugin chosen by local settings. The plugin's IdInterfaceInvoke type
 * is loaded from its DLL, and ReadCard is called on a new instance with an empty Hashtable. On
 * Success, the table's entries are copied into a new TUGuest; any other result leaves the guest
 * empty and returns the reason in message.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Model.UserService;

namespace Common.InterfaceFile.ID
{
    /// <summary>
    /// 身份证阅读器：本机设置 IdReaderType 为阅读器插件编码，插件在 IDReader\编码\编码.dll，
    /// 类型 编码.IdInterfaceInvoke，方法 string ReadCard(Hashtable info) 成功时返回 "Success"
    /// 并填入 Name、Sex（1 男 / 2 女）、Nation、Birthday、Address、CertNo、Photo（byte[]）
    /// </summary>
    public static class IdInterface
    {
        private static string Code
        {
            // Read on every access, so a changed setting applies to the next call.
            get { return LocalConfigProperties.GetLocalSettingIdReaderType(); }
        }

        private static string DllPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IDReader", Code, Code + ".dll"); }
        }

        /// <summary>阅读器插件文件是否存在</summary>
        public static bool FileExists()
        {
            return !string.IsNullOrWhiteSpace(Code) && File.Exists(DllPath);
        }

        /// <summary>读身份证，返回证件上的客人信息（读卡失败时各项为空）；message 为 "Success" 或错误信息</summary>
        public static TUGuest ReadCard(ref string message)
        {
            var guest = new TUGuest();
            var info = new Hashtable();
            try
            {
                Type type = FileExists() ? Assembly.LoadFrom(DllPath).GetType(Code + ".IdInterfaceInvoke") : null;
                MethodInfo method = type == null ? null : type.GetMethod("ReadCard");
                if (method == null)
                {
                    message = Constants.IDFileNotExists;
                    return guest;
                }
                // Reflection wraps exceptions thrown by the plugin, so the handler below reports
                // the inner exception's message.
                message = Convert.ToString(method.Invoke(Activator.CreateInstance(type), new object[] { info }));
            }
            catch (Exception ex)
            {
                message = (ex.InnerException ?? ex).Message;
            }
            if (message != "Success")
            {
                return guest;
            }
            guest._name = info["Name"] as string;
            guest._cert_no = info["CertNo"] as string;
            // Certificate type 0 is set on every successful read.
            guest._cert_type = "0";
            guest._address = info["Address"] as string;
            guest._nationality = info["Nation"] as string;
            guest._photo = info["Photo"] as byte[];
            short sex;
            // For example, Sex "1" parses to 1, while text that is not a short leaves _sex
            // unchanged.
            if (short.TryParse(Convert.ToString(info["Sex"]), out sex))
            {
                guest._sex = sex;
            }
            DateTime birthday;
            if (DateTime.TryParse(Convert.ToString(info["Birthday"]), out birthday))
            {
                guest._birthday = birthday;
            }
            return guest;
        }
    }
}
