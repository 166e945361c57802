/*
 * Business layer for per-guest-type check-in statistics that forwards each call to
 * DataAccessFacade.HCheckinAnalysisByGuestDao and returns its result unchanged, adding no
 * validation or transaction handling.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Business.Hotel.Impl
{
    /// <summary>
    /// 历史数据客户类型分布统计表。
    /// </summary>
    public class HCheckinAnalysisByGuestBusiness : BusinessDataAccessFacade, IHCheckinAnalysisByGuestBusiness
    {
        /// <summary>
        /// Returns typed statistics rows for whatever fields of the criteria object the DAO reads.
        /// </summary>
        public List<THCheckinAnalysisByGuest> SearchHCheckinAnalysisByGuest(THCheckinAnalysisByGuest analysis)
        {
            return DataAccessFacade.HCheckinAnalysisByGuestDao.SearchHCheckinAnalysisByGuest(analysis);
        }

        public bool DeleteHCheckinAnalysisByGuest(THCheckinAnalysisByGuest analysis)
        {
            return DataAccessFacade.HCheckinAnalysisByGuestDao.DeleteHCheckinAnalysisByGuest(analysis);
        }

        /// <summary>
        /// Uses a different DAO delete from DeleteHCheckinAnalysisByGuest, one named for the
        /// business date, and the DAO decides which fields of analysis it reads.
        /// </summary>
        public bool DeleteHCheckinAnalysisByBusinessDate(
            THCheckinAnalysisByGuest analysis)
        {
            return DataAccessFacade.HCheckinAnalysisByGuestDao.DeleteHCheckinAnalysisByBusinessDate(analysis);
        }

        public bool UpdateHCheckinAnalysisByGuest(THCheckinAnalysisByGuest analysis)
        {
            return DataAccessFacade.HCheckinAnalysisByGuestDao.UpdateHCheckinAnalysisByGuest(analysis);
        }

        public bool SaveHCheckinAnalysisByGuest(THCheckinAnalysisByGuest analysis)
        {
            return DataAccessFacade.HCheckinAnalysisByGuestDao.SaveHCheckinAnalysisByGuest(analysis);
        }
    }
}
