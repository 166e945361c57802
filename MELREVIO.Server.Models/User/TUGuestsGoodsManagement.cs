/*
 * Holds one guest goods record as a serializable data contract, covering who stored and received
 * an item, when, and for which room and order. Every value sits in a private field marked for
 * serialization behind a pass-through property, so serialized names follow the field names. The
 * last two members hold a date range rather than record data, so the same type also carries search
 * bounds.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.User
{
    [DataContract]
    public class TUGuestsGoodsManagement
    {
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private string _googs_name;
        public string GoogsName { get { return _googs_name; } set { _googs_name = value; } }
        [DataMember] private string _googs_type;
        public string GoogsType { get { return _googs_type; } set { _googs_type = value; } }
        [DataMember] private string _guest_name;
        public string GuestName { get { return _guest_name; } set { _guest_name = value; } }
        /// <summary>
        /// IsReceive is a nullable int rather than a bool, so any integer or null can be stored;
        /// nothing here limits it to particular values.
        /// </summary>
        [DataMember] private int? _is_receive;
        public int? IsReceive { get { return _is_receive; } set { _is_receive = value; } }
        [DataMember] private string _mobile;
        public string Mobile { get { return _mobile; } set { _mobile = value; } }
        [DataMember] private string _order_no;
        public string OrderNo { get { return _order_no; } set { _order_no = value; } }
        [DataMember] private string _receive_operator;
        public string ReceiveOperator { get { return _receive_operator; } set { _receive_operator = value; } }
        [DataMember] private DateTime? _receive_time;
        public DateTime? ReceiveTime { get { return _receive_time; } set { _receive_time = value; } }
        /// <summary>
        /// ReferencePrice is kept as text, so no numeric format is checked on assignment and any
        /// string, including an empty one, is accepted.
        /// </summary>
        [DataMember] private string _reference_price;
        public string ReferencePrice { get { return _reference_price; } set { _reference_price = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        [DataMember] private string _room_no;
        public string RoomNo { get { return _room_no; } set { _room_no = value; } }
        [DataMember] private DateTime? _storage_time;
        public DateTime? StorageTime { get { return _storage_time; } set { _storage_time = value; } }
        [DataMember] private string _store_operator;
        public string StoreOperator { get { return _store_operator; } set { _store_operator = value; } }
        /// <summary>
        /// These range fields are data members like the rest, so the search bounds are serialized
        /// together with the record fields and travel in the same object.
        /// </summary>
        [DataMember] private DateTime? _where_begintime;
        /// <summary>查询条件：寄存时间起（含）</summary>
        public DateTime? WhereBegintime { get { return _where_begintime; } set { _where_begintime = value; } }
        [DataMember] private DateTime? _where_endtime;
        /// <summary>查询条件：寄存时间止（含）</summary>
        public DateTime? WhereEndtime { get { return _where_endtime; } set { _where_endtime = value; } }
    }
}
