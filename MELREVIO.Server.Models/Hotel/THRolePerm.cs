/*
 * Holds one row pairing a role code with a permission code and name for a hotel code. It also
 * carries a parent code, a remark, a user id, a creator and an IsLinkRole flag. RoleCode matches
 * the member name in THRole, and PermCode and PermName match those in THPermission, but nothing
 * here checks the codes against those records.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THRolePerm
    {
        [DataMember] private string _creater;
        public string Creater { get { return _creater; } set { _creater = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private short? _is_link_role;
        public short? IsLinkRole { get { return _is_link_role; } set { _is_link_role = value; } }
        [DataMember] private string _parent_code;
        public string ParentCode { get { return _parent_code; } set { _parent_code = value; } }
        [DataMember] private string _perm_code;
        public string PermCode { get { return _perm_code; } set { _perm_code = value; } }
        [DataMember] private string _perm_name;
        public string PermName { get { return _perm_name; } set { _perm_name = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        /// <summary>
        /// RoleCode and UserId are both optional strings, so a row may carry either one, both or
        /// neither, and this class requires none of them.
        /// </summary>
        [DataMember] private string _role_code;
        public string RoleCode { get { return _role_code; } set { _role_code = value; } }
        [DataMember] private string _user_id;
        public string UserId { get { return _user_id; } set { _user_id = value; } }
    }
}
