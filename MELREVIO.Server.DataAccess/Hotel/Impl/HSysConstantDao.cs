/*
 * Reads and writes THSysConstant records by running THSysConstantMap statements through BaseDao,
 * with the THSysConstant argument as the parameter object. Search returns typed objects, Query
 * returns Hashtable items, and delete, update and save return bools that Utils derives from the
 * helpers' results.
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
    public class HSysConstantDao : BaseDao, IHSysConstantDao
    {
        #region 查找
        public List<THSysConstant> SearchHSysConstant(THSysConstant hSysConstant)
        {
            // This explicit cast throws InvalidCastException if the helper's result is not a
            // List<THSysConstant>.
            return (List<THSysConstant>)ExecuteQueryForList<THSysConstant>("THSysConstantMap.SelectTHSysConstant", hSysConstant);
        }

        public IList<Hashtable> QueryHSysConstant(THSysConstant hSysConstant)
        {
            return ExecuteQueryForList<Hashtable>("THSysConstantMap.QueryTHSysConstant", hSysConstant);
        }
        #endregion

        #region 删除
        public bool DeleteHSysConstant(THSysConstant hSysConstant)
        {
            // The delete count goes to Utils.inttobool and is not itself returned.
            int count = ExecuteDelete("THSysConstantMap.DeleteTHSysConstant", hSysConstant);
            return Utils.inttobool(count);
        }
        #endregion

        #region 修改
        public bool UpdateHSysConstant(THSysConstant hSysConstant)
        {
            int count = ExecuteUpdate("THSysConstantMap.UpdateTHSysConstant", hSysConstant);
            return Utils.inttobool(count);
        }
        #endregion

        #region 保存
        public bool SaveHSysConstant(THSysConstant hSysConstant)
        {
            // Save passes the insert result, cast to long, to Utils.longtobool.
            long count = (long)ExecuteInsert("THSysConstantMap.InsertTHSysConstant", hSysConstant);
            return Utils.longtobool(count);
        }
        #endregion
    }
}
