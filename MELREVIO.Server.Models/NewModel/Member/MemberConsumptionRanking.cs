/*
 * Holds one member's line in a consumption ranking: identity and contact fields, a member type
 * code and name, and three double totals. The totals are double, unlike the float amounts in the
 * other models here, so a double value needs an explicit cast to go into a float field. Total is a
 * stored value, not a computed property.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.Member
{
    [DataContract]
    public class MemberConsumptionRanking
    {
        [DataMember] private string _archives_no;
        public string ArchivesNo { get { return _archives_no; } set { _archives_no = value; } }
        [DataMember] private string _acc_no;
        public string AccNo { get { return _acc_no; } set { _acc_no = value; } }
        [DataMember] private string _card_no;
        public string CardNo { get { return _card_no; } set { _card_no = value; } }
        [DataMember] private string _name;
        public string Name { get { return _name; } set { _name = value; } }
        [DataMember] private string _tel;
        public string Tel { get { return _tel; } set { _tel = value; } }
        [DataMember] private string _member_type;
        public string MemberType { get { return _member_type; } set { _member_type = value; } }
        [DataMember] private string _type_name;
        public string TypeName { get { return _type_name; } set { _type_name = value; } }
        [DataMember] private double? _ff;
        public double? Ff { get { return _ff; } set { _ff = value; } }
        [DataMember] private double? _xf;
        public double? Xf { get { return _xf; } set { _xf = value; } }
        [DataMember] private double? _total;
        public double? Total { get { return _total; } set { _total = value; } }
    }
}
