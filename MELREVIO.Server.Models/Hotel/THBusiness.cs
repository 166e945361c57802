/*
 * Holds one business period's summary figures for a hotel. These cover room counts, revenue by fee
 * type, payments by channel, receivable recoveries and stage amounts, keyed by hotel code,
 * business date and start and end times. It is a flat WCF data contract in which the serializer
 * maps the private field names, not the property names. Every figure is a nullable float, so a
 * member absent from the input deserializes as null rather than zero. No property computes or
 * checks anything, so any totals or balances must be worked out by the code that fills or reads
 * the object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    /// <summary>
    /// No member sets Order, so the data contract serializer writes members in alphabetical order
    /// of their field names, whatever order they are declared in.
    /// </summary>
    [DataContract]
    public class THBusiness
    {
        /// <summary>
        /// Amounts are single-precision with about seven significant digits; a value such as
        /// 12345678.9 is stored as 12345679.
        /// </summary>
        [DataMember] private float? _ali_pay;
        public float? AliPay { get { return _ali_pay; } set { _ali_pay = value; } }
        /// <summary>
        /// Room totals are float? rather than integers, so they can hold fractions and need
        /// rounding or casting wherever a whole number is expected.
        /// </summary>
        [DataMember] private float? _all_room_total;
        public float? AllRoomTotal { get { return _all_room_total; } set { _all_room_total = value; } }
        [DataMember] private float? _available_room_total;
        public float? AvailableRoomTotal { get { return _available_room_total; } set { _available_room_total = value; } }
        /// <summary>
        /// Each fee member is its own storage slot, and no property derives one from another, so
        /// changing one never updates a total elsewhere.
        /// </summary>
        [DataMember] private float? _bathroom_fee;
        public float? BathroomFee { get { return _bathroom_fee; } set { _bathroom_fee = value; } }
        /// <summary>
        /// The business date and the start and end date-times are independent nullable values;
        /// nothing checks that start precedes end or that the date falls between them.
        /// </summary>
        [DataMember] private DateTime? _business_date;
        public DateTime? BusinessDate { get { return _business_date; } set { _business_date = value; } }
        [DataMember] private DateTime? _business_end_datetime;
        public DateTime? BusinessEndDatetime { get { return _business_end_datetime; } set { _business_end_datetime = value; } }
        [DataMember] private DateTime? _business_start_datetime;
        public DateTime? BusinessStartDatetime { get { return _business_start_datetime; } set { _business_start_datetime = value; } }
        [DataMember] private float? _catering_fee;
        public float? CateringFee { get { return _catering_fee; } set { _catering_fee = value; } }
        [DataMember] private float? _commission;
        public float? Commission { get { return _commission; } set { _commission = value; } }
        [DataMember] private float? _damages_fee;
        public float? DamagesFee { get { return _damages_fee; } set { _damages_fee = value; } }
        [DataMember] private float? _discount_room_fee;
        public float? DiscountRoomFee { get { return _discount_room_fee; } set { _discount_room_fee = value; } }
        [DataMember] private float? _extra_room_fee;
        public float? ExtraRoomFee { get { return _extra_room_fee; } set { _extra_room_fee = value; } }
        [DataMember] private float? _full_room_fee;
        public float? FullRoomFee { get { return _full_room_fee; } set { _full_room_fee = value; } }
        [DataMember] private float? _half_room_fee;
        public float? HalfRoomFee { get { return _half_room_fee; } set { _half_room_fee = value; } }
        /// <summary>
        /// HotelCode is the only string member; null and an empty string stay distinct because no
        /// setter normalizes them.
        /// </summary>
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private float? _hour_room_fee;
        public float? HourRoomFee { get { return _hour_room_fee; } set { _hour_room_fee = value; } }
        /// <summary>
        /// Id is nullable, so a record can exist without an identifier.
        /// </summary>
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private float? _meeting_fee;
        public float? MeetingFee { get { return _meeting_fee; } set { _meeting_fee = value; } }
        [DataMember] private float? _member_card;
        public float? MemberCard { get { return _member_card; } set { _member_card = value; } }
        [DataMember] private float? _member_cash;
        public float? MemberCash { get { return _member_cash; } set { _member_cash = value; } }
        [DataMember] private float? _member_count;
        public float? MemberCount { get { return _member_count; } set { _member_count = value; } }
        [DataMember] private float? _member_present;
        public float? MemberPresent { get { return _member_present; } set { _member_present = value; } }
        [DataMember] private float? _minbar_fee;
        public float? MinbarFee { get { return _minbar_fee; } set { _minbar_fee = value; } }
        [DataMember] private float? _others_fee;
        public float? OthersFee { get { return _others_fee; } set { _others_fee = value; } }
        [DataMember] private float? _private_room_total;
        public float? PrivateRoomTotal { get { return _private_room_total; } set { _private_room_total = value; } }
        /// <summary>
        /// The seven ReceivableRecovery members share a prefix and differ only by suffix. The class
        /// stores no total of them, so any sum is computed by the reader, which must decide how to
        /// treat null entries.
        /// </summary>
        [DataMember] private float? _receivable_recovery_advance;
        public float? ReceivableRecoveryAdvance { get { return _receivable_recovery_advance; } set { _receivable_recovery_advance = value; } }
        [DataMember] private float? _receivable_recovery_ali;
        public float? ReceivableRecoveryAli { get { return _receivable_recovery_ali; } set { _receivable_recovery_ali = value; } }
        [DataMember] private float? _receivable_recovery_card;
        public float? ReceivableRecoveryCard { get { return _receivable_recovery_card; } set { _receivable_recovery_card = value; } }
        [DataMember] private float? _receivable_recovery_cash;
        public float? ReceivableRecoveryCash { get { return _receivable_recovery_cash; } set { _receivable_recovery_cash = value; } }
        [DataMember] private float? _receivable_recovery_cheque;
        public float? ReceivableRecoveryCheque { get { return _receivable_recovery_cheque; } set { _receivable_recovery_cheque = value; } }
        [DataMember] private float? _receivable_recovery_we_chat;
        public float? ReceivableRecoveryWeChat { get { return _receivable_recovery_we_chat; } set { _receivable_recovery_we_chat = value; } }
        [DataMember] private float? _receivable_recovery_zdy;
        public float? ReceivableRecoveryZDY { get { return _receivable_recovery_zdy; } set { _receivable_recovery_zdy = value; } }
        [DataMember] private float? _repair_room_total;
        public float? RepairRoomTotal { get { return _repair_room_total; } set { _repair_room_total = value; } }
        [DataMember] private float? _rich_fee;
        public float? RichFee { get { return _rich_fee; } set { _rich_fee = value; } }
        /// <summary>
        /// The nine Stage members form another prefixed group with no stored total. A reader adding
        /// them must handle null, because C# lifted arithmetic makes null plus any number yield
        /// null.
        /// </summary>
        [DataMember] private float? _stage_card;
        public float? StageCard { get { return _stage_card; } set { _stage_card = value; } }
        [DataMember] private float? _stage_cash;
        public float? StageCash { get { return _stage_cash; } set { _stage_cash = value; } }
        [DataMember] private float? _stage_cheque;
        public float? StageCheque { get { return _stage_cheque; } set { _stage_cheque = value; } }
        [DataMember] private float? _stage_free;
        public float? StageFree { get { return _stage_free; } set { _stage_free = value; } }
        [DataMember] private float? _stage_ledge;
        public float? StageLedge { get { return _stage_ledge; } set { _stage_ledge = value; } }
        [DataMember] private float? _stage_member_card;
        public float? StageMemberCard { get { return _stage_member_card; } set { _stage_member_card = value; } }
        [DataMember] private float? _stage_old_balance;
        public float? StageOldBalance { get { return _stage_old_balance; } set { _stage_old_balance = value; } }
        [DataMember] private float? _stage_others;
        public float? StageOthers { get { return _stage_others; } set { _stage_others = value; } }
        [DataMember] private float? _stage_voucher;
        public float? StageVoucher { get { return _stage_voucher; } set { _stage_voucher = value; } }
        [DataMember] private float? _team_room_total;
        public float? TeamRoomTotal { get { return _team_room_total; } set { _team_room_total = value; } }
        [DataMember] private float? _tel_fee;
        public float? TelFee { get { return _tel_fee; } set { _tel_fee = value; } }
        [DataMember] private float? _third_consume;
        public float? ThirdConsume { get { return _third_consume; } set { _third_consume = value; } }
        /// <summary>
        /// The TurnReceivables pair and the three UnitMedi members are two more prefixed groups,
        /// kept side by side with no link between them beyond their names.
        /// </summary>
        [DataMember] private float? _turn_receivables_medi;
        public float? TurnReceivablesMedi { get { return _turn_receivables_medi; } set { _turn_receivables_medi = value; } }
        [DataMember] private float? _turn_receivables_unit;
        public float? TurnReceivablesUnit { get { return _turn_receivables_unit; } set { _turn_receivables_unit = value; } }
        [DataMember] private float? _unit_medi_card;
        public float? UnitMediCard { get { return _unit_medi_card; } set { _unit_medi_card = value; } }
        [DataMember] private float? _unit_medi_cash;
        public float? UnitMediCash { get { return _unit_medi_cash; } set { _unit_medi_cash = value; } }
        [DataMember] private float? _unit_medi_cheque;
        public float? UnitMediCheque { get { return _unit_medi_cheque; } set { _unit_medi_cheque = value; } }
        /// <summary>
        /// WeChatPay and AliPay are separate top-level figures, distinct from
        /// ReceivableRecoveryWeChat and ReceivableRecoveryAli; the class does not relate them.
        /// </summary>
        [DataMember] private float? _we_chat_pay;
        public float? WeChatPay { get { return _we_chat_pay; } set { _we_chat_pay = value; } }
    }
}
