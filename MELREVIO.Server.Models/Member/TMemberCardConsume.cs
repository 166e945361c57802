/*
 * Carries one card consumption row as a data contract: card, member, hotel, project, room, order,
 * time and amount, two bool? flags and a short? Red value.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Member
{
    [DataContract]
    public class TMemberCardConsume
    {
        [DataMember] private string _card_no;
        public string CardNo { get { return _card_no; } set { _card_no = value; } }
        [DataMember] private string _consume_name;
        public string ConsumeName { get { return _consume_name; } set { _consume_name = value; } }
        [DataMember] private DateTime? _consume_time;
        public DateTime? ConsumeTime { get { return _consume_time; } set { _consume_time = value; } }
        /// <summary>
        /// Flag and IsBeInvoice are bool?, so each has three states; null is distinct from false
        /// and must be checked separately.
        /// </summary>
        [DataMember] private bool? _flag;
        public bool? Flag { get { return _flag; } set { _flag = value; } }
        [DataMember] private string _hotel_name;
        public string HotelName { get { return _hotel_name; } set { _hotel_name = value; } }
        [DataMember] private bool? _is_be_invoice;
        public bool? IsBeInvoice { get { return _is_be_invoice; } set { _is_be_invoice = value; } }
        [DataMember] private string _member_name;
        public string MemberName { get { return _member_name; } set { _member_name = value; } }
        [DataMember] private string _member_type_code;
        public string MemberTypeCode { get { return _member_type_code; } set { _member_type_code = value; } }
        /// <summary>
        /// Money is float?, so a value like 0.1 is held as 0.100000001.
        /// </summary>
        [DataMember] private float? _money;
        public float? Money { get { return _money; } set { _money = value; } }
        [DataMember] private string _order_no;
        public string OrderNo { get { return _order_no; } set { _order_no = value; } }
        [DataMember] private string _project_name;
        public string ProjectName { get { return _project_name; } set { _project_name = value; } }
        /// <summary>
        /// Red is short?, unlike the two bool? flags above, so it can carry any short value.
        /// </summary>
        [DataMember] private short? _red;
        public short? Red { get { return _red; } set { _red = value; } }
        [DataMember] private string _room_no;
        public string RoomNo { get { return _room_no; } set { _room_no = value; } }
    }
}
