/*
 * Business layer for THSysConstant records. Each method hands its argument to
 * DataAccessFacade.HSysConstantDao and returns the DAO's list, rows or Boolean as is. No caching
 * or checks are added here.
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
    public class HSysConstantBusiness : BusinessDataAccessFacade, IHSysConstantBusiness
    {
        #region THSysConstantBusiness 成员
        public List<THSysConstant> SearchHSysConstant(THSysConstant hSysConstant)
        {
            return DataAccessFacade.HSysConstantDao.SearchHSysConstant(hSysConstant);
        }
        public IList<Hashtable> QueryHSysConstant(THSysConstant hSysConstant)
        {
            // Each row comes back as a Hashtable whose keys the DAO decides, unlike
            // SearchHSysConstant, which returns typed objects.
            return DataAccessFacade.HSysConstantDao.QueryHSysConstant(hSysConstant);
        }
        public Boolean DeleteHSysConstant(THSysConstant hSysConstant)
        {
            return DataAccessFacade.HSysConstantDao.DeleteHSysConstant(hSysConstant);
        }
        public Boolean UpdateHSysConstant(THSysConstant hSysConstant)
        {
            return DataAccessFacade.HSysConstantDao.UpdateHSysConstant(hSysConstant);
        }
        public Boolean SaveHSysConstant(THSysConstant hSysConstant)
        {
            return DataAccessFacade.HSysConstantDao.SaveHSysConstant(hSysConstant);
        }
        #endregion
    }
}
