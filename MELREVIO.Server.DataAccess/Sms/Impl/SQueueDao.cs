/*
 * Data access for TSQueue entries over the TSQueueMap statements: an optionally paged typed
 * search, a Hashtable query, and insert, update and delete. Each is a single BaseDao call.
 */
using System.Collections;
using System.Collections.Generic;


using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Sms;
namespace MELREVIO.Server.DataAccess.Sms.Impl
{
	public class SQueueDao : BaseDao, ISQueueDao
	{
        #region TSQueue

        public IList<TSQueue> SearchSQueue(TSQueue sQueue, PageUtil pageUtil)
        {
            // A null pageUtil returns the full result of SelectTSQueue; otherwise
            // getStartRow(PageIndex) sets the first row and Pagesize the count. This search
            // returns the IList itself, so no as cast is involved.
            if (pageUtil != null)
            {
                return this.ExecuteQueryForList<TSQueue>("TSQueueMap.SelectTSQueue", sQueue,
                    pageUtil.getStartRow(pageUtil.PageIndex), pageUtil.Pagesize);
            }
            else
            {
                return this.ExecuteQueryForList<TSQueue>("TSQueueMap.SelectTSQueue", sQueue);
            }
        }

		public IList<Hashtable> QuerySQueue(TSQueue sQueue)
		{
			return ExecuteQueryForList<Hashtable>("TSQueueMap.QueryTSQueue", sQueue);
		}

		public bool DeleteSQueue(TSQueue sQueue)
		{
			int num = ExecuteDelete("TSQueueMap.DeleteTSQueue", sQueue);
			return Utils.inttobool(num);
		}

		public bool UpdateSQueue(TSQueue sQueue)
		{
			int num = ExecuteUpdate("TSQueueMap.UpdateTSQueue", sQueue);
			return Utils.inttobool(num);
		}

		public bool SaveSQueue(TSQueue sQueue)
		{
			long num = (long)ExecuteInsert("TSQueueMap.InsertTSQueue", sQueue);
			return Utils.longtobool(num);
		}

		#endregion
	}
}
