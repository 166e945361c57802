/*
 * Data contract for a room anomaly record. It holds the hotel, room and employee, an anomaly type
 * code, old and new values for room, price and price plan, and a remark. DataMember sits on the
 * private fields, so the serializer writes keys such as _anomalytypecode and _room_no, while the
 * public properties only pass values through.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Room
{
    [DataContract]
    public class TRAnomaly
    {
        /// <summary>
        /// Renaming a field changes its serialized key, but renaming only the property does not.
        /// </summary>
        [DataMember] private string _anomalytypecode;
        public string AnomalyTypeCode { get { return _anomalytypecode; } set { _anomalytypecode = value; } }
        [DataMember] private string _employee;
        public string Employee { get { return _employee; } set { _employee = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        /// <summary>
        /// Id stays null until it is set.
        /// </summary>
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        /// <summary>
        /// Prices are held as strings here, not numbers, so any arithmetic needs a parse first.
        /// </summary>
        [DataMember] private string _newprice;
        public string NewPrice { get { return _newprice; } set { _newprice = value; } }
        [DataMember] private string _newpriceplan;
        public string NewPricePlan { get { return _newpriceplan; } set { _newpriceplan = value; } }
        [DataMember] private string _newroom;
        public string NewRoom { get { return _newroom; } set { _newroom = value; } }
        [DataMember] private string _oldprice;
        public string OldPrice { get { return _oldprice; } set { _oldprice = value; } }
        [DataMember] private string _oldpriceplan;
        public string OldPricePlan { get { return _oldpriceplan; } set { _oldpriceplan = value; } }
        [DataMember] private string _oldroom;
        public string OldRoom { get { return _oldroom; } set { _oldroom = value; } }
        [DataMember] private string _roomcode;
        public string RoomCode { get { return _roomcode; } set { _roomcode = value; } }
        /// <summary>
        /// ConditionBeginTime and ConditionEndTime are two nullable times besides Createtime, and
        /// all three stay null unless set.
        /// </summary>
        [DataMember] private DateTime? _condition_begin_time;
        public DateTime? ConditionBeginTime { get { return _condition_begin_time; } set { _condition_begin_time = value; } }
        [DataMember] private DateTime? _condition_end_time;
        public DateTime? ConditionEndTime { get { return _condition_end_time; } set { _condition_end_time = value; } }
        [DataMember] private DateTime? _createtime;
        public DateTime? Createtime { get { return _createtime; } set { _createtime = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        [DataMember] private string _room_no;
        /// <summary>
        /// RoomNo is a separate member from RoomCode, and both are plain strings.
        /// </summary>
        public string RoomNo { get { return _room_no; } set { _room_no = value; } }
    }
}
