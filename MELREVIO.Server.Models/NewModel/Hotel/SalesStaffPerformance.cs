/*
 * Holds one salesperson's totals: an order count, nights, and room, other and total fees. All are
 * nullable and serialized through the private fields. Nights is a float, so part nights such as
 * 0.5 fit.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.Hotel
{
    [DataContract]
    public class SalesStaffPerformance
    {
        [DataMember] private string _salesman;
        public string Salesman { get { return _salesman; } set { _salesman = value; } }
        [DataMember] private string _salesman_name;
        public string SalesmanName { get { return _salesman_name; } set { _salesman_name = value; } }
        [DataMember] private long? _order_num;
        public long? OrderNum { get { return _order_num; } set { _order_num = value; } }
        [DataMember] private float? _nights;
        public float? Nights { get { return _nights; } set { _nights = value; } }
        [DataMember] private float? _room_fee;
        public float? RoomFee { get { return _room_fee; } set { _room_fee = value; } }
        [DataMember] private float? _other_fee;
        public float? OtherFee { get { return _other_fee; } set { _other_fee = value; } }
        /// <summary>
        /// TotalFee is stored as given; the type does not compute it from RoomFee and OtherFee.
        /// </summary>
        [DataMember] private float? _total_fee;
        public float? TotalFee { get { return _total_fee; } set { _total_fee = value; } }
    }
}
