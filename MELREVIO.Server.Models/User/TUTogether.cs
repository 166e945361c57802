/*
 * Holds one record of strings, a date, a sex code and photo bytes for DataContract serialization,
 * with no logic of its own. Private [DataMember] fields carry the data under their field names,
 * and the properties pass them straight through.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.User
{
    [DataContract]
    public class TUTogether
    {
        [DataMember] private string _address;
        public string Address { get { return _address; } set { _address = value; } }
        [DataMember] private string _checkinno;
        public string CheckInNo { get { return _checkinno; } set { _checkinno = value; } }
        [DataMember] private DateTime? _create_time;
        public DateTime? CreateTime { get { return _create_time; } set { _create_time = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _idnumber;
        public string IdNumber { get { return _idnumber; } set { _idnumber = value; } }
        [DataMember] private string _name;
        public string Name { get { return _name; } set { _name = value; } }
        /// <summary>
        /// The photo is serialized as base64 text. The property hands out the very array it holds,
        /// so a caller that changes the array's contents changes this object.
        /// </summary>
        [DataMember] private byte[] _photo;
        public byte[] Photo { get { return _photo; } set { _photo = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        [DataMember] private string _roomCode;
        public string RoomCode { get { return _roomCode; } set { _roomCode = value; } }
        /// <summary>
        /// Sex is a short? with no values defined here; null means not set.
        /// </summary>
        [DataMember] private short? _sex;
        public short? Sex { get { return _sex; } set { _sex = value; } }
        [DataMember] private string _cred_type_code;
        public string CredTypeCode { get { return _cred_type_code; } set { _cred_type_code = value; } }
    }
}
