/*
 * Business layer for THSettlement records. Each method forwards its argument to
 * DataAccessFacade.HSettlementDao and returns what the DAO gives back. Validation, matching and
 * storage all happen in that DAO.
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
    public class HSettlementBusiness : BusinessDataAccessFacade, IHSettlementBusiness
    {
        #region THSettlementBusiness 成员
        public List<THSettlement> SearchHSettlement(THSettlement hSettlement)
        {
            return DataAccessFacade.HSettlementDao.SearchHSettlement(hSettlement);
        }
        public IList<Hashtable> QueryHSettlement(THSettlement hSettlement)
        {
            // Returns the rows as Hashtable entries rather than THSettlement objects; the DAO
            // decides the keys.
            return DataAccessFacade.HSettlementDao.QueryHSettlement(hSettlement);
        }
        public Boolean DeleteHSettlement(THSettlement hSettlement)
        {
            return DataAccessFacade.HSettlementDao.DeleteHSettlement(hSettlement);
        }
        public Boolean UpdateHSettlement(THSettlement hSettlement)
        {
            return DataAccessFacade.HSettlementDao.UpdateHSettlement(hSettlement);
        }
        public Boolean SaveHSettlement(THSettlement hSettlement)
        {
            return DataAccessFacade.HSettlementDao.SaveHSettlement(hSettlement);
        }
        #endregion
    }
}
