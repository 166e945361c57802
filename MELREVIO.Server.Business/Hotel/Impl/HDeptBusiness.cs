/*
 * Provides department record operations by passing each THDept filter or entity straight to
 * HDeptDao. Search yields typed objects, Query yields Hashtable rows, and delete, update and save
 * report the DAO's bool result. This layer applies no validation.
 */
using System.Collections.Generic;
using MELREVIO.Server.DataAccess;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Business.Hotel.Impl
{
    /// <summary>
    ///	HDeptBusiness(部门表业务层类)
    /// </summary>
    public class HDeptBusiness : BusinessDataAccessFacade, IHDeptBusiness
    {
        public List<THDept> SearchHDept(THDept hDept)
        {
            return DataAccessFacade.HDeptDao.SearchHDept(hDept);
        }

        public IList<System.Collections.Hashtable> QueryHDept(THDept hDept)
        {
            return DataAccessFacade.HDeptDao.QueryHDept(hDept);
        }

        public bool DeleteHDept(THDept hDept)
        {
            return DataAccessFacade.HDeptDao.DeleteHDept(hDept);
        }

        public bool UpdateHDept(THDept hDept)
        {
            return DataAccessFacade.HDeptDao.UpdateHDept(hDept);
        }

        public bool SaveHDept(THDept hDept)
        {
            return DataAccessFacade.HDeptDao.SaveHDept(hDept);
        }
    }
}
