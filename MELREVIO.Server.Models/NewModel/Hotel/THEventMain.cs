/*
 * Describes one event with its dates, an enable value, audit fields and three child lists. The
 * lists are plain List references that are set and read as given. DataContractSerializer runs no
 * constructor and leaves an omitted member at its default, so a list can be null and callers must
 * check before iterating. All members serialize through the private fields.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.Hotel
{
    [DataContract]
    public class THEventMain
    {
        [DataMember] private DateTime? _create_time;
        public DateTime? CreateTime { get { return _create_time; } set { _create_time = value; } }
        [DataMember] private string _creater;
        public string Creater { get { return _creater; } set { _creater = value; } }
        [DataMember] private DateTime? _end_date;
        public DateTime? EndDate { get { return _end_date; } set { _end_date = value; } }
        [DataMember] private string _event_code;
        public string EventCode { get { return _event_code; } set { _event_code = value; } }
        [DataMember] private string _event_name;
        public string EventName { get { return _event_name; } set { _event_name = value; } }
        [DataMember] private string _event_type;
        public string EventType { get { return _event_type; } set { _event_type = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        /// <summary>
        /// IsEnable is an int?, not a bool, and the type puts no limit on its values.
        /// </summary>
        [DataMember] private int? _is_enable;
        public int? IsEnable { get { return _is_enable; } set { _is_enable = value; } }
        [DataMember] private string _last_mod_person;
        public string LastModPerson { get { return _last_mod_person; } set { _last_mod_person = value; } }
        [DataMember] private DateTime? _last_mod_time;
        public DateTime? LastModTime { get { return _last_mod_time; } set { _last_mod_time = value; } }
        /// <summary>
        /// StartDate, EndDate and ValidDays are separate values; nothing here derives one from the
        /// others.
        /// </summary>
        [DataMember] private DateTime? _start_date;
        public DateTime? StartDate { get { return _start_date; } set { _start_date = value; } }
        /// <summary>
        /// Child rows such as THEventPointExchRoom and THEventTarget carry their own EventCode and
        /// HotelCode; this type does not check that they match its own.
        /// </summary>
        [DataMember] private List<THEventPointExchRoom> _th_event_point_exch_room;
        public List<THEventPointExchRoom> THEventPointExchRoom { get { return _th_event_point_exch_room; } set { _th_event_point_exch_room = value; } }
        [DataMember] private List<THEventRoomPrice> _th_event_room_price;
        public List<THEventRoomPrice> THEventRoomPrice { get { return _th_event_room_price; } set { _th_event_room_price = value; } }
        [DataMember] private List<THEventTarget> _th_event_target;
        public List<THEventTarget> THEventTarget { get { return _th_event_target; } set { _th_event_target = value; } }
        /// <summary>
        /// ValidDays is a short, so it holds at most 32767.
        /// </summary>
        [DataMember] private short? _valid_days;
        public short? ValidDays { get { return _valid_days; } set { _valid_days = value; } }
    }
}
