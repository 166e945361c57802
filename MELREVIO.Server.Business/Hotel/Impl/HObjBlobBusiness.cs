/*
 * Business layer for THObjBlob records. Each of the five methods passes its argument to
 * DataAccessFacade.HObjBlobDao and returns that DAO's result as is, with no checks, conversion or
 * state of its own.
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
    public class HObjBlobBusiness : BusinessDataAccessFacade, IHObjBlobBusiness
    {
        #region THObjBlobBusiness 成员
        public List<THObjBlob> SearchHObjBlob(THObjBlob hObjBlob)
        {
            return DataAccessFacade.HObjBlobDao.SearchHObjBlob(hObjBlob);
        }
        public IList<Hashtable> QueryHObjBlob(THObjBlob hObjBlob)
        {
            return DataAccessFacade.HObjBlobDao.QueryHObjBlob(hObjBlob);
        }
        /// <summary>
        /// The Boolean comes straight from the DAO. This layer adds no validation, so the DAO
        /// decides which rows the argument deletes.
        /// </summary>
        public Boolean DeleteHObjBlob(THObjBlob hObjBlob)
        {
            return DataAccessFacade.HObjBlobDao.DeleteHObjBlob(hObjBlob);
        }
        public Boolean UpdateHObjBlob(THObjBlob hObjBlob)
        {
            return DataAccessFacade.HObjBlobDao.UpdateHObjBlob(hObjBlob);
        }
        public Boolean SaveHObjBlob(THObjBlob hObjBlob)
        {
            return DataAccessFacade.HObjBlobDao.SaveHObjBlob(hObjBlob);
        }
        #endregion
    }
}
