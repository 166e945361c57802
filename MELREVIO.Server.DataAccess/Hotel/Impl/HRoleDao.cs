/*
 * Maps THRole operations one-to-one onto THRoleMap statements executed by BaseDao, reporting write
 * outcomes as bools and reads as either THRole objects or Hashtable items.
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
    public class HRoleDao : BaseDao, IHRoleDao
    {
        #region 查找
        public List<THRole> SearchHRole(THRole hRole)
        {
            // The cast throws InvalidCastException if the base helper's result is not a
            // List<THRole>.
            return (List<THRole>)ExecuteQueryForList<THRole>("THRoleMap.SelectTHRole", hRole);
        }

        public IList<Hashtable> QueryHRole(THRole hRole)
        {
            return ExecuteQueryForList<Hashtable>("THRoleMap.QueryTHRole", hRole);
        }
        #endregion

        #region 删除
        public bool DeleteHRole(THRole hRole)
        {
            int count = ExecuteDelete("THRoleMap.DeleteTHRole", hRole);
            // The bool here is whatever Utils.inttobool derives from the delete count; the count
            // itself is not passed on.
            return Utils.inttobool(count);
        }
        #endregion

        #region 修改
        public bool UpdateHRole(THRole hRole)
        {
            int count = ExecuteUpdate("THRoleMap.UpdateTHRole", hRole);
            return Utils.inttobool(count);
        }
        #endregion

        #region 保存
        public bool SaveHRole(THRole hRole)
        {
            // The insert result is cast to long, then reduced to a bool.
            long count = (long)ExecuteInsert("THRoleMap.InsertTHRole", hRole);
            return Utils.longtobool(count);
        }
        #endregion
    }
}
