/*
 * Business layer for THRolePerm records. Each method passes its argument to
 * DataAccessFacade.HRolePermDao and returns the result unchanged. Search returns typed objects,
 * while Query returns each row as a Hashtable.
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
    public class HRolePermBusiness : BusinessDataAccessFacade, IHRolePermBusiness
    {
        #region THRolePermBusiness 成员
        public List<THRolePerm> SearchHRolePerm(THRolePerm hRolePerm)
        {
            return DataAccessFacade.HRolePermDao.SearchHRolePerm(hRolePerm);
        }
        public IList<Hashtable> QueryHRolePerm(THRolePerm hRolePerm)
        {
            return DataAccessFacade.HRolePermDao.QueryHRolePerm(hRolePerm);
        }
        public Boolean DeleteHRolePerm(THRolePerm hRolePerm)
        {
            // The DAO alone decides which rows the passed THRolePerm selects and what the Boolean
            // means.
            return DataAccessFacade.HRolePermDao.DeleteHRolePerm(hRolePerm);
        }
        public Boolean UpdateHRolePerm(THRolePerm hRolePerm)
        {
            return DataAccessFacade.HRolePermDao.UpdateHRolePerm(hRolePerm);
        }
        public Boolean SaveHRolePerm(THRolePerm hRolePerm)
        {
            return DataAccessFacade.HRolePermDao.SaveHRolePerm(hRolePerm);
        }
        #endregion
    }
}
