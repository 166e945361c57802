/*
 * Holds one hotel order or stay: guest and document details, room and rate, check-in and check-out
 * times, channel and source, account links and state fields. Only the private fields are data
 * members, so they set the contract names and, by default, the alphabetical order of elements,
 * beginning _account_to, _activity_code, _address. Properties forward to the fields without
 * checks, so times such as CheckInTime and DueCheckOutTime are stored as given, and nothing here
 * derives Days from them. The two properties Hotelcode and HotelCode share the single field
 * _hotelcode.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.User
{
    /// <summary>
    /// Any element missing from incoming data leaves its field null, because no member is marked
    /// IsRequired and no constructor or initializer supplies a default.
    /// </summary>
    [DataContract]
    public class TUOrder
    {
        [DataMember] private short? _account_to;
        public short? AccountTo { get { return _account_to; } set { _account_to = value; } }
        [DataMember] private string _activity_code;
        public string ActivityCode { get { return _activity_code; } set { _activity_code = value; } }
        [DataMember] private string _address;
        public string Address { get { return _address; } set { _address = value; } }
        [DataMember] private string _archives_no;
        public string ArchivesNo { get { return _archives_no; } set { _archives_no = value; } }
        [DataMember] private string _breakfast;
        public string Breakfast { get { return _breakfast; } set { _breakfast = value; } }
        [DataMember] private short? _call_level;
        public short? CallLevel { get { return _call_level; } set { _call_level = value; } }
        /// <summary>
        /// Cancel_Auto and Gift_flash_limit keep underscores in their property names while their
        /// fields follow the same lower-case pattern as the rest; only the field names reach the
        /// serialized form.
        /// </summary>
        [DataMember] private string _cancel_auto;
        public string Cancel_Auto { get { return _cancel_auto; } set { _cancel_auto = value; } }
        [DataMember] private string _channel;
        public string Channel { get { return _channel; } set { _channel = value; } }
        /// <summary>
        /// CheckInTime, InTime, OutTime and DueCheckOutTime are all independent DateTime? values;
        /// nothing here compares them, so any combination, including null, is kept as given.
        /// </summary>
        [DataMember] private DateTime? _check_in_time;
        public DateTime? CheckInTime { get { return _check_in_time; } set { _check_in_time = value; } }
        [DataMember] private DateTime? _create_time;
        public DateTime? CreateTime { get { return _create_time; } set { _create_time = value; } }
        [DataMember] private float? _credit_limit;
        public float? CreditLimit { get { return _credit_limit; } set { _credit_limit = value; } }
        [DataMember] private string _cred_no;
        public string CredNo { get { return _cred_no; } set { _cred_no = value; } }
        [DataMember] private string _cred_type_code;
        public string CredTypeCode { get { return _cred_type_code; } set { _cred_type_code = value; } }
        /// <summary>
        /// Days is stored on its own: if InTime is moved one day later, Days keeps its old value
        /// unless the caller also changes it.
        /// </summary>
        [DataMember] private int? _days;
        public int? Days { get { return _days; } set { _days = value; } }
        [DataMember] private DateTime? _due_check_out_time;
        public DateTime? DueCheckOutTime { get { return _due_check_out_time; } set { _due_check_out_time = value; } }
        [DataMember] private string _email;
        public string Email { get { return _email; } set { _email = value; } }
        [DataMember] private short? _free_talk;
        public short? FreeTalk { get { return _free_talk; } set { _free_talk = value; } }
        [DataMember] private float? _gift_flash_limit;
        public float? Gift_flash_limit { get { return _gift_flash_limit; } set { _gift_flash_limit = value; } }
        [DataMember] private string _group_mark;
        public string GroupMark { get { return _group_mark; } set { _group_mark = value; } }
        /// <summary>
        /// This field backs both the Hotelcode property and the HotelCode property at the end of
        /// the class, so the contract carries a single element, _hotelcode, for both.
        /// </summary>
        [DataMember] private string _hotelcode;
        public string Hotelcode { get { return _hotelcode; } set { _hotelcode = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _in_class_no;
        public string InClassNo { get { return _in_class_no; } set { _in_class_no = value; } }
        [DataMember] private string _in_creater;
        public string InCreater { get { return _in_creater; } set { _in_creater = value; } }
        [DataMember] private int? _in_hotel;
        public int? InHotel { get { return _in_hotel; } set { _in_hotel = value; } }
        /// <summary>
        /// InState1 and InState2 are separate strings; setting one leaves the other unchanged.
        /// </summary>
        [DataMember] private string _in_state1;
        public string InState1 { get { return _in_state1; } set { _in_state1 = value; } }
        [DataMember] private DateTime? _in_time;
        public DateTime? InTime { get { return _in_time; } set { _in_time = value; } }
        [DataMember] private string _invoice_no;
        public string InvoiceNo { get { return _invoice_no; } set { _invoice_no = value; } }
        /// <summary>
        /// IsHandPrice and NeedBreakfast are int?, while FreeTalk, CallLevel, AccountTo, Secrecy
        /// and StandardType are short?. Converting between the two shapes needs a cast, and an int
        /// above 32767 does not fit in a short.
        /// </summary>
        [DataMember] private int? _is_handprice;
        public int? IsHandPrice { get { return _is_handprice; } set { _is_handprice = value; } }
        [DataMember] private string _market_type;
        public string MarketType { get { return _market_type; } set { _market_type = value; } }
        [DataMember] private string _medi_code;
        public string MediCode { get { return _medi_code; } set { _medi_code = value; } }
        [DataMember] private string _member_acc_no;
        public string MemberAccNo { get { return _member_acc_no; } set { _member_acc_no = value; } }
        [DataMember] private string _name;
        public string Name { get { return _name; } set { _name = value; } }
        [DataMember] private int? _need_breakfast;
        public int? NeedBreakfast { get { return _need_breakfast; } set { _need_breakfast = value; } }
        [DataMember] private string _order_no;
        public string OrderNo { get { return _order_no; } set { _order_no = value; } }
        [DataMember] private string _order_source;
        public string OrderSource { get { return _order_source; } set { _order_source = value; } }
        [DataMember] private string _order_type;
        public string OrderType { get { return _order_type; } set { _order_type = value; } }
        [DataMember] private string _others;
        public string Others { get { return _others; } set { _others = value; } }
        [DataMember] private DateTime? _out_time;
        public DateTime? OutTime { get { return _out_time; } set { _out_time = value; } }
        [DataMember] private string _park_no;
        public string ParkNo { get { return _park_no; } set { _park_no = value; } }
        [DataMember] private string _pay_type;
        public string PayType { get { return _pay_type; } set { _pay_type = value; } }
        /// <summary>
        /// Price, CreditLimit, RoomCreditLimit and Gift_flash_limit are float?, so null means no
        /// value was supplied; for example, Price * Days is null if either operand is null.
        /// </summary>
        [DataMember] private float? _price;
        public float? Price { get { return _price; } set { _price = value; } }
        [DataMember] private string _rela_code;
        public string RelaCode { get { return _rela_code; } set { _rela_code = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        [DataMember] private string _room_code;
        public string RoomCode { get { return _room_code; } set { _room_code = value; } }
        [DataMember] private float? _room_credit_limit;
        public float? RoomCreditLimit { get { return _room_credit_limit; } set { _room_credit_limit = value; } }
        [DataMember] private string _room_manage_remark;
        public string RoomManageRemark { get { return _room_manage_remark; } set { _room_manage_remark = value; } }
        [DataMember] private string _room_manage_state;
        public string RoomManageState { get { return _room_manage_state; } set { _room_manage_state = value; } }
        [DataMember] private string _room_no;
        public string RoomNo { get { return _room_no; } set { _room_no = value; } }
        [DataMember] private string _room_type_code;
        public string RoomTypeCode { get { return _room_type_code; } set { _room_type_code = value; } }
        [DataMember] private string _salesman;
        public string Salesman { get { return _salesman; } set { _salesman = value; } }
        [DataMember] private short? _secrecy;
        public short? Secrecy { get { return _secrecy; } set { _secrecy = value; } }
        [DataMember] private string _spell;
        public string Spell { get { return _spell; } set { _spell = value; } }
        [DataMember] private string _standard;
        public string Standard { get { return _standard; } set { _standard = value; } }
        /// <summary>
        /// StandardType is short? here but a string on the medi, protocol unit and order relation
        /// models. Values copied from those must be parsed, and a non-numeric string cannot be
        /// stored here.
        /// </summary>
        [DataMember] private short? _standard_type;
        public short? StandardType { get { return _standard_type; } set { _standard_type = value; } }
        /// <summary>
        /// ThirdOrderNo, OrderNo and RelaCode are independent strings; no format or uniqueness is
        /// enforced here.
        /// </summary>
        [DataMember] private string _third_order_no;
        public string ThirdOrderNo { get { return _third_order_no; } set { _third_order_no = value; } }
        [DataMember] private string _unit_acc_no;
        public string UnitAccNo { get { return _unit_acc_no; } set { _unit_acc_no = value; } }
        [DataMember] private string _guarantee_no;
        public string GuaranteeNo { get { return _guarantee_no; } set { _guarantee_no = value; } }
        [DataMember] private string _in_state2;
        public string InState2 { get { return _in_state2; } set { _in_state2 = value; } }
        /// <summary>
        /// Setting HotelCode writes the same field as Hotelcode, so after order.Hotelcode = "A" and
        /// then order.HotelCode = "B", both read "B". This property adds no element of its own to
        /// the serialized form.
        /// </summary>
        public string HotelCode { get { return _hotelcode; } set { _hotelcode = value; } }
    }
}
