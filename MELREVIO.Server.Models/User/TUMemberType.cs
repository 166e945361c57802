/*
 * Describes one member type of a hotel, with its codes, card cost, level and flags for overdraw
 * and recharge, as a data contract over private fields. Values pass through the properties
 * untouched, and nothing links TypeCode, TypeName and Name to each other.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.User
{
    [DataContract]
    public class TUMemberType
    {
        [DataMember] private string _name;
        public string Name { get { return _name; } set { _name = value; } }
        /// <summary>
        /// AccruleCode and LinkCode are plain strings; no lookup happens here, so an unknown code
        /// is stored as given.
        /// </summary>
        [DataMember] private string _accrule_code;
        public string AccruleCode { get { return _accrule_code; } set { _accrule_code = value; } }
        [DataMember] private float? _card_cost;
        public float? CardCost { get { return _card_cost; } set { _card_cost = value; } }
        [DataMember] private string _checkin_standard;
        public string CheckinStandard { get { return _checkin_standard; } set { _checkin_standard = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        /// <summary>
        /// Integral, Level, OutTime, ReserveTime and SystemDefault are strings, not numbers or
        /// times, so any ordering or comparison on them is textual: "10" sorts before "9".
        /// </summary>
        [DataMember] private string _integral;
        public string Integral { get { return _integral; } set { _integral = value; } }
        [DataMember] private string _level;
        public string Level { get { return _level; } set { _level = value; } }
        [DataMember] private string _link_code;
        public string LinkCode { get { return _link_code; } set { _link_code = value; } }
        [DataMember] private string _out_time;
        public string OutTime { get { return _out_time; } set { _out_time = value; } }
        /// <summary>
        /// Overdraw and Recharge are short?, so null stays distinct from 0.
        /// </summary>
        [DataMember] private short? _overdraw;
        public short? Overdraw { get { return _overdraw; } set { _overdraw = value; } }
        [DataMember] private short? _recharge;
        public short? Recharge { get { return _recharge; } set { _recharge = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        [DataMember] private string _reserve_time;
        public string ReserveTime { get { return _reserve_time; } set { _reserve_time = value; } }
        [DataMember] private string _system_default;
        public string SystemDefault { get { return _system_default; } set { _system_default = value; } }
        [DataMember] private string _type_code;
        public string TypeCode { get { return _type_code; } set { _type_code = value; } }
        [DataMember] private string _type_name;
        public string TypeName { get { return _type_name; } set { _type_name = value; } }
    }
}
