/*
 * Holds one payment method of a hotel as a code and a name, with a nullable Id; only the private
 * fields are serialized, under the names _hotel_code, _id, _pay_code and _pay_name.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.User
{
    [DataContract]
    public class TUPayMethod
    {
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _pay_code;
        public string PayCode { get { return _pay_code; } set { _pay_code = value; } }
        [DataMember] private string _pay_name;
        public string PayName { get { return _pay_name; } set { _pay_name = value; } }
    }
}
