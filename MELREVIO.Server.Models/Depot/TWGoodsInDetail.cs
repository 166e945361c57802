/*
 * Holds one goods line of a goods-in record: goods code, in quantity, in price, out quantity and
 * warehouse, keyed by hotel, id and in code.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Depot
{
    [DataContract]
    public class TWGoodsInDetail
    {
        [DataMember] private string _goods_code;
        public string GoodsCode { get { return _goods_code; } set { _goods_code = value; } }
        /// <summary>
        /// GoodsNum and OutNum are double?, so fractional quantities such as 1.5 pass through. The
        /// two are set independently of each other.
        /// </summary>
        [DataMember] private double? _goods_num;
        public double? GoodsNum { get { return _goods_num; } set { _goods_num = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _in_code;
        public string InCode { get { return _in_code; } set { _in_code = value; } }
        [DataMember] private float? _in_price;
        public float? InPrice { get { return _in_price; } set { _in_price = value; } }
        [DataMember] private double? _out_num;
        public double? OutNum { get { return _out_num; } set { _out_num = value; } }
        [DataMember] private string _warehouse_code;
        public string WarehouseCode { get { return _warehouse_code; } set { _warehouse_code = value; } }
    }
}
