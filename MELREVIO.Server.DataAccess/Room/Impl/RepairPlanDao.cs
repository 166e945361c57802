/*
 * Data access for repair plans (TRRepairPlan) over the TRRepairPlanMap statements: two typed
 * searches, a Hashtable query, insert, update, delete and an optionally paged repair record query.
 * Each method passes the plan object directly as the statement parameter. The class declares no
 * fields of its own.
 */
using System.Collections;
using System.Collections.Generic;


using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Room;
namespace MELREVIO.Server.DataAccess.Room.Impl
{
	public class RRepairPlanDao : BaseDao, IRRepairPlanDao
	{
        #region TRRepairPlan

		public List<TRRepairPlan> SearchRRepairPlan(TRRepairPlan rRepairPlan)
		{
			return ExecuteQueryForList<TRRepairPlan>("TRRepairPlanMap.SelectTRRepairPlan", rRepairPlan) as List<TRRepairPlan>;
		}

        public List<TRRepairPlan> SearchArrayHasRRepairPlan(TRRepairPlan rRepairPlan)
        {
            // A separate statement from SearchRRepairPlan with the same parameter type; the as
            // cast yields null if the returned list is not a List<TRRepairPlan>.
            return ExecuteQueryForList<TRRepairPlan>("TRRepairPlanMap.SearchArrayHasRRepairPlan", rRepairPlan) as List<TRRepairPlan>;
        }
		public IList<Hashtable> QueryRRepairPlan(TRRepairPlan rRepairPlan)
		{
			return ExecuteQueryForList<Hashtable>("TRRepairPlanMap.QueryTRRepairPlan", rRepairPlan);
		}

		public bool DeleteRRepairPlan(TRRepairPlan rRepairPlan)
		{
			int num = ExecuteDelete("TRRepairPlanMap.DeleteTRRepairPlan", rRepairPlan);
			return Utils.inttobool(num);
		}

		public bool UpdateRRepairPlan(TRRepairPlan rRepairPlan)
		{
			int num = ExecuteUpdate("TRRepairPlanMap.UpdateTRRepairPlan", rRepairPlan);
			return Utils.inttobool(num);
		}

		public bool SaveRRepairPlan(TRRepairPlan rRepairPlan)
		{
			long num = (long)ExecuteInsert("TRRepairPlanMap.InsertTRRepairPlan", rRepairPlan);
			return Utils.longtobool(num);
		}

        public IList<TRRepairPlan> QueryRepairRecordPage(TRRepairPlan rRepairPlan, PageUtil pageUtil)
        {
            // Without a PageUtil all matching records are returned; with one,
            // getStartRow(PageIndex) gives the first row and Pagesize the row count, both fed to
            // the same QueryRepairRecordPage statement.
            if (pageUtil != null)
            {
                return this.ExecuteQueryForList<TRRepairPlan>("TRRepairPlanMap.QueryRepairRecordPage", rRepairPlan,
                              pageUtil.getStartRow(pageUtil.PageIndex), pageUtil.Pagesize);
            }
            else
            {
                return this.ExecuteQueryForList<TRRepairPlan>("TRRepairPlanMap.QueryRepairRecordPage", rRepairPlan);
            }
        }

		#endregion
	}
}
