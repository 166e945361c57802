/*
 * Holds one goods-out record: creator, out code, price, time, type, out warehouse, rebate,
 * supplier and department, with operator, remark, and change and delete flags. Every member is a
 * private field marked DataMember, so the contract carries field names, and the public properties
 * only wrap them.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Depot
{
    /// <summary>
    /// A field added without DataMember is left out of the contract, and its property reads its
    /// default value after deserialization.
    /// </summary>
    [DataContract]
    public class TWGoodsOut
    {
        [DataMember] private string _creater;
        public string Creater { get { return _creater; } set { _creater = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _out_code;
        public string OutCode { get { return _out_code; } set { _out_code = value; } }
        [DataMember] private float? _out_price;
        public float? OutPrice { get { return _out_price; } set { _out_price = value; } }
        [DataMember] private DateTime? _out_time;
        public DateTime? OutTime { get { return _out_time; } set { _out_time = value; } }
        [DataMember] private string _out_type;
        public string OutType { get { return _out_type; } set { _out_type = value; } }
        [DataMember] private string _out_warehouse_code;
        public string OutWarehouseCode { get { return _out_warehouse_code; } set { _out_warehouse_code = value; } }
        [DataMember] private int? _rebate;
        public int? Rebate { get { return _rebate; } set { _rebate = value; } }
        [DataMember] private string _supplier_code;
        public string SupplierCode { get { return _supplier_code; } set { _supplier_code = value; } }
        /// <summary>
        /// WhereBegintime and WhereEndtime are set independently of OutTime and of each other, and
        /// the setters accept an end before the begin.
        /// </summary>
        [DataMember] private DateTime? _where_begintime;
        public DateTime? WhereBegintime { get { return _where_begintime; } set { _where_begintime = value; } }
        [DataMember] private DateTime? _where_endtime;
        public DateTime? WhereEndtime { get { return _where_endtime; } set { _where_endtime = value; } }
        [DataMember] private string _dept_code;
        public string DeptCode { get { return _dept_code; } set { _dept_code = value; } }
        /// <summary>
        /// Non-nullable bools are always serialized, and a receiver sees false for IsChanged and
        /// IsDeleted unless a sender set them.
        /// </summary>
        [DataMember] private bool _isChanged;
        public bool IsChanged { get { return _isChanged; } set { _isChanged = value; } }
        [DataMember] private bool _isDeleted;
        public bool IsDeleted { get { return _isDeleted; } set { _isDeleted = value; } }
        [DataMember] private string _operator;
        public string Operator { get { return _operator; } set { _operator = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
    }
}
