/*
 * Routes TMPromotionLog entries through the TMPromotionLogMap statements via the inherited BaseDao
 * calls; the class is MPromationLogDao and implements IMPromationLogDao. Every method passes the
 * entry object as the statement parameter. The write methods collapse the numeric result into a
 * bool with the Utils helpers.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Member;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.DataAccess;
using System.Collections;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Member.Impl
{
    public class MPromationLogDao : BaseDao, IMPromationLogDao
    {
        public List<TMPromotionLog> SearchMPromotionLog(TMPromotionLog mPromotionLog)
        {
            return (List<TMPromotionLog>)ExecuteQueryForList<TMPromotionLog>("TMPromotionLogMap.SelectTMPromotionLog", mPromotionLog);
        }
        public IList<Hashtable> QueryMPromotionLog(TMPromotionLog mPromotionLog)
        {
            return ExecuteQueryForList<Hashtable>("TMPromotionLogMap.QueryTRoleModel", mPromotionLog);
        }
        public bool DeleteMPromotionLog(TMPromotionLog mPromotionLog)
        {
            int result = ExecuteDelete("TMPromotionLogMap.DeleteTMPromotionLog", mPromotionLog);
            return Utils.inttobool(result);
        }
        public bool UpdateMPromotionLog(TMPromotionLog mPromotionLog)
        {
            int result = ExecuteUpdate("TMPromotionLogMap.UpdateTMPromotionLog", mPromotionLog);
            return Utils.inttobool(result);
        }
        public bool SaveMPromotionLog(TMPromotionLog mPromotionLog)
        {
            // The insert result is cast to long before Utils.longtobool sees it, so callers get
            // only a success flag and no inserted value.
            long result = (long)ExecuteInsert("TMPromotionLogMap.InsertTMPromotionLog", mPromotionLog);
            return Utils.longtobool(result);
        }
    }
}
