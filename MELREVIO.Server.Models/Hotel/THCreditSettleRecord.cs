/*
 * Data contract for a settlement record tied to an order and a room at a hotel, carrying check-out
 * time, a flag and fee amounts.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THCreditSettleRecord
    {
        [DataMember] private DateTime? _check_out;
        public DateTime? CheckOut { get { return _check_out; } set { _check_out = value; } }
        /// <summary>
        /// Flag is an unconstrained nullable int; the values it takes are not defined here.
        /// </summary>
        [DataMember] private int? _flag;
        public int? Flag { get { return _flag; } set { _flag = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private string _order_no;
        public string OrderNo { get { return _order_no; } set { _order_no = value; } }
        /// <summary>
        /// Fee amounts are long?, so they hold only whole numbers. Unlike the float figures of
        /// THBusiness, a fractional amount cannot be stored and must be scaled or rounded by
        /// whoever sets it.
        /// </summary>
        [DataMember] private long? _other_fee;
        public long? OtherFee { get { return _other_fee; } set { _other_fee = value; } }
        [DataMember] private string _other_fee_detail;
        public string OtherFeeDetail { get { return _other_fee_detail; } set { _other_fee_detail = value; } }
        [DataMember] private string _room_no;
        public string RoomNo { get { return _room_no; } set { _room_no = value; } }
        [DataMember] private long? _tid;
        public long? Tid { get { return _tid; } set { _tid = value; } }
        [DataMember] private long? _total_room_fee;
        public long? TotalRoomFee { get { return _total_room_fee; } set { _total_room_fee = value; } }
    }
}
