/*
 * Minimal data contract holding only an id and a hotel code, serialized under the private field
 * names _id and _hotel_code.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Room
{
    [DataContract]
    public class TRHolidayPrice
    {
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
    }
}
