/*
 * Thin business wrapper for loss/overflow detail lines: each method hands its TWLossOverflowDetail
 * to DataAccessFacade.WLossOverflowDetailDao and returns the result untouched. It never calls
 * WLossOverflowBusiness, so keeping header and detail rows consistent is left to the caller.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Depot;

namespace MELREVIO.Server.Business.Depot.Impl
{
    /// <summary>
    /// 报溢报损子业务接口实现类。
    /// @class WLossOverflowDetailBusiness
    /// @extends BusinessDataAccessFacade、IWLossOverflowDetailBusiness
    /// @date 2012-07-17
    /// </summary>
    public class WLossOverflowDetailBusiness : BusinessDataAccessFacade, IWLossOverflowDetailBusiness
    {
        /// <summary>
        /// Returns typed detail objects, unlike the Hashtable rows returned by the header search in
        /// WLossOverflowBusiness.
        /// </summary>
        public List<TWLossOverflowDetail> SearchWLossOverflowDetail(TWLossOverflowDetail wLossOverflowDetail)
        {
            return DataAccessFacade.WLossOverflowDetailDao.SearchWLossOverflowDetail(wLossOverflowDetail);
        }

        public bool DeleteWLossOverflowDetail(TWLossOverflowDetail wLossOverflowDetail)
        {
            return DataAccessFacade.WLossOverflowDetailDao.DeleteWLossOverflowDetail(wLossOverflowDetail);
        }

        public bool UpdateWLossOverflowDetail(TWLossOverflowDetail wLossOverflowDetail)
        {
            return DataAccessFacade.WLossOverflowDetailDao.UpdateWLossOverflowDetail(wLossOverflowDetail);
        }

        public bool SaveWLossOverflowDetail(TWLossOverflowDetail wLossOverflowDetail)
        {
            return DataAccessFacade.WLossOverflowDetailDao.SaveWLossOverflowDetail(wLossOverflowDetail);
        }

    }
}
