/*
 * Holds one account entry of a hotel with a wide set of optional fields. These include receivable
 * and income amounts, business type and detail, consume and create times, room and order
 * references, payment method, voucher and serial numbers, and several strings named with Like or
 * Where. An entry can also hold another THAccounts in HAccounts_paid and a THUnitAccount, so one
 * entry serializes as a nested graph. Every member is a private field marked DataMember and
 * wrapped by a property with no checks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    /// <summary>
    /// Members are written in ordinal order of their field names. So _acc_attr comes first, and the
    /// nested _h_accounts_paid and _h_unit_account sit between _flag and _hotel_code.
    /// </summary>
    [DataContract]
    public class THAccounts
    {
        [DataMember] private string _acc_attr;
        public string AccAttr { get { return _acc_attr; } set { _acc_attr = value; } }
        [DataMember] private float? _accounts_receivable;
        public float? AccountsReceivable { get { return _accounts_receivable; } set { _accounts_receivable = value; } }
        [DataMember] private string _archives_no;
        public string ArchivesNo { get { return _archives_no; } set { _archives_no = value; } }
        [DataMember] private string _business_detail;
        public string BusinessDetail { get { return _business_detail; } set { _business_detail = value; } }
        /// <summary>
        /// BusinessDetaillike and BusinessTypeLike are separate fields from BusinessDetail and
        /// BusinessType, and setting one never changes the other.
        /// </summary>
        [DataMember] private string _business_detaillike;
        public string BusinessDetaillike { get { return _business_detaillike; } set { _business_detaillike = value; } }
        [DataMember] private string _business_type;
        public string BusinessType { get { return _business_type; } set { _business_type = value; } }
        [DataMember] private string _business_type_like;
        public string BusinessTypeLike { get { return _business_type_like; } set { _business_type_like = value; } }
        /// <summary>
        /// ByTime is a string, not a DateTime, so its format is whatever the sender writes.
        /// </summary>
        [DataMember] private string _by_time;
        public string ByTime { get { return _by_time; } set { _by_time = value; } }
        [DataMember] private string _categorie;
        public string Categorie { get { return _categorie; } set { _categorie = value; } }
        [DataMember] private string _class_no;
        public string ClassNo { get { return _class_no; } set { _class_no = value; } }
        /// <summary>
        /// ConsumeTime and ConsumeTime2 are independent. The setters accept the second before the
        /// first, and either one may be null.
        /// </summary>
        [DataMember] private DateTime? _consume_time;
        public DateTime? ConsumeTime { get { return _consume_time; } set { _consume_time = value; } }
        [DataMember] private DateTime? _consume_time2;
        public DateTime? ConsumeTime2 { get { return _consume_time2; } set { _consume_time2 = value; } }
        [DataMember] private DateTime? _create_time;
        public DateTime? CreateTime { get { return _create_time; } set { _create_time = value; } }
        [DataMember] private string _creater;
        public string Creater { get { return _creater; } set { _creater = value; } }
        [DataMember] private string _custom_acc_no;
        public string CustomAccNo { get { return _custom_acc_no; } set { _custom_acc_no = value; } }
        [DataMember] private string _flag;
        public string Flag { get { return _flag; } set { _flag = value; } }
        /// <summary>
        /// The nested THAccounts is written inside this one, and it may hold another in turn.
        /// Without reference tracking, an entry whose HAccounts_paid leads back to itself or an
        /// ancestor makes the data contract serializer throw.
        /// </summary>
        [DataMember] private THAccounts _h_accounts_paid;
        public THAccounts HAccounts_paid { get { return _h_accounts_paid; } set { _h_accounts_paid = value; } }
        /// <summary>
        /// HUnitAccount is written as a nested element of type THUnitAccount, which the serializer
        /// must be able to handle. A null value is written as a nil element.
        /// </summary>
        [DataMember] private THUnitAccount _h_unit_account;
        public THUnitAccount HUnitAccount { get { return _h_unit_account; } set { _h_unit_account = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        /// <summary>
        /// IncomeAmount, AccountsReceivable and Money are float? and set independently, and the
        /// class derives none of them from another.
        /// </summary>
        [DataMember] private float? _income_amount;
        public float? IncomeAmount { get { return _income_amount; } set { _income_amount = value; } }
        [DataMember] private string _info;
        public string Info { get { return _info; } set { _info = value; } }
        /// <summary>
        /// IsAuto is a string rather than a bool, so its values are whatever the sender uses.
        /// </summary>
        [DataMember] private string _is_auto;
        public string IsAuto { get { return _is_auto; } set { _is_auto = value; } }
        [DataMember] private string _model;
        public string Model { get { return _model; } set { _model = value; } }
        [DataMember] private float? _money;
        public float? Money { get { return _money; } set { _money = value; } }
        [DataMember] private string _name;
        public string Name { get { return _name; } set { _name = value; } }
        [DataMember] private string _no;
        public string No { get { return _no; } set { _no = value; } }
        [DataMember] private string _no_for_team;
        public string NoForTeam { get { return _no_for_team; } set { _no_for_team = value; } }
        /// <summary>
        /// Num is int?, while RoomNightNo is float?. RoomNightNo can therefore be fractional, such
        /// as 0.5, but Num cannot.
        /// </summary>
        [DataMember] private int? _num;
        public int? Num { get { return _num; } set { _num = value; } }
        [DataMember] private string _page;
        public string Page { get { return _page; } set { _page = value; } }
        [DataMember] private string _payment_method;
        public string PaymentMethod { get { return _payment_method; } set { _payment_method = value; } }
        [DataMember] private string _received;
        public string Received { get { return _received; } set { _received = value; } }
        /// <summary>
        /// Red is an int? whose values the shown code does not name.
        /// </summary>
        [DataMember] private int? _red;
        public int? Red { get { return _red; } set { _red = value; } }
        [DataMember] private string _rela_code;
        public string RelaCode { get { return _rela_code; } set { _rela_code = value; } }
        [DataMember] private string _related_order_no;
        public string RelatedOrderNo { get { return _related_order_no; } set { _related_order_no = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        /// <summary>
        /// RichId is a long? like Id, and the class ties the two together in no way.
        /// </summary>
        [DataMember] private long? _rich_id;
        public long? RichId { get { return _rich_id; } set { _rich_id = value; } }
        [DataMember] private string _room_code;
        public string RoomCode { get { return _room_code; } set { _room_code = value; } }
        [DataMember] private float? _room_night_no;
        public float? RoomNightNo { get { return _room_night_no; } set { _room_night_no = value; } }
        [DataMember] private string _room_no;
        public string RoomNo { get { return _room_no; } set { _room_no = value; } }
        [DataMember] private string _serial_no;
        public string SerialNo { get { return _serial_no; } set { _serial_no = value; } }
        [DataMember] private string _source;
        public string Source { get { return _source; } set { _source = value; } }
        [DataMember] private string _voucher_no;
        public string VoucherNo { get { return _voucher_no; } set { _voucher_no = value; } }
        /// <summary>
        /// The field _warehousecode has no underscore between words, so its contract name differs
        /// in form from the _warehouse_code fields in the depot classes.
        /// </summary>
        [DataMember] private string _warehousecode;
        public string WarehouseCode { get { return _warehousecode; } set { _warehousecode = value; } }
        [DataMember] private string _where_goods_title_spell;
        public string WhereGoodsTitleSpell { get { return _where_goods_title_spell; } set { _where_goods_title_spell = value; } }
        [DataMember] private string _where_in_no;
        public string WhereInNo { get { return _where_in_no; } set { _where_in_no = value; } }
    }
}
