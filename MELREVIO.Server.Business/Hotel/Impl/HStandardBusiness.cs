/*
 * Business layer for THStandard records. Every method passes its argument to
 * DataAccessFacade.HStandardDao and returns the DAO's result unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using log4net;
using MELREVIO.Server.Business;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Common;

namespace MELREVIO.Server.Business.Hotel.Impl
{
    public class HStandardBusiness : BusinessDataAccessFacade, IHStandardBusiness
    {
        #region THStandardBusiness 成员
        public List<THStandard> SearchHStandard(THStandard hStandard)
        {
            return DataAccessFacade.HStandardDao.SearchHStandard(hStandard);
        }
        public List<THStandard> QueryHStandard(THStandard hStandard)
        {
            // Unlike the Query methods of the sibling classes, this one returns typed THStandard
            // objects rather than Hashtable rows.
            return DataAccessFacade.HStandardDao.QueryHStandard(hStandard);
        }
        public Boolean DeleteHStandard(THStandard hStandard)
        {
            return DataAccessFacade.HStandardDao.DeleteHStandard(hStandard);
        }
        public Boolean UpdateHStandard(THStandard hStandard)
        {
            return DataAccessFacade.HStandardDao.UpdateHStandard(hStandard);
        }
        public Boolean SaveHStandard(THStandard hStandard)
        {
            return DataAccessFacade.HStandardDao.SaveHStandard(hStandard);
        }
        #endregion
    }
}
