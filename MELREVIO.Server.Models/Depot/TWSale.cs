/*
 * Holds one sale of a goods item for a hotel: cost, quantity, price, sale time, seller, warehouse
 * and remark. It also has two more DateTime? members named WhereBegintime and WhereEndtime.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Depot
{
    [DataContract]
    public class TWSale
    {
        /// <summary>
        /// Cost is float? while Price and Num are double?. In Num * Price a null in either gives a
        /// null result, and any Cost mixed into that arithmetic is widened to double.
        /// </summary>
        [DataMember] private float? _cost;
        public float? Cost { get { return _cost; } set { _cost = value; } }
        [DataMember] private string _goods_code;
        public string GoodsCode { get { return _goods_code; } set { _goods_code = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private double? _num;
        public double? Num { get { return _num; } set { _num = value; } }
        [DataMember] private double? _price;
        public double? Price { get { return _price; } set { _price = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        /// <summary>
        /// SaleTime keeps its DateTimeKind through the contract, so local and UTC values of the
        /// same instant are written differently.
        /// </summary>
        [DataMember] private DateTime? _sale_time;
        public DateTime? SaleTime { get { return _sale_time; } set { _sale_time = value; } }
        [DataMember] private string _seller;
        public string Seller { get { return _seller; } set { _seller = value; } }
        [DataMember] private string _warehouse_code;
        public string WarehouseCode { get { return _warehouse_code; } set { _warehouse_code = value; } }
        [DataMember] private DateTime? _where_begintime;
        public DateTime? WhereBegintime { get { return _where_begintime; } set { _where_begintime = value; } }
        [DataMember] private DateTime? _where_endtime;
        public DateTime? WhereEndtime { get { return _where_endtime; } set { _where_endtime = value; } }
    }
}
