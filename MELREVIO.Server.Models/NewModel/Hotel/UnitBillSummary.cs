/*
 * Holds one unit's account summary: the unit code and name, three money figures, a balance and a
 * count. All are nullable and serialized through the private fields.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.Hotel
{
    [DataContract]
    public class UnitBillSummary
    {
        [DataMember] private string _unit_code;
        public string UnitCode { get { return _unit_code; } set { _unit_code = value; } }
        [DataMember] private string _unit_name;
        public string UnitName { get { return _unit_name; } set { _unit_name = value; } }
        [DataMember] private float? _gua_money;
        public float? GuaMoney { get { return _gua_money; } set { _gua_money = value; } }
        [DataMember] private float? _settle_money;
        public float? SettleMoney { get { return _settle_money; } set { _settle_money = value; } }
        [DataMember] private float? _advance_money;
        public float? AdvanceMoney { get { return _advance_money; } set { _advance_money = value; } }
        /// <summary>
        /// Balance is carried as given; the type does not compute it from GuaMoney, SettleMoney and
        /// AdvanceMoney, so any relation among them is up to whoever fills the row.
        /// </summary>
        [DataMember] private float? _balance;
        public float? Balance { get { return _balance; } set { _balance = value; } }
        [DataMember] private long? _num;
        public long? Num { get { return _num; } set { _num = value; } }
    }
}
