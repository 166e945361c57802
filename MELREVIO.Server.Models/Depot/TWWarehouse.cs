/*
 * Holds one warehouse of a hotel: code, title, id, and two int? flags named Stop and Temp, each
 * serialized through its private field.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Depot
{
    [DataContract]
    public class TWWarehouse
    {
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private int? _stop;
        public int? Stop { get { return _stop; } set { _stop = value; } }
        /// <summary>
        /// Temp is an int?, not a bool, and the shown code gives no meaning to its values.
        /// </summary>
        [DataMember] private int? _temp;
        public int? Temp { get { return _temp; } set { _temp = value; } }
        [DataMember] private string _warehouse_code;
        public string WarehouseCode { get { return _warehouse_code; } set { _warehouse_code = value; } }
        [DataMember] private string _warehouse_title;
        public string WarehouseTitle { get { return _warehouse_title; } set { _warehouse_title = value; } }
    }
}
