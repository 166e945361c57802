/*
 * User records are searched and maintained through the THUserMap statements, with the THUser
 * argument passed straight through as the statement parameter. There are two update paths:
 * UpdateHUser uses UpdateTHUser, and UpdateHUser_Server uses UpdateTHUserlink. Write methods
 * report their outcome as a bool via Utils.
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
    public class HUserDao: BaseDao, IHUserDao
    {

        /// <summary>
        /// 多个条件查询 
        ///</summary>
        ///<param name="hUser">模型类</param>
        ///<returns>返回实体集合list</returns>
        public List<THUser> SearchHUser(THUser hUser)
        {
            // The cast to List<THUser> throws InvalidCastException if the helper returns another
            // IList type.
            return (List<THUser>)this.ExecuteQueryForList<THUser>("THUserMap.SelectTHUser", hUser);
        }

        /// <summary>
        /// 根据键值对条件查询 
        ///</summary>
        /// <param name="hUser"></param>
        /// <returns>返值实体的集合</returns>
        public IList<Hashtable> QueryHUser(THUser hUser)
        {
            // Same model parameter as the search, with each row returned as a Hashtable.
            return this.ExecuteQueryForList<Hashtable>("THUserMap.QueryTHUser", hUser);
        }

        /// <summary>
        /// 根据ID删除对象
        /// </summary>
        /// <param name="hUser">模型类</param>
        /// <returns>返回bool</returns>
        public bool DeleteHUser(THUser hUser)
        {
            // The bool reflects only the affected-row count, as converted by Utils.inttobool.
            int rows = this.ExecuteDelete("THUserMap.DeleteTHUser", hUser);
            return Utils.inttobool(rows);
        }
        /// <summary>
        /// 根据ID更新对象
        /// </summary>
        /// <param name="hUser">模型类</param>
        /// <returns>返回bool</returns>
        public bool UpdateHUser(THUser hUser)
        {
            int rows = this.ExecuteUpdate("THUserMap.UpdateTHUser", hUser);
            return Utils.inttobool(rows);
        }
        /// <summary>
        /// 根据ID更新对象
        /// 单点
        /// </summary>
        /// <param name="hUser">模型类</param>
        /// <returns>返回bool</returns>
        public bool UpdateHUser_Server(THUser hUser)
        {
            // Differs from UpdateHUser only in statement id (UpdateTHUserlink). The columns it
            // writes are defined by that statement.
            int rows = this.ExecuteUpdate("THUserMap.UpdateTHUserlink", hUser);
            return Utils.inttobool(rows);
        }
        /// <summary>
        /// 插入新对象
        /// </summary>
        /// <param name="hUser">模型类</param>
        /// <returns>返回bool</returns>
        public bool SaveHUser(THUser hUser)
        {
            // The unboxing cast needs a boxed Int64 from the insert helper, or it throws before
            // longtobool runs.
            Int64 PK = ((Int64)this.ExecuteInsert("THUserMap.InsertTHUser", hUser));
            return Utils.longtobool(PK);
        }

    }
}
