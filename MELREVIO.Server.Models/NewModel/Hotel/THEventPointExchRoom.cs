/*
 * Holds one point exchange row: a room type and check-in type with the points they need, tied to
 * an event code, a rule code and a hotel code. Rows of this type make up THEventMain's
 * THEventPointExchRoom list. All members serialize through the private fields.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.Hotel
{
    [DataContract]
    public class THEventPointExchRoom
    {
        [DataMember] private short? _check_in_type;
        public short? CheckInType { get { return _check_in_type; } set { _check_in_type = value; } }
        [DataMember] private string _event_code;
        public string EventCode { get { return _event_code; } set { _event_code = value; } }
        [DataMember] private string _event_rule_code;
        public string EventRuleCode { get { return _event_rule_code; } set { _event_rule_code = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        /// <summary>
        /// NeedPoints is a nullable int, and the type allows any value, including 0 or a negative
        /// number.
        /// </summary>
        [DataMember] private int? _need_points;
        public int? NeedPoints { get { return _need_points; } set { _need_points = value; } }
        [DataMember] private string _room_type_code;
        public string RoomTypeCode { get { return _room_type_code; } set { _room_type_code = value; } }
    }
}
