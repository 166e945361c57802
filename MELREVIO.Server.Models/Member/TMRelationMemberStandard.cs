using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Member
{
    [DataContract]
    public class TMRelationMemberStandard
    {
        [DataMember] private string _customer_code;
        public string CustomerCode { get { return _customer_code; } set { _customer_code = value; } }
        [DataMember] private string _customer_type;
        public string CustomerType { get { return _customer_type; } set { _customer_type = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _standard_code;
        public string StandardCode { get { return _standard_code; } set { _standard_code = value; } }
    }
}
