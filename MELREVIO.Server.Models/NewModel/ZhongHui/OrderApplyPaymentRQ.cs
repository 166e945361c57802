/*
 * One payment application entry that ties the ZhongHui order to the hotel's own order number and
 * room, with the guest name, the total cost as a float, and arrival and departure times.
 */
using System;

namespace MELREVIO.Server.NewModel.ZhongHui
{
    /// <summary>
    /// 众汇闪离：订单申请付款请求的一笔
    /// </summary>
    public class OrderApplyPaymentRQ
    {
        /// <summary>众汇订单编号</summary>
        public string OrderID { get; set; }

        /// <summary>酒店订单号</summary>
        public string HtlConfirmNo { get; set; }

        /// <summary>酒店在众汇方的编码</summary>
        public string HotelId { get; set; }

        /// <summary>总房付款</summary>
        public float TotalCost { get; set; }

        public string RoomNo { get; set; }

        public string ClientName { get; set; }

        /// <summary>
        /// ArriveTime and DepartureTime are non-nullable DateTime values, so an unset value reads
        /// as DateTime.MinValue.
        /// </summary>
        public DateTime ArriveTime { get; set; }

        public DateTime DepartureTime { get; set; }
    }
}
