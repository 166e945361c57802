/*
 * Shift records are searched, inserted, updated and deleted through the THShiftMap statements,
 * using THShift models or caller-built Hashtables as parameters. SearchHShift is the only method
 * that can page: it runs the same select with or without a row window, depending on whether a
 * PageUtil is given. Three extra queries return raw Hashtable rows. Every write method reduces the
 * helper's result to a bool via Utils.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.DataAccess.Hotel;
using MELREVIO.Server.Models.Utils;
namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class HShiftDao: BaseDao, IHShiftDao
    {
        /// <summary>
        /// 多个条件查询 
        ///</summary>
        ///<param name="hShift">模型类</param>
        ///<returns>返回实体集合list</returns>
        public List<THShift> SearchHShift(THShift hShift,PageUtil pageUtil)
        {
            // A null PageUtil means the whole result set is wanted, so the statement runs with no
            // start row or size.
            if (pageUtil == null)
            {
               return  (List<THShift>)this.ExecuteQueryForList<THShift>("THShiftMap.SelectTHShift", hShift);
            }
            // The start row comes from pageUtil.getStartRow(PageIndex) and the row count from
            // Pagesize, so both must be set before the call. For example, a start row of 20 with
            // Pagesize 10 asks for at most ten rows from that offset.
            return (List<THShift>)this.ExecuteQueryForList<THShift>("THShiftMap.SelectTHShift", hShift,pageUtil.getStartRow(pageUtil.PageIndex),pageUtil.Pagesize);
        }

        /// <summary>
        /// Has its own statement, SelectTHShiftByTime, on a THShift parameter, and is never paged.
        /// </summary>
        public List<THShift> SelectHShiftByTime(THShift hShift)
        {
            return (List<THShift>)this.ExecuteQueryForList<THShift>("THShiftMap.SelectTHShiftByTime", hShift);
        }

        /// <summary>
        /// 根据键值对条件查询 
        ///</summary>
        /// <param name="hShift"></param>
        /// <returns>返值实体的集合</returns>
        public IList<Hashtable> QueryHShift(THShift hShift)
        {
            return this.ExecuteQueryForList<Hashtable>("THShiftMap.QueryTHShift", hShift);
        }


        ///<summary>
        /// 根据ID删除对象
        /// </summary>
        /// <param name="hShift">模型类</param>
        /// <returns>返回bool</returns>
        public bool DeleteHShift(THShift hShift)
        {
            int rows = this.ExecuteDelete("THShiftMap.DeleteTHShift", hShift);
            return Utils.inttobool(rows);
        }
        ///<summary>
        /// 根据ID更新对象
        /// </summary>
        /// <param name="hShift">模型类</param>
        /// <returns>返回bool</returns>
        public bool UpdateHShift(THShift hShift)
        {
            int rows = this.ExecuteUpdate("THShiftMap.UpdateTHShift", hShift);
            return Utils.inttobool(rows);
        }
        ///<summary>
        /// 插入新对象
        /// </summary>
        /// <param name="hShift">模型类</param>
        /// <returns>返回bool</returns>
        public bool SaveHShift(THShift hShift)
        {
            Int64 PK = ((Int64)this.ExecuteInsert("THShiftMap.InsertTHShift", hShift));
            return Utils.longtobool(PK);
        }
        /// <summary>
        /// This method and the next two differ only in statement id. The keys in the Hashtable must
        /// match the parameter names each statement reads.
        /// </summary>
        public IList<Hashtable> SelectXjShift_qly(Hashtable hShift)
        {
            return this.ExecuteQueryForList<Hashtable>("THShiftMap.SelectXjTHShift_qly", hShift);
        }
        public IList<Hashtable> SelectYsShift_qly(Hashtable hShift)
        {
            return this.ExecuteQueryForList<Hashtable>("THShiftMap.SelectYsTHShift_qly", hShift);
        }
        public IList<Hashtable> SelectSsShift_qly(Hashtable hShift)
        {
            return this.ExecuteQueryForList<Hashtable>("THShiftMap.SelectSsTHShift_qly", hShift);
        }
    }
}
