/*
 * Holds one month's row: a month label, a money total and two counts. All are nullable and
 * serialized through the private fields, so null means no value was set rather than zero.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.Hotel
{
    [DataContract]
    public class MemberSettlementMonthReport
    {
        [DataMember] private string _month;
        public string Month { get { return _month; } set { _month = value; } }
        [DataMember] private float? _money;
        public float? Money { get { return _money; } set { _money = value; } }
        [DataMember] private long? _num;
        public long? Num { get { return _num; } set { _num = value; } }
        [DataMember] private long? _order_num;
        public long? OrderNum { get { return _order_num; } set { _order_num = value; } }
    }
}
