/*
 * Holds one set of price values alongside hotel, room type and type code strings for DataContract
 * serialization. The [DataMember] fields carry the data under their field names, and the
 * properties only pass values through.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.User
{
    [DataContract]
    public class TURoomPrice
    {
        /// <summary>
        /// Every money value here is a float?, where null means not given; a float keeps about
        /// seven significant digits, and this class applies no rounding or range check of its own.
        /// </summary>
        [DataMember] private float? _add_top_money;
        public float? AddTopMoney { get { return _add_top_money; } set { _add_top_money = value; } }
        [DataMember] private float? _add_unit_time_price;
        public float? AddUnitTimePrice { get { return _add_unit_time_price; } set { _add_unit_time_price = value; } }
        [DataMember] private int? _breakfast_num;
        public int? BreakfastNum { get { return _breakfast_num; } set { _breakfast_num = value; } }
        [DataMember] private float? _discount_price;
        public float? DiscountPrice { get { return _discount_price; } set { _discount_price = value; } }
        [DataMember] private float? _first_deposit;
        public float? FirstDeposit { get { return _first_deposit; } set { _first_deposit = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        /// <summary>
        /// LastModTime is not updated when another property changes; whoever changes the record
        /// must set it.
        /// </summary>
        [DataMember] private DateTime? _last_mod_time;
        public DateTime? LastModTime { get { return _last_mod_time; } set { _last_mod_time = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        [DataMember] private string _roomtype_code;
        public string RoomtypeCode { get { return _roomtype_code; } set { _roomtype_code = value; } }
        [DataMember] private float? _start_price;
        public float? StartPrice { get { return _start_price; } set { _start_price = value; } }
        [DataMember] private string _type_code;
        public string TypeCode { get { return _type_code; } set { _type_code = value; } }
    }
}
