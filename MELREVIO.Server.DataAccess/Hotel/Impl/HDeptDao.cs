/*
 * Gives THDept records search, query, delete, update and save operations, each one running a
 * THDeptMap statement through the BaseDao helpers with the THDept argument as its parameter.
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
    public class HDeptDao : BaseDao, IHDeptDao
    {
        #region 查找
        public List<THDept> SearchHDept(THDept hDept)
        {
            // The explicit cast throws InvalidCastException if the helper's result is not a
            // List<THDept>.
            return (List<THDept>)ExecuteQueryForList<THDept>("THDeptMap.SelectTHDept", hDept);
        }

        public IList<Hashtable> QueryHDept(THDept hDept)
        {
            return ExecuteQueryForList<Hashtable>("THDeptMap.QueryTHDept", hDept);
        }
        #endregion

        #region 删除
        public bool DeleteHDept(THDept hDept)
        {
            int count = ExecuteDelete("THDeptMap.DeleteTHDept", hDept);
            // Only the bool from Utils.inttobool reaches callers; the count from ExecuteDelete
            // itself is dropped.
            return Utils.inttobool(count);
        }
        #endregion

        #region 修改
        public bool UpdateHDept(THDept hDept)
        {
            int count = ExecuteUpdate("THDeptMap.UpdateTHDept", hDept);
            return Utils.inttobool(count);
        }
        #endregion

        #region 保存
        public bool SaveHDept(THDept hDept)
        {
            long count = (long)ExecuteInsert("THDeptMap.InsertTHDept", hDept);
            return Utils.longtobool(count);
        }
        #endregion
    }
}
