/*
 * Persists THCheckinAnalysisByGuest rows through BaseDao statement ids, with one
 * THCheckinAnalysisByGuest object serving as the parameter for every call. There are two delete
 * paths: one through the record delete statement and one through a business-date statement. Each
 * delete reports only a bool from Utils. No fields are held, so each call stands alone.
 */
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Hotel;
using System.Collections.Generic;

namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class HCheckinAnalysisByGuestDao : BaseDao, IHCheckinAnalysisByGuestDao
    {
        public List<THCheckinAnalysisByGuest> SearchHCheckinAnalysisByGuest(THCheckinAnalysisByGuest analysis)
        {
            // The cast requires a List<THCheckinAnalysisByGuest> from the base call or throws
            // InvalidCastException.
            return (List<THCheckinAnalysisByGuest>)ExecuteQueryForList<THCheckinAnalysisByGuest>
                ("THCheckinAnalysisByGuestMap.SelectTHCheckinAnalysisByGuest", analysis);
        }

        public bool DeleteHCheckinAnalysisByGuest(THCheckinAnalysisByGuest analysis)
        {
            int deleteCount = ExecuteDelete("THCheckinAnalysisByGuestMap.DeleteTHCheckinAnalysisByGuest", analysis);
            return Utils.inttobool(deleteCount);
        }

        public bool DeleteHCheckinAnalysisByBusinessDate(THCheckinAnalysisByGuest analysis)
        {
            // Takes the same model type as DeleteHCheckinAnalysisByGuest; which of its fields
            // select the rows is decided by the business-date statement, not by this method.
            int deleteCount = ExecuteDelete("THCheckinAnalysisByGuestMap.DeleteTHCheckinAnalysisByBusinessDate", analysis);
            return Utils.inttobool(deleteCount);
        }

        public bool UpdateHCheckinAnalysisByGuest(THCheckinAnalysisByGuest analysis)
        {
            int updateCount = ExecuteUpdate("THCheckinAnalysisByGuestMap.UpdateTHCheckinAnalysisByGuest", analysis);
            return Utils.inttobool(updateCount);
        }

        public bool SaveHCheckinAnalysisByGuest(THCheckinAnalysisByGuest analysis)
        {
            long insertKey = (long)ExecuteInsert("THCheckinAnalysisByGuestMap.InsertTHCheckinAnalysisByGuest", analysis);
            return Utils.longtobool(insertKey);
        }
    }
}
