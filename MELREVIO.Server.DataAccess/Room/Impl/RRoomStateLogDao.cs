/*
 * Data access for room state log entries (TRRoomStateLog) against the TRRoomStateLogMap
 * statements: paged or full search, a Hashtable query, insert, update and delete.
 * SearchRRoomStateLogPage and SearchRRoomStateLog run the same select statement. One returns a
 * page as an IList and the other the whole result as a List.
 */
using System.Collections;
using System.Collections.Generic;


using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Room;
namespace MELREVIO.Server.DataAccess.Room.Impl
{
	public class RRoomStateLogDao : BaseDao, IRRoomStateLogDao
	{
        #region TRRoomStateLog

		public IList<TRRoomStateLog> SearchRRoomStateLogPage(TRRoomStateLog rRoomStateLog, PageUtil pageUtil)
		{
			// A null pageUtil means no paging and every matching row is returned; otherwise the
			// start row is getStartRow(PageIndex) and Pagesize is the row count.
			if (pageUtil != null)
			{
				return this.ExecuteQueryForList<TRRoomStateLog>("TRRoomStateLogMap.SelectTRRoomStateLog", rRoomStateLog,
					pageUtil.getStartRow(pageUtil.PageIndex), pageUtil.Pagesize);
			}
			else
			{
				return this.ExecuteQueryForList<TRRoomStateLog>("TRRoomStateLogMap.SelectTRRoomStateLog", rRoomStateLog);
			}
		}

		public List<TRRoomStateLog> SearchRRoomStateLog(TRRoomStateLog rRoomStateLog)
		{
			// The as cast yields null if the returned list is not a List<TRRoomStateLog>.
			return ExecuteQueryForList<TRRoomStateLog>("TRRoomStateLogMap.SelectTRRoomStateLog", rRoomStateLog) as List<TRRoomStateLog>;
		}

		public IList<Hashtable> QueryRRoomStateLog(TRRoomStateLog rRoomStateLog)
		{
			return ExecuteQueryForList<Hashtable>("TRRoomStateLogMap.QueryTRRoomStateLog", rRoomStateLog);
		}

		public bool DeleteRRoomStateLog(TRRoomStateLog rRoomStateLog)
		{
			int num = ExecuteDelete("TRRoomStateLogMap.DeleteTRRoomStateLog", rRoomStateLog);
			return Utils.inttobool(num);
		}

		public bool UpdateRRoomStateLog(TRRoomStateLog rRoomStateLog)
		{
			int num = ExecuteUpdate("TRRoomStateLogMap.UpdateTRRoomStateLog", rRoomStateLog);
			return Utils.inttobool(num);
		}

		public bool SaveRRoomStateLog(TRRoomStateLog rRoomStateLog)
		{
			long num = (long)ExecuteInsert("TRRoomStateLogMap.InsertTRRoomStateLog", rRoomStateLog);
			return Utils.longtobool(num);
		}
		#endregion
	}
}
