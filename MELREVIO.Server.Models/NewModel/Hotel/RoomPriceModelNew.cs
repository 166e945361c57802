/*
 * Holds one room price result. Type, RoomPrice and BreakFastNum are not nullable, so an unset
 * price reads as 0 and an unset Type reads as 0, the same value the Type comment gives for the
 * default member type price.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.Hotel
{
    /// <summary>
    /// 某房型在入住方式/客户类型/入住标准下取得的房价
    /// </summary>
    [DataContract]
    public class RoomPriceModelNew
    {
        [DataMember]
        public string RoomTypeCode { get; set; }

        [DataMember]
        public string CheckInStandCode { get; set; }

        /// <summary>价格来源：0 默认会员类型价，1 会员价，2 协议价</summary>
        [DataMember]
        public int Type { get; set; }

        /// <summary>
        /// decimal keeps exact cents, for example 268.80 stays 268.80.
        /// </summary>
        [DataMember]
        public decimal RoomPrice { get; set; }

        [DataMember]
        public int BreakFastNum { get; set; }
    }
}
