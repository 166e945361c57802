/*
 * Reads the first line of a per-room text file on a remote share, using credentials loaded from
 * configuration. GetGuestByRoomId builds the UNC path, either with a fixed daily file name or, for
 * one interface type, by listing the share to pick today's latest file for the room;
 * ReadFirstLineFromRemoteFile then reads that file. Share access runs between Connect, which
 * impersonates a logon token made from the configured account, and DisConnect, which reverts it.
 * Both use the one static impersonation context, so each Connect must be matched by a DisConnect
 * before the next one.
 */
using System;
using System.Net.Sockets;
using System.IO;
using System.Text;
using System.Security.AccessControl;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
namespace Common
{
    public class ReadPoliceFileShare
    {

        // Obtains user token
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern int LogonUser(string lpszUserName, string lpszDomain,
        string lpszPassword, int dwLogonType, int dwLogonProvider, ref IntPtr phToken);

        // Closes open handles returned by LogonUser.
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        extern static bool CloseHandle(IntPtr handle);

        // Copies an existing token.
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern int DuplicateToken(IntPtr hToken, int impersonationLevel,
        ref IntPtr hNewToken);

        // Reverts to LocalSystem account.
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern bool RevertToSelf();

        private static log4net.ILog log = log4net.LogManager.GetLogger(typeof(ReadPoliceFileShare));

        public static string err = "";

        /// <summary>
        /// Set by Connect and reverted by DisConnect; because it is static, every caller in the
        /// process shares it.
        /// </summary>
        private static System.Security.Principal.WindowsImpersonationContext
     impersonationContext;

        // A Windows logon type for interactive logon.
        const int LOGON32_LOGON_INTERACTIVE = 2;
        // A Windows logon type for network logons.
        const int LOGON32_LOGON_NETWORK = 3;

        // A Windows logon type that uses new credentials for outbound network connections.
        const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
        // The default type of logon provider.
        const int LOGON32_PROVIDER_DEFAULT = 0;

        // The logon provider that uses Windows NT 5.0.
        const int LOGON32_PROVIDER_WINNT50 = 3;

        // The logon provider that uses version 4.0 of the Windows NT product family.
        const int LOGON32_PROVIDER_WINNT40 = 2;

        // The logon provider that uses version 3.51 of the Windows NT product family.
        const int LOGON32_PROVIDER_WINNT35 = 1;


        /// <summary>
        /// 连接远程共享文件夹
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="domain"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        private static bool Connect(string userName, string domain, string password)
        {
            // Both handles start at zero, so the cleanup at the end closes only the handles that
            // were actually filled.
            IntPtr tokenHandle = new IntPtr(0);
            IntPtr dupeTokenHandle = new IntPtr(0);
            // Drops any impersonation already on the thread, so the logon and duplicate run under
            // the process identity.
            if (RevertToSelf())
            {
                // Logon type 9 keeps the local identity and applies the given credentials only to
                // outbound network connections, which is what reaching the share needs; a non-zero
                // return means success.
                if (LogonUser(userName, domain, password, LOGON32_LOGON_NEW_CREDENTIALS,
                LOGON32_PROVIDER_DEFAULT, ref tokenHandle) != 0)
                {
                    // Level 2 asks for an impersonation-level copy of the token, which
                    // WindowsIdentity needs in order to impersonate.
                    if (DuplicateToken(tokenHandle, 2, ref dupeTokenHandle) != 0)
                    {
                        System.Security.Principal.WindowsIdentity newId = new
                        System.Security.Principal.WindowsIdentity(dupeTokenHandle);
                        impersonationContext = newId.Impersonate();
                        if (impersonationContext != null)
                        {
                            // Makes Thread.CurrentPrincipal reflect the Windows identity; the
                            // identity read afterwards isn't used further.
                            System.AppDomain.CurrentDomain.SetPrincipalPolicy(
                            System.Security.Principal.PrincipalPolicy.WindowsPrincipal);
                            System.Security.Principal.IIdentity identity =
                            System.Threading.Thread.CurrentPrincipal.Identity;

                            // The token handles are closed once impersonation has begun;
                            // DisConnect later reverts the impersonation through the stored
                            // context.
                            CloseHandle(tokenHandle);
                            CloseHandle(dupeTokenHandle);
                            return true;
                        }
                    }
                }
            }
            // Reached when any step fails; closes whichever handles were obtained and reports
            // failure.
            if (tokenHandle != IntPtr.Zero)
                CloseHandle(tokenHandle);
            if (dupeTokenHandle != IntPtr.Zero)
                CloseHandle(dupeTokenHandle);
            return false;
        }

        /// <summary>
        /// 断开共享文件夹
        /// </summary>
        private static void DisConnect()
        {
            // Needs a prior successful Connect; every caller in this class guards the call with
            // its own connected flag.
            impersonationContext.Undo();
        }

        /// <summary>
        /// 读取共享文件夹中的文件内容
        /// </summary>
        /// <param name="path"></param>
        /// <param name="userName"></param>
        /// <param name="domain"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        private static string ReadFirstLineFromRemoteFile(string path, string userName, string domain, string password)
        {
            // Records whether impersonation started, so the finally block reverts it only in that
            // case.
            bool conn = false;
            string lineStr = "";
            try
            {
                if (Connect(userName, domain, password))
                {

                    conn = true;
                    using (StreamReader sr = new StreamReader(path, Encoding.Default))
                    {
                        // Only the first line is read; for an empty file ReadLine returns null,
                        // and that null is returned.
                        lineStr = sr.ReadLine();
                    }
                }
                else
                {
                    // A failed connect is thrown here and then turned into the generic network
                    // error by the general catch below.
                    throw new Exception("无法连接！");
                }
            }
            catch (FileNotFoundException ex)
            { log.Error(ex.Message); }
            catch (Exception ex)
            {
                // Any failure other than a missing file is logged and rethrown as a generic
                // connection error that doesn't carry the original exception.
                log.Error(ex.Message);
                throw new Exception("无法连接！请检查网络！");
            }
            finally
            {
                if (conn)
                {
                    DisConnect();
                }
            }
            // Empty when the file was missing, because the FileNotFoundException catch only logs.
            return lineStr;
        }



        /// <summary>
        /// 通过房间ID(上传到达专业的ID)
        /// 生成读取来访睹客文件的文件名     JN-yyyyMMdd-RoomID.txt
        /// </summary>
        /// <param name="roomid"></param>
        /// <returns></returns>
        public static string GetGuestByRoomId(string roomid)
        {
            string lineStr = "";
            Security security = new Security();
            // The Security created on the previous line is replaced by the one from
            // ReadPoliceAccess.getSecurity(), whose Ip, FilePath, Name and PassWord supply the
            // share and the account.
            security = ReadPoliceAccess.getSecurity();
            string address1 = security.Ip;
            // Builds a UNC root: an Ip of host and a FilePath of dir give \\host\dir.
            string path = "\\\\" + address1 + "\\" + security.FilePath;           //文件路径
            string userName = security.Name;            //用户名
            string domain = "80";                   //暂时写80（域名）
            string password = security.PassWord;        //用户密码

            // Only this interface type looks up the file name on the share; every other type uses
            // the fixed daily name below.
            if (security.SelectSecurityType == "达因公安接口(具体时间)")
            {
                //达因公安接口（具体时间）
                string keyWord;
                //1、判断当天是否有找到文件名然后读取
                DateTime dt = System.DateTime.Now;
                keyWord = dt.ToString("yyyyMMdd");
                // 返回文件的完整文件名
                bool conn = Connect(userName, domain, password);
                // GetFileNames lists the share, so that listing must run under the impersonated
                // identity; the finally block reverts it even if the lookup throws, and the read
                // below connects again on its own.
                try
                {
                    path = path + "\\" + GetFileNames(path, keyWord, roomid);
                }
                finally
                {
                    if (conn)
                    {
                        DisConnect();
                    }
                }
            }
            else
            {
                // Fixed name pattern JN-yyyyMMdd-roomid.txt, using today's local date.
                path = path + "\\JN-" + DateTime.Now.ToString("yyyyMMdd") + "-" + roomid + ".txt";
            }
            // Exceptions from the read, except a missing file, propagate to the caller.
            lineStr = ReadFirstLineFromRemoteFile(path, userName, domain, password);
            return lineStr;
        }


        /// <summary>
        /// 获取相应的文件
        /// </summary>
        /// <param name="path">文件地址</param>
        /// <param name="keyword">关键字</param>
        /// <returns></returns>
        private static string GetFileNames(string path, string keyword, string roomid)
        {
            // Returns null when the folder can't be seen under the current identity.
            if (!Directory.Exists(path)) return null;
            string[] files = Directory.GetFiles(path, "*.txt");
            // The default result when no file matches is the same fixed daily name that the other
            // interface types use.
            string lastFile = "JN-" + DateTime.Now.ToString("yyyyMMdd") + "-" + roomid + ".txt";
            string lastDt = string.Empty;
            foreach (string file in files)
            {
                FileInfo info = new FileInfo(file);
                // A candidate must contain today's date and end in -roomid.txt; only the ending is
                // compared without regard to case.
                if (info.Name.IndexOf(keyword) > -1 && info.Name.EndsWith("-" + roomid + ".txt", StringComparison.OrdinalIgnoreCase))
                {
                    // Characters 11 to 14 of the name are read as hours and minutes, so a name
                    // with 0930 in those places gives 09:30; a name shorter than 15 characters
                    // makes Substring throw.
                    string hm = info.Name.Substring(11, 2) + ":" + info.Name.Substring(13, 2);
                    if (lastDt == string.Empty)
                    {
                        lastDt = hm;
                        lastFile = info.Name;
                    }
                    else
                    {
                        // Both times are parsed as times of today and compared; with <=, the file
                        // listed later wins a tie, so the result is a file with the latest time
                        // found.
                        if (Convert.ToDateTime(lastDt) <= Convert.ToDateTime(hm))
                        {
                            lastDt = hm;
                            lastFile = info.Name;
                        }
                    }
                }
            }
            return lastFile;
        }

        /// <summary>
        /// 通过配置文件返回一个安全对象
        /// 配置信息中只有{IsCheck,SelectSecurityType,Ip,Name,PassWord,FilePath}信息
        /// </summary>
        /// <returns></returns>
        private static Security getSecurity(string path)
        {
            // Convert.ToBoolean accepts only True or False text and treats null, meaning a missing
            // file or key, as false; the other properties stay null when their keys are absent.
            return new Security
            {
                IsCheck = Convert.ToBoolean(Securityproperties.GetSecuritySettingIsChecked(path)),
                SelectSecurityType = Securityproperties.GetSecuritySettingSelectSecurityType(path),
                Ip = Securityproperties.GetSecuritySettingIp(path),
                Name = Securityproperties.GetSecuritySettingName(path),
                PassWord = Securityproperties.GetSecuritySettingPassWord(path),
                FilePath = Securityproperties.GetSecuritySettingFilePath(path)
            };

        }

        /// <summary>
        /// 通过路径读取对应的文件
        /// </summary>
        /// <returns></returns>
        private static string[] ReadText(string path)
        {
            try
            {
                // This text is decoded as UTF-8, unlike the share read above, which uses the
                // system default code page.
                return System.IO.File.ReadAllLines(path, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                // After logging, rethrows a plain Exception that carries only the original
                // message.
                throw new Exception(ex.Message);
            }
        }
    }
}
