/*
 * Holds one loss-or-overflow voucher header: voucher code, type and time, warehouse code and
 * title, operator and remark, with change and delete flags. It also has two more DateTime? members
 * named WhereBegintime and WhereEndtime. All members are serialized through their private fields.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Depot
{
    [DataContract]
    public class TWLossOverflow
    {
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        /// <summary>
        /// VoucherType is an int?, and the shown code defines no named values for it, so it holds
        /// raw numbers.
        /// </summary>
        [DataMember] private int? _voucher_type;
        public int? VoucherType { get { return _voucher_type; } set { _voucher_type = value; } }
        [DataMember] private string _warehouse_code;
        public string WarehouseCode { get { return _warehouse_code; } set { _warehouse_code = value; } }
        /// <summary>
        /// IsChanged and IsDeleted default to false when incoming data leaves them out.
        /// </summary>
        [DataMember] private bool _isChanged;
        public bool IsChanged { get { return _isChanged; } set { _isChanged = value; } }
        [DataMember] private bool _isDeleted;
        public bool IsDeleted { get { return _isDeleted; } set { _isDeleted = value; } }
        [DataMember] private string _operator;
        public string Operator { get { return _operator; } set { _operator = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        [DataMember] private string _voucher_code;
        public string VoucherCode { get { return _voucher_code; } set { _voucher_code = value; } }
        [DataMember] private string _warehouse_title;
        public string WarehouseTitle { get { return _warehouse_title; } set { _warehouse_title = value; } }
        [DataMember] private DateTime? _where_begintime;
        public DateTime? WhereBegintime { get { return _where_begintime; } set { _where_begintime = value; } }
        [DataMember] private DateTime? _where_endtime;
        public DateTime? WhereEndtime { get { return _where_endtime; } set { _where_endtime = value; } }
        /// <summary>
        /// VoucherTime is declared last, but the serializer orders members by name. Since
        /// _voucher_time sorts before the _warehouse and _where fields, it is not the last element
        /// on the wire.
        /// </summary>
        [DataMember] private DateTime? _voucher_time;
        public DateTime? VoucherTime { get { return _voucher_time; } set { _voucher_time = value; } }
    }
}
