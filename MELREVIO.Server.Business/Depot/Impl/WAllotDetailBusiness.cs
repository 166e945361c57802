/*
 * Forwards TWAllotDetail search, delete, update and save calls to WAllotDetailDao through the
 * inherited DataAccessFacade and returns its results unchanged.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot.Impl
{
    public class WAllotDetailBusiness : BusinessDataAccessFacade, IWAllotDetailBusiness
    {
        /// <summary>
        /// The argument goes to the DAO as given; null checks, matching rules and whether a search
        /// with no match gives an empty list are all left to WAllotDetailDao.
        /// </summary>
        public List<TWAllotDetail> SearchWAllotDetail(TWAllotDetail wAllotDetail)
        {
           return DataAccessFacade.WAllotDetailDao.SearchWAllotDetail(wAllotDetail);
        }

        public bool DeleteWAllotDetail(TWAllotDetail wAllotDetail)
        {
            return DataAccessFacade.WAllotDetailDao.DeleteWAllotDetail(wAllotDetail);
        }

        public bool UpdateWAllotDetail(TWAllotDetail wAllotDetail)
        {
            return DataAccessFacade.WAllotDetailDao.UpdateWAllotDetail(wAllotDetail);
        }

        public bool SaveWAllotDetail(TWAllotDetail wAllotDetail)
        {
            return DataAccessFacade.WAllotDetailDao.SaveWAllotDetail(wAllotDetail);
        }
    }
}
