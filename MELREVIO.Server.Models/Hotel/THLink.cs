/*
 * Carries one link record as a serializable data contract: a hotel number, a link code and name, a
 * station number, two nullable due times and an id. The serializer reads and writes the private
 * fields, so each field name, such as _hotel_num, is the wire name rather than the property name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THLink
    {
        [DataMember] private int? _hotel_num;
        public int? HotelNum { get { return _hotel_num; } set { _hotel_num = value; } }
        [DataMember] private int? _islink;
        public int? Islink { get { return _islink; } set { _islink = value; } }
        [DataMember] private string _link_code;
        public string LinkCode { get { return _link_code; } set { _link_code = value; } }
        [DataMember] private string _link_name;
        public string LinkName { get { return _link_name; } set { _link_name = value; } }
        /// <summary>
        /// ServerDueTime and UseDueTime stay null when a payload omits them, and nothing here
        /// compares either one with the current time or with the other.
        /// </summary>
        [DataMember] private DateTime? _server_due_time;
        public DateTime? ServerDueTime { get { return _server_due_time; } set { _server_due_time = value; } }
        [DataMember] private int? _station_num;
        public int? StationNum { get { return _station_num; } set { _station_num = value; } }
        [DataMember] private DateTime? _use_due_time;
        public DateTime? UseDueTime { get { return _use_due_time; } set { _use_due_time = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
    }
}
