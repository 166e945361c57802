/*
 * Holds one record of prices and amounts tied to a hotel, a medi code and a room type, exchanged
 * as a data contract. The serializer reads and writes the private fields, so the contract names
 * are the underscored field names. The properties pass values through with no checks.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.User
{
    [DataContract]
    public class TUMedRakeBack
    {
        /// <summary>
        /// Every numeric member is nullable, so an element missing from incoming data leaves null
        /// rather than zero, and lifted arithmetic carries that null along: AddTopMoney + RoomPrice
        /// is null whenever either one is null.
        /// </summary>
        [DataMember] private float? _add_top_money;
        public float? AddTopMoney { get { return _add_top_money; } set { _add_top_money = value; } }
        [DataMember] private float? _add_unit_time_price;
        public float? AddUnitTimePrice { get { return _add_unit_time_price; } set { _add_unit_time_price = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        /// <summary>
        /// LastModTime is stored exactly as assigned; nothing here stamps it when another property
        /// changes.
        /// </summary>
        [DataMember] private DateTime? _last_mod_time;
        public DateTime? LastModTime { get { return _last_mod_time; } set { _last_mod_time = value; } }
        [DataMember] private string _medi_code;
        public string MediCode { get { return _medi_code; } set { _medi_code = value; } }
        [DataMember] private float? _room_price;
        public float? RoomPrice { get { return _room_price; } set { _room_price = value; } }
        [DataMember] private string _room_type_code;
        public string RoomTypeCode { get { return _room_type_code; } set { _room_type_code = value; } }
        [DataMember] private float? _start_price;
        public float? StartPrice { get { return _start_price; } set { _start_price = value; } }
        [DataMember] private float? _first_deposit;
        public float? FirstDeposit { get { return _first_deposit; } set { _first_deposit = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
    }
}
