/*
 * Forwards repair-plan operations to DataAccessFacade.RRepairPlanDao and returns each result
 * unchanged, adding no checks or logic of its own. The TRRepairPlan argument, plus a PageUtil for
 * the paged query, is handed on as given.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Room;
using System.Collections;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Business.Room.Impl
{
    public class RRepairPlanBusiness : BusinessDataAccessFacade, IRRepairPlanBusiness
    {
        public List<TRRepairPlan> SearchRRepairPlan(TRRepairPlan rRepairPlan)
        {
            return DataAccessFacade.RRepairPlanDao.SearchRRepairPlan(rRepairPlan);
        }
        /// <summary>
        /// Differs from SearchRRepairPlan only in which DAO method it calls. Both return a typed
        /// list, so how the two select rows is decided entirely in the DAO.
        /// </summary>
        public List<TRRepairPlan> SearchArrayHasRRepairPlan(TRRepairPlan rRepairPlan)
        {
            return DataAccessFacade.RRepairPlanDao.SearchArrayHasRRepairPlan(rRepairPlan);
        }
        /// <summary>
        /// Rows come back as Hashtables rather than TRRepairPlan objects, so callers read values by
        /// key.
        /// </summary>
        public IList<Hashtable> QueryRRepairPlan(TRRepairPlan rRepairPlan)
        {
            return DataAccessFacade.RRepairPlanDao.QueryRRepairPlan(rRepairPlan);
        }
        public bool DeleteRRepairPlan(TRRepairPlan rRepairPlan)
        {
            return DataAccessFacade.RRepairPlanDao.DeleteRRepairPlan(rRepairPlan);
        }
        public bool UpdateRRepairPlan(TRRepairPlan rRepairPlan)
        {
            return DataAccessFacade.RRepairPlanDao.UpdateRRepairPlan(rRepairPlan);
        }
        public bool SaveRRepairPlan(TRRepairPlan rRepairPlan)
        {
            return DataAccessFacade.RRepairPlanDao.SaveRRepairPlan(rRepairPlan);
        }

        /// <summary>
        /// The PageUtil is forwarded untouched beside the plan. Any row limiting is done by the
        /// DAO.
        /// </summary>
        public IList<TRRepairPlan> QueryRepairRecordPage(TRRepairPlan rRepairPlan, PageUtil pageUtil)
        {
            return DataAccessFacade.RRepairPlanDao.QueryRepairRecordPage(rRepairPlan, pageUtil);
        }
    }
}
