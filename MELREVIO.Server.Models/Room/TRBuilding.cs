/*
 * Data contract for a building entry of a hotel, serialized through its private fields. It holds a
 * code, a parent code, a title, and change and delete markers.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Room
{
    [DataContract]
    public class TRBuilding
    {
        [DataMember] private string _code;
        public string Code { get { return _code; } set { _code = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _parent_code;
        public string ParentCode { get { return _parent_code; } set { _parent_code = value; } }
        [DataMember] private string _title;
        public string Title { get { return _title; } set { _title = value; } }
        [DataMember] private bool _isChanged;
        /// <summary>
        /// IsChanged and IsDeleted are plain bools that default to false and are serialized like
        /// the other fields.
        /// </summary>
        public bool IsChanged { get { return _isChanged; } set { _isChanged = value; } }
        [DataMember] private bool _isDeleted;
        public bool IsDeleted { get { return _isDeleted; } set { _isDeleted = value; } }
    }
}
