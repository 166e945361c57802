/*
 * Holds one record of string, date, number and flag values for DataContract serialization, with no
 * logic of its own. Each value sits in a private field marked [DataMember], which is what the
 * serializer reads and writes. A public property of the same type passes that value straight
 * through, with no check or conversion. Strings and nullable values start as null, and the two
 * bool values start as false.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.User
{
    /// <summary>
    /// No Name or Namespace is given, so the contract name is TUReserve and its namespace comes
    /// from the CLR namespace; renaming the class or moving it changes what both ends of the
    /// exchange must agree on.
    /// </summary>
    [DataContract]
    public class TUReserve
    {
        /// <summary>
        /// No member carries a Name, so each value is written under its field name, such as
        /// _activity_code. Members go out in alphabetical order of those names, not in the order
        /// declared here, so renaming a field changes the contract while renaming its property does
        /// not.
        /// </summary>
        [DataMember] private string _activity_code;
        public string ActivityCode { get { return _activity_code; } set { _activity_code = value; } }
        [DataMember] private string _batch_no;
        public string BatchNo { get { return _batch_no; } set { _batch_no = value; } }
        [DataMember] private string _channel;
        public string Channel { get { return _channel; } set { _channel = value; } }
        [DataMember] private string _creater;
        public string Creater { get { return _creater; } set { _creater = value; } }
        /// <summary>
        /// CreateTime, CreateTime1 and CreateTime2 are three independent values: nothing here fills
        /// one from another or checks their order.
        /// </summary>
        [DataMember] private DateTime? _create_time;
        public DateTime? CreateTime { get { return _create_time; } set { _create_time = value; } }
        [DataMember] private DateTime? _create_time1;
        public DateTime? CreateTime1 { get { return _create_time1; } set { _create_time1 = value; } }
        [DataMember] private DateTime? _create_time2;
        public DateTime? CreateTime2 { get { return _create_time2; } set { _create_time2 = value; } }
        /// <summary>
        /// A float keeps about seven significant digits, so an amount of 1234567.89 is stored as
        /// 1234567.875; null stays distinct from 0.
        /// </summary>
        [DataMember] private float? _credit_limit;
        public float? CreditLimit { get { return _credit_limit; } set { _credit_limit = value; } }
        [DataMember] private string _cred_no;
        public string CredNo { get { return _cred_no; } set { _cred_no = value; } }
        /// <summary>
        /// Daynum is stored as given; it is not worked out from InTime, OutTime or any other date
        /// here.
        /// </summary>
        [DataMember] private int? _daynum;
        public int? Daynum { get { return _daynum; } set { _daynum = value; } }
        [DataMember] private float? _gift_flash_limit;
        public float? Gift_flash_limit { get { return _gift_flash_limit; } set { _gift_flash_limit = value; } }
        [DataMember] private string _groupname;
        public string Groupname { get { return _groupname; } set { _groupname = value; } }
        [DataMember] private float? _guarantee_amount;
        public float? GuaranteeAmount { get { return _guarantee_amount; } set { _guarantee_amount = value; } }
        [DataMember] private string _guarantee_tpye;
        public string GuaranteeTpye { get { return _guarantee_tpye; } set { _guarantee_tpye = value; } }
        [DataMember] private string _hotelcode;
        public string Hotelcode { get { return _hotelcode; } set { _hotelcode = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        /// <summary>
        /// InTime, InTime1 and InTime2 are separate values, and no check is made that InTime comes
        /// before OutTime.
        /// </summary>
        [DataMember] private DateTime? _in_time;
        public DateTime? InTime { get { return _in_time; } set { _in_time = value; } }
        [DataMember] private DateTime? _in_time1;
        public DateTime? InTime1 { get { return _in_time1; } set { _in_time1 = value; } }
        /// <summary>
        /// Isgroup is a short? here but an int? on TUTeam.IsGroup, so copying a value into TUTeam
        /// widens implicitly, while copying one back needs an explicit cast.
        /// </summary>
        [DataMember] private short? _isgroup;
        public short? Isgroup { get { return _isgroup; } set { _isgroup = value; } }
        [DataMember] private DateTime? _keep_time;
        public DateTime? KeepTime { get { return _keep_time; } set { _keep_time = value; } }
        [DataMember] private DateTime? _last_arrival_datetime;
        public DateTime? LastArrivalDatetime { get { return _last_arrival_datetime; } set { _last_arrival_datetime = value; } }
        [DataMember] private string _market_type;
        public string MarketType { get { return _market_type; } set { _market_type = value; } }
        [DataMember] private string _medi_code;
        public string MediCode { get { return _medi_code; } set { _medi_code = value; } }
        [DataMember] private string _menber_no;
        public string MenberNo { get { return _menber_no; } set { _menber_no = value; } }
        [DataMember] private string _mobile;
        public string Mobile { get { return _mobile; } set { _mobile = value; } }
        [DataMember] private string _name;
        public string Name { get { return _name; } set { _name = value; } }
        [DataMember] private string _order_no;
        public string OrderNo { get { return _order_no; } set { _order_no = value; } }
        [DataMember] private string _order_source;
        public string OrderSource { get { return _order_source; } set { _order_source = value; } }
        [DataMember] private string _order_type;
        public string OrderType { get { return _order_type; } set { _order_type = value; } }
        [DataMember] private DateTime? _out_time;
        public DateTime? OutTime { get { return _out_time; } set { _out_time = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        [DataMember] private float? _room_credit_limit;
        public float? RoomCreditLimit { get { return _room_credit_limit; } set { _room_credit_limit = value; } }
        [DataMember] private string _salesman;
        public string Salesman { get { return _salesman; } set { _salesman = value; } }
        [DataMember] private string _standard;
        public string Standard { get { return _standard; } set { _standard = value; } }
        [DataMember] private string _standard_type;
        public string StandardType { get { return _standard_type; } set { _standard_type = value; } }
        [DataMember] private string _state;
        public string State { get { return _state; } set { _state = value; } }
        [DataMember] private string _third_order_no;
        public string ThirdOrderNo { get { return _third_order_no; } set { _third_order_no = value; } }
        [DataMember] private string _unit_acc_no;
        public string UnitAccNo { get { return _unit_acc_no; } set { _unit_acc_no = value; } }
        [DataMember] private DateTime? _in_time2;
        public DateTime? InTime2 { get { return _in_time2; } set { _in_time2 = value; } }
        [DataMember] private string _order_method;
        public string OrderMethod { get { return _order_method; } set { _order_method = value; } }
        [DataMember] private string _displayorder;
        public string Displayorder { get { return _displayorder; } set { _displayorder = value; } }
        [DataMember] private string _reserverMode;
        public string ReserverMode { get { return _reserverMode; } set { _reserverMode = value; } }
        /// <summary>
        /// Isenable and Isenablepf are plain bool, so unlike the other values they cannot be null.
        /// A new object holds false, and so does one read from data that lacks these members,
        /// because the serializer runs no constructor or field initializer.
        /// </summary>
        [DataMember] private bool _isenable;
        public bool Isenable { get { return _isenable; } set { _isenable = value; } }
        [DataMember] private bool _isenablepf;
        public bool Isenablepf { get { return _isenablepf; } set { _isenablepf = value; } }
    }
}
