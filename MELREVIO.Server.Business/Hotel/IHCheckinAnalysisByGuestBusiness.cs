/*
 * Declares the THCheckinAnalysisByGuest contract. Besides the plain delete, it offers
 * DeleteHCheckinAnalysisByBusinessDate with the same argument type, so the two deletes differ only
 * by name.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Business.Hotel
{
    public interface IHCheckinAnalysisByGuestBusiness
    {
        List<THCheckinAnalysisByGuest> SearchHCheckinAnalysisByGuest(THCheckinAnalysisByGuest analysis);
        bool DeleteHCheckinAnalysisByGuest(THCheckinAnalysisByGuest analysis);
        bool DeleteHCheckinAnalysisByBusinessDate(THCheckinAnalysisByGuest analysis);
        bool UpdateHCheckinAnalysisByGuest(THCheckinAnalysisByGuest analysis);
        bool SaveHCheckinAnalysisByGuest(THCheckinAnalysisByGuest analysis);
    }
}
