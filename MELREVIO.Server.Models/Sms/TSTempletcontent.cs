/*
 * Holds one message text for a hotel under a nullable int id, which is the same type that
 * TSTemplet.ContentId carries.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Sms
{
    [DataContract]
    public class TSTempletcontent
    {
        [DataMember] private string _content;
        public string Content { get { return _content; } set { _content = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private int? _id;
        public int? Id { get { return _id; } set { _id = value; } }
    }
}
