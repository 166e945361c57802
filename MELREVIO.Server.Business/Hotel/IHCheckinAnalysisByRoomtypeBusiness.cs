/*
 * Declares the THCheckinAnalysisByRoomtype contract: a typed search, save, update and two deletes,
 * the second named for business date. All of its writes take the same model and return bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Business.Hotel
{
    public interface IHCheckinAnalysisByRoomtypeBusiness
    {
        List<THCheckinAnalysisByRoomtype> SearchHCheckinAnalysisByRoomtype(THCheckinAnalysisByRoomtype analysis);
        bool DeleteHCheckinAnalysisByRoomtype(THCheckinAnalysisByRoomtype analysis);
        bool DeleteHCheckinAnalysisByRoomtypeByBusinessDate(THCheckinAnalysisByRoomtype analysis);
        bool UpdateHCheckinAnalysisByRoomtype(THCheckinAnalysisByRoomtype analysis);
        bool SaveHCheckinAnalysisByRoomtype(THCheckinAnalysisByRoomtype analysis);
    }
}
