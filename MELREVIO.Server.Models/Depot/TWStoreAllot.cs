/*
 * Holds one allot header with an out warehouse code and an in warehouse code, allot code and time,
 * creator, operator, remark, and change and delete flags. It also has two more DateTime? members
 * named WhereBegintime and WhereEndtime. Every member is serialized through its private field.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Depot
{
    [DataContract]
    public class TWStoreAllot
    {
        [DataMember] private string _creater;
        public string Creater { get { return _creater; } set { _creater = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        /// <summary>
        /// InWareCode and OutWareCode are independent strings. The setters accept the same code for
        /// both, and either one may be null.
        /// </summary>
        [DataMember] private string _in_ware_code;
        public string InWareCode { get { return _in_ware_code; } set { _in_ware_code = value; } }
        [DataMember] private string _out_ware_code;
        public string OutWareCode { get { return _out_ware_code; } set { _out_ware_code = value; } }
        [DataMember] private string _allot_code;
        public string AllotCode { get { return _allot_code; } set { _allot_code = value; } }
        [DataMember] private DateTime? _allot_time;
        public DateTime? AllotTime { get { return _allot_time; } set { _allot_time = value; } }
        /// <summary>
        /// IsChanged and IsDeleted are the only non-nullable members. They are always serialized,
        /// and they read false when a sender leaves them out.
        /// </summary>
        [DataMember] private bool _isChanged;
        public bool IsChanged { get { return _isChanged; } set { _isChanged = value; } }
        [DataMember] private bool _isDeleted;
        public bool IsDeleted { get { return _isDeleted; } set { _isDeleted = value; } }
        [DataMember] private string _operator;
        public string Operator { get { return _operator; } set { _operator = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        /// <summary>
        /// WhereBegintime and WhereEndtime are separate from AllotTime, and the setters accept any
        /// pair, including an end before the begin.
        /// </summary>
        [DataMember] private DateTime? _where_begintime;
        public DateTime? WhereBegintime { get { return _where_begintime; } set { _where_begintime = value; } }
        [DataMember] private DateTime? _where_endtime;
        public DateTime? WhereEndtime { get { return _where_endtime; } set { _where_endtime = value; } }
    }
}
