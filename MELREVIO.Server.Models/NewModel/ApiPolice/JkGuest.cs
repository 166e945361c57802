/*
 * Holds one guest record as plain serializable data with no logic, and every value is text except
 * the photo bytes. The [DataMember] attributes sit on the private fields, so the serializer reads
 * and writes those fields under their own underscored names. Renaming a field changes the message,
 * while renaming a property does not.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.ApiPolice
{
    [DataContract]
    public class JkGuest
    {
        [DataMember] private string _address;
        public string Address { get { return _address; } set { _address = value; } }
        [DataMember] private string _guestid;
        public string Guestid { get { return _guestid; } set { _guestid = value; } }
        [DataMember] private string _idcode;
        public string Idcode { get { return _idcode; } set { _idcode = value; } }
        [DataMember] private string _ltime;
        public string Ltime { get { return _ltime; } set { _ltime = value; } }
        [DataMember] private string _name;
        public string Name { get { return _name; } set { _name = value; } }
        [DataMember] private string _ok;
        public string Ok { get { return _ok; } set { _ok = value; } }
        /// <summary>
        /// The setter stores the caller's array reference as is, so later writes to that array show
        /// through this object.
        /// </summary>
        [DataMember] private byte[] _photo;
        public byte[] Photo { get { return _photo; } set { _photo = value; } }
        [DataMember] private string _roomid;
        public string Roomid { get { return _roomid; } set { _roomid = value; } }
        [DataMember] private string _sex;
        public string Sex { get { return _sex; } set { _sex = value; } }
        [DataMember] private string _status;
        public string Status { get { return _status; } set { _status = value; } }
    }
}
