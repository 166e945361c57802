/*
 * Stores and reads THRolePerm records by running THRolePermMap statements through BaseDao, handing
 * the THRolePerm argument to each one as its parameter. Reads offer typed or Hashtable results,
 * and writes return bools that Utils derives from the helpers' counts or insert result.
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
    public class HRolePermDao : BaseDao, IHRolePermDao
    {
        #region 查找
        public List<THRolePerm> SearchHRolePerm(THRolePerm hRolePerm)
        {
            return (List<THRolePerm>)ExecuteQueryForList<THRolePerm>("THRolePermMap.SelectTHRolePerm", hRolePerm);
        }

        public IList<Hashtable> QueryHRolePerm(THRolePerm hRolePerm)
        {
            // Runs QueryTHRolePerm rather than SelectTHRolePerm and returns Hashtable items
            // instead of THRolePerm objects.
            return ExecuteQueryForList<Hashtable>("THRolePermMap.QueryTHRolePerm", hRolePerm);
        }
        #endregion

        #region 删除
        public bool DeleteHRolePerm(THRolePerm hRolePerm)
        {
            int count = ExecuteDelete("THRolePermMap.DeleteTHRolePerm", hRolePerm);
            return Utils.inttobool(count);
        }
        #endregion

        #region 修改
        public bool UpdateHRolePerm(THRolePerm hRolePerm)
        {
            int count = ExecuteUpdate("THRolePermMap.UpdateTHRolePerm", hRolePerm);
            return Utils.inttobool(count);
        }
        #endregion

        #region 保存
        public bool SaveHRolePerm(THRolePerm hRolePerm)
        {
            // Only the flag from Utils.longtobool leaves this method; the insert result cast to
            // long is dropped.
            long count = (long)ExecuteInsert("THRolePermMap.InsertTHRolePerm", hRolePerm);
            return Utils.longtobool(count);
        }
        #endregion
    }
}
