/*
 * Carries a hotel code, a code and a name as a data contract; only the three private fields are
 * serialized, under the names _code, _hotelcode and _name.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.User
{
    [DataContract]
    public class TUMaleModel
    {
        [DataMember] private string _hotelcode;
        public string Hotelcode { get { return _hotelcode; } set { _hotelcode = value; } }
        [DataMember] private string _code;
        public string Code { get { return _code; } set { _code = value; } }
        [DataMember] private string _name;
        public string Name { get { return _name; } set { _name = value; } }
    }
}
