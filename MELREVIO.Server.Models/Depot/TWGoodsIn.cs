/*
 * Holds one goods-in record: creator, in code, amount, time, type, rebate, supplier and warehouse,
 * plus two more DateTime? members named WhereBegintime and WhereEndtime. All members are nullable
 * fields serialized through the data contract.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Depot
{
    /// <summary>
    /// No constructor is declared, so the implicit parameterless one applies. The data contract
    /// serializer fills the fields without calling it.
    /// </summary>
    [DataContract]
    public class TWGoodsIn
    {
        [DataMember] private string _creater;
        public string Creater { get { return _creater; } set { _creater = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _in_code;
        public string InCode { get { return _in_code; } set { _in_code = value; } }
        [DataMember] private float? _in_money;
        public float? InMoney { get { return _in_money; } set { _in_money = value; } }
        /// <summary>
        /// A DateTime? keeps its Kind through the data contract, so a local time and a UTC time for
        /// the same instant are written differently.
        /// </summary>
        [DataMember] private DateTime? _in_time;
        public DateTime? InTime { get { return _in_time; } set { _in_time = value; } }
        [DataMember] private string _in_type;
        public string InType { get { return _in_type; } set { _in_type = value; } }
        /// <summary>
        /// Rebate is an int? with no range applied, so any int or null is accepted.
        /// </summary>
        [DataMember] private int? _rebate;
        public int? Rebate { get { return _rebate; } set { _rebate = value; } }
        [DataMember] private string _supplier_code;
        public string SupplierCode { get { return _supplier_code; } set { _supplier_code = value; } }
        [DataMember] private string _warehouse_code;
        public string WarehouseCode { get { return _warehouse_code; } set { _warehouse_code = value; } }
        [DataMember] private DateTime? _where_begintime;
        public DateTime? WhereBegintime { get { return _where_begintime; } set { _where_begintime = value; } }
        [DataMember] private DateTime? _where_endtime;
        public DateTime? WhereEndtime { get { return _where_endtime; } set { _where_endtime = value; } }
    }
}
