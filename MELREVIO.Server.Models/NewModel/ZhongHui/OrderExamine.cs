/*
 * Plain classes without DataContract attributes for two ZhongHui records. One is an order audit
 * entry with guest, room, stay and status fields. The other is a check-in notice linking the hotel
 * and ZhongHui order numbers, and AuditReason supplies a numeric audit type.
 */
using System;

namespace MELREVIO.Server.NewModel.ZhongHui
{
    /// <summary>
    /// 众荟订单审核上报的一笔
    /// </summary>
    public class OrderExamine
    {
        public string Version { get; set; }
        /// <summary>酒店在众荟方的编码</summary>
        public string Hotelcode { get; set; }
        public string HotelName { get; set; }
        /// <summary>客人姓</summary>
        public string Subname { get; set; }
        /// <summary>客人名</summary>
        public string[] Givenname { get; set; }
        public string Roomno { get; set; }
        public string Roomtypecode { get; set; }
        /// <summary>
        /// Starttime and Endtime are non-nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime Starttime { get; set; }
        public DateTime Endtime { get; set; }
        /// <summary>订单编号类型</summary>
        public string Resid_type { get; set; }
        /// <summary>众荟的订单编号</summary>
        public string ZHResid_value { get; set; }
        /// <summary>本系统的订单编号</summary>
        public string Orderid { get; set; }
        /// <summary>订单状态（Orderstatus 的名称）</summary>
        public string Resstatus { get; set; }
    }

    /// <summary>
    /// 众荟闪住：入住通知的一笔
    /// </summary>
    public class OrderCheckInNoticeRQ
    {
        /// <summary>酒店订单号</summary>
        public string HtlConfirmNo { get; set; }
        /// <summary>
        /// Unlike OrderExamine, this notice has no Hotelcode member; the ZhongHui hotel code
        /// travels as ZhhotelId.
        /// </summary>
        public string Roomno { get; set; }
        /// <summary>众荟订单编号</summary>
        public string Orderid { get; set; }
        /// <summary>酒店在众荟方的编码</summary>
        public string ZhhotelId { get; set; }
    }

    /// <summary>
    /// 众荟订单审核的原因；其数值（两位）作为上报的订单编号类型（其余调用方上报 "14"）
    /// </summary>
    public enum AuditReason
    {
        离店 = 14
    }
}
