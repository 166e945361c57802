/*
 * Carries one card sale row as a data contract: card and account, member and phone, seller and
 * place, sale date, consume time, nights and fee amounts.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Member
{
    [DataContract]
    public class TMemberCardSales
    {
        [DataMember] private string _acc_no;
        public string AccNo { get { return _acc_no; } set { _acc_no = value; } }
        [DataMember] private string _card_no;
        public string CardNo { get { return _card_no; } set { _card_no = value; } }
        [DataMember] private string _card_type;
        public string CardType { get { return _card_type; } set { _card_type = value; } }
        [DataMember] private string _checkin_standard;
        public string CheckinStandard { get { return _checkin_standard; } set { _checkin_standard = value; } }
        [DataMember] private DateTime? _consume_time;
        public DateTime? ConsumeTime { get { return _consume_time; } set { _consume_time = value; } }
        [DataMember] private string _member_name;
        public string MemberName { get { return _member_name; } set { _member_name = value; } }
        /// <summary>
        /// Nights is float?, not int?, so fractional values such as 0.5 are accepted.
        /// </summary>
        [DataMember] private float? _nights;
        public float? Nights { get { return _nights; } set { _nights = value; } }
        /// <summary>
        /// OtherFee and RoomFee are separate float? values and no total is computed here. Adding
        /// them brings float rounding: 0.1f + 0.2f gives about 0.3000000119.
        /// </summary>
        [DataMember] private float? _other_fee;
        public float? OtherFee { get { return _other_fee; } set { _other_fee = value; } }
        [DataMember] private float? _room_fee;
        public float? RoomFee { get { return _room_fee; } set { _room_fee = value; } }
        /// <summary>
        /// The property is SalesMan, but the field, and so the wire name, is _salesman. It is a
        /// string here, whereas THUser holds an int? Salesman.
        /// </summary>
        [DataMember] private string _salesman;
        public string SalesMan { get { return _salesman; } set { _salesman = value; } }
        [DataMember] private DateTime? _sell_date;
        public DateTime? SellDate { get { return _sell_date; } set { _sell_date = value; } }
        [DataMember] private string _sell_place;
        public string SellPlace { get { return _sell_place; } set { _sell_place = value; } }
        [DataMember] private string _tel;
        public string Tel { get { return _tel; } set { _tel = value; } }
    }
}
