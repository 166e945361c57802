/*
 * Reads this machine's own settings for receipt printing, the door lock, ID and member card
 * readers and breakfast vouchers. Each getter passes one fixed key, together with the settings
 * file path, to Securityproperties.GetValue and returns that string unchanged. Nothing is cached
 * or parsed here, so callers turn values such as copy counts or on/off flags into numbers or
 * booleans themselves. A key with a different spelling in the file is looked up under the spelling
 * written here and finds nothing.
 */
using System;
using System.IO;

namespace Common
{
    /// <summary>
    /// 本机设置（程序目录下 LocalSetting.properties，每行 键=值）
    /// </summary>
    public static class LocalConfigProperties
    {
        /// <summary>
        /// The path is rebuilt on every call from the application base directory, not the working
        /// directory, so the file is found however the program was started. The file name comes
        /// from Constants.LocalSettingConfigName.
        /// </summary>
        private static string FilePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Constants.LocalSettingConfigName); }
        }

        /// <summary>小票/明细账单打印格式</summary>
        public static string GetLocalSettingListType()
        {
            return Securityproperties.GetValue(FilePath, "ListType");
        }

        /// <summary>定制化小票类型</summary>
        public static string GetLocalSettingCustomizedListType()
        {
            return Securityproperties.GetValue(FilePath, "CustomizedListType");
        }

        /// <summary>小票打印机</summary>
        public static string GetLocalSettingListPrinter()
        {
            return Securityproperties.GetValue(FilePath, "ListPrinter");
        }

        /// <summary>小票打印份数</summary>
        public static string GetLocalSettingListCopies()
        {
            // The copy count comes back as text, for example "2", and the printing code has to
            // convert it.
            return Securityproperties.GetValue(FilePath, "ListCopies");
        }

        /// <summary>是否启用门锁</summary>
        public static string GetLocalSettingLockerIsActived()
        {
            // Enabled flags such as this one are returned as raw strings, and this class has no
            // rule for their true/false format.
            return Securityproperties.GetValue(FilePath, "LockerIsActived");
        }

        /// <summary>门锁发卡器串口</summary>
        public static string GetLocalSettingLockerReaderCom()
        {
            return Securityproperties.GetValue(FilePath, "LockerReaderCom");
        }

        /// <summary>身份证阅读器类型</summary>
        public static string GetLocalSettingIdReaderType()
        {
            return Securityproperties.GetValue(FilePath, "IdReaderType");
        }

        /// <summary>是否启用会员读卡器</summary>
        public static string GetLocalSettingIsReaderMember()
        {
            return Securityproperties.GetValue(FilePath, "IsReaderMember");
        }

        /// <summary>会员读卡器类型</summary>
        public static string GetLocalSettingMemberReaderType()
        {
            return Securityproperties.GetValue(FilePath, "MemberReaderType");
        }

        /// <summary>是否启用早餐券</summary>
        public static string GetLocalSettingBreakfastIsActived()
        {
            return Securityproperties.GetValue(FilePath, "BreakfastIsActived");
        }

        /// <summary>早餐券读卡器类型</summary>
        public static string GetLocalSettingBreakfastLockerType()
        {
            return Securityproperties.GetValue(FilePath, "BreakfastLockerType");
        }
    }
}
