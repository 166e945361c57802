/*
 * Carries one row of strings and totals for DataContract serialization. Private [DataMember]
 * fields hold the data, and the properties pass it through unchanged.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.User
{
    [DataContract]
    public class UnitPerformanceTotal
    {
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private string _archives_no;
        public string ArchivesNo { get { return _archives_no; } set { _archives_no = value; } }
        [DataMember] private string _name;
        public string Name { get { return _name; } set { _name = value; } }
        [DataMember] private string _contract_no;
        public string ContractNo { get { return _contract_no; } set { _contract_no = value; } }
        [DataMember] private string _user_id;
        public string UserId { get { return _user_id; } set { _user_id = value; } }
        [DataMember] private string _salesman;
        public string Salesman { get { return _salesman; } set { _salesman = value; } }
        /// <summary>
        /// OrderCount is a long? while the amounts are double?, so for every total a null value
        /// stays distinct from 0.
        /// </summary>
        [DataMember] private long? _order_count;
        public long? OrderCount { get { return _order_count; } set { _order_count = value; } }
        [DataMember] private double? _nights;
        public double? Nights { get { return _nights; } set { _nights = value; } }
        [DataMember] private double? _roomcharge;
        public double? Roomcharge { get { return _roomcharge; } set { _roomcharge = value; } }
        [DataMember] private double? _other;
        public double? Other { get { return _other; } set { _other = value; } }
        /// <summary>
        /// Total is stored as given; nothing here adds Nights, Roomcharge or Other into it or
        /// checks that they sum to it.
        /// </summary>
        [DataMember] private double? _total;
        public double? Total { get { return _total; } set { _total = value; } }
    }
}
