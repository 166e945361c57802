/*
 * Carries one member consumption row as a data contract. Payment is split across BnkcardAccount,
 * CardsAccount, CashAccount and OtherAccount, with room and goods consumption recorded separately
 * and every amount held as double?.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Member
{
    [DataContract]
    public class TMemberCousume
    {
        /// <summary>
        /// double? keeps about fifteen significant digits, unlike the float? Money of the card
        /// consume row. Nothing here checks that the account parts add up to RoomConsume plus
        /// GoodConsume.
        /// </summary>
        [DataMember] private double? _bnkcard_account;
        public double? BnkcardAccount { get { return _bnkcard_account; } set { _bnkcard_account = value; } }
        [DataMember] private string _card_no;
        public string CardNo { get { return _card_no; } set { _card_no = value; } }
        [DataMember] private double? _cards_account;
        public double? CardsAccount { get { return _cards_account; } set { _cards_account = value; } }
        [DataMember] private double? _cash_account;
        public double? CashAccount { get { return _cash_account; } set { _cash_account = value; } }
        [DataMember] private string _consume_name;
        public string ConsumeName { get { return _consume_name; } set { _consume_name = value; } }
        [DataMember] private DateTime? _consume_time;
        public DateTime? ConsumeTime { get { return _consume_time; } set { _consume_time = value; } }
        [DataMember] private double? _good_consume;
        public double? GoodConsume { get { return _good_consume; } set { _good_consume = value; } }
        [DataMember] private string _hotel_name;
        public string HotelName { get { return _hotel_name; } set { _hotel_name = value; } }
        [DataMember] private string _member_type_code;
        public string MemberTypeCode { get { return _member_type_code; } set { _member_type_code = value; } }
        [DataMember] private string _order_no;
        public string OrderNo { get { return _order_no; } set { _order_no = value; } }
        [DataMember] private double? _other_account;
        public double? OtherAccount { get { return _other_account; } set { _other_account = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        /// <summary>
        /// A null amount is distinct from 0. Summing with ?? 0 treats missing parts as zero, so
        /// CashAccount 100 and CardsAccount null total 100.
        /// </summary>
        [DataMember] private double? _room_consume;
        public double? RoomConsume { get { return _room_consume; } set { _room_consume = value; } }
        [DataMember] private string _room_no;
        public string RoomNo { get { return _room_no; } set { _room_no = value; } }
    }
}
