/*
 * Carries one hotel room type: its code and title, a set of nullable float prices and deposits,
 * some room counts and a few int settings. Each value lives in a private field marked
 * [DataMember], so a data contract serializer writes the field names (such as _room_type_code),
 * not the property names. Renaming a field therefore changes the serialized form. The public
 * properties only read and write those fields and check nothing.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Room
{
    [DataContract]
    public class TRRoomType
    {
        /// <summary>
        /// The seven price fields and two deposit fields are float?, so null means no value and the
        /// numbers round to float precision (about seven significant digits). Lifted arithmetic
        /// such as MarketPrice * 2 yields null when MarketPrice is null.
        /// </summary>
        [DataMember] private float? _agreement_price;
        public float? AgreementPrice { get { return _agreement_price; } set { _agreement_price = value; } }
        [DataMember] private int? _check_in_num;
        public int? CheckInNum { get { return _check_in_num; } set { _check_in_num = value; } }
        [DataMember] private float? _first_deposit;
        public float? FirstDeposit { get { return _first_deposit; } set { _first_deposit = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private float? _hours_price;
        public float? HoursPrice { get { return _hours_price; } set { _hours_price = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private float? _individual_price;
        public float? IndividualPrice { get { return _individual_price; } set { _individual_price = value; } }
        [DataMember] private string _information;
        public string Information { get { return _information; } set { _information = value; } }
        [DataMember] private float? _market_price;
        public float? MarketPrice { get { return _market_price; } set { _market_price = value; } }
        [DataMember] private float? _mediation_price;
        public float? MediationPrice { get { return _mediation_price; } set { _mediation_price = value; } }
        [DataMember] private float? _members_price;
        public float? MembersPrice { get { return _members_price; } set { _members_price = value; } }
        [DataMember] private float? _next_deposit;
        public float? NextDeposit { get { return _next_deposit; } set { _next_deposit = value; } }
        [DataMember] private int? _over_reserve_num;
        public int? OverReserveNum { get { return _over_reserve_num; } set { _over_reserve_num = value; } }
        [DataMember] private int? _publish;
        public int? Publish { get { return _publish; } set { _publish = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        [DataMember] private int? _reservation;
        public int? Reservation { get { return _reservation; } set { _reservation = value; } }
        /// <summary>
        /// RoomNum is the one non-nullable member. If a payload lacks it, it deserializes as 0, and
        /// that cannot be told apart from a real zero, unlike CheckInNum or OverReserveNum, which
        /// can hold null.
        /// </summary>
        [DataMember] private int _room_num;
        public int RoomNum { get { return _room_num; } set { _room_num = value; } }
        [DataMember] private string _room_type_code;
        public string RoomTypeCode { get { return _room_type_code; } set { _room_type_code = value; } }
        [DataMember] private string _room_type_title;
        public string RoomTypeTitle { get { return _room_type_title; } set { _room_type_title = value; } }
    }
}
