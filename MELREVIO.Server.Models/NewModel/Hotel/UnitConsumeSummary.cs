/*
 * Holds one order's consumption under a unit: order, guest, room, unit, stay times, fees and
 * nights. All members are serialized through the private fields, and each may be null.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.Hotel
{
    [DataContract]
    public class UnitConsumeSummary
    {
        [DataMember] private string _order_no;
        public string OrderNo { get { return _order_no; } set { _order_no = value; } }
        [DataMember] private string _name;
        public string Name { get { return _name; } set { _name = value; } }
        [DataMember] private string _room_no;
        public string RoomNo { get { return _room_no; } set { _room_no = value; } }
        [DataMember] private string _unit_code;
        public string UnitCode { get { return _unit_code; } set { _unit_code = value; } }
        [DataMember] private string _unit_name;
        public string UnitName { get { return _unit_name; } set { _unit_name = value; } }
        /// <summary>
        /// The check-in and check-out times are independent nullable values, and Nights is not
        /// derived from them here.
        /// </summary>
        [DataMember] private DateTime? _check_in_time;
        public DateTime? CheckInTime { get { return _check_in_time; } set { _check_in_time = value; } }
        [DataMember] private DateTime? _check_out_time;
        public DateTime? CheckOutTime { get { return _check_out_time; } set { _check_out_time = value; } }
        [DataMember] private float? _room_fee;
        public float? RoomFee { get { return _room_fee; } set { _room_fee = value; } }
        [DataMember] private float? _other_fee;
        public float? OtherFee { get { return _other_fee; } set { _other_fee = value; } }
        /// <summary>
        /// TotalFee is a separate field, so RoomFee 300 and OtherFee 50 give a TotalFee of 350 only
        /// if the writer sets it so.
        /// </summary>
        [DataMember] private float? _total_fee;
        public float? TotalFee { get { return _total_fee; } set { _total_fee = value; } }
        [DataMember] private float? _nights;
        public float? Nights { get { return _nights; } set { _nights = value; } }
    }
}
