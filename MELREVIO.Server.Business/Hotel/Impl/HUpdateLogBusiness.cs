/*
 * Business layer for THUpdateLog records. Every method passes its argument to
 * DataAccessFacade.HUpdateLogDao and returns the DAO's result unchanged, with no state or
 * validation in this class.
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
    public class HUpdateLogBusiness : BusinessDataAccessFacade, IHUpdateLogBusiness
    {
        #region THUpdateLogBusiness 成员
        public List<THUpdateLog> SearchHUpdateLog(THUpdateLog hUpdateLog)
        {
            return DataAccessFacade.HUpdateLogDao.SearchHUpdateLog(hUpdateLog);
        }
        public IList<Hashtable> QueryHUpdateLog(THUpdateLog hUpdateLog)
        {
            return DataAccessFacade.HUpdateLogDao.QueryHUpdateLog(hUpdateLog);
        }
        public Boolean DeleteHUpdateLog(THUpdateLog hUpdateLog) {
            // The Boolean comes straight from the DAO; which rows the passed THUpdateLog matches
            // is decided there.
            return DataAccessFacade.HUpdateLogDao.DeleteHUpdateLog(hUpdateLog);
        }
       
        public Boolean UpdateHUpdateLog(THUpdateLog hUpdateLog)
        {
            return DataAccessFacade.HUpdateLogDao.UpdateHUpdateLog(hUpdateLog);
        }
        public Boolean SaveHUpdateLog(THUpdateLog hUpdateLog)
        {
            return DataAccessFacade.HUpdateLogDao.SaveHUpdateLog(hUpdateLog);
        }
        #endregion
    }
}
