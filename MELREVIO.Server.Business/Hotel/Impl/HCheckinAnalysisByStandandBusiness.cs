/*
 * Forwards standard check-in analysis records to DataAccessFacade.HCheckinAnalysisByStandandDao,
 * returning typed lists for search and the DAO's bool for delete, update and save. It has the same
 * shape as the guest and room-type analysis classes, including a second delete keyed by business
 * date.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.DataAccess.Hotel;

namespace MELREVIO.Server.Business.Hotel.Impl
{
    /// <summary>
    /// 历史数据分析
    /// </summary>
    public class HCheckinAnalysisByStandandBusiness : BusinessDataAccessFacade, IHCheckinAnalysisByStandandBusiness
    {
        public List<THCheckinAnalysisByStandand> SearchHCheckinAnalysisByStandand(THCheckinAnalysisByStandand analysis)
        {
            return DataAccessFacade.HCheckinAnalysisByStandandDao.SearchHCheckinAnalysisByStandand(analysis);
        }

        public bool DeleteHCheckinAnalysisByStandand(THCheckinAnalysisByStandand analysis)
        {
            return DataAccessFacade.HCheckinAnalysisByStandandDao.DeleteHCheckinAnalysisByStandand(analysis);
        }

        /// <summary>
        /// Calls the DAO's business-date delete, which is distinct from the record delete above it,
        /// and the DAO decides which fields of analysis it reads.
        /// </summary>
        public bool DeleteHCheckinAnalysisByBusinessDate(
            THCheckinAnalysisByStandand analysis)
        {
            return DataAccessFacade.HCheckinAnalysisByStandandDao.DeleteHCheckinAnalysisByBusinessDate(analysis);
        }

        public bool UpdateHCheckinAnalysisByStandand(THCheckinAnalysisByStandand analysis)
        {
            return DataAccessFacade.HCheckinAnalysisByStandandDao.UpdateHCheckinAnalysisByStandand(analysis);
        }

        public bool SaveHCheckinAnalysisByStandand(THCheckinAnalysisByStandand analysis)
        {
            return DataAccessFacade.HCheckinAnalysisByStandandDao.SaveHCheckinAnalysisByStandand(analysis);
        }

    }
}
