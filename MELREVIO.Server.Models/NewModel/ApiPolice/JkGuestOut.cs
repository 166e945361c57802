/*
 * Holds four string values that are serialized through the private fields. The underscored field
 * names are the member names on the wire, so they must keep their exact spelling.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.ApiPolice
{
    [DataContract]
    public class JkGuestOut
    {
        [DataMember] private string _etime;
        public string Etime { get { return _etime; } set { _etime = value; } }
        [DataMember] private string _guestid;
        public string Guestid { get { return _guestid; } set { _guestid = value; } }
        [DataMember] private string _ok;
        public string Ok { get { return _ok; } set { _ok = value; } }
        [DataMember] private string _roomid;
        public string Roomid { get { return _roomid; } set { _roomid = value; } }
    }
}
