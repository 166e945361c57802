/*
 * Declares the WCF contract for room operations on TRRoom records: search, query, save, batch
 * save, update and delete, plus room lock and clean state, order and reserve lookups, a paged
 * management view and date-range filtering. ChangeRoom takes an order number, origin and target
 * rooms and an optional new price. Members marked OperationContract are published to remote
 * clients. UpdateRRoom_Job and MakeCleanRoom_Job carry no such attribute, so WCF leaves them out
 * and only code holding the implementation can call them.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.Utils;
using System.Collections;

namespace MELREVIO.Server.Service.Room
{
    [ServiceContract]
    public interface IRRoomService
    {
        /// <summary>
        /// newPrice is a float?, so a caller may pass null instead of a price; isHandPrice and
        /// activity_code go in beside it.
        /// </summary>
        [OperationContract]
        string ChangeRoom(string orderNo, TRRoom originRoom, TRRoom targetRoom, float? newPrice, int isHandPrice,string activity_code);
        [OperationContract]
        List<TRRoom> SearchRRoom(TRRoom rRoom);
        [OperationContract]
        List<TRRoom> LS_SearchRRoom(TRRoom rRoom);
        [OperationContract]
        List<TRRoom> QueryRRoom(TRRoom rRoom);
        [OperationContract]
        string DeleteRRoom(TRRoom rRoom);
        [OperationContract]
        string UpdateRRoom(TRRoom rRoom);
        [OperationContract]
        string UpdateRRoom_code(TRRoom rRoom);
        /// <summary>
        /// With no OperationContract, WCF does not publish this method, even though it has the same
        /// parameter and return types as UpdateRRoom.
        /// </summary>
        string UpdateRRoom_Job(TRRoom rRoom);
        /// <summary>物联门锁控制（服务端内部调用，不对外发布）</summary>
        string ControlLockSync(string mobile, string roomNo, string qlyHotelCode, string hotelCode, string type, string action, string remark);
        [OperationContract]
        string UpdateRoomLock(TRRoom rRoom);
        [OperationContract]
        string SaveRRoom(TRRoom rRoom);
        [OperationContract]
        string BatchSaveRRoom(List<TRRoom> rRooms);
        [OperationContract]
        string UpdateorAddRRoom(TRRoom obj);
        [OperationContract]
        IList<Hashtable> QueryRoomOrder(TRRoom rRoom);
        [OperationContract]
        IList<Hashtable> QueryRoomOrderInfo(TRRoom rRoom);
        [OperationContract]
        IList<Hashtable> QueryRoomReserveInfo(TRRoom rRoom);
        /// <summary>
        /// Takes a PageUtil next to the filter and returns a Page of Hashtable rows, not typed
        /// TRRoom objects.
        /// </summary>
        [OperationContract]
        Page<Hashtable> QueryRoomManageInfoPage(TRRoom rRoom,PageUtil pageUtil);
        [OperationContract]
        string MakeCleanRoom(TRRoom rRoom, string cleanPerson);
        /// <summary>
        /// Like UpdateRRoom_Job, this has no OperationContract and so stays out of the published
        /// contract.
        /// </summary>
        string MakeCleanRoom_Job(TRRoom rRoom, string cleanPerson);
        //修改所有的保留信息
        [OperationContract]
        string UpdateAllRoomLockCol(TRRoom rRoom);
        /// <summary>
        /// Both filter operations take a start and end DateTime and a TRRoomType; this one adds a
        /// selectRoomType string, FilterRoom_third a hotelcode.
        /// </summary>
        [OperationContract]
        List<TRRoom> FilterRoom(DateTime StartDate, DateTime EndDate, TRRoomType RoomType, string selectRoomType);
        [OperationContract]
        List<TRRoom> FilterRoom_third(DateTime StartDate, DateTime EndDate, TRRoomType RoomType, string hotelcode);
    }
}
