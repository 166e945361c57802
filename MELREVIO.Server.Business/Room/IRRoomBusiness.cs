/*
 * Declares the business contract for TRRoom records and room-related views. Basic writes come in
 * pairs, one taking only the model and one also taking u_qlycode and hotelcode strings. Reads
 * return typed TRRoom lists or Hashtable rows, and one read takes a Hashtable of criteria instead
 * of a model.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Business.Room
{
    public interface IRRoomBusiness
    {
        List<TRRoom> SearchRRoom(TRRoom rRoom);
        List<TRRoom> QueryRRoom(TRRoom rRoom);
        bool DeleteRRoom(TRRoom rRoom);

        /// <summary>
        /// Same model as the one-argument delete, plus u_qlycode and hotelcode strings.
        /// </summary>
        bool DeleteRRoom(TRRoom rRoom, string u_qlycode, string hotelcode);

        bool UpdateRRoom(TRRoom rRoom);

        bool UpdateRRoom(TRRoom rRoom, string u_qlycode, string hotelcode);

        /// <summary>
        /// Kept apart from UpdateRRoom, so a caller picks the _code variant explicitly; it also has
        /// a u_qlycode and hotelcode overload.
        /// </summary>
        bool UpdateRRoom_code(TRRoom rRoom);

        bool UpdateRRoom_code(TRRoom rRoom, string u_qlycode, string hotelcode);
        /// <summary>
        /// Has no u_qlycode and hotelcode overload, unlike the other room updates.
        /// </summary>
        bool UpdateRoomLock(TRRoom rRoom);

        bool SaveRRoom(TRRoom rRoom);

        /// <summary>
        /// Returns a bool, like the one-argument SaveRRoom.
        /// </summary>
        bool SaveRRoom(TRRoom rRoom, string u_qlycode
            , string hotelcode);

        /// <summary>
        /// 获取房间령上单信息
        /// </summary>
        /// <returns></returns>

        IList<Hashtable> QueryRoomOrder(TRRoom rRoom);

        /// <summary>
        /// 获取房间렊表当日预抵故
        /// </summary>
        /// <returns></returns>
        IList<Hashtable> QueryRoomReserveInfo(TRRoom rRoom);

        /// <summary>
        /// Takes the same TRRoom criteria as QueryRoomOrder but is a separate call returning its
        /// own Hashtable rows.
        /// </summary>
        IList<Hashtable> QueryRoomOrderInfo(TRRoom rRoom);
        /// <summary>
        /// Criteria arrive as a Hashtable rather than a TRRoom, so keys must match whatever the
        /// implementation reads.
        /// </summary>
        IList<Hashtable> QueryRRoom_qly(Hashtable hashtable);

        /// <summary>
        /// 根据搜索条件查询房间状态信息
        /// </summary>
        /// <param name="rRoom"></param>
        /// <returns></returns>
        IList<Hashtable> QueryRoomManageInfoPage(TRRoom rRoom, PageUtil pageUtil);

        /// <summary>
        /// Declared separately from UpdateRoomLock, taking a TRRoom and returning a bool.
        /// </summary>
        bool UpdateAllRoomLockCol(TRRoom rRoom);

        /// <summary>
        /// 获取上月联房未结账金额 2014-12-10
        /// </summary>
        /// <param name="hotelCode"></param>
        /// <returns></returns>
        IList<Hashtable> GetLianFangBalance(string hotelCode);
    }
}
