/*
 * Business layer for THUserRole records. Every method passes its argument to
 * DataAccessFacade.HUserRoleDao and returns the DAO's result unchanged, keeping no state.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Collections;
using log4net;
using MELREVIO.Server.Business;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Business.Hotel.Impl
{
    public class HUserRoleBusiness : BusinessDataAccessFacade, IHUserRoleBusiness
    {
        #region THUserRoleBusiness 成员
        public List<THUserRole> SearchHUserRole(THUserRole hUserRole)
        {
            return DataAccessFacade.HUserRoleDao.SearchHUserRole(hUserRole);
        }
        public IList<Hashtable> QueryHUserRole(THUserRole hUserRole)
        {
            return DataAccessFacade.HUserRoleDao.QueryHUserRole(hUserRole);
        }
        public Boolean DeleteHUserRole(THUserRole hUserRole)
        {
            // The DAO alone decides which user-role rows the passed object selects and what the
            // Boolean means.
            return DataAccessFacade.HUserRoleDao.DeleteHUserRole(hUserRole);
        }
        public Boolean UpdateHUserRole(THUserRole hUserRole)
        {
            return DataAccessFacade.HUserRoleDao.UpdateHUserRole(hUserRole);
        }
        public Boolean SaveHUserRole(THUserRole hUserRole)
        {
            return DataAccessFacade.HUserRoleDao.SaveHUserRole(hUserRole);
        }
        #endregion
    }
}
