/*
 * Links an event, by EventCode and HotelCode, to one target code with a numeric target type. Rows
 * of this type make up THEventMain's THEventTarget list. All members serialize through the private
 * fields and may be null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.Hotel
{
    [DataContract]
    public class THEventTarget
    {
        [DataMember] private string _event_code;
        public string EventCode { get { return _event_code; } set { _event_code = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _target_code;
        public string TargetCode { get { return _target_code; } set { _target_code = value; } }
        [DataMember] private int? _target_type;
        public int? TargetType { get { return _target_type; } set { _target_type = value; } }
    }
}
