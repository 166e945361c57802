using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Member
{
    [DataContract]
    public class TMPromotionLog
    {
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _memberId;
        public long? MemberId { get { return _memberId; } set { _memberId = value; } }
    }
}
