/*
 * Holds one shift record for a hotel: start and end times, a creator, a number and a large set of
 * float? money amounts grouped by prefix. The acc_ and cash_ groups each have the same 34 suffixes
 * in the same order. The s_ and y_ groups each have six members: nextshift, onshift and shift,
 * each split into bank and cash. No member is computed from another, so every total, such as
 * AccBankSum, is stored exactly as the payload or caller gives it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    /// <summary>
    /// Without an Order set, the data contract serializer writes members in ordinal order of their
    /// field names, not in the order declared here. The two capitalised _Where fields therefore
    /// come first, because W sorts before every lowercase letter, and the rest follow
    /// alphabetically.
    /// </summary>
    [DataContract]
    public class THShift
    {
        /// <summary>
        /// Every amount is a single-precision float?, which keeps about seven significant digits.
        /// For example, 1234567.89 is stored as 1234567.875, so totals built from these fields can
        /// differ from the exact decimal sum in the last cents.
        /// </summary>
        [DataMember] private float? _acc_ali_pay;
        public float? AccAliPay { get { return _acc_ali_pay; } set { _acc_ali_pay = value; } }
        /// <summary>
        /// C# lifted arithmetic on float? gives null when either side is null. AccBankColl of 100
        /// plus a null AccBankOut is null, not 100, so null and 0 must be told apart before adding
        /// these members.
        /// </summary>
        [DataMember] private float? _acc_bank_coll;
        public float? AccBankColl { get { return _acc_bank_coll; } set { _acc_bank_coll = value; } }
        [DataMember] private float? _acc_bank_out;
        public float? AccBankOut { get { return _acc_bank_out; } set { _acc_bank_out = value; } }
        /// <summary>
        /// AccBankSum is not derived from AccBankColl and AccBankOut here. The three are set
        /// independently, and nothing checks that they agree.
        /// </summary>
        [DataMember] private float? _acc_bank_sum;
        public float? AccBankSum { get { return _acc_bank_sum; } set { _acc_bank_sum = value; } }
        [DataMember] private float? _acc_bed;
        public float? AccBed { get { return _acc_bed; } set { _acc_bed = value; } }
        [DataMember] private float? _acc_cash_coll;
        public float? AccCashColl { get { return _acc_cash_coll; } set { _acc_cash_coll = value; } }
        [DataMember] private float? _acc_cash_out;
        public float? AccCashOut { get { return _acc_cash_out; } set { _acc_cash_out = value; } }
        [DataMember] private float? _acc_cash_sum;
        public float? AccCashSum { get { return _acc_cash_sum; } set { _acc_cash_sum = value; } }
        [DataMember] private float? _acc_check;
        public float? AccCheck { get { return _acc_check; } set { _acc_check = value; } }
        [DataMember] private float? _acc_compensation;
        public float? AccCompensation { get { return _acc_compensation; } set { _acc_compensation = value; } }
        [DataMember] private float? _acc_consump_other;
        public float? AccConsumpOther { get { return _acc_consump_other; } set { _acc_consump_other = value; } }
        [DataMember] private float? _acc_cy;
        public float? AccCy { get { return _acc_cy; } set { _acc_cy = value; } }
        [DataMember] private float? _acc_discount;
        public float? AccDiscount { get { return _acc_discount; } set { _acc_discount = value; } }
        [DataMember] private float? _acc_free;
        public float? AccFree { get { return _acc_free; } set { _acc_free = value; } }
        [DataMember] private float? _acc_full;
        public float? AccFull { get { return _acc_full; } set { _acc_full = value; } }
        [DataMember] private float? _acc_group;
        public float? AccGroup { get { return _acc_group; } set { _acc_group = value; } }
        /// <summary>
        /// Five acc_ members end in _sum: bank_sum, cash_sum, gua_sum, room_sum and shop_sum. The
        /// cash_ group has the same five, and each is a stored value that changing another member
        /// does not update.
        /// </summary>
        [DataMember] private float? _acc_gua_sum;
        public float? AccGuaSum { get { return _acc_gua_sum; } set { _acc_gua_sum = value; } }
        [DataMember] private float? _acc_half;
        public float? AccHalf { get { return _acc_half; } set { _acc_half = value; } }
        [DataMember] private float? _acc_hour;
        public float? AccHour { get { return _acc_hour; } set { _acc_hour = value; } }
        [DataMember] private float? _acc_kl;
        public float? AccKl { get { return _acc_kl; } set { _acc_kl = value; } }
        [DataMember] private float? _acc_medi;
        public float? AccMedi { get { return _acc_medi; } set { _acc_medi = value; } }
        [DataMember] private float? _acc_meet;
        public float? AccMeet { get { return _acc_meet; } set { _acc_meet = value; } }
        [DataMember] private float? _acc_member;
        public float? AccMember { get { return _acc_member; } set { _acc_member = value; } }
        [DataMember] private float? _acc_member_pay;
        public float? AccMemberPay { get { return _acc_member_pay; } set { _acc_member_pay = value; } }
        [DataMember] private float? _acc_other;
        public float? AccOther { get { return _acc_other; } set { _acc_other = value; } }
        [DataMember] private float? _acc_paid;
        public float? AccPaid { get { return _acc_paid; } set { _acc_paid = value; } }
        [DataMember] private float? _acc_phone;
        public float? AccPhone { get { return _acc_phone; } set { _acc_phone = value; } }
        [DataMember] private float? _acc_room_sum;
        public float? AccRoomSum { get { return _acc_room_sum; } set { _acc_room_sum = value; } }
        [DataMember] private float? _acc_securities;
        public float? AccSecurities { get { return _acc_securities; } set { _acc_securities = value; } }
        [DataMember] private float? _acc_shop;
        public float? AccShop { get { return _acc_shop; } set { _acc_shop = value; } }
        [DataMember] private float? _acc_shop_sum;
        public float? AccShopSum { get { return _acc_shop_sum; } set { _acc_shop_sum = value; } }
        [DataMember] private float? _acc_third_party;
        public float? AccThirdParty { get { return _acc_third_party; } set { _acc_third_party = value; } }
        [DataMember] private float? _acc_unit;
        public float? AccUnit { get { return _acc_unit; } set { _acc_unit = value; } }
        [DataMember] private float? _acc_wxin_pay;
        public float? AccWxinPay { get { return _acc_wxin_pay; } set { _acc_wxin_pay = value; } }
        /// <summary>
        /// The cash_ group repeats the acc_ suffixes one for one. To keep the two lists parallel,
        /// as they are now, a suffix added to one group needs its twin field and property in the
        /// other.
        /// </summary>
        [DataMember] private float? _cash_ali_pay;
        public float? CashAliPay { get { return _cash_ali_pay; } set { _cash_ali_pay = value; } }
        [DataMember] private float? _cash_bank_coll;
        public float? CashBankColl { get { return _cash_bank_coll; } set { _cash_bank_coll = value; } }
        [DataMember] private float? _cash_bank_out;
        public float? CashBankOut { get { return _cash_bank_out; } set { _cash_bank_out = value; } }
        [DataMember] private float? _cash_bank_sum;
        public float? CashBankSum { get { return _cash_bank_sum; } set { _cash_bank_sum = value; } }
        [DataMember] private float? _cash_bed;
        public float? CashBed { get { return _cash_bed; } set { _cash_bed = value; } }
        [DataMember] private float? _cash_cash_coll;
        public float? CashCashColl { get { return _cash_cash_coll; } set { _cash_cash_coll = value; } }
        [DataMember] private float? _cash_cash_out;
        public float? CashCashOut { get { return _cash_cash_out; } set { _cash_cash_out = value; } }
        [DataMember] private float? _cash_cash_sum;
        public float? CashCashSum { get { return _cash_cash_sum; } set { _cash_cash_sum = value; } }
        [DataMember] private float? _cash_check;
        public float? CashCheck { get { return _cash_check; } set { _cash_check = value; } }
        [DataMember] private float? _cash_compensation;
        public float? CashCompensation { get { return _cash_compensation; } set { _cash_compensation = value; } }
        [DataMember] private float? _cash_consump_other;
        public float? CashConsumpOther { get { return _cash_consump_other; } set { _cash_consump_other = value; } }
        [DataMember] private float? _cash_cy;
        public float? CashCy { get { return _cash_cy; } set { _cash_cy = value; } }
        [DataMember] private float? _cash_discount;
        public float? CashDiscount { get { return _cash_discount; } set { _cash_discount = value; } }
        [DataMember] private float? _cash_free;
        public float? CashFree { get { return _cash_free; } set { _cash_free = value; } }
        [DataMember] private float? _cash_full;
        public float? CashFull { get { return _cash_full; } set { _cash_full = value; } }
        [DataMember] private float? _cash_group;
        public float? CashGroup { get { return _cash_group; } set { _cash_group = value; } }
        [DataMember] private float? _cash_gua_sum;
        public float? CashGuaSum { get { return _cash_gua_sum; } set { _cash_gua_sum = value; } }
        [DataMember] private float? _cash_half;
        public float? CashHalf { get { return _cash_half; } set { _cash_half = value; } }
        [DataMember] private float? _cash_hour;
        public float? CashHour { get { return _cash_hour; } set { _cash_hour = value; } }
        [DataMember] private float? _cash_kl;
        public float? CashKl { get { return _cash_kl; } set { _cash_kl = value; } }
        [DataMember] private float? _cash_medi;
        public float? CashMedi { get { return _cash_medi; } set { _cash_medi = value; } }
        [DataMember] private float? _cash_meet;
        public float? CashMeet { get { return _cash_meet; } set { _cash_meet = value; } }
        [DataMember] private float? _cash_member;
        public float? CashMember { get { return _cash_member; } set { _cash_member = value; } }
        [DataMember] private float? _cash_member_pay;
        public float? CashMemberPay { get { return _cash_member_pay; } set { _cash_member_pay = value; } }
        [DataMember] private float? _cash_other;
        public float? CashOther { get { return _cash_other; } set { _cash_other = value; } }
        [DataMember] private float? _cash_paid;
        public float? CashPaid { get { return _cash_paid; } set { _cash_paid = value; } }
        [DataMember] private float? _cash_phone;
        public float? CashPhone { get { return _cash_phone; } set { _cash_phone = value; } }
        [DataMember] private float? _cash_room_sum;
        public float? CashRoomSum { get { return _cash_room_sum; } set { _cash_room_sum = value; } }
        [DataMember] private float? _cash_securities;
        public float? CashSecurities { get { return _cash_securities; } set { _cash_securities = value; } }
        [DataMember] private float? _cash_shop;
        public float? CashShop { get { return _cash_shop; } set { _cash_shop = value; } }
        [DataMember] private float? _cash_shop_sum;
        public float? CashShopSum { get { return _cash_shop_sum; } set { _cash_shop_sum = value; } }
        [DataMember] private float? _cash_third_party;
        public float? CashThirdParty { get { return _cash_third_party; } set { _cash_third_party = value; } }
        [DataMember] private float? _cash_unit;
        public float? CashUnit { get { return _cash_unit; } set { _cash_unit = value; } }
        [DataMember] private float? _cash_wxin_pay;
        public float? CashWxinPay { get { return _cash_wxin_pay; } set { _cash_wxin_pay = value; } }
        /// <summary>
        /// The member is _creator, whereas THMessage, THRole, THRolePerm and THStandard use
        /// _creater. Code that copies between these types must therefore map the two names by hand.
        /// </summary>
        [DataMember] private string _creator;
        public string Creator { get { return _creator; } set { _creator = value; } }
        /// <summary>
        /// Endtime and Starttime may each be null on its own, and nothing checks that Endtime
        /// follows Starttime. Null members are still written out, as nil elements or JSON null,
        /// because EmitDefaultValue is left at its default of true.
        /// </summary>
        [DataMember] private DateTime? _endtime;
        public DateTime? Endtime { get { return _endtime; } set { _endtime = value; } }
        /// <summary>
        /// HandinBank and HandinCash, like the other bank and cash pairs in this class, are kept as
        /// two separate amounts, with no combined total.
        /// </summary>
        [DataMember] private float? _handin_bank;
        public float? HandinBank { get { return _handin_bank; } set { _handin_bank = value; } }
        [DataMember] private float? _handin_cash;
        public float? HandinCash { get { return _handin_cash; } set { _handin_cash = value; } }
        /// <summary>
        /// The wire name is _hotelcode, with no inner underscore, unlike the _hotel_code used by
        /// most types here. THSysHz uses the same spelling as this class.
        /// </summary>
        [DataMember] private string _hotelcode;
        public string Hotelcode { get { return _hotelcode; } set { _hotelcode = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        /// <summary>
        /// The three memberpay_ amounts, bank, cash and present, are separate members, and no total
        /// of them is kept in this class.
        /// </summary>
        [DataMember] private float? _memberpay_bank;
        public float? MemberpayBank { get { return _memberpay_bank; } set { _memberpay_bank = value; } }
        [DataMember] private float? _memberpay_cash;
        public float? MemberpayCash { get { return _memberpay_cash; } set { _memberpay_cash = value; } }
        [DataMember] private float? _memberpay_present;
        public float? MemberpayPresent { get { return _memberpay_present; } set { _memberpay_present = value; } }
        /// <summary>
        /// No is a string, so shift numbers compare as text, where "10" sorts before "9".
        /// </summary>
        [DataMember] private string _no;
        public string No { get { return _no; } set { _no = value; } }
        /// <summary>
        /// PreAuthorization is a single amount with no bank or cash split.
        /// </summary>
        [DataMember] private float? _pre_authorization;
        public float? PreAuthorization { get { return _pre_authorization; } set { _pre_authorization = value; } }
        /// <summary>
        /// The s_ group holds nextshift, onshift and shift amounts, each split into bank and cash.
        /// The y_ group below has the same six suffixes, so the two groups line up member for
        /// member.
        /// </summary>
        [DataMember] private float? _s_nextshift_bank;
        public float? SNextshiftBank { get { return _s_nextshift_bank; } set { _s_nextshift_bank = value; } }
        [DataMember] private float? _s_nextshift_cash;
        public float? SNextshiftCash { get { return _s_nextshift_cash; } set { _s_nextshift_cash = value; } }
        [DataMember] private float? _s_onshift_bank;
        public float? SOnshiftBank { get { return _s_onshift_bank; } set { _s_onshift_bank = value; } }
        [DataMember] private float? _s_onshift_cash;
        public float? SOnshiftCash { get { return _s_onshift_cash; } set { _s_onshift_cash = value; } }
        [DataMember] private float? _s_shift_bank;
        public float? SShiftBank { get { return _s_shift_bank; } set { _s_shift_bank = value; } }
        [DataMember] private float? _s_shift_cash;
        public float? SShiftCash { get { return _s_shift_cash; } set { _s_shift_cash = value; } }
        [DataMember] private DateTime? _starttime;
        public DateTime? Starttime { get { return _starttime; } set { _starttime = value; } }
        /// <summary>
        /// Whether is an int? with no range enforced, so any int value or null is accepted.
        /// </summary>
        [DataMember] private int? _whether;
        public int? Whether { get { return _whether; } set { _whether = value; } }
        [DataMember] private float? _y_nextshift_bank;
        public float? YNextshiftBank { get { return _y_nextshift_bank; } set { _y_nextshift_bank = value; } }
        [DataMember] private float? _y_nextshift_cash;
        public float? YNextshiftCash { get { return _y_nextshift_cash; } set { _y_nextshift_cash = value; } }
        [DataMember] private float? _y_onshift_bank;
        public float? YOnshiftBank { get { return _y_onshift_bank; } set { _y_onshift_bank = value; } }
        [DataMember] private float? _y_onshift_cash;
        public float? YOnshiftCash { get { return _y_onshift_cash; } set { _y_onshift_cash = value; } }
        /// <summary>
        /// YShiftBank and YShiftCash are plain stored values, and nothing here computes them from
        /// the YOnshift or YNextshift members.
        /// </summary>
        [DataMember] private float? _y_shift_bank;
        public float? YShiftBank { get { return _y_shift_bank; } set { _y_shift_bank = value; } }
        [DataMember] private float? _y_shift_cash;
        public float? YShiftCash { get { return _y_shift_cash; } set { _y_shift_cash = value; } }
        /// <summary>
        /// WhereBeginTime and WhereEndTime are data members like the rest, so they are serialized
        /// with every shift. Their capitalised field names make their wire names _WhereBeginTime
        /// and _WhereEndTime.
        /// </summary>
        [DataMember] private DateTime? _WhereBeginTime;
        public DateTime? WhereBeginTime { get { return _WhereBeginTime; } set { _WhereBeginTime = value; } }
        [DataMember] private DateTime? _WhereEndTime;
        public DateTime? WhereEndTime { get { return _WhereEndTime; } set { _WhereEndTime = value; } }
    }
}
