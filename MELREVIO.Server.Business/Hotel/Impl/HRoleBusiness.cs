/*
 * Business layer for THRole records. Each method forwards to the matching method of
 * DataAccessFacade.HRoleDao and returns its result, keeping no state, so calls may come in any
 * order.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Collections;
using log4net;
using MELREVIO.Server.Business;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Common;

namespace MELREVIO.Server.Business.Hotel.Impl
{
    public class HRoleBusiness : BusinessDataAccessFacade, IHRoleBusiness
    {
        #region THRoleBusiness 成员
        public List<THRole> SearchHRole(THRole hRole)
        {
            return DataAccessFacade.HRoleDao.SearchHRole(hRole);
        }
        public IList<Hashtable> QueryHRole(THRole hRole)
        {
            return DataAccessFacade.HRoleDao.QueryHRole(hRole);
        }
        public Boolean DeleteHRole(THRole hRole)
        {
            // The DAO decides which rows the passed THRole matches for deletion.
            return DataAccessFacade.HRoleDao.DeleteHRole(hRole);
        }
        public Boolean UpdateHRole(THRole hRole)
        {
            return DataAccessFacade.HRoleDao.UpdateHRole(hRole);
        }
        public Boolean SaveHRole(THRole hRole)
        {
            return DataAccessFacade.HRoleDao.SaveHRole(hRole);
        }
        #endregion
    }
}
