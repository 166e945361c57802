/*
 * Declares the THCheckinAnalysisByStandand contract, shaped like the guest and room-type analysis
 * contracts: a typed search, save, update and a second delete named for business date, all writes
 * returning bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Business.Hotel
{
    public interface IHCheckinAnalysisByStandandBusiness
    {
        List<THCheckinAnalysisByStandand> SearchHCheckinAnalysisByStandand(THCheckinAnalysisByStandand analysis);
        bool DeleteHCheckinAnalysisByStandand(THCheckinAnalysisByStandand analysis);
        bool DeleteHCheckinAnalysisByBusinessDate(THCheckinAnalysisByStandand analysis);
        bool UpdateHCheckinAnalysisByStandand(THCheckinAnalysisByStandand analysis);
        bool SaveHCheckinAnalysisByStandand(THCheckinAnalysisByStandand analysis);
    }
}
