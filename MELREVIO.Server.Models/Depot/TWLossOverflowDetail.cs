/*
 * Holds one goods line of a loss-or-overflow voucher: goods code, quantity, an IsChanged flag and
 * the voucher code it belongs under.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Depot
{
    [DataContract]
    public class TWLossOverflowDetail
    {
        [DataMember] private string _goods_code;
        public string GoodsCode { get { return _goods_code; } set { _goods_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        /// <summary>
        /// Num is double?, so it can hold fractions and negative values, and nothing here restricts
        /// its sign.
        /// </summary>
        [DataMember] private double? _num;
        public double? Num { get { return _num; } set { _num = value; } }
        [DataMember] private bool _isChanged;
        public bool IsChanged { get { return _isChanged; } set { _isChanged = value; } }
        [DataMember] private string _voucher_code;
        public string VoucherCode { get { return _voucher_code; } set { _voucher_code = value; } }
    }
}
