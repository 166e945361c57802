/*
 * Data contract for an hourly-room price row. Start price, price, added unit-time price, added top
 * money and deposit are nullable floats, keyed by hotel, room code and _z_code.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Room
{
    [DataContract]
    public class TRHourRoomPrice
    {
        /// <summary>
        /// Each amount is a float?, so a missing amount stays null rather than becoming 0.
        /// </summary>
        [DataMember] private float? _add_top_money;
        public float? AddTopMoney { get { return _add_top_money; } set { _add_top_money = value; } }
        [DataMember] private float? _add_unit_time_price;
        public float? AddUnitTimePrice { get { return _add_unit_time_price; } set { _add_unit_time_price = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private DateTime? _last_mod_time;
        /// <summary>
        /// LastModTime is nullable and stays null unless set.
        /// </summary>
        public DateTime? LastModTime { get { return _last_mod_time; } set { _last_mod_time = value; } }
        [DataMember] private float? _price;
        public float? Price { get { return _price; } set { _price = value; } }
        /// <summary>
        /// RoomCode is serialized as _room_code, the same member name that TRRoom and TRRepairPlan
        /// use.
        /// </summary>
        [DataMember] private string _room_code;
        public string RoomCode { get { return _room_code; } set { _room_code = value; } }
        [DataMember] private float? _start_price;
        public float? StartPrice { get { return _start_price; } set { _start_price = value; } }
        [DataMember] private string _z_code;
        public string ZCode { get { return _z_code; } set { _z_code = value; } }
        [DataMember] private float? _deposit;
        public float? Deposit { get { return _deposit; } set { _deposit = value; } }
    }
}
