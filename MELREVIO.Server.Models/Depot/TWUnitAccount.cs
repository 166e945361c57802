/*
 * Holds one account entry for a unit: bank code, business type, code, price, supplier code,
 * creator and creation time. It also has two more DateTime? members named WhereBegintime and
 * WhereEndtime. Each is serialized through its private field.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Depot
{
    [DataContract]
    public class TWUnitAccount
    {
        [DataMember] private string _bank_code;
        public string BankCode { get { return _bank_code; } set { _bank_code = value; } }
        [DataMember] private string _business_type;
        public string BusinessType { get { return _business_type; } set { _business_type = value; } }
        [DataMember] private string _code;
        public string Code { get { return _code; } set { _code = value; } }
        [DataMember] private DateTime? _create_time;
        public DateTime? CreateTime { get { return _create_time; } set { _create_time = value; } }
        [DataMember] private string _creater;
        public string Creater { get { return _creater; } set { _creater = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        /// <summary>
        /// Price is float?. Assigning a decimal or a double to it needs an explicit cast, which
        /// rounds the value to float precision.
        /// </summary>
        [DataMember] private float? _price;
        public float? Price { get { return _price; } set { _price = value; } }
        [DataMember] private string _supplier_code;
        public string SupplierCode { get { return _supplier_code; } set { _supplier_code = value; } }
        /// <summary>
        /// WhereBegintime and WhereEndtime are independent of CreateTime. The setters accept an end
        /// before the begin, or either one null.
        /// </summary>
        [DataMember] private DateTime? _where_begintime;
        public DateTime? WhereBegintime { get { return _where_begintime; } set { _where_begintime = value; } }
        [DataMember] private DateTime? _where_endtime;
        public DateTime? WhereEndtime { get { return _where_endtime; } set { _where_endtime = value; } }
    }
}
