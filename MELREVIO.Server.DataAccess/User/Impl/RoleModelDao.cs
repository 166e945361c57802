/*
 * Gives RoleModel records search, Hashtable-row query, delete, update and insert, each forwarding
 * the model as the parameter of one RoleModelMap statement run through BaseDao. Searches come back
 * typed, and the three writes report their outcome as a bool converted from the count or insert
 * result.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using System.Collections;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.DataAccess.User;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.DataAccess.User.Impl
{
    public class RoleModelDao : BaseDao, IRoleModelDao
    {
        public List<RoleModel> SearchRoleModel(RoleModel roleModel)
        {
            // There is no paged overload here, so every row SelectTRoleModel matches is loaded
            // into one list.
            return (List<RoleModel>)ExecuteQueryForList<RoleModel>("RoleModelMap.SelectTRoleModel", roleModel);
        }

        public IList<Hashtable> QueryRoleModel(RoleModel roleModel)
        {
            return ExecuteQueryForList<Hashtable>("RoleModelMap.QueryTRoleModel", roleModel);
        }

        public bool DeleteRoleModel(RoleModel roleModel)
        {
            int count = ExecuteDelete("RoleModelMap.DeleteTRoleModel", roleModel);
            return Utils.inttobool(count);
        }

        public bool UpdateRoleModel(RoleModel roleModel)
        {
            int count = ExecuteUpdate("RoleModelMap.UpdateTRoleModel", roleModel);
            return Utils.inttobool(count);
        }

        public bool SaveRoleModel(RoleModel roleModel)
        {
            // ExecuteInsert's result is cast to long and passed to Utils.longtobool; delete and
            // update go through inttobool instead.
            long count = (long)ExecuteInsert("RoleModelMap.InsertTRoleModel", roleModel);
            return Utils.longtobool(count);
        }
    }
}
