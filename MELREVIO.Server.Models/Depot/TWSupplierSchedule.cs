/*
 * Holds one initial-balance entry for a supplier of a hotel: an initial id kept as a string, the
 * supplier code, the balance and its creation time.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Depot
{
    [DataContract]
    public class TWSupplierSchedule
    {
        [DataMember] private DateTime? _create_time;
        public DateTime? CreateTime { get { return _create_time; } set { _create_time = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private string _initial_id;
        public string InitialId { get { return _initial_id; } set { _initial_id = value; } }
        [DataMember] private string _supplier_code;
        public string SupplierCode { get { return _supplier_code; } set { _supplier_code = value; } }
        /// <summary>
        /// InitialBalance is float? and accepts negative values and null, with no range applied.
        /// </summary>
        [DataMember] private float? _initial_balance;
        public float? InitialBalance { get { return _initial_balance; } set { _initial_balance = value; } }
    }
}
