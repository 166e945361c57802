/*
 * Describes one goods item of a hotel with its category, unit, warehouse, barcode, stock limits,
 * prices and sale flags. Every value is a nullable private field marked DataMember and exposed
 * through a plain property with no checks. A null means the value was never set, or was sent as
 * nil.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Depot
{
    /// <summary>
    /// Only members marked DataMember are serialized, and here those are the private fields. The
    /// serializer writes them in alphabetical order by name, so the order on the wire differs from
    /// the order of declaration.
    /// </summary>
    [DataContract]
    public class TWGoods
    {
        [DataMember] private string _cate_code;
        public string CateCode { get { return _cate_code; } set { _cate_code = value; } }
        [DataMember] private string _goods_code;
        public string GoodsCode { get { return _goods_code; } set { _goods_code = value; } }
        [DataMember] private string _goods_title;
        public string GoodsTitle { get { return _goods_title; } set { _goods_title = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private int? _sale_byzero;
        public int? SaleByZero { get { return _sale_byzero; } set { _sale_byzero = value; } }
        [DataMember] private string _spell;
        public string Spell { get { return _spell; } set { _spell = value; } }
        [DataMember] private int? _stop;
        public int? Stop { get { return _stop; } set { _stop = value; } }
        [DataMember] private string _unit_code;
        public string UnitCode { get { return _unit_code; } set { _unit_code = value; } }
        /// <summary>
        /// Unlike its neighbours, this field keeps a capital C and its property keeps an
        /// underscore. Both names stand as they are, because the field name is the wire name and
        /// the property name is what code binds to.
        /// </summary>
        [DataMember] private string _warehouse_Code;
        public string Warehouse_Code { get { return _warehouse_Code; } set { _warehouse_Code = value; } }
        [DataMember] private string _barcode;
        public string Barcode { get { return _barcode; } set { _barcode = value; } }
        /// <summary>
        /// Maximum and Minimum are set independently, and the setters accept any pair, including a
        /// Minimum above Maximum.
        /// </summary>
        [DataMember] private double? _maximum;
        public double? Maximum { get { return _maximum; } set { _maximum = value; } }
        [DataMember] private double? _minimum;
        public double? Minimum { get { return _minimum; } set { _minimum = value; } }
        /// <summary>
        /// Price fields here are float?, while TWGoodsStore.TotalAmount is decimal?. C# needs an
        /// explicit cast to convert a float to a decimal.
        /// </summary>
        [DataMember] private float? _mini_in_price;
        public float? MiniInPrice { get { return _mini_in_price; } set { _mini_in_price = value; } }
        [DataMember] private float? _mini_price;
        public float? MiniPrice { get { return _mini_price; } set { _mini_price = value; } }
        [DataMember] private int? _mini_price_consult;
        public int? MiniPriceConsult { get { return _mini_price_consult; } set { _mini_price_consult = value; } }
        [DataMember] private int? _mini_sale;
        public int? MiniSale { get { return _mini_sale; } set { _mini_sale = value; } }
        [DataMember] private float? _ref_price;
        public float? RefPrice { get { return _ref_price; } set { _ref_price = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        [DataMember] private int? _sale;
        public int? Sale { get { return _sale; } set { _sale = value; } }
        [DataMember] private string _sale_size;
        public string SaleSize { get { return _sale_size; } set { _sale_size = value; } }
    }
}
