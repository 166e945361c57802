/*
 * Holds one goods line of a goods-out record: goods code, quantity and price under an out code,
 * with an IsChanged flag.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Depot
{
    [DataContract]
    public class TWGoodsOutDetail
    {
        [DataMember] private string _goods_code;
        public string GoodsCode { get { return _goods_code; } set { _goods_code = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _out_code;
        public string OutCode { get { return _out_code; } set { _out_code = value; } }
        /// <summary>
        /// OutNum is double? while OutPrice is float?. Multiplying them promotes the float to
        /// double, and a null in either one gives a null product.
        /// </summary>
        [DataMember] private double? _out_num;
        public double? OutNum { get { return _out_num; } set { _out_num = value; } }
        [DataMember] private float? _out_price;
        public float? OutPrice { get { return _out_price; } set { _out_price = value; } }
        [DataMember] private bool _isChanged;
        public bool IsChanged { get { return _isChanged; } set { _isChanged = value; } }
    }
}
