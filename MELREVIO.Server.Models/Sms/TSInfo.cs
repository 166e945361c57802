/*
 * Holds four string values: an id, an open flag and two message counts. Because MsgAmount and
 * MsgTotal are strings, no numeric check happens here, and any parsing falls to the reader.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Sms
{
    [DataContract]
    public class TSInfo
    {
        [DataMember] private string _id;
        public string Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _is_open;
        public string IsOpen { get { return _is_open; } set { _is_open = value; } }
        [DataMember] private string _msg_amount;
        public string MsgAmount { get { return _msg_amount; } set { _msg_amount = value; } }
        [DataMember] private string _msg_total;
        public string MsgTotal { get { return _msg_total; } set { _msg_total = value; } }
    }
}
