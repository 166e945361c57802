/*
 * User-role records are read and written through the THUserRoleMap statements, using THUserRole
 * models as parameters. Searches return mapped objects or Hashtable rows. Delete, update and
 * insert reduce the helper's result to a bool through Utils.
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
    public class HUserRoleDao: BaseDao, IHUserRoleDao
    {

        /// <summary>
        /// 多个条件查询 
        ///</summary>
        ///<param name="hUserRole">模型类</param>
        ///<returns>返回实体集合list</returns>
        public List<THUserRole> SearchHUserRole(THUserRole hUserRole)
        {
            // The cast to List<THUserRole> throws InvalidCastException if the helper returns a
            // different IList type.
            return (List<THUserRole>)this.ExecuteQueryForList<THUserRole>("THUserRoleMap.SelectTHUserRole", hUserRole);
        }

        /// <summary>
        /// 根据键值对条件查询 
        ///</summary>
        /// <param name="hUserRole"></param>
        /// <returns>返值实体的集合</returns>
        public IList<Hashtable> QueryHUserRole(THUserRole hUserRole)
        {
            // Same model parameter as the search, with Hashtable rows returned instead of mapped
            // objects.
            return this.ExecuteQueryForList<Hashtable>("THUserRoleMap.QueryTHUserRole", hUserRole);
        }


        ///<summary>
        /// 根据ID删除对象
        /// </summary>
        /// <param name="hUserRole">模型类</param>
        /// <returns>返回bool</returns>
        public bool DeleteHUserRole(THUserRole hUserRole)
        {
            // The bool comes only from the affected-row count, via Utils.inttobool.
            int rows = this.ExecuteDelete("THUserRoleMap.DeleteTHUserRole", hUserRole);
            return Utils.inttobool(rows);
        }
        ///<summary>
        /// 根据ID更新对象
        /// </summary>
        /// <param name="hUserRole">模型类</param>
        /// <returns>返回bool</returns>
        public bool UpdateHUserRole(THUserRole hUserRole)
        {
            int rows = this.ExecuteUpdate("THUserRoleMap.UpdateTHUserRole", hUserRole);
            return Utils.inttobool(rows);
        }
        ///<summary>
        /// 插入新对象
        /// </summary>
        /// <param name="hUserRole">模型类</param>
        /// <returns>返回bool</returns>
        public bool SaveHUserRole(THUserRole hUserRole)
        {
            // The unboxing cast requires a boxed Int64 from the insert helper. A null result
            // throws here.
            Int64 PK = ((Int64)this.ExecuteInsert("THUserRoleMap.InsertTHUserRole", hUserRole));
            return Utils.longtobool(PK);
        }

    }
}
