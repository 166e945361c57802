/*
 * Business layer for THPermission records. Every method passes its single argument to
 * DataAccessFacade.HPermissionDao and returns the DAO's list, rows or Boolean unchanged. Matching
 * and persistence rules live in that DAO.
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
    public class HPermissionBusiness : BusinessDataAccessFacade, IHPermissionBusiness
    {
        #region THPermissionBusiness 成员
        public List<THPermission> SearchHPermission(THPermission hPermission)
        {
            return DataAccessFacade.HPermissionDao.SearchHPermission(hPermission);
        }
        public IList<Hashtable> QueryHPermission(THPermission hPermission)
        {
            return DataAccessFacade.HPermissionDao.QueryHPermission(hPermission);
        }
        public Boolean DeleteHPermission(THPermission hPermission)
        {
            return DataAccessFacade.HPermissionDao.DeleteHPermission(hPermission);
        }
        /// <summary>
        /// Nothing is checked before the DAO call, so a false result or an exception comes from the
        /// DAO alone.
        /// </summary>
        public Boolean UpdateHPermission(THPermission hPermission)
        {
            return DataAccessFacade.HPermissionDao.UpdateHPermission(hPermission);
        }
        public Boolean SaveHPermission(THPermission hPermission)
        {
            return DataAccessFacade.HPermissionDao.SaveHPermission(hPermission);
        }
        #endregion
    }
}
