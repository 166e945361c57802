/*
 * Describes one rentable item for a hotel: an item code, title, spell, remark and two prices.
 * IndePrice and LeasePrice are float?, so null means unset, values round to float precision, and
 * lifted arithmetic on them gives null if either side is null. Spell is stored as given and is not
 * derived from Title.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.User
{
    [DataContract]
    public class TULeaseManger
    {
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private float? _inde_price;
        public float? IndePrice { get { return _inde_price; } set { _inde_price = value; } }
        [DataMember] private string _items_code;
        public string ItemsCode { get { return _items_code; } set { _items_code = value; } }
        [DataMember] private float? _lease_price;
        public float? LeasePrice { get { return _lease_price; } set { _lease_price = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        [DataMember] private string _spell;
        public string Spell { get { return _spell; } set { _spell = value; } }
        [DataMember] private string _title;
        public string Title { get { return _title; } set { _title = value; } }
    }
}
