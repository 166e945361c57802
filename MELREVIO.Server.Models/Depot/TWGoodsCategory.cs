/*
 * Holds one goods category of a hotel with its title, first letter and id, linked to a parent
 * through ParentCateCode, with change and delete flags.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Depot
{
    [DataContract]
    public class TWGoodsCategory
    {
        [DataMember] private string _cate_code;
        public string CateCode { get { return _cate_code; } set { _cate_code = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _cate_title;
        public string CateTitle { get { return _cate_title; } set { _cate_title = value; } }
        [DataMember] private string _first_letter;
        public string FirstLetter { get { return _first_letter; } set { _first_letter = value; } }
        /// <summary>
        /// IsChanged and IsDeleted are plain bools, so they are always written. They read false
        /// when incoming data leaves them out.
        /// </summary>
        [DataMember] private bool _isChanged;
        public bool IsChanged { get { return _isChanged; } set { _isChanged = value; } }
        [DataMember] private bool _isDeleted;
        public bool IsDeleted { get { return _isDeleted; } set { _isDeleted = value; } }
        [DataMember] private string _parent_cate_code;
        public string ParentCateCode { get { return _parent_cate_code; } set { _parent_cate_code = value; } }
    }
}
