/*
 * Data access for TSHourRoomPrice records. Each method passes its argument directly as the
 * parameter of one TRHourRoomPriceMap statement through the BaseDao helpers. It returns the rows,
 * or a bool built by Utils. The class declares no fields of its own, so the methods can be called
 * in any order.
 */
using System.Collections;
using System.Collections.Generic;


using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.Common.Utils;

using MELREVIO.Server.Models.Room;

namespace MELREVIO.Server.DataAccess.Room.Impl
{
	public class RHourRoomPriceDao : BaseDao, IRHourRoomPriceDao
	{
        #region TRHourRoomPrice

		public List<TRHourRoomPrice> SearchRHourRoomPrice(TRHourRoomPrice rHourRoomPrice)
		{
			// The as cast yields null, not an exception, if the list BaseDao returns is some other
			// IList type.
			return ExecuteQueryForList<TRHourRoomPrice>("TRHourRoomPriceMap.SelectTRHourRoomPrice", rHourRoomPrice) as List<TRHourRoomPrice>;
		}

		public IList<Hashtable> QueryRHourRoomPrice(TRHourRoomPrice rHourRoomPrice)
		{
			// Rows come back as Hashtables keyed as the statement maps its columns, not as
			// TRHourRoomPrice objects.
			return ExecuteQueryForList<Hashtable>("TRHourRoomPriceMap.QueryTRHourRoomPrice", rHourRoomPrice);
		}

		public bool DeleteRHourRoomPrice(TRHourRoomPrice rHourRoomPrice)
		{
			int num = ExecuteDelete("TRHourRoomPriceMap.DeleteTRHourRoomPrice", rHourRoomPrice);
			return Utils.inttobool(num);
		}

		public bool UpdateRHourRoomPrice(TRHourRoomPrice rHourRoomPrice)
		{
			int num = ExecuteUpdate("TRHourRoomPriceMap.UpdateTRHourRoomPrice", rHourRoomPrice);
			return Utils.inttobool(num);
		}

		public bool SaveRHourRoomPrice(TRHourRoomPrice rHourRoomPrice)
		{
			long num = (long)ExecuteInsert("TRHourRoomPriceMap.InsertTRHourRoomPrice", rHourRoomPrice);
			return Utils.longtobool(num);
		}

		#endregion
	}
}
