/*
 * Data access for special room records (TRSpecialRoom) through the TRSpecialRoomMap statements.
 * Both lookups return typed lists and differ only in statement id. Writes report their outcome as
 * a bool from Utils.inttobool or Utils.longtobool.
 */
using System.Collections.Generic;


using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Room;

namespace MELREVIO.Server.DataAccess.Room.Impl
{
	/// <summary>
	/// 特殊房间信息设置
	/// </summary>
	public class RSpecialRoomDao : BaseDao, IRSpecialRoomDao
	{
        #region 特殊房间信息

		/// <summary>
		/// 特殊房间，查询
		/// </summary>
		public List<TRSpecialRoom> SearchRSpecialRoom(TRSpecialRoom rSpecialRoom)
		{
			// The as cast returns null instead of throwing if BaseDao hands back a list that is
			// not a List<TRSpecialRoom>; QueryRSpecialRoom behaves the same.
			return ExecuteQueryForList<TRSpecialRoom>("TRSpecialRoomMap.SelectTRSpecialRoom", rSpecialRoom) as List<TRSpecialRoom>;
		}

        public List<TRSpecialRoom> QueryRSpecialRoom(TRSpecialRoom rSpecialRoom)
        {
            return ExecuteQueryForList<TRSpecialRoom>("TRSpecialRoomMap.QueryTRSpecialRoom", rSpecialRoom) as List<TRSpecialRoom>;
        }

        public bool DeleteRSpecialRoom(TRSpecialRoom rSpecialRoom)
        {
            int num = ExecuteDelete("TRSpecialRoomMap.DeleteTRSpecialRoom", rSpecialRoom);
            return Utils.inttobool(num);
        }

        public bool UpdateRSpecialRoom(TRSpecialRoom rSpecialRoom)
        {
            int num = ExecuteUpdate("TRSpecialRoomMap.UpdateTRSpecialRoom", rSpecialRoom);
            return Utils.inttobool(num);
        }

        public bool SaveRSpecialRoom(TRSpecialRoom rSpecialRoom)
		{
			// The insert result is cast to long before Utils.longtobool turns it into the return
			// flag.
			long num = (long)ExecuteInsert("TRSpecialRoomMap.InsertTRSpecialRoom", rSpecialRoom);
			return Utils.longtobool(num);
		}

		#endregion
	}
}
