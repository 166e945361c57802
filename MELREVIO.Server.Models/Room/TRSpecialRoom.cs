/*
 * Holds one special room plan for a hotel: a plan code and name, a charging method, start, end and
 * out times, two price-time counts and a top flag. As in the other models, the [DataMember]
 * private fields give the serialized names, and the properties are plain pass-throughs.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Room
{
    [DataContract]
    public class TRSpecialRoom
    {
        [DataMember] private string _charge_way;
        public string ChargeWay { get { return _charge_way; } set { _charge_way = value; } }
        /// <summary>
        /// StartTime, EndTime and OutTime are each nullable and are set independently. Nothing here
        /// keeps StartTime before EndTime.
        /// </summary>
        [DataMember] private DateTime? _end_time;
        public DateTime? EndTime { get { return _end_time; } set { _end_time = value; } }
        [DataMember] private int? _full_price_time;
        public int? FullPriceTime { get { return _full_price_time; } set { _full_price_time = value; } }
        [DataMember] private int? _half_price_time;
        public int? HalfPriceTime { get { return _half_price_time; } set { _half_price_time = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        /// <summary>
        /// IsTopFlag is an int?, not a bool, so any integer or null is accepted, and its meaning
        /// rests with the code that reads it.
        /// </summary>
        [DataMember] private int? _is_top_flag;
        public int? IsTopFlag { get { return _is_top_flag; } set { _is_top_flag = value; } }
        [DataMember] private string _limit_logo;
        public string LimitLogo { get { return _limit_logo; } set { _limit_logo = value; } }
        [DataMember] private int? _ore_than_in;
        public int? OreThanIn { get { return _ore_than_in; } set { _ore_than_in = value; } }
        [DataMember] private float? _ore_than_price;
        public float? OreThanPrice { get { return _ore_than_price; } set { _ore_than_price = value; } }
        [DataMember] private DateTime? _out_time;
        public DateTime? OutTime { get { return _out_time; } set { _out_time = value; } }
        [DataMember] private string _plan_code;
        public string PlanCode { get { return _plan_code; } set { _plan_code = value; } }
        [DataMember] private string _planname;
        public string Planname { get { return _planname; } set { _planname = value; } }
        [DataMember] private DateTime? _start_time;
        public DateTime? StartTime { get { return _start_time; } set { _start_time = value; } }
    }
}
