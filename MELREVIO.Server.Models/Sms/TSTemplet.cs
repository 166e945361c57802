/*
 * Holds, for a hotel and a phone number, a content id, a send flag and a send time, each nullable.
 * IsSend and SendTime are int? rather than bool or DateTime, so what their numbers mean is up to
 * the reader. ContentId has the same int? type as TSTempletcontent.Id.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Sms
{
    [DataContract]
    public class TSTemplet
    {
        [DataMember] private int? _content_id;
        public int? ContentId { get { return _content_id; } set { _content_id = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private int? _id;
        public int? Id { get { return _id; } set { _id = value; } }
        [DataMember] private int? _is_send;
        public int? IsSend { get { return _is_send; } set { _is_send = value; } }
        [DataMember] private int? _send_time;
        public int? SendTime { get { return _send_time; } set { _send_time = value; } }
        [DataMember] private string _tel;
        public string Tel { get { return _tel; } set { _tel = value; } }
    }
}
