/*
 * Records one point exchange: the member, hotel, event and room type, when it happened, how many
 * rooms and days, and how many points were used. It stores names for the event, hotel, room type
 * and member next to the codes, so a row can be shown without looking up the other types. All
 * members serialize through the private fields and are nullable or references.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MELREVIO.Server.NewModel.Hotel
{
    [DataContract]
    public class THEventPointExchRoomLog
    {
        [DataMember] private string _acc_no;
        public string AccNo { get { return _acc_no; } set { _acc_no = value; } }
        [DataMember] private short? _check_in_type;
        public short? CheckInType { get { return _check_in_type; } set { _check_in_type = value; } }
        /// <summary>
        /// DayNum and ExchRoomNum are shorts, so each holds at most 32767.
        /// </summary>
        [DataMember] private short? _day_num;
        public short? DayNum { get { return _day_num; } set { _day_num = value; } }
        [DataMember] private string _event_code;
        public string EventCode { get { return _event_code; } set { _event_code = value; } }
        [DataMember] private string _event_name;
        public string EventName { get { return _event_name; } set { _event_name = value; } }
        [DataMember] private short? _exch_room_num;
        public short? ExchRoomNum { get { return _exch_room_num; } set { _exch_room_num = value; } }
        /// <summary>
        /// ExchTime and InTime are separate nullable times, and the type does not relate them.
        /// </summary>
        [DataMember] private DateTime? _exch_time;
        public DateTime? ExchTime { get { return _exch_time; } set { _exch_time = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private string _hotel_name;
        public string HotelName { get { return _hotel_name; } set { _hotel_name = value; } }
        [DataMember] private DateTime? _in_time;
        public DateTime? InTime { get { return _in_time; } set { _in_time = value; } }
        [DataMember] private string _operator;
        public string Operator { get { return _operator; } set { _operator = value; } }
        [DataMember] private string _room_type_code;
        public string RoomTypeCode { get { return _room_type_code; } set { _room_type_code = value; } }
        [DataMember] private string _room_type_title;
        public string RoomTypeTitle { get { return _room_type_title; } set { _room_type_title = value; } }
        /// <summary>
        /// UsePoints is a separate stored value; nothing here multiplies NeedPoints by ExchRoomNum
        /// or DayNum to fill it.
        /// </summary>
        [DataMember] private int? _use_points;
        public int? UsePoints { get { return _use_points; } set { _use_points = value; } }
        [DataMember] private string _vip_name;
        public string VipName { get { return _vip_name; } set { _vip_name = value; } }
    }
}
