/*
 * Update-log records are read and written through the THUpdateLogMap statements, with each method
 * passing its THUpdateLog argument as the statement parameter. One search maps rows to THUpdateLog
 * and another returns Hashtable rows. Delete, update and insert turn the helper's result into a
 * bool through Utils.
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
    public class HUpdateLogDao: BaseDao, IHUpdateLogDao
    {

        /// <summary>
        /// 多个条件查询 
        ///</summary>
        ///<param name="hUpdateLog">模型类</param>
        ///<returns>返回实体集合list</returns>
        public List<THUpdateLog> SearchHUpdateLog(THUpdateLog hUpdateLog)
        {
            // The cast to List<THUpdateLog> throws InvalidCastException if the helper returns a
            // different IList type.
            return (List<THUpdateLog>)this.ExecuteQueryForList<THUpdateLog>("THUpdateLogMap.SelectTHUpdateLog", hUpdateLog);
        }

        
        /// <summary>
        /// 根据键值对条件查询 
        ///</summary>
        /// <param name="hUpdateLog"></param>
        /// <returns>返值实体的集合</returns>
        public IList<Hashtable> QueryHUpdateLog(THUpdateLog hUpdateLog)
        {
            // Same model parameter as the search, with each row returned as a Hashtable.
            return this.ExecuteQueryForList<Hashtable>("THUpdateLogMap.QueryTHUpdateLog", hUpdateLog);
        }


        ///<summary>
        /// 根据ID删除对象
        /// </summary>
        /// <param name="hUpdateLog">模型类</param>
        /// <returns>返回bool</returns>
        public bool DeleteHUpdateLog(THUpdateLog hUpdateLog)
        {
            // The bool comes only from the affected-row count, via Utils.inttobool.
            int rows = this.ExecuteDelete("THUpdateLogMap.DeleteTHUpdateLog", hUpdateLog);
            return Utils.inttobool(rows);
        }
        ///<summary>
        /// 根据ID更新对象
        /// </summary>
        /// <param name="hUpdateLog">模型类</param>
        /// <returns>返回bool</returns>
        public bool UpdateHUpdateLog(THUpdateLog hUpdateLog)
        {
            int rows = this.ExecuteUpdate("THUpdateLogMap.UpdateTHUpdateLog", hUpdateLog);
            return Utils.inttobool(rows);
        }
        ///<summary>
        /// 插入新对象
        /// </summary>
        /// <param name="hUpdateLog">模型类</param>
        /// <returns>返回bool</returns>
        public bool SaveHUpdateLog(THUpdateLog hUpdateLog)
        {
            // The unboxing cast requires a boxed Int64 from the insert helper. A null or another
            // numeric type throws before longtobool runs.
            Int64 PK = ((Int64)this.ExecuteInsert("THUpdateLogMap.InsertTHUpdateLog", hUpdateLog));
            return Utils.longtobool(PK); 
        }
      
    }
}
