/*
 * Links a role code to a model code within one hotel, with a nullable long id. The four members
 * are serialized under their private field names, such as _role_code, and the properties add no
 * checks.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.User
{
    [DataContract]
    public class RoleModel
    {
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private string _role_code;
        public string RoleCode { get { return _role_code; } set { _role_code = value; } }
        [DataMember] private string _model_code;
        public string ModelCode { get { return _model_code; } set { _model_code = value; } }
    }
}
