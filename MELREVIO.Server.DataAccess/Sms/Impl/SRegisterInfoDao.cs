/*
 * Data access for TSRegisterInfo records through the TSRegisterInfoMap statements. Search returns
 * typed rows and query returns Hashtable rows. Delete, update and insert return a bool that Utils
 * builds from the statement result.
 */
using System.Collections;
using System.Collections.Generic;


using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Sms;
namespace MELREVIO.Server.DataAccess.Sms.Impl
{
	public class SRegisterInfoDao : BaseDao, ISRegisterInfoDao
	{
        #region TSRegisterInfo

		public List<TSRegisterInfo> SearchSRegisterInfo(TSRegisterInfo sRegisterInfo)
		{
			// The as cast yields null if the returned list is not a List<TSRegisterInfo>.
			return ExecuteQueryForList<TSRegisterInfo>("TSRegisterInfoMap.SelectTSRegisterInfo", sRegisterInfo) as List<TSRegisterInfo>;
		}

		public IList<Hashtable> QuerySRegisterInfo(TSRegisterInfo sRegisterInfo)
		{
			return ExecuteQueryForList<Hashtable>("TSRegisterInfoMap.QueryTSRegisterInfo", sRegisterInfo);
		}

		public bool DeleteSRegisterInfo(TSRegisterInfo sRegisterInfo)
		{
			int num = ExecuteDelete("TSRegisterInfoMap.DeleteTSRegisterInfo", sRegisterInfo);
			return Utils.inttobool(num);
		}

		public bool UpdateSRegisterInfo(TSRegisterInfo sRegisterInfo)
		{
			int num = ExecuteUpdate("TSRegisterInfoMap.UpdateTSRegisterInfo", sRegisterInfo);
			return Utils.inttobool(num);
		}

		public bool SaveSRegisterInfo(TSRegisterInfo sRegisterInfo)
		{
			// The insert result is cast to long and passed to Utils.longtobool to form the return
			// value.
			long num = (long)ExecuteInsert("TSRegisterInfoMap.InsertTSRegisterInfo", sRegisterInfo);
			return Utils.longtobool(num);
		}

		#endregion
	}
}
