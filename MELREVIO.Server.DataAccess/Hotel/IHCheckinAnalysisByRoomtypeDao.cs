/*
 * Declares data access for THCheckinAnalysisByRoomtype records. There is a typed-list search,
 * save, update and two delete calls, and every member takes the same entity type; the writes
 * return a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHCheckinAnalysisByRoomtypeDao
    {
        List<THCheckinAnalysisByRoomtype> SearchHCheckinAnalysisByRoomtype(THCheckinAnalysisByRoomtype analysis);
        bool DeleteHCheckinAnalysisByRoomtype(THCheckinAnalysisByRoomtype analysis);
        /// <summary>
        /// Takes the same argument type as DeleteHCheckinAnalysisByRoomtype. What separates the two
        /// deletes is decided by their implementations.
        /// </summary>
        bool DeleteHCheckinAnalysisByRoomtypeByBusinessDate(THCheckinAnalysisByRoomtype analysis);
        bool UpdateHCheckinAnalysisByRoomtype(THCheckinAnalysisByRoomtype analysis);
        bool SaveHCheckinAnalysisByRoomtype(THCheckinAnalysisByRoomtype analysis);
    }
}
