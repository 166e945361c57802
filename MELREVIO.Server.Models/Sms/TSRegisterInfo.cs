/*
 * Ties one account string to a hotel code; both are plain strings with no checks, and either may
 * be null.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Sms
{
    [DataContract]
    public class TSRegisterInfo
    {
        [DataMember] private string _account;
        public string Account { get { return _account; } set { _account = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
    }
}
