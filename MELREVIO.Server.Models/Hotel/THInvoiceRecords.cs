/*
 * Data contract for an invoice record at a hotel, linked by order, room and a relation code. It
 * holds consume and invoice amounts, tax, type, number, operator, remark and time. All members are
 * nullable fields behind pass-through properties.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THInvoiceRecords
    {
        /// <summary>
        /// ConsumeAmount and InvoiceAmount are separate float? values, and nothing ties either one
        /// to the other or to InvoiceTax. An invoice for less than the consumed amount is therefore
        /// representable.
        /// </summary>
        [DataMember] private float? _consume_amount;
        public float? ConsumeAmount { get { return _consume_amount; } set { _consume_amount = value; } }
        [DataMember] private string _guest_name;
        public string GuestName { get { return _guest_name; } set { _guest_name = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private float? _invoice_amount;
        public float? InvoiceAmount { get { return _invoice_amount; } set { _invoice_amount = value; } }
        [DataMember] private DateTime? _invoice_datetime;
        public DateTime? InvoiceDatetime { get { return _invoice_datetime; } set { _invoice_datetime = value; } }
        [DataMember] private string _invoice_no;
        public string InvoiceNo { get { return _invoice_no; } set { _invoice_no = value; } }
        [DataMember] private string _invoice_operator;
        public string InvoiceOperator { get { return _invoice_operator; } set { _invoice_operator = value; } }
        [DataMember] private string _invoice_remark;
        public string InvoiceRemark { get { return _invoice_remark; } set { _invoice_remark = value; } }
        // 查询条件：开票时间区间（发票查询）
        [DataMember] private DateTime? _invoice_begin_datetime;
        /// <summary>
        /// Both bounds are nullable and independent: either can be left null, and nothing checks
        /// that the begin time precedes the end time. They belong to the same data contract as the
        /// record fields, so they are serialized with every instance.
        /// </summary>
        public DateTime? InvoiceBeginDatetime { get { return _invoice_begin_datetime; } set { _invoice_begin_datetime = value; } }
        [DataMember] private DateTime? _invoice_end_datetime;
        public DateTime? InvoiceEndDatetime { get { return _invoice_end_datetime; } set { _invoice_end_datetime = value; } }
        [DataMember] private float? _invoice_tax;
        public float? InvoiceTax { get { return _invoice_tax; } set { _invoice_tax = value; } }
        [DataMember] private string _invoice_type;
        public string InvoiceType { get { return _invoice_type; } set { _invoice_type = value; } }
        [DataMember] private string _order_no;
        public string OrderNo { get { return _order_no; } set { _order_no = value; } }
        [DataMember] private string _rela_code;
        public string RelaCode { get { return _rela_code; } set { _rela_code = value; } }
        [DataMember] private string _room_no;
        public string RoomNo { get { return _room_no; } set { _room_no = value; } }
    }
}
