// Stand-in for iBATIS.NET DataMapper (not served): only the members this project calls.
// Loads iBATIS sqlMap XML files and runs their statements against MariaDB/MySQL (MySqlConnector).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using IBatisNet.Common;
using MySqlConnector;

namespace IBatisNet.DataMapper
{
    /// <summary>
    /// SQL 映射器：按 "Map.Id" 执行映射文件中的语句
    /// </summary>
    public class SqlMapper
    {
        private readonly DataSource _dataSource;
        private readonly Dictionary<string, MappedStatement> _statements = new Dictionary<string, MappedStatement>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Dictionary<string, string>> _resultMaps = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
        // resultMap 里的 <result property column="{Key=col,…}" select="Map.Id"/>：每行再查一次，装入该属性
        private readonly Dictionary<string, List<string[]>> _nestedSelects = new Dictionary<string, List<string[]>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// 载入目录下所有 *.xml 映射文件
        /// </summary>
        public SqlMapper(DataSource dataSource, string mapsDirectory)
        {
            // Unlike iBATIS.NET, which builds its SqlMapper from a SqlMap.config through a
            // builder, this mapper reads every *.xml below one folder. A missing folder gives a
            // mapper with no statements, so every call then throws DataMapperException.
            _dataSource = dataSource;
            if (Directory.Exists(mapsDirectory))
            {
                foreach (string file in Directory.GetFiles(mapsDirectory, "*.xml", SearchOption.AllDirectories))
                {
                    var doc = new XmlDocument();
                    doc.Load(file);
                    LoadMap(doc.DocumentElement, file);
                }
            }
        }

        private void LoadMap(XmlElement root, string file)
        {
            if (root == null || root.LocalName != "sqlMap")
            {
                return;
            }
            string ns = root.GetAttribute("namespace");
            var fragments = new Dictionary<string, XmlElement>(StringComparer.OrdinalIgnoreCase);
            foreach (XmlElement el in root.GetElementsByTagName("*"))
            {
                string id = el.GetAttribute("id");
                switch (el.LocalName)
                {
                    case "resultMap":
                        var columns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        var nested = new List<string[]>();
                        foreach (XmlNode r in el.ChildNodes)
                        {
                            var re = r as XmlElement;
                            if (re != null && re.LocalName == "result" && re.HasAttribute("select"))
                            {
                                nested.Add(new[] { re.GetAttribute("property"), re.GetAttribute("column").Trim('{', '}'), re.GetAttribute("select") });
                            }
                            else if (re != null && re.LocalName == "result")
                            {
                                columns[re.GetAttribute("column")] = re.GetAttribute("property");
                            }
                        }
                        _resultMaps[ns + "." + id] = columns;
                        if (nested.Count > 0)
                        {
                            _nestedSelects[ns + "." + id] = nested;
                        }
                        break;
                    case "sql":
                        fragments[id] = el;
                        break;
                    case "select":
                    case "insert":
                    case "update":
                    case "delete":
                    case "statement":
                    case "procedure":
                        _statements[ns + "." + id] = new MappedStatement(ns, el, fragments);
                        break;
                }
            }
        }

        private MappedStatement GetStatement(string statementName)
        {
            MappedStatement st;
            if (!_statements.TryGetValue(statementName, out st))
            {
                throw new DataMapperException("There is no statement named " + statementName + " in this SqlMap.");
            }
            return st;
        }

        private MySqlConnection Open()
        {
            // Each call opens and disposes its own connection, so statements never share a session
            // or transaction as they can in iBATIS.NET.
            var conn = new MySqlConnection(_dataSource.ConnectionString);
            conn.Open();
            return conn;
        }

        private static MySqlCommand Command(MySqlConnection conn, MappedStatement st, object param, string wrap)
        {
            var cmd = conn.CreateCommand();
            var parameters = new List<object>();
            string sql = st.BuildSql(param, parameters);
            cmd.CommandText = wrap == null ? sql : string.Format(wrap, sql);
            for (int i = 0; i < parameters.Count; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, parameters[i] ?? DBNull.Value);
            }
            return cmd;
        }

        private IList<T> Query<T>(string statementName, object parameterObject, string wrap)
        {
            var st = GetStatement(statementName);
            Dictionary<string, string> resultMap = null;
            if (st.ResultMap != null && !_resultMaps.TryGetValue(st.ResultMap, out resultMap))
            {
                _resultMaps.TryGetValue(st.Namespace + "." + st.ResultMap, out resultMap);
            }
            List<string[]> nested = null;
            if (st.ResultMap != null && !_nestedSelects.TryGetValue(st.ResultMap, out nested))
            {
                _nestedSelects.TryGetValue(st.Namespace + "." + st.ResultMap, out nested);
            }
            var list = new List<T>();
            var keys = new List<Hashtable>();
            using (var conn = Open())
            using (var cmd = Command(conn, st, parameterObject, wrap))
            using (var reader = cmd.ExecuteReader())
            {
                var mapper = new ResultMapper(ResultType<T>(st), reader, resultMap);
                while (reader.Read())
                {
                    list.Add((T)mapper.Map(reader));
                    if (nested == null)
                    {
                        continue;
                    }
                    var row = new Hashtable(StringComparer.OrdinalIgnoreCase);
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                    }
                    keys.Add(row);
                }
            }
            for (int i = 0; nested != null && i < list.Count; i++)
            {
                foreach (var n in nested)
                {
                    var param = new Hashtable();
                    foreach (string pair in n[1].Split(','))
                    {
                        string[] kv = pair.Split('=');
                        param[kv[0].Trim()] = keys[i][kv[1].Trim()];
                    }
                    var property = typeof(T).GetProperty(n[0]);
                    Type item = property.PropertyType.IsGenericType ? property.PropertyType.GetGenericArguments()[0] : property.PropertyType;
                    var children = GetType().GetMethod("QueryForList", new[] { typeof(string), typeof(object) }).MakeGenericMethod(item).Invoke(this, new object[] { n[2], param });
                    property.SetValue(list[i], property.PropertyType.IsInstanceOfType(children) ? children : Activator.CreateInstance(property.PropertyType, children), null);
                }
            }
            return list;
        }

        /// <summary>
        /// 行对象的类型：语句的 resultClass 是所要类型的子类时（如 TUTogetherNew 之于 TUTogether）按 iBATIS 建 resultClass 的对象
        /// </summary>
        private static Type ResultType<T>(MappedStatement st)
        {
            Type type = typeof(T).Assembly.GetType(typeof(T).Namespace + "." + st.ResultClass);
            return type != null && type.IsSubclassOf(typeof(T)) ? type : typeof(T);
        }

        /// <summary>
        /// 查询列表
        /// </summary>
        public IList<T> QueryForList<T>(string statementName, object parameterObject)
        {
            return Query<T>(statementName, parameterObject, null);
        }

        /// <summary>
        /// 查询列表：跳过 skipResults 行，最多 maxResults 行
        /// </summary>
        public IList<T> QueryForList<T>(string statementName, object parameterObject, int skipResults, int maxResults)
        {
            // iBATIS.NET skips and limits rows while reading the results. Here they become a MySQL
            // LIMIT clause added after the statement: skip 20 and max 10 give "LIMIT 20, 10".
            // Negative values are raised to 0, so a maxResults of -1, which means no maximum in
            // iBATIS.NET, returns no rows here.
            return Query<T>(statementName, parameterObject,
                "{0} LIMIT " + Math.Max(0, skipResults) + ", " + Math.Max(0, maxResults));
        }

        /// <summary>
        /// 分页查询：按 orderBy 排序后取第 firstRow 到 lastRow 行（从 1 起），total 为总行数
        /// </summary>
        public IList<T> QueryForPage<T>(string statementName, object parameterObject, string orderBy, int firstRow, int lastRow, out int total)
        {
            total = QueryForCount(statementName, parameterObject);
            string order = string.IsNullOrWhiteSpace(orderBy) ? "" : " ORDER BY " + orderBy;
            int skip = Math.Max(0, firstRow - 1);
            return Query<T>(statementName, parameterObject,
                "SELECT * FROM ({0}) AS paged_" + order + " LIMIT " + skip + ", " + Math.Max(0, lastRow - skip));
        }

        /// <summary>
        /// 语句结果的行数
        /// </summary>
        public int QueryForCount(string statementName, object parameterObject)
        {
            return Convert.ToInt32(Query<long>(statementName, parameterObject, "SELECT COUNT(*) FROM ({0}) AS counted_")[0]);
        }

        /// <summary>
        /// 查询单个对象：无结果时返回默认值
        /// </summary>
        public T QueryForObject<T>(string statementName, object parameterObject)
        {
            IList<T> list = Query<T>(statementName, parameterObject, null);
            if (list.Count > 1)
            {
                throw new DataMapperException("ExecuteQueryForObject returned too many results.");
            }
            return list.Count == 0 ? default(T) : list[0];
        }

        /// <summary>
        /// 插入：返回 selectKey 的值（并写回参数的该属性）；无 selectKey 时返回自增主键，表无自增列时返回影响行数
        /// </summary>
        public object Insert(string statementName, object parameterObject)
        {
            var st = GetStatement(statementName);
            using (var conn = Open())
            {
                object key = null;
                if (st.SelectKey != null && st.SelectKeyBefore)
                {
                    key = SelectKey(conn, st, parameterObject);
                }
                long rows;
                long lastId;
                using (var cmd = Command(conn, st, parameterObject, null))
                {
                    rows = cmd.ExecuteNonQuery();
                    lastId = cmd.LastInsertedId;
                }
                if (st.SelectKey != null && !st.SelectKeyBefore)
                {
                    key = SelectKey(conn, st, parameterObject);
                }
                // iBATIS.NET's Insert returns the selectKey value, and null when there is no
                // selectKey. Here it falls back to the auto-increment id, then to the affected row
                // count as a long: one row into a table without an auto-increment column returns
                // 1L.
                return key ?? (lastId > 0 ? lastId : rows);
            }
        }

        private static object SelectKey(MySqlConnection conn, MappedStatement st, object parameterObject)
        {
            using (var cmd = Command(conn, st.SelectKey, parameterObject, null))
            {
                object value = cmd.ExecuteScalar();
                Type keyType = ResultMapper.ResolveType(st.SelectKey.ResultClass) ?? typeof(long);
                object key = ResultMapper.ConvertTo(value, keyType);
                if (!string.IsNullOrEmpty(st.SelectKeyProperty) && parameterObject != null)
                {
                    ObjectProbe.SetValue(parameterObject, st.SelectKeyProperty, key);
                }
                return key;
            }
        }

        /// <summary>
        /// 更新：返回影响行数
        /// </summary>
        public int Update(string statementName, object parameterObject)
        {
            return Execute(statementName, parameterObject);
        }

        /// <summary>
        /// 删除：返回影响行数
        /// </summary>
        public int Delete(string statementName, object parameterObject)
        {
            return Execute(statementName, parameterObject);
        }

        private int Execute(string statementName, object parameterObject)
        {
            var st = GetStatement(statementName);
            using (var conn = Open())
            using (var cmd = Command(conn, st, parameterObject, null))
            {
                return cmd.ExecuteNonQuery();
            }
        }
    }

    /// <summary>
    /// 映射器异常
    /// </summary>
    public class DataMapperException : Exception
    {
        public DataMapperException(string message) : base(message)
        {
        }
    }
}
