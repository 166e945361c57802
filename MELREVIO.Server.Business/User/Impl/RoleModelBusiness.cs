/*
 * Forwards role-model operations to DataAccessFacade.RoleModelDao with no added checks. Search
 * returns RoleModel objects, query returns Hashtable rows, and writes return the DAO's flag.
 */
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.User;
namespace MELREVIO.Server.Business.User.Impl
{
    public class RoleModelBusiness: BusinessDataAccessFacade, IRoleModelBusiness
    {
        public List<RoleModel> SearchRoleModel(RoleModel roleModel)
        {
            return DataAccessFacade.RoleModelDao.SearchRoleModel(roleModel);
        }
        /// <summary>
        /// Returns Hashtable rows rather than RoleModel objects.
        /// </summary>
        public IList<Hashtable> QueryRoleModel(RoleModel roleModel)
        {
            return DataAccessFacade.RoleModelDao.QueryRoleModel(roleModel);
        }
        public bool DeleteRoleModel(RoleModel roleModel)
        {
            return DataAccessFacade.RoleModelDao.DeleteRoleModel(roleModel);
        }
        public bool UpdateRoleModel(RoleModel roleModel)
        {
            return DataAccessFacade.RoleModelDao.UpdateRoleModel(roleModel);
        }
        public bool SaveRoleModel(RoleModel roleModel)
        {
            return DataAccessFacade.RoleModelDao.SaveRoleModel(roleModel);
        }
    }
}
