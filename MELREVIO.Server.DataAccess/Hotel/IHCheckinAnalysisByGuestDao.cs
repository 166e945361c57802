/*
 * Declares data access for THCheckinAnalysisByGuest records. There is a typed-list search, save,
 * update and two delete calls, and every member takes the same entity type; the writes return a
 * bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Core;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.DataAccess.Hotel
{    
    public interface IHCheckinAnalysisByGuestDao
    {
        List<THCheckinAnalysisByGuest> SearchHCheckinAnalysisByGuest(THCheckinAnalysisByGuest analysis);
        bool DeleteHCheckinAnalysisByGuest(THCheckinAnalysisByGuest analysis);
        /// <summary>
        /// Takes the same argument type as DeleteHCheckinAnalysisByGuest. What separates the two
        /// deletes is decided by their implementations.
        /// </summary>
        bool DeleteHCheckinAnalysisByBusinessDate(THCheckinAnalysisByGuest analysis);
        bool UpdateHCheckinAnalysisByGuest(THCheckinAnalysisByGuest analysis);
        bool SaveHCheckinAnalysisByGuest(THCheckinAnalysisByGuest analysis);
    }
}
