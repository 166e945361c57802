/*
 * Holds one row of a sub report: a month string, a unit code and name, a money total, a count, and
 * room, name and business text. All members serialize through the private fields and are nullable
 * or references, so a row may carry only some columns.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.Hotel
{
    [DataContract]
    public class CommChildReport
    {
        /// <summary>
        /// Month is text, not a date; its format is whatever the code that fills it writes.
        /// </summary>
        [DataMember] private string _month;
        public string Month { get { return _month; } set { _month = value; } }
        [DataMember] private string _unit_code;
        public string UnitCode { get { return _unit_code; } set { _unit_code = value; } }
        [DataMember] private string _unit_name;
        public string UnitName { get { return _unit_name; } set { _unit_name = value; } }
        [DataMember] private float? _money;
        public float? Money { get { return _money; } set { _money = value; } }
        [DataMember] private long? _num;
        public long? Num { get { return _num; } set { _num = value; } }
        [DataMember] private string _room_no;
        public string RoomNo { get { return _room_no; } set { _room_no = value; } }
        [DataMember] private string _name;
        public string Name { get { return _name; } set { _name = value; } }
        [DataMember] private string _business_name;
        public string BusinessName { get { return _business_name; } set { _business_name = value; } }
    }
}
