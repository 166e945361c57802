/*
 * Sends order and door-lock events to the Quhuhu platforms through ThirdPartyConfig.Post.
 * QuhuhuOrder uses the QuhuhuUrl base and QuhuhuCalling uses the QuhuhuLockUrl base. Each method
 * appends its action name and posts either a QunarCheckOrderModel or an anonymous object whose
 * property names become the JSON keys as written. HTTP and serialization errors never throw: an
 * unset address or any exception comes back as a message string, which callers must tell apart
 * from a platform reply.
 */
using System.Collections.Generic;

namespace MELREVIO.Server.Common
{
    /// <summary>
    /// 去呼呼（去哪儿酒店直连）订单接口：接单、拒单、入住/换房、离店；平台地址见 ThirdParty.Config 的 QuhuhuUrl。
    /// 返回平台的应答（成功时为 Constants.SUCCESS），未配置或调用失败时返回说明
    /// </summary>
    public class QuhuhuOrder
    {
        /// <summary>
        /// Used as the prefix of the returned messages, for example "去呼呼接口地址未配置".
        /// </summary>
        private const string Name = "去呼呼";

        /// <summary>确认（接受）渠道订单</summary>
        public string ConfirmOrder(string channelCode, string hotelNo, string channelOrderNo, string orderNo, string operatorGuid, string operatorName)
        {
            // With QuhuhuUrl set to "…/order/", the trailing slash is trimmed, so this call posts
            // to "…/order/confirmOrder" with the keys channelCode, hotelNo and so on.
            return ThirdPartyConfig.Post("QuhuhuUrl", Name, "confirmOrder", new { channelCode, hotelNo, channelOrderNo, orderNo, operatorGuid, operatorName });
        }

        /// <summary>拒绝渠道订单</summary>
        public string RefuseOrder(string channelCode, string hotelNo, string channelOrderNo, string orderNo, string reasonType, string reason, string operatorGuid, string operatorName)
        {
            return ThirdPartyConfig.Post("QuhuhuUrl", Name, "refuseOrder", new { channelCode, hotelNo, channelOrderNo, orderNo, reasonType, reason, operatorGuid, operatorName });
        }

        /// <summary>入住、换房（入住状态见 StayList.stayStatus）</summary>
        public string CheckIn(QunarCheckOrderModel model)
        {
            // Check-in and check-out share one model; only the action path and each guest's
            // stayStatus tell the platform which event it is.
            return ThirdPartyConfig.Post("QuhuhuUrl", Name, "checkIn", model);
        }

        /// <summary>离店</summary>
        public string CheckOut(QunarCheckOrderModel model)
        {
            return ThirdPartyConfig.Post("QuhuhuUrl", Name, "checkOut", model);
        }
    }

    /// <summary>去呼呼入住/离店报文</summary>
    public class QunarCheckOrderModel
    {
        public string hotelNo { get; set; }
        public string operatorGuid { get; set; }
        public string operatorName { get; set; }
        public string channelOrderNo { get; set; }
        public string channelCode { get; set; }
        public string orderPrice { get; set; }
        public string customerName { get; set; }
        public string contactorName { get; set; }
        public string contactTelNo { get; set; }
        public string phyRoomTypeCode { get; set; }
        /// <summary>
        /// A null list is serialized as JSON null, because no serializer settings are passed.
        /// </summary>
        public List<OrderList> orderList { get; set; }
    }

    /// <summary>去呼呼报文：本店订单（号以逗号分隔）及其入住人</summary>
    public class OrderList
    {
        public string orderNo { get; set; }
        public List<StayList> stayList { get; set; }
    }

    /// <summary>去呼呼报文：一位入住人（stayStatus：02 入住，03 离店，06 换房）</summary>
    public class StayList
    {
        public string guestName { get; set; }
        public string realCheckInTime { get; set; }
        public string realCheckOutTime { get; set; }
        public string phyRoomTypeCode { get; set; }
        public string roomNo { get; set; }
        public string stayStatus { get; set; }
        public string remark { get; set; }
    }

    /// <summary>
    /// 去呼呼智能门锁（LockQuhuhu）：入住、退房、换房、延期退房时通知门锁平台；地址见 ThirdParty.Config 的 QuhuhuLockUrl
    /// </summary>
    public class QuhuhuCalling
    {
        /// <summary>
        /// This name differs from QuhuhuOrder's, so error messages show which of the two platforms
        /// failed.
        /// </summary>
        private const string Name = "去呼呼门锁";

        public string QuhuhuCheckIn(string hotelId, string roomId, string orderNo, string telNo)
        {
            return ThirdPartyConfig.Post("QuhuhuLockUrl", Name, "checkIn", new { hotelId, roomId, orderNo, telNo });
        }

        public string QuhuhuCheckOut(string hotelId, string roomId, string orderNo)
        {
            return ThirdPartyConfig.Post("QuhuhuLockUrl", Name, "checkOut", new { hotelId, roomId, orderNo });
        }

        public string QuhuhuChangeRoom(string hotelId, string newRoomId, string roomId, string orderNo, string orderContent)
        {
            // Both newRoomId and the current roomId are sent together, along with the order number
            // and content.
            return ThirdPartyConfig.Post("QuhuhuLockUrl", Name, "changeRoom", new { hotelId, newRoomId, roomId, orderNo, orderContent });
        }

        public string QuhuhuExtendCheckOutTime(string hotelId, string roomId, string checkOutTime, string orderNo, string orderContent)
        {
            return ThirdPartyConfig.Post("QuhuhuLockUrl", Name, "extendCheckOutTime", new { hotelId, roomId, checkOutTime, orderNo, orderContent });
        }
    }
}
