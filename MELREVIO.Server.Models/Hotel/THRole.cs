/*
 * Holds a role for a hotel code, with a role code and name, a creator, an id and an IsLinkRole
 * flag, as a serializable data contract with no logic.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THRole
    {
        [DataMember] private string _creater;
        public string Creater { get { return _creater; } set { _creater = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        /// <summary>
        /// IsLinkRole is short?, the same type as the member of that name in THRolePerm, while
        /// THLink and THSysConstant use int? for their link flags.
        /// </summary>
        [DataMember] private short? _is_link_role;
        public short? IsLinkRole { get { return _is_link_role; } set { _is_link_role = value; } }
        [DataMember] private string _role_code;
        public string RoleCode { get { return _role_code; } set { _role_code = value; } }
        [DataMember] private string _role_name;
        public string RoleName { get { return _role_name; } set { _role_name = value; } }
    }
}
