/*
 * Declares the business contract for RoleModel records: typed search, Hashtable-row query, and
 * delete, update and save calls returning a bool.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.Business.User
{
    /// <summary>
    /// 业务访问层接口
    /// </summary>
    public interface IRoleModelBusiness
    {
        List<RoleModel> SearchRoleModel(RoleModel roleModel);
        IList<Hashtable> QueryRoleModel(RoleModel roleModel);
        bool DeleteRoleModel(RoleModel roleModel);
        bool UpdateRoleModel(RoleModel roleModel);
        bool SaveRoleModel(RoleModel roleModel);
    }
}
