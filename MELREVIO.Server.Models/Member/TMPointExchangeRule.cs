/*
 * Describes one exchange rule for an activity as a data contract: points needed, exchange type, a
 * voucher string and its money value, all nullable.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Member
{
    [DataContract]
    public class TMPointExchangeRule
    {
        [DataMember] private long? _activities_id;
        public long? ActivitiesId { get { return _activities_id; } set { _activities_id = value; } }
        [DataMember] private int? _exchange_type;
        public int? ExchangeType { get { return _exchange_type; } set { _exchange_type = value; } }
        [DataMember] private string _giftvoucher;
        public string GiftVoucher { get { return _giftvoucher; } set { _giftvoucher = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        /// <summary>
        /// NeedPoint is int? and VoucherMoney is float?. A rule with a null NeedPoint carries no
        /// required amount at all, so the reader has to choose how to treat it.
        /// </summary>
        [DataMember] private int? _need_point;
        public int? NeedPoint { get { return _need_point; } set { _need_point = value; } }
        [DataMember] private float? _voucher_money;
        public float? VoucherMoney { get { return _voucher_money; } set { _voucher_money = value; } }
    }
}
