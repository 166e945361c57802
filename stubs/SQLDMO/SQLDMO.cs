// Stand-in for SQL Server's SQL-DMO COM interop (SQL Server and its COM objects can't be had here): only the members
// that 017 names. The part's own SQLDMO.cs keeps _SQLServer and SQLDMO_BACKUP_TYPE; this file holds the rest.
// A backup dumps the MariaDB database the server uses (DB.config: datasource, port, database, userId, password)
// with mariadb-dump (or mysqldump) into the file asked for.
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Core.Common.Utils;

namespace SQLDMO
{
    public interface _IVSQLDMOStdObject
    {
    }

    /// <summary>
    /// 数据库服务器：连接设置取自 DB.config（SQL Server 的服务名、登录名只作记录）
    /// </summary>
    public class SQLServer
    {
        internal Hashtable Settings { get; private set; }

        public void Connect(object ServerName, object Login, object Password)
        {
            Settings = ConfigUtil.GetKeyValueByXmlDoc(ConfigUtil.Load(Constants.DbConfigName));
        }

        public void DisConnect()
        {
            Settings = null;
        }
    }

    /// <summary>
    /// 数据库备份：只支持整库备份；Initialize 为 true 时覆盖备份文件，否则追加
    /// </summary>
    public class Backup
    {
        public Enum Action { get; set; }

        public bool Initialize { get; set; }

        public string Files { get; set; }

        public string Database { get; set; }

        public void SQLBackup(SQLServer server)
        {
            if (server == null || server.Settings == null)
            {
                throw new InvalidOperationException("未连接数据库服务器");
            }
            if (Action != null && Convert.ToInt32(Action) != 0)
            {
                throw new NotSupportedException("只支持整库备份: " + Action);
            }
            if (string.IsNullOrEmpty(Files))
            {
                throw new ArgumentException("未指定备份文件");
            }
            Hashtable ht = server.Settings;
            string database = string.IsNullOrEmpty(Database) ? (string)ht["database"] : Database;
            var psi = new ProcessStartInfo
            {
                FileName = DumpTool(),
                Arguments = string.Format("--host={0} --port={1} --user={2} --single-transaction --routines --databases {3}",
                    ht["datasource"], ht["port"] ?? "3306", ht["userId"], database),
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            psi.EnvironmentVariables["MYSQL_PWD"] = (string)ht["password"] ?? string.Empty;
            string dir = Path.GetDirectoryName(Path.GetFullPath(Files));
            Directory.CreateDirectory(dir);
            string error;
            using (Process p = Process.Start(psi))
            using (var file = new FileStream(Files, Initialize ? FileMode.Create : FileMode.Append, FileAccess.Write))
            {
                var readError = p.StandardError.ReadToEndAsync();
                p.StandardOutput.BaseStream.CopyTo(file);
                p.WaitForExit();
                error = readError.Result;
                if (p.ExitCode == 0)
                {
                    return;
                }
            }
            if (Initialize)
            {
                File.Delete(Files);
            }
            throw new IOException("备份数据库失败: " + error.Trim());
        }

        // mariadb-dump，没有时用 mysqldump
        private static string DumpTool()
        {
            foreach (string dir in (Environment.GetEnvironmentVariable("PATH") ?? string.Empty).Split(Path.PathSeparator))
            {
                if (dir.Length > 0 && File.Exists(Path.Combine(dir, "mariadb-dump")))
                {
                    return "mariadb-dump";
                }
            }
            return "mysqldump";
        }
    }
}
