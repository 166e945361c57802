/*
 * Business layer for THTemplateDetail records. Each method forwards its argument to
 * DataAccessFacade.HTemplateDetailDao and returns what comes back. Search yields typed objects,
 * Query yields Hashtable rows, and the write methods yield the DAO's Boolean.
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
    public class HTemplateDetailBusiness : BusinessDataAccessFacade, IHTemplateDetailBusiness
    {
        #region THTemplateDetailBusiness 成员
        public List<THTemplateDetail> SearchHTemplateDetail(THTemplateDetail hTemplateDetail)
        {
            return DataAccessFacade.HTemplateDetailDao.SearchHTemplateDetail(hTemplateDetail);
        }
        public IList<Hashtable> QueryHTemplateDetail(THTemplateDetail hTemplateDetail)
        {
            return DataAccessFacade.HTemplateDetailDao.QueryHTemplateDetail(hTemplateDetail);
        }
        public Boolean DeleteHTemplateDetail(THTemplateDetail hTemplateDetail)
        {
            return DataAccessFacade.HTemplateDetailDao.DeleteHTemplateDetail(hTemplateDetail);
        }
        public Boolean UpdateHTemplateDetail(THTemplateDetail hTemplateDetail)
        {
            // No checks happen before the DAO call, so a false result or an exception comes from
            // the DAO alone.
            return DataAccessFacade.HTemplateDetailDao.UpdateHTemplateDetail(hTemplateDetail);
        }
        public Boolean SaveHTemplateDetail(THTemplateDetail hTemplateDetail)
        {
            return DataAccessFacade.HTemplateDetailDao.SaveHTemplateDetail(hTemplateDetail);
        }
        #endregion
    }
}
