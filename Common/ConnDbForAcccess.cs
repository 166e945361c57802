/*
 * Runs a query against the OLE DB source given by the connection string and returns the filled
 * DataSet. The adapter opens and closes the connection itself, and both the adapter and the
 * connection are disposed after the fill.
 */
using System.Data;
using System.Data.OleDb;

namespace Common
{
    /// <summary>
    /// 读取公安系统 Access 库
    /// </summary>
    public class ConnDbForAcccess
    {
        private readonly string _connectionString;

        public ConnDbForAcccess(string connectionString)
        {
            _connectionString = connectionString;
        }

        public DataSet ReturnDataSet(string sql)
        {
            DataSet dataSet = new DataSet();
            using (OleDbConnection conn = new OleDbConnection(_connectionString))
            using (OleDbDataAdapter adapter = new OleDbDataAdapter(sql, conn))
            {
                adapter.Fill(dataSet);
            }
            return dataSet;
        }
    }
}
