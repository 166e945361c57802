/*
 * Carries one point exchange entry as a data contract: member and card, time, exchange type,
 * points used, a voucher string and a money amount.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Member
{
    [DataContract]
    public class TMPointExchangeLog
    {
        /// <summary>
        /// Source order does not set wire order. With no Order value, the serializer sorts members
        /// by name, so _cardNumber is written first and _usePoint last, whatever order they appear
        /// in here.
        /// </summary>
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _memberId;
        public long? MemberId { get { return _memberId; } set { _memberId = value; } }
        [DataMember] private string _cardNumber;
        public string CardNumber { get { return _cardNumber; } set { _cardNumber = value; } }
        [DataMember] private DateTime? _exchangeTime;
        public DateTime? ExchangeTime { get { return _exchangeTime; } set { _exchangeTime = value; } }
        [DataMember] private int? _exchangeType;
        public int? ExchangeType { get { return _exchangeType; } set { _exchangeType = value; } }
        [DataMember] private string _giftVoucher;
        public string GiftVoucher { get { return _giftVoucher; } set { _giftVoucher = value; } }
        /// <summary>
        /// Money is float?, which holds about seven significant digits, while UsePoint is a
        /// whole-number int?.
        /// </summary>
        [DataMember] private float? _money;
        public float? Money { get { return _money; } set { _money = value; } }
        [DataMember] private string _operator;
        public string Operator { get { return _operator; } set { _operator = value; } }
        [DataMember] private int? _usePoint;
        public int? UsePoint { get { return _usePoint; } set { _usePoint = value; } }
    }
}
