/*
 * Declares room data access for TRRoom. It offers typed searches, several update variants
 * including room-lock changes, and Hashtable queries for room orders, reservation info and order
 * info. It also has a paged room-management query and a per-hotel balance lookup. The paged query
 * takes a PageUtil alongside the criteria.
 */
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.DataAccess.Room
{
    public interface IRRoomDao
    {
        /// <summary>
        ///  房间List查询
        /// </summary>
        /// <param name="tRRoom"></param>
        /// <returns></returns>
        List<TRRoom> SearchRRoom(TRRoom rRoom);

        /// <summary>
        /// 房间Hashtable查询
        /// </summary>
        /// <param name="tRRoom"></param>
        /// <returns></returns>
        List<TRRoom> QueryRRoom(TRRoom rRoom);

        /// <summary>
        /// 删除
        /// </summary>
        bool DeleteRRoom(TRRoom rRoom);

        /// <summary>
        /// 修改
        /// </summary>
        bool UpdateRRoom(TRRoom rRoom);

        bool UpdateRRoom_code(TRRoom rRoom);

        bool UpdateRoomLock(TRRoom rRoom);

        /// <summary>
        /// 保存
        /// </summary>
        bool SaveRRoom(TRRoom rRoom);

        IList<Hashtable> QueryRoomOrder(TRRoom rRoom);

        IList<Hashtable> QueryRoomReserveInfo(TRRoom rRoom);


        IList<Hashtable> QueryRoomOrderInfo(TRRoom rRoom);

        /// <summary>
        /// Takes a raw Hashtable of criteria instead of a TRRoom, so its keys are not checked at
        /// compile time.
        /// </summary>
        IList<Hashtable> QueryRRoom_qly(Hashtable hashtable);

        IList<System.Collections.Hashtable> QueryRoomManageInfoPage(TRRoom rRoom, PageUtil pageUtil);

        bool UpdateAllRoomLockCol(TRRoom rRoom);
        /// <summary>
        /// Takes only a hotel code string, unlike every other member here, which takes a TRRoom.
        /// </summary>
        IList<Hashtable> GetLianFangBalance(string hotelCode);
    }
}
