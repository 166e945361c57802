/*
 * THXmlUpdown records are read and written through the THXmlUpdownMap statements, with the
 * THXmlUpdown argument as the statement parameter. One search returns mapped objects and another
 * returns Hashtable rows. Delete, update and insert turn the helper's result into a bool via
 * Utils.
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
    public class HXmlUpdownDao: BaseDao, IHXmlUpdownDao
    {

        /// <summary>
        /// 多个条件查询 
        ///</summary>
        ///<param name="hXmlUpdown">模型类</param>
        ///<returns>返回实体集合list</returns>
        public List<THXmlUpdown> SearchHXmlUpdown(THXmlUpdown hXmlUpdown)
        {
            // The cast to List<THXmlUpdown> throws InvalidCastException if the helper returns
            // another IList type.
            return (List<THXmlUpdown>)this.ExecuteQueryForList<THXmlUpdown>("THXmlUpdownMap.SelectTHXmlUpdown", hXmlUpdown);
        }

        /// <summary>
        /// 根据键值对条件查询 
        ///</summary>
        /// <param name="hXmlUpdown"></param>
        /// <returns>返值实体的集合</returns>
        public IList<Hashtable> QueryHXmlUpdown(THXmlUpdown hXmlUpdown)
        {
            // Same model parameter as the search, with each row returned as a Hashtable.
            return this.ExecuteQueryForList<Hashtable>("THXmlUpdownMap.QueryTHXmlUpdown", hXmlUpdown);
        }


        ///<summary>
        /// 根据ID删除对象
        /// </summary>
        /// <param name="hXmlUpdown">模型类</param>
        /// <returns>返回bool</returns>
        public bool DeleteHXmlUpdown(THXmlUpdown hXmlUpdown)
        {
            // The bool reflects only the affected-row count, as converted by Utils.inttobool.
            int rows = this.ExecuteDelete("THXmlUpdownMap.DeleteTHXmlUpdown", hXmlUpdown);
            return Utils.inttobool(rows);
        }
        ///<summary>
        /// 根据ID更新对象
        /// </summary>
        /// <param name="hXmlUpdown">模型类</param>
        /// <returns>返回bool</returns>
        public bool UpdateHXmlUpdown(THXmlUpdown hXmlUpdown)
        {
            int rows = this.ExecuteUpdate("THXmlUpdownMap.UpdateTHXmlUpdown", hXmlUpdown);
            return Utils.inttobool(rows);
        }
        ///<summary>
        /// 插入新对象
        /// </summary>
        /// <param name="hXmlUpdown">模型类</param>
        /// <returns>返回bool</returns>
        public bool SaveHXmlUpdown(THXmlUpdown hXmlUpdown)
        {
            // The unboxing cast needs a boxed Int64 from the insert helper, or it throws before
            // longtobool runs.
            Int64 PK = ((Int64)this.ExecuteInsert("THXmlUpdownMap.InsertTHXmlUpdown", hXmlUpdown));
            return Utils.longtobool(PK); 
        }
      
    }
}
