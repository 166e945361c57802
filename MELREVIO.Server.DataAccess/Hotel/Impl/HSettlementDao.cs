/*
 * Settlement records are read and written through named THSettlementMap statements, with each
 * method passing its THSettlement argument straight to an inherited BaseDao helper as the
 * statement parameter. Searches return rows either as THSettlement objects or as Hashtable rows.
 * Delete, update and insert reduce the helper's result to a bool through Utils. The class declares
 * no fields, and no method calls another.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.DataAccess.Hotel;
using MELREVIO.Server.Dao.Hotel;

namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class HSettlementDao: BaseDao,IHSettlementDao
    {
        /// <summary>
        /// 多个条件查询 
        ///</summary>
        ///<param name="hSettlement">模型类</param>
        ///<returns>返回实体集合list</returns>
        public List<THSettlement> SearchHSettlement(THSettlement hSettlement)
        {
            // The explicit cast to List<THSettlement> throws InvalidCastException if the helper
            // returns some other IList implementation.
            return (List<THSettlement>)this.ExecuteQueryForList<THSettlement>("THSettlementMap.SelectTHSettlement", hSettlement);
        }

        /// <summary>
        /// 根据键值对条件查询 
        ///</summary>
        /// <param name="hSettlement"></param>
        /// <returns>返值实体的集合</returns>
        public IList<Hashtable> QueryHSettlement(THSettlement hSettlement)
        {
            // Takes the same model parameter as the search, but returns each row as a Hashtable
            // instead of a mapped THSettlement.
            return this.ExecuteQueryForList<Hashtable>("THSettlementMap.QueryTHSettlement", hSettlement);
        }

        /// <summary>
        /// 根据ID删除对象
        /// </summary>
        /// <param name="hSettlement">模型类</param>
        /// <returns>返回bool</returns>
        public bool DeleteHSettlement(THSettlement hSettlement)
        {
            // The bool depends only on the affected-row count that the delete reports, as
            // converted by Utils.inttobool.
            int rows = this.ExecuteDelete("THSettlementMap.DeleteTHSettlement", hSettlement);
            return Utils.inttobool(rows);
        }
        /// <summary>
        /// 根据ID更新对象
        /// </summary>
        /// <param name="hSettlement">模型类</param>
        /// <returns>返回bool</returns>
        public bool UpdateHSettlement(THSettlement hSettlement)
        {
            int rows = this.ExecuteUpdate("THSettlementMap.UpdateTHSettlement", hSettlement);
            return Utils.inttobool(rows);
        }
        /// <summary>
        /// 插入新对象
        /// </summary>
        /// <param name="hSettlement">模型类</param>
        /// <returns>返回bool</returns>
        public bool SaveHSettlement(THSettlement hSettlement)
        {
            // The (Int64) unboxing cast needs the insert helper to return a boxed Int64. A null or
            // another boxed numeric type throws here, before Utils.longtobool sees the key.
            Int64 PK = ((Int64)this.ExecuteInsert("THSettlementMap.InsertTHSettlement", hSettlement));
            return Utils.longtobool(PK); 
        }
       

    }
}
