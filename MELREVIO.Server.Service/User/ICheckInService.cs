using System.Collections.Generic;
using MELREVIO.Server.Models.Utils;
using System.ServiceModel;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.Response;
using MELREVIO.Server.NewModel.ZhongHui;
using MELREVIO.Server.Common;
using MELREVIO.Server.Models.Hotel;
namespace MELREVIO.Server.Service.User
{
    /// <summary>
    /// Check-in contract that mixes local check-in saves with third-party requests. Most operations
    /// return a plain string, so result values such as the "1" and "-1" documented for the Quhuhu
    /// calls are part of the contract and must stay stable for clients. The SaveCheckInNew
    /// operations return a CheckInResponse instead.
    /// </summary>
    [ServiceContract]
    public interface ICheckInService
    {
        //入住检查时候的保存
        [OperationContract]
        string SaveCheckIn(TUGuest tuGuest,TUOrder tuOrder,List<TRRoom>roomList,string checkInType,TUReserve tuReserve,TUTeam tuTeam,List<THSysConstant>thSysList,List<TUReserveRoom> reserveRoomList,List<TUTogether> togetherList,List<TUCheckIn> guest,THUser user,string businesstyp);
        //入住检查时候的保存(2014-09-23重新改写方法)
        [OperationContract]
        MELREVIO.Server.Models.Response.CheckInResponse SaveCheckInNew(MELREVIO.Server.Common.CheckIntype checkInType, TUReserve tuReserve, TUTeam tuTeam, List<TUReserveRoom> reserveRoomList, List<TUCheckIn> checkin);
        /// <summary>
        /// 处理信用下单信息
        /// </summary>
        /// <param name="tuOrder">订单</param>
        /// <param name="tuReserve">预定单</param>
        /// <param name="client">入住客户</param>
        /// <returns></returns>
        [OperationContract]
        string HandleCreditCheckIn(TUOrder tuOrder, TUReserve tuReserve, TUGuest client);
        /// <summary>
        /// 判断客户该订单流程是否通过
        /// </summary>
        /// <param name="tuOrder">订单</param>
        /// <param name="client">入住客户</param>
        /// <returns></returns>
        [OperationContract]
        string CheckQualification(TUOrder tuOrder, TUGuest client);
        /// <summary>
        /// 信用订单顺延提交
        /// </summary>
        /// <param name="tuOrder">订单</param>
        /// <param name="days">顺延天数</param>
        /// <returns></returns>
        [OperationContract]
        string CreditCheckInExtend(TUOrder tuOrder, int days);
        /// <summary>
        /// 信用订单取消
        /// </summary>
        /// <param name="tid"></param>
        /// <returns></returns>
        [OperationContract]
        string CreditCheckInCancel(long tid);
        /// <summary>
        /// 确认支付宝是否已成功开通线下入住惠趣订
        /// </summary>
        /// <param name="qlyHotelCode">快乐e酒店编码</param>
        /// <returns></returns>
        [OperationContract]
        string CheckAliOfflineRegistration(string qlyHotelCode);


        /// <summary>
        /// 去哪儿入住
        /// </summary>
        /// <param name="tuOrderList"></param>
        /// <returns></returns>
        [OperationContract]
        string QunarCheckIn(List<TUOrder> tuOrderList, TUReserve tuReserve, TUGuest tuGuest);

        /// <summary>
        /// 呼呼呼入住请求
        /// </summary>
        /// <param name="hotelId">酒店ID</param>
        /// <param name="roomId">入住的房间号</param>
        /// <param name="orderNo">订单号</param>
        /// <param name="telNo">入住人手机号</param>
        /// <returns>触发成功返回："1",触发失败返回："-1"</returns>
        [OperationContract]
        string QuhuhuCheckIn(string hotelId, string roomId, string orderNo, string telNo);

        /// <summary>
        /// 呼呼呼退房请求
        /// </summary>
        /// <param name="hotelId">酒店ID</param>
        /// <param name="roomId">退房的房间号</param>
        /// <param name="orderNo">订单号</param>
        /// <returns>触发成功返回："1"，触发失败返回："-1"</returns>
        [OperationContract]
        string QuhuhuCheckOut(string hotelId, string roomId, string orderNo);

        /// <summary>
        /// 呼呼呼换房请求
        /// </summary>
        /// <param name="hotelId">酒店Id</param>
        /// <param name="newRoomId">新房间号</param>
        /// <param name="roomId">原房间号</param>
        /// <param name="orderNo">订单号</param>
        /// <param name="orderContent">入住人和手机号</param>
        /// <returns>触发成功返回："1",触发失败返回："-1"</returns>
        [OperationContract]
        string QuhuhuChangeRoom(string hotelId, string newRoomId, string roomId, string orderNo, string orderContent);

        /// <summary>
        /// 呼呼呼续房请求
        /// </summary>
        /// <param name="hotelId">酒店Id</param>
        /// <param name="roomId">房间号</param>
        /// <param name="orderNo">订单号</param>

        /// <returns></returns>
        [OperationContract]
        string QuhuhuExtendCheckOutTime(string hotelId, string roomId,string checkOutTime, string orderNo,string orderContent);

        /// <summary>
        /// 审核通过回传
        /// </summary>
        /// <param name="tuoders"></param>
        /// <param name="tureserve"></param>
        ///  <param name="tureserverooms"></param>
        ///  <param name="residType"></param>
        ///  <param name="orderstatus"></param>
        /// <returns></returns>
        [OperationContract]
        string ZhongHuiOrderAuditing(List<TUOrder> tuoders, TUReserve tureserve, List<TUReserveRoom> tureserverooms, string residType, Orderstatus orderstatus);

        /// <summary>
        /// 回传订单直接入住
        /// </summary>
        /// <param name="tuorders">订单对象</param>
        /// <param name="reserve">预订单对象</param>
        /// <param name="tureserverooms">预订单明细对象</param>
        /// <param name="states">状态</param>
        /// <returns></returns>
        [OperationContract]
        string ZhongHuiOrderFlashCheckin(List<TUOrder> tuorders, TUReserve reserve, List<TUReserveRoom> tureserverooms, string states);

        /// <summary>
        /// Same parameters as SaveCheckInNew plus hotelcode. WCF rejects overloaded operation
        /// names, so it needs the suffix.
        /// </summary>
        [OperationContract]
        MELREVIO.Server.Models.Response.CheckInResponse SaveCheckInNew_Third(CheckIntype checkInType, TUReserve tuReserve, TUTeam tuTeam, List<TUReserveRoom> reserveRoomList, List<TUCheckIn> checkinlist,string hotelcode);
    }
}
