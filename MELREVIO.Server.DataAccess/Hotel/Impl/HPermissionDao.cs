/*
 * Performs THPermission persistence by running THPermissionMap statements through the BaseDao
 * helpers with the THPermission argument as the parameter object. Search and Query run different
 * select statements and differ in result type; delete and update pass their int counts to
 * Utils.inttobool, and insert passes its long result to Utils.longtobool.
 */
using System.Collections.Generic;
using MELREVIO.Server.DataAccess.Hotel;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Models;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Core.Common.Utils;
using System.Collections;

namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class HPermissionDao : BaseDao, IHPermissionDao
    {
        #region 查找
        public List<THPermission> SearchHPermission(THPermission hPermission)
        {
            return (List<THPermission>)ExecuteQueryForList<THPermission>("THPermissionMap.SelectTHPermission", hPermission);
        }

        public IList<Hashtable> QueryHPermission(THPermission hPermission)
        {
            // Items come back as Hashtables, so field access is by key and is not checked at
            // compile time.
            return ExecuteQueryForList<Hashtable>("THPermissionMap.QueryTHPermission", hPermission);
        }
        #endregion

        #region 删除
        public bool DeleteHPermission(THPermission hPermission)
        {
            int count = ExecuteDelete("THPermissionMap.DeleteTHPermission", hPermission);
            return Utils.inttobool(count);
        }
        #endregion

        #region 修改
        public bool UpdateHPermission(THPermission hPermission)
        {
            // Callers get only the flag; the count from ExecuteUpdate is not returned.
            int count = ExecuteUpdate("THPermissionMap.UpdateTHPermission", hPermission);
            return Utils.inttobool(count);
        }
        #endregion

        #region 保存
        public bool SaveHPermission(THPermission hPermission)
        {
            long count = (long)ExecuteInsert("THPermissionMap.InsertTHPermission", hPermission);
            return Utils.longtobool(count);
        }
        #endregion
    }
}
