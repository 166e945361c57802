// Stand-in for iBATIS.NET IBatisNet.Common (not served): only the members this project calls.
namespace IBatisNet.Common
{
    /// <summary>
    /// 数据源：MariaDB/MySQL 连接串
    /// </summary>
    public class DataSource
    {
        public DataSource(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; private set; }
    }
}
