/*
 * Pairs an old and a new type code for a hotel, along with an Operater string and a nullable id,
 * as a data contract. Both codes are plain strings, and nothing here checks that they differ or
 * exist.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Market
{
    [DataContract]
    public class TMPromotionrule
    {
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _newtypecode;
        public string Newtypecode { get { return _newtypecode; } set { _newtypecode = value; } }
        [DataMember] private string _oldtypecode;
        public string Oldtypecode { get { return _oldtypecode; } set { _oldtypecode = value; } }
        [DataMember] private string _operater;
        public string Operater { get { return _operater; } set { _operater = value; } }
    }
}
