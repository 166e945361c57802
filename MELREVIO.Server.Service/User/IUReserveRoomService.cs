/*
 * Declares the WCF contract for reserved rooms and room-state views. One group reads and writes
 * TUReserveRoom records; the other builds room-state lists for a date or a date range, narrowed by
 * room type, a single room, an order number, a hotel code or a member type. Results come back as
 * Hashtable rows, Page objects, FWardRoomState, DestineRoomState or forwardRoomState lists, or a
 * SelectReserveRoom.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.User;
using System.Collections;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.NewModel.WeiWang.Response;
namespace MELREVIO.Server.Service.User
{
    [ServiceContract]
    public interface IUReserveRoomService
    {

        [OperationContract]
        IList<Hashtable> SelectDestineRoom(TUReserve uReserve);


        /// <summary>
        /// This paged query takes its criteria as a Hashtable rather than a TUReserve, so the
        /// contract does not fix which keys are read.
        /// </summary>
        [OperationContract]
        Page<Hashtable> SelectDestineRoomInfo(Hashtable hasTable, PageUtil pageUtil);
        [OperationContract]
        IList<Hashtable> SearchUReserveRoom(TUReserveRoom uReserveRoom);

        [OperationContract]
        IList<Hashtable> QueryUReserveRoom(TUReserveRoom uReserveRoom);

        [OperationContract]
        string SaveUReserveRoom(TUReserveRoom uReserveRoom);

        [OperationContract]
        string UpdateUReserveRoom(TUReserveRoom uReserveRoom);

        [OperationContract]
        string DeleteUReserveRoom(TUReserveRoom uReserveRoom);

        [OperationContract]
        string UpdateorAddUReserveRoom(TUReserveRoom obj);

        [OperationContract]
        List<FWardRoomState> SelectFwardRoomTypeStates(DateTime _checkintime);
        /// <summary>
        /// Takes an explicit start and end date plus order number and hotel code, unlike the
        /// neighbouring Select operations, which each take a single check-in date.
        /// </summary>
        [OperationContract]
        List<DestineRoomState> SelectDestineRoomState(DateTime starttime, DateTime endtime, string orderno, string hotelcode);
        [OperationContract]
        List<FWardRoomState> SelectFwardRoomStates(DateTime _checkintime, TRRoomType _rtype);
        [OperationContract]
        List<FWardRoomState> SelectFwardRoomStateByRoomCode(DateTime _checkintime, TRRoom _room);

        /// <summary>
        /// 获取前台订房日历控件的状态面板的数据
        /// </summary>
        /// <param name="beginDate">开始日期</param>
        /// <param name="roomType">房间类型</param>
        /// <returns></returns>
        [OperationContract]
        List<FWardRoomState> GetForwardRoomStateData(DateTime beginDate, TRRoomType roomType);

        /// <summary>
        /// 获取前台订房日历控件的状态面板的数据
        /// </summary>
        /// <param name="beginDate">开始日期</param>
        /// <param name="roomType">房间类型</param>
        /// <returns></returns>
        [OperationContract]
        List<FWardRoomState> GetLinkForwardRoomStateData(DateTime beginDate, TRRoomType roomType,string hotelcode);

        /// <summary>
        /// 查询开房信息
        /// </summary>
        /// <param name="rerserve"></param>
        /// <returns></returns>
        [OperationContract]
        SelectReserveRoom GetRerserveRoomInfo(TUReserve rerserve);


        /// <summary>
        /// Returns forwardRoomState from the WeiWang response models rather than FWardRoomState. It
        /// is the only state query here that takes both an end date and a TUMemberType.
        /// </summary>
        [OperationContract]
        List<forwardRoomState> GetForwardRoomStateData_ww(DateTime beginDate, DateTime endDate, TRRoomType roomType, TUMemberType membertype);

    }
}
