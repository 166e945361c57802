/*
 * Data access for TSField records. Each method runs one TSFieldMap statement through BaseDao with
 * the field object as the parameter. It returns typed rows, Hashtable rows or a bool built by
 * Utils.
 */
using System.Collections;
using System.Collections.Generic;


using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Sms;
namespace MELREVIO.Server.DataAccess.Sms.Impl
{
	public class SFieldDao : BaseDao, ISFieldDao
	{
        #region TSField

		public List<TSField> SearchSField(TSField sField)
		{
			// The as cast gives null, not an exception, if the list is not a List<TSField>.
			return ExecuteQueryForList<TSField>("TSFieldMap.SelectTSField", sField) as List<TSField>;
		}

		public IList<Hashtable> QuerySField(TSField sField)
		{
			return ExecuteQueryForList<Hashtable>("TSFieldMap.QueryTSField", sField);
		}

		public bool DeleteSField(TSField sField)
		{
			int num = ExecuteDelete("TSFieldMap.DeleteTSField", sField);
			return Utils.inttobool(num);
		}

		public bool UpdateSField(TSField sField)
		{
			int num = ExecuteUpdate("TSFieldMap.UpdateTSField", sField);
			return Utils.inttobool(num);
		}

		public bool SaveSField(TSField sField)
		{
			long num = (long)ExecuteInsert("TSFieldMap.InsertTSField", sField);
			return Utils.longtobool(num);
		}

		#endregion
	}
}
