/*
 * Data access for TSTemplet records: search, Hashtable query, insert, update and delete. Each is
 * one call to a TSTempletMap statement through BaseDao, with the template object passed directly.
 */
using System.Collections;
using System.Collections.Generic;


using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Sms;
namespace MELREVIO.Server.DataAccess.Sms.Impl
{
	public class STempletDao : BaseDao, ISTempletDao
	{
        #region TSTemplet

		public List<TSTemplet> SearchSTemplet(TSTemplet sTemplet)
		{
			// The as cast yields null if the returned list is not a List<TSTemplet>.
			return ExecuteQueryForList<TSTemplet>("TSTempletMap.SelectTSTemplet", sTemplet) as List<TSTemplet>;
		}

		public IList<Hashtable> QuerySTemplet(TSTemplet sTemplet)
		{
			return ExecuteQueryForList<Hashtable>("TSTempletMap.QueryTSTemplet", sTemplet);
		}

		public bool DeleteSTemplet(TSTemplet sTemplet)
		{
            // The base. prefix binds to the BaseDao ExecuteDelete; the other methods call their
            // helpers unqualified, which resolves the same way since this class declares no
            // override.
            int num = base.ExecuteDelete("TSTempletMap.DeleteTSTemplet", sTemplet);
			return Utils.inttobool(num);
		}

		public bool UpdateSTemplet(TSTemplet sTemplet)
		{
            int num = ExecuteUpdate("TSTempletMap.UpdateTSTemplet", sTemplet);
			return Utils.inttobool(num);
		}

		public bool SaveSTemplet(TSTemplet sTemplet)
		{
            long num = (long)ExecuteInsert("TSTempletMap.InsertTSTemplet", sTemplet);
			return Utils.longtobool(num);
		}

		#endregion
	}
}
