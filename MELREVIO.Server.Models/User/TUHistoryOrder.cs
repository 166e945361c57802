/*
 * Holds one past stay or order as a flat record: name, id number and contacts, room and room-type
 * codes, arrival, due and out times with their operators, prices and charges, member, unit and
 * medi codes, invoice data, and source, channel and market tags. Like the other models, it is a
 * set of private [DataMember] fields behind pass-through properties, so the field spellings are
 * the serialized names and nothing is validated or derived. Hotelcode serializes as _hotelcode,
 * not the _hotel_code used by most other models here, so matching across types by member name
 * needs care.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.User
{
    [DataContract]
    public class TUHistoryOrder
    {
        /// <summary>
        /// AccountInto and CallFree are short?, while IsHandPrice, NeedBreakfast and Breakfast are
        /// int?. Assigning an int? value to a short? member needs an explicit cast.
        /// </summary>
        [DataMember] private short? _account_into;
        public short? AccountInto { get { return _account_into; } set { _account_into = value; } }
        [DataMember] private string _activity_code;
        public string ActivityCode { get { return _activity_code; } set { _activity_code = value; } }
        [DataMember] private string _address;
        public string Address { get { return _address; } set { _address = value; } }
        [DataMember] private int? _breakfast;
        public int? Breakfast { get { return _breakfast; } set { _breakfast = value; } }
        [DataMember] private short? _call_free;
        public short? CallFree { get { return _call_free; } set { _call_free = value; } }
        [DataMember] private string _call_level;
        public string CallLevel { get { return _call_level; } set { _call_level = value; } }
        [DataMember] private string _channel;
        public string Channel { get { return _channel; } set { _channel = value; } }
        /// <summary>
        /// CheckInno and CheckIntime keep mixed-case property names over all-lowercase fields,
        /// _checkinno and _checkintime, and the field names are what gets serialized.
        /// </summary>
        [DataMember] private string _checkinno;
        public string CheckInno { get { return _checkinno; } set { _checkinno = value; } }
        [DataMember] private DateTime? _checkintime;
        public DateTime? CheckIntime { get { return _checkintime; } set { _checkintime = value; } }
        [DataMember] private DateTime? _create_time;
        public DateTime? CreateTime { get { return _create_time; } set { _create_time = value; } }
        /// <summary>
        /// Money is split across two types: CreditLimit, Price and RoomCreditLimit are float?,
        /// while Other and Roomcharge are double?. Mixing them widens float to double, so 0.1f
        /// becomes 0.10000000149011612, and sums can differ from float-only math.
        /// </summary>
        [DataMember] private float? _credit_limit;
        public float? CreditLimit { get { return _credit_limit; } set { _credit_limit = value; } }
        /// <summary>
        /// Days is an int? set independently of CheckIntime and Duecheckouttime, and nothing keeps
        /// it equal to the span between them.
        /// </summary>
        [DataMember] private int? _days;
        public int? Days { get { return _days; } set { _days = value; } }
        /// <summary>
        /// CheckIntime, Duecheckouttime, OutTime, CreateTime and InvoicTime are DateTime? values
        /// whose Kind is whatever the setter supplied. No conversion to local or UTC time happens
        /// here.
        /// </summary>
        [DataMember] private DateTime? _duecheckouttime;
        public DateTime? Duecheckouttime { get { return _duecheckouttime; } set { _duecheckouttime = value; } }
        [DataMember] private string _email;
        public string Email { get { return _email; } set { _email = value; } }
        [DataMember] private string _hotelcode;
        public string Hotelcode { get { return _hotelcode; } set { _hotelcode = value; } }
        /// <summary>
        /// Id is a long? and stays null until a value is assigned.
        /// </summary>
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _idnumber;
        public string Idnumber { get { return _idnumber; } set { _idnumber = value; } }
        [DataMember] private string _info_secret;
        public string InfoSecret { get { return _info_secret; } set { _info_secret = value; } }
        [DataMember] private string _inoperator;
        public string Inoperator { get { return _inoperator; } set { _inoperator = value; } }
        [DataMember] private string _inorder;
        public string Inorder { get { return _inorder; } set { _inorder = value; } }
        /// <summary>
        /// Invoice data spans InvoicClassNo, InvoiceNo, InvoicOperator and InvoicTime. The field
        /// spellings _invoic_class_no and _invoice_no differ, and those spellings are the
        /// serialized names.
        /// </summary>
        [DataMember] private string _invoic_class_no;
        public string InvoicClassNo { get { return _invoic_class_no; } set { _invoic_class_no = value; } }
        [DataMember] private string _invoice_no;
        public string InvoiceNo { get { return _invoice_no; } set { _invoice_no = value; } }
        [DataMember] private string _invoic_operator;
        public string InvoicOperator { get { return _invoic_operator; } set { _invoic_operator = value; } }
        [DataMember] private DateTime? _invoic_time;
        public DateTime? InvoicTime { get { return _invoic_time; } set { _invoic_time = value; } }
        [DataMember] private int? _is_hand_price;
        public int? IsHandPrice { get { return _is_hand_price; } set { _is_hand_price = value; } }
        [DataMember] private string _market_type;
        public string MarketType { get { return _market_type; } set { _market_type = value; } }
        [DataMember] private string _medi_code;
        public string MediCode { get { return _medi_code; } set { _medi_code = value; } }
        [DataMember] private string _member_acc_no;
        public string MemberAccNo { get { return _member_acc_no; } set { _member_acc_no = value; } }
        [DataMember] private string _member_code;
        public string MemberCode { get { return _member_code; } set { _member_code = value; } }
        [DataMember] private string _name;
        public string Name { get { return _name; } set { _name = value; } }
        [DataMember] private int? _need_breakfast;
        public int? NeedBreakfast { get { return _need_breakfast; } set { _need_breakfast = value; } }
        [DataMember] private string _order_source;
        public string OrderSource { get { return _order_source; } set { _order_source = value; } }
        [DataMember] private string _order_type;
        public string OrderType { get { return _order_type; } set { _order_type = value; } }
        [DataMember] private double? _other;
        public double? Other { get { return _other; } set { _other = value; } }
        [DataMember] private string _other_info;
        public string OtherInfo { get { return _other_info; } set { _other_info = value; } }
        [DataMember] private string _outoperator;
        public string Outoperator { get { return _outoperator; } set { _outoperator = value; } }
        [DataMember] private string _outorder;
        public string Outorder { get { return _outorder; } set { _outorder = value; } }
        [DataMember] private DateTime? _out_time;
        public DateTime? OutTime { get { return _out_time; } set { _out_time = value; } }
        [DataMember] private string _park_no;
        public string ParkNo { get { return _park_no; } set { _park_no = value; } }
        /// <summary>
        /// Lifted arithmetic on these nullable members yields null when any operand is null. With
        /// Price 198 and Days 3, Price * Days gives 594, but it gives null if Days is unset.
        /// </summary>
        [DataMember] private float? _price;
        public float? Price { get { return _price; } set { _price = value; } }
        [DataMember] private string _rela_code;
        public string RelaCode { get { return _rela_code; } set { _rela_code = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        [DataMember] private double? _roomcharge;
        public double? Roomcharge { get { return _roomcharge; } set { _roomcharge = value; } }
        [DataMember] private string _room_code;
        public string RoomCode { get { return _room_code; } set { _room_code = value; } }
        [DataMember] private float? _room_credit_limit;
        public float? RoomCreditLimit { get { return _room_credit_limit; } set { _room_credit_limit = value; } }
        [DataMember] private string _room_manage_remark;
        public string RoomManageRemark { get { return _room_manage_remark; } set { _room_manage_remark = value; } }
        [DataMember] private string _room_manage_state;
        public string RoomManageState { get { return _room_manage_state; } set { _room_manage_state = value; } }
        /// <summary>
        /// Roomno, RoomCode and Roomtypecode are three independent strings, and nothing here checks
        /// that the room belongs to that room type.
        /// </summary>
        [DataMember] private string _roomno;
        public string Roomno { get { return _roomno; } set { _roomno = value; } }
        [DataMember] private string _roomtypecode;
        public string Roomtypecode { get { return _roomtypecode; } set { _roomtypecode = value; } }
        [DataMember] private string _salesman;
        public string Salesman { get { return _salesman; } set { _salesman = value; } }
        /// <summary>
        /// Spell is stored as given and is not derived from Name here.
        /// </summary>
        [DataMember] private string _spell;
        public string Spell { get { return _spell; } set { _spell = value; } }
        /// <summary>
        /// Standard and StandardType are separate strings, Type and OrderType are separate again,
        /// and no member links one to another.
        /// </summary>
        [DataMember] private string _standard;
        public string Standard { get { return _standard; } set { _standard = value; } }
        [DataMember] private string _standard_type;
        public string StandardType { get { return _standard_type; } set { _standard_type = value; } }
        /// <summary>
        /// ThirdOrderNo, Inorder and Outorder are free strings with no format check.
        /// </summary>
        [DataMember] private string _third_order_no;
        public string ThirdOrderNo { get { return _third_order_no; } set { _third_order_no = value; } }
        [DataMember] private string _type;
        public string Type { get { return _type; } set { _type = value; } }
        [DataMember] private string _unit_acc_no;
        public string UnitAccNo { get { return _unit_acc_no; } set { _unit_acc_no = value; } }
    }
}
