/*
 * Data contract for an hourly-room rule of a hotel. It holds start and end times, several integer
 * limits and lengths, a top flag, a limit logo, a breakfast count, and a code and name pair. Its
 * private fields are what gets serialized.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Room
{
    [DataContract]
    public class TRHourRoom
    {
        /// <summary>
        /// Start and end times are nullable DateTime values; null means unset.
        /// </summary>
        [DataMember] private DateTime? _end_time;
        public DateTime? EndTime { get { return _end_time; } set { _end_time = value; } }
        /// <summary>
        /// All integer settings are nullable, so null stays distinct from 0, and this type sets no
        /// units for them.
        /// </summary>
        [DataMember] private int? _full_price_time;
        public int? FullPriceTime { get { return _full_price_time; } set { _full_price_time = value; } }
        [DataMember] private int? _half_price_time;
        public int? HalfPriceTime { get { return _half_price_time; } set { _half_price_time = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        /// <summary>
        /// IsTopFlag is a nullable int, not a bool.
        /// </summary>
        [DataMember] private int? _is_top_flag;
        public int? IsTopFlag { get { return _is_top_flag; } set { _is_top_flag = value; } }
        [DataMember] private string _limit_logo;
        public string LimitLogo { get { return _limit_logo; } set { _limit_logo = value; } }
        [DataMember] private int? _more_than;
        public int? MoreThan { get { return _more_than; } set { _more_than = value; } }
        [DataMember] private int? _more_than_normal;
        public int? MoreThanNormal { get { return _more_than_normal; } set { _more_than_normal = value; } }
        [DataMember] private DateTime? _start_time;
        public DateTime? StartTime { get { return _start_time; } set { _start_time = value; } }
        [DataMember] private int? _time_length;
        public int? TimeLength { get { return _time_length; } set { _time_length = value; } }
        /// <summary>
        /// _z_code is also the field name in TRHourRoomPrice, so both types serialize it under the
        /// same key.
        /// </summary>
        [DataMember] private string _z_code;
        public string ZCode { get { return _z_code; } set { _z_code = value; } }
        [DataMember] private string _z_name;
        public string ZName { get { return _z_name; } set { _z_name = value; } }
        [DataMember] private int? _breakfast_num;
        public int? BreakfastNum { get { return _breakfast_num; } set { _breakfast_num = value; } }
    }
}
