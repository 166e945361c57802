/*
 * Queries rooms by the given filter and returns the service's array directly, with no null
 * replacement, unlike LS_SearchRRoom.
 */
using Model.RoomService;

namespace Model.ServiceConnect
{
    /// <summary>
    /// 房间服务（RoomService）的调用
    /// </summary>
    public static partial class RoomConnect
    {
        /// <summary>
        /// 按条件查询房间
        /// </summary>
        public static TRRoom[] SearchRRooms(TRRoom rRoom)
        {
            return ServiceChannel.Call<IRRoomService, TRRoom[]>("RoomService", c => c.SearchRRoom(rRoom));
        }
    }
}
