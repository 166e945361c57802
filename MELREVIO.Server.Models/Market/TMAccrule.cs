/*
 * Carries one rule record as a data contract: a name, a type string, an optional activity id, a
 * daily amount and a point value, each a string or nullable.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Market
{
    [DataContract]
    public class TMAccrule
    {
        [DataMember] private string _accrulename;
        public string Accrulename { get { return _accrulename; } set { _accrulename = value; } }
        [DataMember] private string _accruletype;
        public string Accruletype { get { return _accruletype; } set { _accruletype = value; } }
        [DataMember] private long? _activities_id;
        public long? ActivitiesId { get { return _activities_id; } set { _activities_id = value; } }
        /// <summary>
        /// Daymoney is double?, but Point is float?, so Point keeps only about seven significant
        /// digits.
        /// </summary>
        [DataMember] private double? _daymoney;
        public double? Daymoney { get { return _daymoney; } set { _daymoney = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private float? _point;
        public float? Point { get { return _point; } set { _point = value; } }
    }
}
