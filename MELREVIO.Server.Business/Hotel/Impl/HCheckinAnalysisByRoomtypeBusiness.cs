/*
 * Business layer for check-in statistics by room type. Every method forwards its
 * THCheckinAnalysisByRoomtype to DataAccessFacade.HCheckinAnalysisByRoomtypeDao and returns the
 * DAO's list or bool untouched, adding no validation or transaction handling.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Business.Hotel.Impl
{
    /// <summary>
    /// 历史数据房型分布统计表。
    /// </summary>
    public class HCheckinAnalysisByRoomtypeBusiness :
        BusinessDataAccessFacade, IHCheckinAnalysisByRoomtypeBusiness
    {
        public List<THCheckinAnalysisByRoomtype> SearchHCheckinAnalysisByRoomtype(THCheckinAnalysisByRoomtype analysis)
        {
            return DataAccessFacade.HCheckinAnalysisByRoomtypeDao.SearchHCheckinAnalysisByRoomtype(analysis);
        }

        public bool DeleteHCheckinAnalysisByRoomtype(THCheckinAnalysisByRoomtype analysis)
        {
            return DataAccessFacade.HCheckinAnalysisByRoomtypeDao.DeleteHCheckinAnalysisByRoomtype(analysis);
        }

        /// <summary>
        /// There are two deletes, and this one calls the DAO's business-date delete instead of the
        /// plain record delete, so callers choose by which DAO condition they need.
        /// </summary>
        public bool DeleteHCheckinAnalysisByRoomtypeByBusinessDate(THCheckinAnalysisByRoomtype analysis)
        {
            return DataAccessFacade.HCheckinAnalysisByRoomtypeDao.DeleteHCheckinAnalysisByRoomtypeByBusinessDate(analysis);
        }

        public bool UpdateHCheckinAnalysisByRoomtype(THCheckinAnalysisByRoomtype analysis)
        {
            return DataAccessFacade.HCheckinAnalysisByRoomtypeDao.UpdateHCheckinAnalysisByRoomtype(analysis);
        }

        /// <summary>
        /// Success or failure here is purely the DAO's flag, and nothing is checked before or after
        /// the save.
        /// </summary>
        public bool SaveHCheckinAnalysisByRoomtype(THCheckinAnalysisByRoomtype analysis)
        {
            return DataAccessFacade.HCheckinAnalysisByRoomtypeDao.SaveHCheckinAnalysisByRoomtype(analysis);
        }
    }
}
