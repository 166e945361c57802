/*
 * Carries a flat record of codes, amounts, dates and flags between layers as a data contract. The
 * serializer reads and writes the private [DataMember] fields directly. Code uses the matching
 * public properties, which store any value unchecked. Every field is a string or a nullable value,
 * so any part of a record can be missing, and readers must check HasValue before using an amount
 * or date. There is no logic here: amounts are float?, and dates come both as single values and as
 * begin/end pairs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    /// <summary>
    /// No Name or Namespace is set, so the contract name is the class name and the contract
    /// namespace comes from the CLR namespace; renaming or moving the class changes what peers must
    /// send.
    /// </summary>
    [DataContract]
    public class THUnitAccount
    {
        /// <summary>
        /// The wire names are the private field names, such as _acc_attr rather than AccAttr,
        /// because [DataMember] sits on the field; renaming a field breaks stored or exchanged
        /// data, while renaming the property does not.
        /// </summary>
        [DataMember] private string _acc_attr;
        public string AccAttr { get { return _acc_attr; } set { _acc_attr = value; } }
        [DataMember] private string _account_book_code;
        public string AccountBookCode { get { return _account_book_code; } set { _account_book_code = value; } }
        /// <summary>
        /// BeginDate/EndDate and TimeBegin/TimeEnd are independent nullable pairs; nothing here
        /// checks that begin precedes end, so a range filter must handle a null on either side.
        /// </summary>
        [DataMember] private DateTime? _begin_date;
        public DateTime? BeginDate { get { return _begin_date; } set { _begin_date = value; } }
        [DataMember] private string _business_detail;
        public string BusinessDetail { get { return _business_detail; } set { _business_detail = value; } }
        [DataMember] private string _business_type;
        public string BusinessType { get { return _business_type; } set { _business_type = value; } }
        [DataMember] private string _card_no;
        public string CardNo { get { return _card_no; } set { _card_no = value; } }
        [DataMember] private string _class_no;
        public string ClassNo { get { return _class_no; } set { _class_no = value; } }
        [DataMember] private int? _create_type;
        public int? CreateType { get { return _create_type; } set { _create_type = value; } }
        [DataMember] private string _creater;
        public string Creater { get { return _creater; } set { _creater = value; } }
        /// <summary>
        /// float? keeps about seven significant digits: 0.1 is held as 0.100000001, and 1234567.89
        /// comes back as 1234567.875. The same holds for DebitPrice and Money.
        /// </summary>
        [DataMember] private float? _credit_price;
        public float? CreditPrice { get { return _credit_price; } set { _credit_price = value; } }
        [DataMember] private string _custom_acc;
        public string CustomAcc { get { return _custom_acc; } set { _custom_acc = value; } }
        [DataMember] private short? _custom_type;
        public short? CustomType { get { return _custom_type; } set { _custom_type = value; } }
        [DataMember] private float? _debit_price;
        public float? DebitPrice { get { return _debit_price; } set { _debit_price = value; } }
        [DataMember] private DateTime? _end_date;
        public DateTime? EndDate { get { return _end_date; } set { _end_date = value; } }
        [DataMember] private string _flag;
        public string Flag { get { return _flag; } set { _flag = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        /// <summary>
        /// An instance built with new has a null Id until it is set, so code that needs a key must
        /// check HasValue first.
        /// </summary>
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _info;
        public string Info { get { return _info; } set { _info = value; } }
        /// <summary>
        /// IsSettle and Red are short? rather than bool?, so any short value is accepted; this
        /// class gives no meaning to particular numbers.
        /// </summary>
        [DataMember] private short? _is_settle;
        public short? IsSettle { get { return _is_settle; } set { _is_settle = value; } }
        [DataMember] private float? _money;
        public float? Money { get { return _money; } set { _money = value; } }
        [DataMember] private string _order_no;
        public string OrderNo { get { return _order_no; } set { _order_no = value; } }
        [DataMember] private string _payment_type;
        public string PaymentType { get { return _payment_type; } set { _payment_type = value; } }
        [DataMember] private string _receivables_type;
        public string ReceivablesType { get { return _receivables_type; } set { _receivables_type = value; } }
        [DataMember] private short? _red;
        public short? Red { get { return _red; } set { _red = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        [DataMember] private long? _rich_id;
        public long? RichId { get { return _rich_id; } set { _rich_id = value; } }
        [DataMember] private DateTime? _settle_time;
        public DateTime? SettleTime { get { return _settle_time; } set { _settle_time = value; } }
        [DataMember] private string _source;
        public string Source { get { return _source; } set { _source = value; } }
        [DataMember] private string _third;
        public string Third { get { return _third; } set { _third = value; } }
        [DataMember] private DateTime? _time;
        public DateTime? Time { get { return _time; } set { _time = value; } }
        [DataMember] private DateTime? _time_begin;
        public DateTime? TimeBegin { get { return _time_begin; } set { _time_begin = value; } }
        [DataMember] private DateTime? _time_end;
        public DateTime? TimeEnd { get { return _time_end; } set { _time_end = value; } }
        [DataMember] private string _voucher_no;
        public string VoucherNo { get { return _voucher_no; } set { _voucher_no = value; } }
    }
}
