/*
 * Holds one constant for a hotel code: a code, name and type, a control type, a parent tab, two
 * string values, three float? amounts, CanMod and IsLink flags, and an id. Values are kept exactly
 * as serialized, and nothing here parses, validates or defaults them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THSysConstant
    {
        [DataMember] private int? _can_mod;
        public int? CanMod { get { return _can_mod; } set { _can_mod = value; } }
        [DataMember] private string _code;
        public string Code { get { return _code; } set { _code = value; } }
        /// <summary>
        /// Consume, Jys and Roomfee are float?, so each keeps about seven significant digits, and
        /// null stays distinct from 0.
        /// </summary>
        [DataMember] private float? _consume;
        public float? Consume { get { return _consume; } set { _consume = value; } }
        [DataMember] private string _control_type;
        public string ControlType { get { return _control_type; } set { _control_type = value; } }
        /// <summary>
        /// FirstValue and SecondValue stay strings whatever ControlType or Type holds, and no
        /// conversion to a number or date is done here.
        /// </summary>
        [DataMember] private string _first_value;
        public string FirstValue { get { return _first_value; } set { _first_value = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        /// <summary>
        /// The field is the camel-case _isLink, so its wire name differs in style from the
        /// underscore names around it and from _islink in THLink.
        /// </summary>
        [DataMember] private int? _isLink;
        public int? IsLink { get { return _isLink; } set { _isLink = value; } }
        [DataMember] private float? _jys;
        public float? Jys { get { return _jys; } set { _jys = value; } }
        [DataMember] private string _name;
        public string Name { get { return _name; } set { _name = value; } }
        [DataMember] private string _parent_tab;
        public string ParentTab { get { return _parent_tab; } set { _parent_tab = value; } }
        [DataMember] private float? _roomfee;
        public float? Roomfee { get { return _roomfee; } set { _roomfee = value; } }
        [DataMember] private string _second_value;
        public string SecondValue { get { return _second_value; } set { _second_value = value; } }
        [DataMember] private string _type;
        public string Type { get { return _type; } set { _type = value; } }
    }
}
