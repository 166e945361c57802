/*
 * Holds one row of check-in analysis for a hotel, grouped by guest source. Each row has day and
 * month figures for room numbers, nights, revenues, average price and rent rate, over a business
 * date and time window. It is a plain WCF data contract with nullable members, so a row built from
 * partial data carries null rather than zero. None of the figures is derived here; each is set
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    /// <summary>
    /// Declaration order puts _id before _hotel_code, but the data contract serializer orders
    /// members alphabetically by name, so the wire order does not follow the source.
    /// </summary>
    [DataContract]
    public class THCheckinAnalysisByGuest
    {
        [DataMember] private DateTime? _business_date;
        public DateTime? BusinessDate { get { return _business_date; } set { _business_date = value; } }
        [DataMember] private DateTime? _business_end_datetime;
        public DateTime? BusinessEndDatetime { get { return _business_end_datetime; } set { _business_end_datetime = value; } }
        [DataMember] private DateTime? _business_start_datetime;
        public DateTime? BusinessStartDatetime { get { return _business_start_datetime; } set { _business_start_datetime = value; } }
        /// <summary>
        /// Stored apart from DayRevenues and the room and night figures, with nothing keeping them
        /// consistent. A reader that recomputes an average from those figures may get a different
        /// value from this field.
        /// </summary>
        [DataMember] private float? _day_average_price;
        public float? DayAveragePrice { get { return _day_average_price; } set { _day_average_price = value; } }
        [DataMember] private float? _day_nights;
        public float? DayNights { get { return _day_nights; } set { _day_nights = value; } }
        [DataMember] private float? _day_rent_rate;
        public float? DayRentRate { get { return _day_rent_rate; } set { _day_rent_rate = value; } }
        [DataMember] private float? _day_revenues;
        public float? DayRevenues { get { return _day_revenues; } set { _day_revenues = value; } }
        [DataMember] private float? _day_room_num;
        public float? DayRoomNum { get { return _day_room_num; } set { _day_room_num = value; } }
        [DataMember] private string _guest_source;
        public string GuestSource { get { return _guest_source; } set { _guest_source = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private float? _month_average_price;
        public float? MonthAveragePrice { get { return _month_average_price; } set { _month_average_price = value; } }
        [DataMember] private float? _month_nights;
        public float? MonthNights { get { return _month_nights; } set { _month_nights = value; } }
        [DataMember] private float? _month_rent_rate;
        public float? MonthRentRate { get { return _month_rent_rate; } set { _month_rent_rate = value; } }
        [DataMember] private float? _month_revenues;
        public float? MonthRevenues { get { return _month_revenues; } set { _month_revenues = value; } }
        [DataMember] private float? _month_room_num;
        public float? MonthRoomNum { get { return _month_room_num; } set { _month_room_num = value; } }
    }
}
