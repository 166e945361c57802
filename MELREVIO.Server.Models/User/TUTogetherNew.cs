/*
 * Extends TUTogether with three more strings. Members of the base class are serialized first, then
 * this class's fields by name, and RoomNo is kept separate from the inherited RoomCode.
 */
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.User
{
    /// <summary>
    /// 同来宾客（按订单登记）：在 TUTogether 之上带档案号、订单号、房号
    /// </summary>
    [DataContract]
    public class TUTogetherNew : TUTogether
    {
        [DataMember] private string _archives_no;
        public string ArchivesNo { get { return _archives_no; } set { _archives_no = value; } }
        [DataMember] private string _order_no;
        public string OrderNo { get { return _order_no; } set { _order_no = value; } }
        [DataMember] private string _room_no;
        public string RoomNo { get { return _room_no; } set { _room_no = value; } }
    }
}
