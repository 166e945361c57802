/*
 * Reads and writes TRHourRoom records via the TRHourRoomMap statements, always passing the room
 * object to BaseDao. Unlike the Query methods of the other DAOs here, both Search and Query return
 * typed TRHourRoom lists, so System.Collections is not imported. The three writes return a bool
 * from the Utils helpers.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Core.DataAccess;
using MELREVIO.Server.Core.Common.Utils;

namespace MELREVIO.Server.DataAccess.Room.Impl
{
    public class RHourRoomDao : BaseDao, IRHourRoomDao
    {
        public List<TRHourRoom> SearchRHourRoom(TRHourRoom rHourRoom)
        {
            return (List<TRHourRoom>)ExecuteQueryForList<TRHourRoom>("TRHourRoomMap.SelectTRHourRoom", rHourRoom);
        }
        /// <summary>
        /// As in SearchRHourRoom, the cast throws InvalidCastException unless ExecuteQueryForList
        /// returns a List&lt;TRHourRoom&gt;.
        /// </summary>
        public List<TRHourRoom> QueryRHourRoom(TRHourRoom rHourRoom)
        {
            return (List<TRHourRoom>)ExecuteQueryForList<TRHourRoom>("TRHourRoomMap.QueryTRHourRoom", rHourRoom);
        }
        public bool DeleteRHourRoom(TRHourRoom rHourRoom)
        {
            int result = ExecuteDelete("TRHourRoomMap.DeleteTRHourRoom", rHourRoom);
            return Utils.inttobool(result);
        }
        public bool UpdateRHourRoom(TRHourRoom rHourRoom)
        {
            int result = ExecuteUpdate("TRHourRoomMap.UpdateTRHourRoom", rHourRoom);
            return Utils.inttobool(result);
        }
        public bool SaveRHourRoom(TRHourRoom rHourRoom)
        {
            long result = (long)ExecuteInsert("TRHourRoomMap.InsertTRHourRoom", rHourRoom);
            return Utils.longtobool(result);
        }
    }
}
