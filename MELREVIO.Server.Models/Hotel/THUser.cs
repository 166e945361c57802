/*
 * Carries a user record between layers as a data contract, including three nested lists of other
 * contract types. Only the private [DataMember] fields are serialized, so the public properties
 * are unchecked pass-throughs. Deserialization runs no constructor and no field initializer, so
 * whether a list is null after reading depends only on what the stream carries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THUser
    {
        [DataMember] private short? _allow_manual_price;
        public short? AllowManualPrice { get { return _allow_manual_price; } set { _allow_manual_price = value; } }
        [DataMember] private DateTime? _birthday;
        public DateTime? Birthday { get { return _birthday; } set { _birthday = value; } }
        [DataMember] private DateTime? _create_time;
        public DateTime? CreateTime { get { return _create_time; } set { _create_time = value; } }
        [DataMember] private string _dept_code;
        public string DeptCode { get { return _dept_code; } set { _dept_code = value; } }
        /// <summary>
        /// DiscountLowerLimit is float?, so it keeps only about seven significant digits.
        /// </summary>
        [DataMember] private float? _discount_lower_limit;
        public float? DiscountLowerLimit { get { return _discount_lower_limit; } set { _discount_lower_limit = value; } }
        [DataMember] private string _empl_no;
        public string EmplNo { get { return _empl_no; } set { _empl_no = value; } }
        [DataMember] private string _fingerprint;
        public string Fingerprint { get { return _fingerprint; } set { _fingerprint = value; } }
        [DataMember] private int? _forbidden;
        public int? Forbidden { get { return _forbidden; } set { _forbidden = value; } }
        /// <summary>
        /// A THUser created with new starts with an empty HHotels list, so Add works at once.
        /// HLinks and RolePerms have no initializer and stay null until they are assigned. A
        /// deserialized THUser skips this initializer, so HHotels can still be null if the stream
        /// omits it.
        /// </summary>
        [DataMember] private List<THHotel> _h_hotels = new List<THHotel>();
        public List<THHotel> HHotels { get { return _h_hotels; } set { _h_hotels = value; } }
        [DataMember] private List<THLink> _h_links;
        public List<THLink> HLinks { get { return _h_links; } set { _h_links = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _ip;
        public string Ip { get { return _ip; } set { _ip = value; } }
        [DataMember] private int? _is_link;
        public int? IsLink { get { return _is_link; } set { _is_link = value; } }
        [DataMember] private string _link_code;
        public string LinkCode { get { return _link_code; } set { _link_code = value; } }
        /// <summary>
        /// LoginTime is a string, unlike the DateTime? CreateTime, so it is passed through as text
        /// with no parsing or format check.
        /// </summary>
        [DataMember] private string _login_time;
        public string LoginTime { get { return _login_time; } set { _login_time = value; } }
        [DataMember] private string _mobile;
        public string Mobile { get { return _mobile; } set { _mobile = value; } }
        [DataMember] private string _name;
        public string Name { get { return _name; } set { _name = value; } }
        /// <summary>
        /// Password is a data member like the others, so it is written out whenever a THUser is
        /// serialized.
        /// </summary>
        [DataMember] private string _password;
        public string Password { get { return _password; } set { _password = value; } }
        [DataMember] private string _position_id;
        public string PositionId { get { return _position_id; } set { _position_id = value; } }
        [DataMember] private string _qly_hotel_code;
        public string QlyHotelCode { get { return _qly_hotel_code; } set { _qly_hotel_code = value; } }
        [DataMember] private string _qq;
        public string Qq { get { return _qq; } set { _qq = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        [DataMember] private string _result;
        public string Result { get { return _result; } set { _result = value; } }
        [DataMember] private List<THRolePerm> _role_perms;
        public List<THRolePerm> RolePerms { get { return _role_perms; } set { _role_perms = value; } }
        [DataMember] private int? _salesman;
        public int? Salesman { get { return _salesman; } set { _salesman = value; } }
        /// <summary>
        /// SessionInvalidTime is a long?, and this class does not fix its unit.
        /// </summary>
        [DataMember] private long? _session_invalid_time;
        public long? SessionInvalidTime { get { return _session_invalid_time; } set { _session_invalid_time = value; } }
        [DataMember] private short? _sex;
        public short? Sex { get { return _sex; } set { _sex = value; } }
        [DataMember] private string _user_id;
        public string UserId { get { return _user_id; } set { _user_id = value; } }
        [DataMember] private string _weixin;
        public string Weixin { get { return _weixin; } set { _weixin = value; } }
    }
}
