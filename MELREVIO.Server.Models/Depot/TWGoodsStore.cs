/*
 * Holds the stock of one goods item in one warehouse of a hotel: stored quantity, total amount,
 * minibar and sale flags, a category, and a title-spell string. Each value is serialized through
 * its private field.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Depot
{
    [DataContract]
    public class TWGoodsStore
    {
        [DataMember] private string _goods_code;
        public string GoodsCode { get { return _goods_code; } set { _goods_code = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        /// <summary>
        /// This field alone has no leading underscore, so its contract name is
        /// is_minibar_warehouse. Renaming it changes what peers must send.
        /// </summary>
        [DataMember] private int? is_minibar_warehouse;
        public int? IsMinibarWarehouse { get { return is_minibar_warehouse; } set { is_minibar_warehouse = value; } }
        [DataMember] private int? _mini_sale;
        public int? MiniSale { get { return _mini_sale; } set { _mini_sale = value; } }
        [DataMember] private int? _sale_by_zero;
        public int? SaleByZero { get { return _sale_by_zero; } set { _sale_by_zero = value; } }
        [DataMember] private double? _store_num;
        public double? StoreNum { get { return _store_num; } set { _store_num = value; } }
        /// <summary>
        /// TotalAmount is decimal? while StoreNum is double?. Mixing them in arithmetic needs an
        /// explicit cast, because C# has no implicit conversion between double and decimal.
        /// </summary>
        [DataMember] private decimal? _total_amount;
        public decimal? TotalAmount { get { return _total_amount; } set { _total_amount = value; } }
        [DataMember] private string _warehouse_code;
        public string WarehouseCode { get { return _warehouse_code; } set { _warehouse_code = value; } }
        [DataMember] private string _categorie;
        public string Categorie { get { return _categorie; } set { _categorie = value; } }
        [DataMember] private string _where_goods_title_spell;
        public string WhereGoodsTitleSpell { get { return _where_goods_title_spell; } set { _where_goods_title_spell = value; } }
    }
}
