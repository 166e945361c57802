/*
 * Describes one guest as serializable data: text identity and address fields, a room number, three
 * nullable dates and a nullable photo length. Serialization goes through the private fields, so
 * renaming a field alters the wire format. The nullable members let a sender leave a value out,
 * and code reading them must check HasValue before using Value.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.ApiPolice
{
    [DataContract]
    public class TGuestInfo
    {
        [DataMember] private string _address;
        public string Address { get { return _address; } set { _address = value; } }
        /// <summary>
        /// Null means no birth date was supplied; the DateTime carries only its own Kind, with no
        /// separate zone field.
        /// </summary>
        [DataMember] private DateTime? _birth_day;
        public DateTime? BirthDay { get { return _birth_day; } set { _birth_day = value; } }
        [DataMember] private string _city;
        public string City { get { return _city; } set { _city = value; } }
        [DataMember] private string _credentials;
        public string Credentials { get { return _credentials; } set { _credentials = value; } }
        [DataMember] private string _credentials_no;
        public string CredentialsNo { get { return _credentials_no; } set { _credentials_no = value; } }
        [DataMember] private string _name;
        public string Name { get { return _name; } set { _name = value; } }
        [DataMember] private string _nation;
        public string Nation { get { return _nation; } set { _nation = value; } }
        /// <summary>
        /// The type holds only this length as a nullable int; the photo bytes themselves are not
        /// among its members.
        /// </summary>
        [DataMember] private int? _photo_len;
        public int? PhotoLen { get { return _photo_len; } set { _photo_len = value; } }
        /// <summary>
        /// RinTime and RoutTime are separate nullable values, and either may be null on its own.
        /// </summary>
        [DataMember] private DateTime? _rin_time;
        public DateTime? RinTime { get { return _rin_time; } set { _rin_time = value; } }
        [DataMember] private string _room_no;
        public string RoomNo { get { return _room_no; } set { _room_no = value; } }
        [DataMember] private DateTime? _rout_time;
        public DateTime? RoutTime { get { return _rout_time; } set { _rout_time = value; } }
        [DataMember] private string _sex;
        public string Sex { get { return _sex; } set { _sex = value; } }
        [DataMember] private string _sourceid;
        public string Sourceid { get { return _sourceid; } set { _sourceid = value; } }
    }
}
