/*
 * Carries one record of codes, counts, a price and a state for DataContract serialization, with no
 * logic of its own. The private [DataMember] fields are what is serialized, under their own field
 * names in alphabetical order, and the public properties pass them through unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.User
{
    [DataContract]
    public class TUReserveRoom
    {
        [DataMember] private string _activity_code;
        public string ActivityCode { get { return _activity_code; } set { _activity_code = value; } }
        /// <summary>
        /// Amount, Price and BreakFast are independent nullable values; nothing here multiplies
        /// Amount by Price or checks that either is positive.
        /// </summary>
        [DataMember] private int? _amount;
        public int? Amount { get { return _amount; } set { _amount = value; } }
        [DataMember] private long? _break_fast;
        public long? BreakFast { get { return _break_fast; } set { _break_fast = value; } }
        [DataMember] private DateTime? _create_time;
        public DateTime? CreateTime { get { return _create_time; } set { _create_time = value; } }
        [DataMember] private string _hotelcode;
        public string Hotelcode { get { return _hotelcode; } set { _hotelcode = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        /// <summary>
        /// IsHandPrice is an int?, not a bool, so any integer or null can be stored; the class
        /// gives no meaning to particular values.
        /// </summary>
        [DataMember] private int? _is_handprice;
        public int? IsHandPrice { get { return _is_handprice; } set { _is_handprice = value; } }
        /// <summary>
        /// MainOrderNo and OrderNo are two separate strings, and the class does not require either
        /// to be set.
        /// </summary>
        [DataMember] private string _main_order_no;
        public string MainOrderNo { get { return _main_order_no; } set { _main_order_no = value; } }
        [DataMember] private string _order_no;
        public string OrderNo { get { return _order_no; } set { _order_no = value; } }
        [DataMember] private float? _price;
        public float? Price { get { return _price; } set { _price = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        [DataMember] private string _room_code;
        public string RoomCode { get { return _room_code; } set { _room_code = value; } }
        [DataMember] private string _roomtype_code;
        public string RoomtypeCode { get { return _roomtype_code; } set { _roomtype_code = value; } }
        [DataMember] private string _state;
        public string State { get { return _state; } set { _state = value; } }
        [DataMember] private string _unit_acc_no;
        public string UnitAccNo { get { return _unit_acc_no; } set { _unit_acc_no = value; } }
    }
}
