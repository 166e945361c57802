/*
 * Holds one settlement item for a hotel code as a plain serializable data contract with no logic.
 * The item has a code, a name, a parent and a parent code, a SystemDefault string, three short?
 * flags and an id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THSettlement
    {
        [DataMember] private string _code;
        public string Code { get { return _code; } set { _code = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        /// <summary>
        /// Ischarge, Isjf and Isrefund are short?, not bool, so null, 0 and any other value in
        /// -32768..32767 can arrive. Nothing here maps them to true or false.
        /// </summary>
        [DataMember] private short? _ischarge;
        public short? Ischarge { get { return _ischarge; } set { _ischarge = value; } }
        [DataMember] private short? _isjf;
        public short? Isjf { get { return _isjf; } set { _isjf = value; } }
        [DataMember] private short? _isrefund;
        public short? Isrefund { get { return _isrefund; } set { _isrefund = value; } }
        [DataMember] private string _name;
        public string Name { get { return _name; } set { _name = value; } }
        /// <summary>
        /// Parent and ParentCode are separate strings, and this class does not keep them in step.
        /// </summary>
        [DataMember] private string _parent;
        public string Parent { get { return _parent; } set { _parent = value; } }
        [DataMember] private string _parent_code;
        public string ParentCode { get { return _parent_code; } set { _parent_code = value; } }
        [DataMember] private string _system_default;
        public string SystemDefault { get { return _system_default; } set { _system_default = value; } }
    }
}
