/*
 * Holds one member account of a hotel: card and account numbers, money and point totals, contact
 * and third-party fields, and state codes. All data members are the private fields, so the
 * serialized names are the underscored field names. Properties such as WhereBeginTime (field
 * _where_begintime) or ClassNo (field _classNo) keep those contract names even if the property is
 * renamed. The properties only forward to their fields, so balances and totals are stored as given
 * and never recomputed from one another.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.User
{
    /// <summary>
    /// No member sets IsRequired, so every member is optional when deserializing: a payload
    /// carrying only _card_no yields an object whose other fields are all null.
    /// </summary>
    [DataContract]
    public class TUMember
    {
        [DataMember] private string _acc_no;
        public string AccNo { get { return _acc_no; } set { _acc_no = value; } }
        [DataMember] private string _archives_no;
        public string ArchivesNo { get { return _archives_no; } set { _archives_no = value; } }
        [DataMember] private string _card_no;
        public string CardNo { get { return _card_no; } set { _card_no = value; } }
        /// <summary>
        /// CardNos is a separate string from CardNo; nothing here splits it or keeps it in step
        /// with CardNo, so each must be set on its own.
        /// </summary>
        [DataMember] private string _card_nos;
        public string CardNos { get { return _card_nos; } set { _card_nos = value; } }
        [DataMember] private string _card_serial_no;
        public string CardSerialNo { get { return _card_serial_no; } set { _card_serial_no = value; } }
        /// <summary>
        /// Money members are float?, so a missing amount is null and lifted arithmetic carries it
        /// along: TotalRecharge + Present is null when Present is null, not equal to TotalRecharge.
        /// </summary>
        [DataMember] private float? _consume_money;
        public float? ConsumeMoney { get { return _consume_money; } set { _consume_money = value; } }
        [DataMember] private DateTime? _create_time;
        public DateTime? CreateTime { get { return _create_time; } set { _create_time = value; } }
        [DataMember] private float? _freeze_money;
        public float? FreezeMoney { get { return _freeze_money; } set { _freeze_money = value; } }
        [DataMember] private DateTime? _grant_date;
        public DateTime? GrantDate { get { return _grant_date; } set { _grant_date = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _intr_arch_no;
        public string IntrArchNo { get { return _intr_arch_no; } set { _intr_arch_no = value; } }
        [DataMember] private DateTime? _invalid_date;
        public DateTime? InvalidDate { get { return _invalid_date; } set { _invalid_date = value; } }
        [DataMember] private DateTime? _last_mod_time;
        public DateTime? LastModTime { get { return _last_mod_time; } set { _last_mod_time = value; } }
        [DataMember] private short? _member_state;
        public short? MemberState { get { return _member_state; } set { _member_state = value; } }
        [DataMember] private string _member_type;
        public string MemberType { get { return _member_type; } set { _member_type = value; } }
        [DataMember] private string _name;
        public string Name { get { return _name; } set { _name = value; } }
        [DataMember] private string _open_id;
        public string OpenId { get { return _open_id; } set { _open_id = value; } }
        [DataMember] private float? _overage;
        public float? Overage { get { return _overage; } set { _overage = value; } }
        [DataMember] private float? _overdraw_amount;
        public float? OverdrawAmount { get { return _overdraw_amount; } set { _overdraw_amount = value; } }
        /// <summary>
        /// Password is a data member like any other, so it is included whenever this object is
        /// serialized.
        /// </summary>
        [DataMember] private string _password;
        public string Password { get { return _password; } set { _password = value; } }
        [DataMember] private float? _present;
        public float? Present { get { return _present; } set { _present = value; } }
        /// <summary>
        /// RemainPoint, Thirdscore, TotalExchange and TotalScore are int? counts. TotalScore is not
        /// derived from the others here, so the caller must keep them consistent.
        /// </summary>
        [DataMember] private int? _remain_point;
        public int? RemainPoint { get { return _remain_point; } set { _remain_point = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        [DataMember] private string _salesman;
        public string Salesman { get { return _salesman; } set { _salesman = value; } }
        [DataMember] private string _source;
        public string Source { get { return _source; } set { _source = value; } }
        [DataMember] private string _tel;
        public string Tel { get { return _tel; } set { _tel = value; } }
        /// <summary>
        /// Thirdmoney, Thirdorder and Thirdscore are independent: setting one does not touch the
        /// others, nor Overage or TotalScore.
        /// </summary>
        [DataMember] private float? _thirdmoney;
        public float? Thirdmoney { get { return _thirdmoney; } set { _thirdmoney = value; } }
        [DataMember] private string _thirdorder;
        public string Thirdorder { get { return _thirdorder; } set { _thirdorder = value; } }
        [DataMember] private int? _thirdscore;
        public int? Thirdscore { get { return _thirdscore; } set { _thirdscore = value; } }
        [DataMember] private float? _total_consume;
        public float? TotalConsume { get { return _total_consume; } set { _total_consume = value; } }
        [DataMember] private int? _total_exchange;
        public int? TotalExchange { get { return _total_exchange; } set { _total_exchange = value; } }
        [DataMember] private float? _total_money;
        public float? TotalMoney { get { return _total_money; } set { _total_money = value; } }
        [DataMember] private float? _total_recharge;
        public float? TotalRecharge { get { return _total_recharge; } set { _total_recharge = value; } }
        [DataMember] private int? _total_score;
        public int? TotalScore { get { return _total_score; } set { _total_score = value; } }
        [DataMember] private string _weixin;
        public string Weixin { get { return _weixin; } set { _weixin = value; } }
        /// <summary>
        /// WhereBeginTime and WhereEndtime differ in the casing of "time", so callers must use
        /// WhereEndtime exactly as written. Their contract names are _where_begintime and
        /// _where_endtime.
        /// </summary>
        [DataMember] private DateTime? _where_begintime;
        public DateTime? WhereBeginTime { get { return _where_begintime; } set { _where_begintime = value; } }
        [DataMember] private string _classNo;
        public string ClassNo { get { return _classNo; } set { _classNo = value; } }
        [DataMember] private string _project_name;
        public string ProjectName { get { return _project_name; } set { _project_name = value; } }
        [DataMember] private DateTime? _where_endtime;
        public DateTime? WhereEndtime { get { return _where_endtime; } set { _where_endtime = value; } }
    }
}
