/*
 * Holds a permission code and name for a hotel code, with an id, as a serializable data contract.
 * Its wire names are the private field names, such as _perm_code.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THPermission
    {
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _perm_code;
        public string PermCode { get { return _perm_code; } set { _perm_code = value; } }
        [DataMember] private string _perm_name;
        public string PermName { get { return _perm_name; } set { _perm_name = value; } }
    }
}
