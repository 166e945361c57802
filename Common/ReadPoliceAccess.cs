/*
 * Reads security-interface settings from securitySetting.txt in the application folder, caching
 * them, and queries guest records for a room from a password-protected Access database on a
 * network share through Jet OLEDB. Both methods log exceptions and return a default result instead
 * of throwing.
 */
using System;
using System.Windows.Forms;
using Model;
using System.Data;
using Common.Command;
using log4net;

namespace Common
{
    public class ReadPoliceAccess
    {
        private static ILog log = LogManager.GetLogger(typeof(ReadPoliceFileShare));

        /// <summary>
        /// Settings are read from the file only when the cache lacks them, then cached with 480 as
        /// the lifetime argument. On failure, the error is logged and a new or partially filled
        /// Security is returned.
        /// </summary>
        public static Security getSecurity()
        {
            Security getSecurity = new Security();
            try
            {
                var cas_result = CacheHelper.IsContains(casheEnum.SecuritySetting);
                if (!cas_result)
                {
                    string securityPath = Application.StartupPath + "\\securitySetting.txt";
                    getSecurity.IsCheck = Convert.ToBoolean(Securityproperties.GetSecuritySettingIsChecked(securityPath));
                    getSecurity.SelectSecurityType = Securityproperties.GetSecuritySettingSelectSecurityType(securityPath);
                    getSecurity.Ip = Securityproperties.GetSecuritySettingIp(securityPath);
                    getSecurity.Name = Securityproperties.GetSecuritySettingName(securityPath);
                    getSecurity.PassWord = Securityproperties.GetSecuritySettingPassWord(securityPath);
                    getSecurity.FilePath = Securityproperties.GetSecuritySettingFilePath(securityPath);
                    // The access-database password is read only when the selected interface type
                    // equals this exact string.
                    if (getSecurity.SelectSecurityType == "浙江金铖接口")
                    {
                        getSecurity.AccessPassWord = Securityproperties.GetSecuritySettingAccessPassWordPassWord(securityPath);
                    }
                    CacheHelper.Add(casheEnum.SecuritySetting, getSecurity, 480);
                }
                else 
                {
                    getSecurity = CacheHelper.Get<Security>(casheEnum.SecuritySetting);
                }
            }
            catch (Exception e)
            {
                log.Error(e.Message);
            }

            return getSecurity;
        }

        public static DataSet GetGuestInfo(string roomno, Security security)
        {
            DataSet dateSet = new DataSet();
            try
            {
                string fromDate = DateTime.Now.ToString("yyyy/MM/dd");

                // The data source is the UNC path \\Ip\FilePath, so Ip and FilePath must together
                // name a reachable database file.
                string accessConnectionString = string.Format("Provider=Microsoft.Jet.OLEDB.4.0; Data Source=\\\\{0}\\{1};Jet OLEDB:Database Password={2}", security.Ip, security.FilePath, security.AccessPassWord);
                var _conDbNew = new ConnDbForAcccess(accessConnectionString);
                // A null room number becomes an empty string, and single quotes are doubled so the
                // value stays one SQL string literal.
                string safeRoomNo = (roomno ?? "").Replace("'", "''");
                // Jet date literals go between # marks; only rows whose rzsj falls on or after
                // today are returned, newest first. On any error, an empty DataSet is returned.
                dateSet = _conDbNew.ReturnDataSet("Select * from jb_tab where  fh = '" + safeRoomNo + "' and  rzsj >= #" + fromDate + "# order by rzsj desc ");
            }
            catch (Exception e)
            {
                log.Error(e.Message);
            }
            return dateSet;
        }
    }
}
