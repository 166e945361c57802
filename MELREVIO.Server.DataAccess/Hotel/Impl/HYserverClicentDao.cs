/*
 * THYserverClicent records are read and written through the THYserverClicentMap statements using
 * model parameters. The same map's generic Query statement is driven by three strings: a table
 * name, a column list and a where text. Those strings are packed into a Hashtable and returned as
 * Hashtable rows. Delete, update and insert reduce the helper's result to a bool through Utils.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.DataAccess.Hotel;
namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class HYserverClicentDao: BaseDao, IHYserverClicentDao
    {

        /// <summary>
        /// 多个条件查询 
        ///</summary>
        ///<param name="hYserverClicent">模型类</param>
        ///<returns>返回实体集合list</returns>
        public List<THYserverClicent> SearchHYserverClicent(THYserverClicent hYserverClicent)
        {
            // The cast to List<THYserverClicent> throws InvalidCastException if the helper returns
            // another IList type.
            return (List<THYserverClicent>)this.ExecuteQueryForList<THYserverClicent>("THYserverClicentMap.SelectTHYserverClicent", hYserverClicent);
        }

        /// <summary>
        /// 根据键值对条件查询 
        ///</summary>
        /// <param name="hYserverClicent"></param>
        /// <returns>返值实体的集合</returns>
        public IList<Hashtable> QueryHYserverClicent(THYserverClicent hYserverClicent)
        {
            return this.ExecuteQueryForList<Hashtable>("THYserverClicentMap.QueryTHYserverClicent", hYserverClicent);
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="tablename"></param>
        /// <param name="columns"></param>
        /// <param name="where"></param>
        /// <returns></returns>
        public IList<Hashtable> Query(string tablename, string columns, string where)
        {
            // The three strings go in under the fixed keys "tablename", "columns" and "where",
            // which the Query statement must read by those names. Hashtable accepts null values,
            // so a null argument is stored as null rather than rejected here.
            Hashtable data = new Hashtable();
            data.Add("tablename", tablename);
            data.Add("columns", columns);
            data.Add("where", where);
            // The result shape depends on the columns string, so rows come back as Hashtables
            // rather than a model type.
            return this.ExecuteQueryForList<Hashtable>("THYserverClicentMap.Query", data);
        }

        ///<summary>
        /// 根据ID删除对象
        /// </summary>
        /// <param name="hYserverClicent">模型类</param>
        /// <returns>返回bool</returns>
        public bool DeleteHYserverClicent(THYserverClicent hYserverClicent)
        {
            // The bool comes only from the affected-row count, via Utils.inttobool.
            int rows = this.ExecuteDelete("THYserverClicentMap.DeleteTHYserverClicent", hYserverClicent);
            return Utils.inttobool(rows);
        }
        ///<summary>
        /// 根据ID更新对象
        /// </summary>
        /// <param name="hYserverClicent">模型类</param>
        /// <returns>返回bool</returns>
        public bool UpdateHYserverClicent(THYserverClicent hYserverClicent)
        {
            int rows = this.ExecuteUpdate("THYserverClicentMap.UpdateTHYserverClicent", hYserverClicent);
            return Utils.inttobool(rows);
        }
        ///<summary>
        /// 插入新对象
        /// </summary>
        /// <param name="hYserverClicent">模型类</param>
        /// <returns>返回bool</returns>
        public bool SaveHYserverClicent(THYserverClicent hYserverClicent)
        {
            // The unboxing cast requires a boxed Int64 from the insert helper. A null or another
            // numeric type throws here.
            Int64 PK = ((Int64)this.ExecuteInsert("THYserverClicentMap.InsertTHYserverClicent", hYserverClicent));
            return Utils.longtobool(PK); 
        }
      
    }
}
