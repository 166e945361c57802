/*
 * Holds one check-in log record as a serializable data contract. Each value lives in a private
 * field marked for serialization and is exposed through a property that reads and writes that
 * field with no checks. Because the attributes sit on the fields, serialized member names come
 * from the field names, such as _hotel_code, not from the property names.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.User
{
    [DataContract]
    public class TUCheckInLog
    {
        /// <summary>
        /// Renaming any of these private fields changes the serialized member name, so both sides
        /// of a serialized exchange must use the same names; the public property names can change
        /// without affecting serialization.
        /// </summary>
        [DataMember] private string _bigbusiness_type;
        public string Bigbusinesstype { get { return _bigbusiness_type; } set { _bigbusiness_type = value; } }
        [DataMember] private string _business_detail;
        public string BusinessDetail { get { return _business_detail; } set { _business_detail = value; } }
        [DataMember] private string _business_type;
        public string BusinessType { get { return _business_type; } set { _business_type = value; } }
        [DataMember] private string _creater;
        public string Creater { get { return _creater; } set { _creater = value; } }
        [DataMember] private DateTime? _create_time;
        public DateTime? CreateTime { get { return _create_time; } set { _create_time = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _ip;
        public string Ip { get { return _ip; } set { _ip = value; } }
        [DataMember] private string _name;
        public string Name { get { return _name; } set { _name = value; } }
        [DataMember] private string _order_no;
        public string OrderNo { get { return _order_no; } set { _order_no = value; } }
        /// <summary>
        /// Price is a single-precision float, so amounts keep only about seven significant digits;
        /// null leaves it unset.
        /// </summary>
        [DataMember] private float? _price;
        public float? Price { get { return _price; } set { _price = value; } }
        [DataMember] private string _room_no;
        public string RoomNo { get { return _room_no; } set { _room_no = value; } }
        /// <summary>
        /// Unlike the nullable members, these two flags are plain bools, so a new instance reads
        /// false rather than null and "not set" cannot be told apart from false.
        /// </summary>
        [DataMember] private bool _isChanged;
        public bool IsChanged { get { return _isChanged; } set { _isChanged = value; } }
        [DataMember] private bool _isDeleted;
        public bool IsDeleted { get { return _isDeleted; } set { _isDeleted = value; } }
        [DataMember] private DateTime? _starttime;
        public DateTime? Starttime { get { return _starttime; } set { _starttime = value; } }
        [DataMember] private DateTime? _endtime;
        public DateTime? Endtime { get { return _endtime; } set { _endtime = value; } }
    }
}
