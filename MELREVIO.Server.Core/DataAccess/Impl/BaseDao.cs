/*
 * Base class for data-access objects. All subclasses share one lazily built IBatisNet SqlMapper,
 * and each protected helper forwards a statement name and parameter object to it. The mapper is
 * built on first use from the key/value entries of the database settings file. Those entries
 * supply a connection string in MySQL connector form and the directory of SQL map files.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using IBatisNet.Common;
using IBatisNet.DataMapper;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.Core.DataAccess.Impl
{
    /// <summary>
    /// DAO 基类：按 "Map.Id" 执行 SQL 映射语句
    /// </summary>
    public class BaseDao
    {
        /// <summary>
        /// Every Mapper access takes this lock, not only the first, so no caller can see a
        /// half-built mapper.
        /// </summary>
        private static readonly object Sync = new object();
        private static SqlMapper _mapper;

        /// <summary>
        /// 映射器：首次使用时按数据库设置文件（Constants.DbConfigName）建立，载入 sqlMaps 目录下的映射文件
        /// </summary>
        protected static SqlMapper Mapper
        {
            get
            {
                lock (Sync)
                {
                    // If the settings file is missing or malformed, the exception propagates and
                    // _mapper stays null, so the next access tries again.
                    if (_mapper == null)
                    {
                        Hashtable ht = ConfigUtil.GetKeyValueByXmlDoc(ConfigUtil.Load(Common.Constants.DbConfigName));
                        // Absent keys format as empty text except port, which defaults to 3306;
                        // e.g. datasource db1 and database hotel give
                        // "Server=db1;Port=3306;Database=hotel;…".
                        string connection = string.Format(
                            "Server={0};Port={1};Database={2};User ID={3};Password={4};CharacterSet=utf8mb4;ConvertZeroDateTime=True;GuidFormat=None;AllowUserVariables=True",
                            ht["datasource"], ht["port"] ?? "3306", ht["database"], ht["userId"], ht["password"]);
                        // Without a sqlMaps key, the directory is SqlMaps under the program
                        // directory; a relative value is resolved the same way.
                        string maps = (string)ht["sqlMaps"] ?? "SqlMaps";
                        if (!Path.IsPathRooted(maps))
                        {
                            maps = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, maps);
                        }
                        _mapper = new SqlMapper(new DataSource(connection), maps);
                    }
                    return _mapper;
                }
            }
        }

        protected IList<T> ExecuteQueryForList<T>(string statementName, object parameterObject)
        {
            return Mapper.QueryForList<T>(statementName, parameterObject);
        }

        /// <summary>
        /// This passes skipResults and maxResults straight to the mapper to limit which rows of the
        /// result come back.
        /// </summary>
        protected IList<T> ExecuteQueryForList<T>(string statementName, object parameterObject, int skipResults, int maxResults)
        {
            return Mapper.QueryForList<T>(statementName, parameterObject, skipResults, maxResults);
        }

        protected T ExecuteQueryForObject<T>(string statementName, object parameterObject)
        {
            return Mapper.QueryForObject<T>(statementName, parameterObject);
        }

        /// <summary>
        /// 插入，返回新主键
        /// </summary>
        protected object ExecuteInsert(string statementName, object parameterObject)
        {
            return Mapper.Insert(statementName, parameterObject);
        }

        protected int ExecuteUpdate(string statementName, object parameterObject)
        {
            return Mapper.Update(statementName, parameterObject);
        }

        protected int ExecuteDelete(string statementName, object parameterObject)
        {
            return Mapper.Delete(statementName, parameterObject);
        }

        /// <summary>
        /// 分页查询：按 orderBy 排序，取第 firstRow 至 lastRow 行（从 1 起），total 返回总行数
        /// </summary>
        protected List<T> QueryForListWithPage<T>(string statementName, object parameterObject, string orderBy, int firstRow, int lastRow, ref int total)
        {
            // total is passed as an out argument, so whatever value the caller put in is
            // overwritten with the count the mapper reports.
            return new List<T>(Mapper.QueryForPage<T>(statementName, parameterObject, orderBy, firstRow, lastRow, out total));
        }

        /// <summary>
        /// 语句结果的行数
        /// </summary>
        protected int QueryForCount(string statementName, object parameterObject)
        {
            return Mapper.QueryForCount(statementName, parameterObject);
        }
    }
}
