/*
 * Holds one standard for a hotel code, named by StandardCode and StandardName. It carries a charge
 * way, full and out-room model strings, several whole-number time settings, two DateTime? times, a
 * top flag, a remark, a creator and a user id. Nothing here computes a charge from these values.
 * They are stored and serialized as given, with null for any member a payload omits.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THStandard
    {
        /// <summary>
        /// ChargeWay, FullModel and OutRoomModel are free strings, and no set of allowed values is
        /// enforced here.
        /// </summary>
        [DataMember] private string _charge_way;
        public string ChargeWay { get { return _charge_way; } set { _charge_way = value; } }
        [DataMember] private string _creater;
        public string Creater { get { return _creater; } set { _creater = value; } }
        /// <summary>
        /// DayFullTime, DayHalfTime, FullLength and StartTime are int? numbers, while FullTime and
        /// OutTime are DateTime?. Changing one kind does not affect the other, and no unit for the
        /// numbers is set in this class.
        /// </summary>
        [DataMember] private int? _day_full_time;
        public int? DayFullTime { get { return _day_full_time; } set { _day_full_time = value; } }
        [DataMember] private int? _day_half_time;
        public int? DayHalfTime { get { return _day_half_time; } set { _day_half_time = value; } }
        [DataMember] private int? _full_length;
        public int? FullLength { get { return _full_length; } set { _full_length = value; } }
        [DataMember] private string _full_model;
        public string FullModel { get { return _full_model; } set { _full_model = value; } }
        [DataMember] private DateTime? _full_time;
        public DateTime? FullTime { get { return _full_time; } set { _full_time = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        /// <summary>
        /// IsTopFlag is int?, not bool, so any int or null may arrive, and nothing here limits it
        /// to 0 or 1.
        /// </summary>
        [DataMember] private int? _is_top_flag;
        public int? IsTopFlag { get { return _is_top_flag; } set { _is_top_flag = value; } }
        [DataMember] private string _out_room_model;
        public string OutRoomModel { get { return _out_room_model; } set { _out_room_model = value; } }
        [DataMember] private DateTime? _out_time;
        public DateTime? OutTime { get { return _out_time; } set { _out_time = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        [DataMember] private string _standard_code;
        public string StandardCode { get { return _standard_code; } set { _standard_code = value; } }
        [DataMember] private string _standard_name;
        public string StandardName { get { return _standard_name; } set { _standard_name = value; } }
        [DataMember] private int? _start_time;
        public int? StartTime { get { return _start_time; } set { _start_time = value; } }
        [DataMember] private string _user_id;
        public string UserId { get { return _user_id; } set { _user_id = value; } }
    }
}
