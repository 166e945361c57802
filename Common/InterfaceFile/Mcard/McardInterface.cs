/*
 * Drives a member card reader through a plugin chosen by local settings, loading its
 * MemberInterfaceInvoke type and calling ReadCardNo or MakeNewCard on a new instance. Every call
 * passes the serial port from the locker reader setting, or Constants.SerialCom1 when that setting
 * is null. Failures come back as message text instead of exceptions.
 */
using System;
using System.IO;
using System.Reflection;

namespace Common.InterfaceFile.Mcard
{
    /// <summary>
    /// 会员卡读卡器：本机设置 MemberReaderType 为读卡器插件编码（如 MemMtURDR330、MemKRF35），
    /// 插件在 MemberReader\编码\编码.dll，类型 编码.MemberInterfaceInvoke（ReadCardNo / MakeNewCard）
    /// </summary>
    public static class McardInterface
    {
        private static string Code
        {
            get { return LocalConfigProperties.GetLocalSettingMemberReaderType(); }
        }

        private static string DllPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MemberReader", Code, Code + ".dll"); }
        }

        /// <summary>读卡器插件文件是否存在</summary>
        public static bool FileExists()
        {
            return !string.IsNullOrWhiteSpace(Code) && File.Exists(DllPath);
        }

        /// <summary>读会员卡号；result 为 "Success" 或错误信息</summary>
        public static string ReadCard(out string result)
        {
            // ReadCardNo fills the first slot through a by-reference parameter, and reflection
            // copies that value back into args, where the card number is read.
            object[] args = { null, Com() };
            result = Invoke("ReadCardNo", args);
            return result == "Success" ? (string)args[0] : null;
        }

        /// <summary>把会员卡号写入卡中；result 为 "Success" 或错误信息</summary>
        public static void MakeCard(ref string result, string cardNo)
        {
            result = Invoke("MakeNewCard", new object[] { cardNo, Com() });
        }

        private static string Com()
        {
            return LocalConfigProperties.GetLocalSettingLockerReaderCom() ?? Constants.SerialCom1;
        }

        private static string Invoke(string method, object[] args)
        {
            if (!FileExists())
            {
                // A missing plugin file, type or method each give MemberFileNotExists.
                return Constants.MemberFileNotExists;
            }
            try
            {
                Type type = Assembly.LoadFrom(DllPath).GetType(Code + ".MemberInterfaceInvoke");
                MethodInfo info = type == null ? null : type.GetMethod(method);
                if (info == null)
                {
                    return Constants.MemberFileNotExists;
                }
                // Invocation errors arrive wrapped, so the inner exception's message is returned.
                return Convert.ToString(info.Invoke(Activator.CreateInstance(type), args));
            }
            catch (Exception ex)
            {
                return (ex.InnerException ?? ex).Message;
            }
        }
    }
}
