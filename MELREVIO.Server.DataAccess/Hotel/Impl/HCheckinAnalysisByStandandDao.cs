/*
 * Reads and writes THCheckinAnalysisByStandand rows through BaseDao, one statement id per method,
 * with the analysis object as the only parameter. Like the by-guest and by-room-type classes, it
 * has a second delete driven by a business-date statement. Results are a typed list or a bool from
 * Utils, and no state is shared across calls.
 */
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Hotel;
using System.Collections.Generic;

namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class HCheckinAnalysisByStandandDao : BaseDao, IHCheckinAnalysisByStandandDao
    {
        public List<THCheckinAnalysisByStandand> SearchHCheckinAnalysisByStandand(THCheckinAnalysisByStandand analysis)
        {
            // The base call's result must be a List<THCheckinAnalysisByStandand>; any other IList
            // would fail this cast with InvalidCastException.
            return (List<THCheckinAnalysisByStandand>)ExecuteQueryForList<THCheckinAnalysisByStandand>("THCheckinAnalysisByStandandMap.SelectTHCheckinAnalysisByStandand", analysis);
        }

        public bool DeleteHCheckinAnalysisByStandand(THCheckinAnalysisByStandand analysis)
        {
            int deleteCount = ExecuteDelete("THCheckinAnalysisByStandandMap.DeleteTHCheckinAnalysisByStandand", analysis);
            return Utils.inttobool(deleteCount);
        }
        public bool DeleteHCheckinAnalysisByBusinessDate(THCheckinAnalysisByStandand analysis)
        {
            // Only the bool from Utils.inttobool leaves the method; the number of rows removed for
            // that business date is not returned.
            int deleteCount = ExecuteDelete("THCheckinAnalysisByStandandMap.DeleteTHCheckinAnalysisByBusinessDate", analysis);
            return Utils.inttobool(deleteCount);
        }

        public bool UpdateHCheckinAnalysisByStandand(THCheckinAnalysisByStandand analysis)
        {
            int updateCount = ExecuteUpdate("THCheckinAnalysisByStandandMap.UpdateTHCheckinAnalysisByStandand", analysis);
            return Utils.inttobool(updateCount);
        }

        public bool SaveHCheckinAnalysisByStandand(THCheckinAnalysisByStandand analysis)
        {
            long insertKey = (long)ExecuteInsert("THCheckinAnalysisByStandandMap.InsertTHCheckinAnalysisByStandand", analysis);
            return Utils.longtobool(insertKey);
        }
    }
}
