/*
 * Holds one consumption line for a member: order, room, guest, unit, business fields, time,
 * amount, the member's archive and card numbers, and the operator. The same ArchivesNo and CardNo
 * members appear on MemberConsumptionRanking, but nothing here enforces that a detail row matches
 * a ranking row. All members serialize through the private fields.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.Member
{
    [DataContract]
    public class MemberConsumptionRankingDetails
    {
        [DataMember] private string _order_no;
        public string OrderNo { get { return _order_no; } set { _order_no = value; } }
        [DataMember] private string _room_no;
        public string RoomNo { get { return _room_no; } set { _room_no = value; } }
        [DataMember] private string _name;
        public string Name { get { return _name; } set { _name = value; } }
        [DataMember] private string _unit_code;
        public string UnitCode { get { return _unit_code; } set { _unit_code = value; } }
        [DataMember] private string _unit_name;
        public string UnitName { get { return _unit_name; } set { _unit_name = value; } }
        /// <summary>
        /// BusinessType, BusinessName and BusinessDetail are three separate strings, and none is
        /// derived from another here.
        /// </summary>
        [DataMember] private string _business_type;
        public string BusinessType { get { return _business_type; } set { _business_type = value; } }
        [DataMember] private string _business_name;
        public string BusinessName { get { return _business_name; } set { _business_name = value; } }
        [DataMember] private DateTime? _consume_time;
        public DateTime? ConsumeTime { get { return _consume_time; } set { _consume_time = value; } }
        /// <summary>
        /// Money is a float? while the ranking totals are double?, so widening shows float
        /// rounding: 0.1f becomes 0.100000001490116.
        /// </summary>
        [DataMember] private float? _money;
        public float? Money { get { return _money; } set { _money = value; } }
        [DataMember] private string _archives_no;
        public string ArchivesNo { get { return _archives_no; } set { _archives_no = value; } }
        [DataMember] private string _card_no;
        public string CardNo { get { return _card_no; } set { _card_no = value; } }
        [DataMember] private string _business_detail;
        public string BusinessDetail { get { return _business_detail; } set { _business_detail = value; } }
        [DataMember] private string _creater;
        public string Creater { get { return _creater; } set { _creater = value; } }
    }
}
