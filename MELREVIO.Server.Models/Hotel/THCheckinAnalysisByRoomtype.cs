/*
 * Holds one row of check-in analysis for a hotel, grouped by room type code. Each row has day and
 * month figures for in-numbers, room numbers, revenues, average price and rent rate. Like the
 * guest-source row, it is a flat data contract of nullable values set directly, with no figure
 * derived from another.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    [DataContract]
    public class THCheckinAnalysisByRoomtype
    {
        /// <summary>
        /// The window members here are _business_begintime and _business_endtime, unlike
        /// _business_start_datetime and _business_end_datetime in the guest-source row. The two
        /// rows therefore share no wire names for their time windows, even when they cover the same
        /// window.
        /// </summary>
        [DataMember] private DateTime? _business_begintime;
        public DateTime? BusinessBegintime { get { return _business_begintime; } set { _business_begintime = value; } }
        [DataMember] private DateTime? _business_date;
        public DateTime? BusinessDate { get { return _business_date; } set { _business_date = value; } }
        [DataMember] private DateTime? _business_endtime;
        public DateTime? BusinessEndtime { get { return _business_endtime; } set { _business_endtime = value; } }
        [DataMember] private float? _day_ave_price;
        public float? DayAvePrice { get { return _day_ave_price; } set { _day_ave_price = value; } }
        [DataMember] private float? _day_in_num;
        public float? DayInNum { get { return _day_in_num; } set { _day_in_num = value; } }
        [DataMember] private float? _day_rent_rate;
        public float? DayRentRate { get { return _day_rent_rate; } set { _day_rent_rate = value; } }
        [DataMember] private float? _day_revenues;
        public float? DayRevenues { get { return _day_revenues; } set { _day_revenues = value; } }
        [DataMember] private float? _day_room_num;
        public float? DayRoomNum { get { return _day_room_num; } set { _day_room_num = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private float? _month_ave_price;
        public float? MonthAvePrice { get { return _month_ave_price; } set { _month_ave_price = value; } }
        [DataMember] private float? _month_in_num;
        public float? MonthInNum { get { return _month_in_num; } set { _month_in_num = value; } }
        [DataMember] private float? _month_rent_rate;
        public float? MonthRentRate { get { return _month_rent_rate; } set { _month_rent_rate = value; } }
        [DataMember] private float? _month_revenues;
        public float? MonthRevenues { get { return _month_revenues; } set { _month_revenues = value; } }
        [DataMember] private float? _month_room_num;
        public float? MonthRoomNum { get { return _month_room_num; } set { _month_room_num = value; } }
        /// <summary>
        /// RoomTypeCode is the only member naming a room type; it is a free string with no check
        /// against any list of room types.
        /// </summary>
        [DataMember] private string _room_type_code;
        public string RoomTypeCode { get { return _room_type_code; } set { _room_type_code = value; } }
    }
}
