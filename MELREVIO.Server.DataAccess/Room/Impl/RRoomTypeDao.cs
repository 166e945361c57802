/*
 * Data access for room types (TRRoomType). Each method forwards its argument to one TRRoomTypeMap
 * statement through BaseDao. It returns typed rows, Hashtable rows or a success flag that Utils
 * builds from the statement result.
 */
using System.Collections;
using System.Collections.Generic;


using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Room;
namespace MELREVIO.Server.DataAccess.Room.Impl
{
	public class RRoomTypeDao : BaseDao, IRRoomTypeDao
	{
        #region TRRoomType

		public List<TRRoomType> SearchRRoomType(TRRoomType rRoomType)
		{
			return ExecuteQueryForList<TRRoomType>("TRRoomTypeMap.SelectTRRoomType", rRoomType) as List<TRRoomType>;
		}

		public IList<Hashtable> QueryRRoomType(TRRoomType rRoomType)
		{
			return ExecuteQueryForList<Hashtable>("TRRoomTypeMap.QueryTRRoomType", rRoomType);
		}

        public IList<Hashtable> SelectAllStandardByRoomType(TRRoomType rRoomType)
        {
            // Takes the same TRRoomType parameter as QueryRRoomType but runs a separate statement;
            // what the Hashtable rows hold is defined by that statement.
            return ExecuteQueryForList<Hashtable>("TRRoomTypeMap.SelectAllStandardByRoomType", rRoomType);
        }

		public bool DeleteRRoomType(TRRoomType rRoomType)
		{
			int num = ExecuteDelete("TRRoomTypeMap.DeleteTRRoomType", rRoomType);
			return Utils.inttobool(num);
		}

		public bool UpdateRRoomType(TRRoomType rRoomType)
		{
			int num = ExecuteUpdate("TRRoomTypeMap.UpdateTRRoomType", rRoomType);
			return Utils.inttobool(num);
		}

		public bool SaveRRoomType(TRRoomType rRoomType)
		{
			long num = (long)ExecuteInsert("TRRoomTypeMap.InsertTRRoomType", rRoomType);
			return Utils.longtobool(num);
		}

		#endregion
	}
}
