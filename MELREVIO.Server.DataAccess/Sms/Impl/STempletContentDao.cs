/*
 * Data access for TSTempletcontent records through the TSTempletcontentMap statements,
 * implementing IStempletContentDao. Each method is a single BaseDao call with the record as the
 * parameter. Lookups return typed or Hashtable rows, and writes return a bool from Utils.
 */
using System.Collections;
using System.Collections.Generic;


using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Sms;
namespace MELREVIO.Server.DataAccess.Sms.Impl
{
	public class STempletContentDao : BaseDao, IStempletContentDao
	{
        #region TSTempletcontent

		public List<TSTempletcontent> SearchSTempletContent(TSTempletcontent sTempletcontent)
		{
            // The as cast gives null rather than throwing when the returned list is not a
            // List<TSTempletcontent>.
            return ExecuteQueryForList<TSTempletcontent>("TSTempletcontentMap.SelectTSTempletcontent", sTempletcontent) as List<TSTempletcontent>;
		}

		public IList<Hashtable> QuerySTempletContent(TSTempletcontent sTempletcontent)
		{
            return ExecuteQueryForList<Hashtable>("TSTempletcontentMap.QueryTSTempletcontent", sTempletcontent);
		}

		public bool DeleteSTempletContent(TSTempletcontent sTempletcontent)
		{
            // Delete and update turn the int from BaseDao into a bool through Utils.inttobool.
            int num = ExecuteDelete("TSTempletcontentMap.DeleteTSTempletcontent", sTempletcontent);
			return Utils.inttobool(num);
		}

		public bool UpdateSTempletContent(TSTempletcontent sTempletcontent)
		{
            int num = ExecuteUpdate("TSTempletcontentMap.UpdateTSTempletcontent", sTempletcontent);
			return Utils.inttobool(num);
		}

		public bool SaveSTempletContent(TSTempletcontent sTempletcontent)
		{
            long num = (long)ExecuteInsert("TSTempletcontentMap.InsertTSTempletcontent", sTempletcontent);
			return Utils.longtobool(num);
		}

		#endregion
	}
}
