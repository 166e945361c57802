/*
 * Settings holder for the police reporting interface: an enabled flag, the interface type, the
 * address, the credentials, a file path and an access password.
 */
namespace Common
{
    /// <summary>
    /// 公安接口设置（securitySetting.txt）
    /// </summary>
    public class Security
    {
        public bool IsCheck { get; set; }

        public string SelectSecurityType { get; set; }

        public string Ip { get; set; }

        public string Name { get; set; }

        public string PassWord { get; set; }

        public string FilePath { get; set; }

        public string AccessPassWord { get; set; }
    }
}
