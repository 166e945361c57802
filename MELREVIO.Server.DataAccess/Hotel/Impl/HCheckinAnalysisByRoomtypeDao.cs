/*
 * Stores and retrieves THCheckinAnalysisByRoomtype rows via BaseDao, mapping each method to one
 * statement id and passing the analysis object through unchanged. Deletes exist both for a single
 * record and for rows matched by the business-date statement. Delete, Update and Save return the
 * bool that Utils makes from the count or key. The class keeps no state.
 */
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Hotel;
using System.Collections.Generic;

namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class HCheckinAnalysisByRoomtypeDao : BaseDao, IHCheckinAnalysisByRoomtypeDao
    {
        public List<THCheckinAnalysisByRoomtype> SearchHCheckinAnalysisByRoomtype(THCheckinAnalysisByRoomtype analysis)
        {
            return (List<THCheckinAnalysisByRoomtype>)ExecuteQueryForList<THCheckinAnalysisByRoomtype>("THCheckinAnalysisByRoomtypeMap.SelectTHCheckinAnalysisByRoomtype", analysis);
        }

        public bool DeleteHCheckinAnalysisByRoomtype(THCheckinAnalysisByRoomtype analysis)
        {
            int deleteCount = ExecuteDelete("THCheckinAnalysisByRoomtypeMap.DeleteTHCheckinAnalysisByRoomtype", analysis);
            return Utils.inttobool(deleteCount);
        }

        public bool DeleteHCheckinAnalysisByRoomtypeByBusinessDate(THCheckinAnalysisByRoomtype analysis)
        {
            // This differs from DeleteHCheckinAnalysisByRoomtype only by statement id; the same
            // object type is sent, but the two statements may read different fields of it.
            int deleteCount = ExecuteDelete("THCheckinAnalysisByRoomtypeMap.DeleteTHCheckinAnalysisByRoomtypeByBusinessDate", analysis);
            return Utils.inttobool(deleteCount);
        }

        public bool UpdateHCheckinAnalysisByRoomtype(THCheckinAnalysisByRoomtype analysis)
        {
            int updateCount = ExecuteUpdate("THCheckinAnalysisByRoomtypeMap.UpdateTHCheckinAnalysisByRoomtype", analysis);
            return Utils.inttobool(updateCount);
        }

        public bool SaveHCheckinAnalysisByRoomtype(THCheckinAnalysisByRoomtype analysis)
        {
            // The inserted key is turned into a bool and not returned, so callers that need the
            // key cannot get it here.
            long insertKey = (long)ExecuteInsert("THCheckinAnalysisByRoomtypeMap.InsertTHCheckinAnalysisByRoomtype", analysis);
            return Utils.longtobool(insertKey);
        }
    }
}
