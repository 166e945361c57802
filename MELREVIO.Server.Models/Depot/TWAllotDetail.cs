/*
 * Carries one goods line of an allot record: goods code, quantity, hotel, id and allot code, plus
 * an IsChanged flag, each serialized through its private backing field.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Depot
{
    [DataContract]
    public class TWAllotDetail
    {
        /// <summary>
        /// Contract member names are the field names, so renaming _goods_code changes the wire name
        /// even if GoodsCode stays the same.
        /// </summary>
        [DataMember] private string _goods_code;
        public string GoodsCode { get { return _goods_code; } set { _goods_code = value; } }
        [DataMember] private double? _goods_num;
        public double? GoodsNum { get { return _goods_num; } set { _goods_num = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _allot_code;
        public string AllotCode { get { return _allot_code; } set { _allot_code = value; } }
        [DataMember] private bool _isChanged;
        public bool IsChanged { get { return _isChanged; } set { _isChanged = value; } }
    }
}
