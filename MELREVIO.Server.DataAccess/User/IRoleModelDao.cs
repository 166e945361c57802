using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.User;

namespace MELREVIO.Server.DataAccess.User
{
    /// <summary>
    /// Data access for RoleModel records. The same RoleModel is the query filter and the record for
    /// delete, update and save.
    /// </summary>
    public interface IRoleModelDao
    {
        /// <summary>
        ///  角色表List查询
        /// </summary>
        /// <param name="tRRoleModel"></param>
        /// <returns></returns>
        List<RoleModel> SearchRoleModel(RoleModel roleModel);

        /// <summary>
        /// 角色表Hashtable查询
        /// </summary>
        /// <param name="tRRoleModel"></param>
        /// <returns></returns>
        IList<Hashtable> QueryRoleModel(RoleModel roleModel);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteRoleModel(RoleModel roleModel);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateRoleModel(RoleModel roleModel);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveRoleModel(RoleModel roleModel);
    }
}
