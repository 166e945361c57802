/*
 * Holds one unit of measure for goods: an id, a unit code and a unit title, each serialized
 * through its private field.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Depot
{
    [DataContract]
    public class TWGoodsUnit
    {
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _unit_code;
        public string UnitCode { get { return _unit_code; } set { _unit_code = value; } }
        [DataMember] private string _unit_title;
        public string UnitTitle { get { return _unit_title; } set { _unit_title = value; } }
    }
}
