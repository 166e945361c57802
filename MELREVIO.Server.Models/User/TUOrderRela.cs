/*
 * Holds one related-order record: links between order numbers, guest and room details, nights,
 * invoice fields, and a set of Where-prefixed dates with a condition string. All members are
 * private fields under [DataMember], so the contract names are the underscored field names,
 * including mixed-case ones such as _where_checkIntime. Properties read and write those fields
 * directly; no value is derived, validated or kept in step with another.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.User
{
    [DataContract]
    public class TUOrderRela
    {
        [DataMember] private DateTime? _create_time;
        public DateTime? CreateTime { get { return _create_time; } set { _create_time = value; } }
        [DataMember] private float? _ff;
        public float? Ff { get { return _ff; } set { _ff = value; } }
        [DataMember] private string _go_why;
        public string GoWhy { get { return _go_why; } set { _go_why = value; } }
        [DataMember] private string _group_mark;
        public string GroupMark { get { return _group_mark; } set { _group_mark = value; } }
        [DataMember] private string _guestsource;
        public string GuestSource { get { return _guestsource; } set { _guestsource = value; } }
        [DataMember] private string _hotelcode;
        public string Hotelcode { get { return _hotelcode; } set { _hotelcode = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _in_state;
        public string InState { get { return _in_state; } set { _in_state = value; } }
        /// <summary>
        /// InvoicCreater, InvoicShift, InvoicState and InvoicTime are set independently, so an
        /// InvoicTime can exist without an InvoicState.
        /// </summary>
        [DataMember] private string _invoic_creater;
        public string InvoicCreater { get { return _invoic_creater; } set { _invoic_creater = value; } }
        [DataMember] private string _invoic_shift;
        public string InvoicShift { get { return _invoic_shift; } set { _invoic_shift = value; } }
        [DataMember] private string _invoic_state;
        public string InvoicState { get { return _invoic_state; } set { _invoic_state = value; } }
        [DataMember] private DateTime? _invoic_time;
        public DateTime? InvoicTime { get { return _invoic_time; } set { _invoic_time = value; } }
        [DataMember] private string _main_mark;
        public string MainMark { get { return _main_mark; } set { _main_mark = value; } }
        [DataMember] private string _name;
        public string Name { get { return _name; } set { _name = value; } }
        /// <summary>
        /// Nights is float? while the order model's Days is int?, so moving a value across needs a
        /// conversion; 2.5 nights becomes 2 when cast to int.
        /// </summary>
        [DataMember] private float? _nights;
        public float? Nights { get { return _nights; } set { _nights = value; } }
        [DataMember] private string _order_no;
        public string OrderNo { get { return _order_no; } set { _order_no = value; } }
        /// <summary>
        /// OrderNo, RelatedOrderNo and RelaCode are plain strings; nothing here checks that
        /// RelatedOrderNo names an existing order or differs from OrderNo.
        /// </summary>
        [DataMember] private string _rela_code;
        public string RelaCode { get { return _rela_code; } set { _rela_code = value; } }
        [DataMember] private string _related_order_no;
        public string RelatedOrderNo { get { return _related_order_no; } set { _related_order_no = value; } }
        [DataMember] private string _roomn;
        public string Roomn { get { return _roomn; } set { _roomn = value; } }
        /// <summary>
        /// StandardType is a string here but short? on the order model, so "3" must be parsed to 3
        /// before it is copied across.
        /// </summary>
        [DataMember] private string _standard_type;
        public string StandardType { get { return _standard_type; } set { _standard_type = value; } }
        /// <summary>
        /// The Where-prefixed dates are independent nullable values with no pairing rule:
        /// WhereOuttime can be set without WhereOuttime2, and nothing checks that one precedes the
        /// other.
        /// </summary>
        [DataMember] private DateTime? _where_begintime;
        public DateTime? WhereBegintime { get { return _where_begintime; } set { _where_begintime = value; } }
        [DataMember] private DateTime? _where_endtime;
        public DateTime? WhereEndtime { get { return _where_endtime; } set { _where_endtime = value; } }
        [DataMember] private DateTime? _where_outtime;
        public DateTime? WhereOuttime { get { return _where_outtime; } set { _where_outtime = value; } }
        [DataMember] private DateTime? _where_outtime2;
        public DateTime? WhereOuttime2 { get { return _where_outtime2; } set { _where_outtime2 = value; } }
        [DataMember] private string _order_type;
        public string OrderType { get { return _order_type; } set { _order_type = value; } }
        [DataMember] private string _standard;
        public string Standard { get { return _standard; } set { _standard = value; } }
        /// <summary>
        /// A mapping that matches names case-sensitively will not pair Markettype here with
        /// MarketType on the order model.
        /// </summary>
        [DataMember] private string _markettype;
        public string Markettype { get { return _markettype; } set { _markettype = value; } }
        [DataMember] private string _third_order_no;
        public string ThirdOrderNo { get { return _third_order_no; } set { _third_order_no = value; } }
        [DataMember] private string _where_condition;
        public string WhereCondition { get { return _where_condition; } set { _where_condition = value; } }
        /// <summary>
        /// WhereCheckIntime and WhereCheckIntime2 keep their mixed casing in both the property and
        /// the field names, so the contract names are _where_checkIntime and _where_checkIntime2.
        /// </summary>
        [DataMember] private DateTime? _where_checkIntime;
        public DateTime? WhereCheckIntime { get { return _where_checkIntime; } set { _where_checkIntime = value; } }
        [DataMember] private DateTime? _where_checkIntime2;
        public DateTime? WhereCheckIntime2 { get { return _where_checkIntime2; } set { _where_checkIntime2 = value; } }
    }
}
