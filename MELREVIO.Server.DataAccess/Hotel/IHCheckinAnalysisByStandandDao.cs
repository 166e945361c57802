/*
 * Defines the data-access contract for THCheckinAnalysisByStandand records. One search takes a
 * filled model as its criteria and returns a typed list, and four write calls each report a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHCheckinAnalysisByStandandDao

    {
        List<THCheckinAnalysisByStandand> SearchHCheckinAnalysisByStandand(THCheckinAnalysisByStandand analysis);
        bool DeleteHCheckinAnalysisByStandand(THCheckinAnalysisByStandand analysis);
        /// <summary>
        /// This is a second delete entry point next to DeleteHCheckinAnalysisByStandand and takes
        /// the same model type, so callers pick the operation by method name, not by argument.
        /// </summary>
        bool DeleteHCheckinAnalysisByBusinessDate(THCheckinAnalysisByStandand analysis);
        bool UpdateHCheckinAnalysisByStandand(THCheckinAnalysisByStandand analysis);
        bool SaveHCheckinAnalysisByStandand(THCheckinAnalysisByStandand analysis);
    }
}
