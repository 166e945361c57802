/*
 * Data access for special room prices (TRSpecialRoomPrice): a typed search, a Hashtable query, and
 * insert, update and delete. Each is a single call to a TRSpecialRoomPriceMap statement with the
 * price object as the parameter. The class declares no fields, so each call runs its statement
 * anew.
 */
using System.Collections;
using System.Collections.Generic;


using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Room;

namespace MELREVIO.Server.DataAccess.Room.Impl
{
	public class RSpecialRoomPriceDao : BaseDao, IRSpecialRoomPriceDao
	{
        #region TRSpecialRoomPrice

		public List<TRSpecialRoomPrice> SearchRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice)
		{
            return ExecuteQueryForList<TRSpecialRoomPrice>("TRSpecialRoomPriceMap.SelectTRSpecialRoomPrice", rSpecialRoomPrice) as List<TRSpecialRoomPrice>;
		}

		public IList<Hashtable> QueryRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice)
		{
            // Rows come back as Hashtables keyed as the statement maps its columns, not as
            // TRSpecialRoomPrice objects.
            return ExecuteQueryForList<Hashtable>("TRSpecialRoomPriceMap.QueryTRSpecialRoomPrice", rSpecialRoomPrice);
		}

		public bool DeleteRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice)
		{
            int num = ExecuteDelete("TRSpecialRoomPriceMap.DeleteTRSpecialRoomPrice", rSpecialRoomPrice);
			// The int from ExecuteDelete becomes the result through Utils.inttobool; update works
			// the same way.
			return Utils.inttobool(num);
		}

		public bool UpdateRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice)
		{
            int num = ExecuteUpdate("TRSpecialRoomPriceMap.UpdateTRSpecialRoomPrice", rSpecialRoomPrice);
			return Utils.inttobool(num);
		}

		public bool SaveRSpecialRoomPrice(TRSpecialRoomPrice rSpecialRoomPrice)
		{
            long num = (long)ExecuteInsert("TRSpecialRoomPriceMap.InsertTRSpecialRoomPrice", rSpecialRoomPrice);
			return Utils.longtobool(num);
		}

		#endregion
	}
}
