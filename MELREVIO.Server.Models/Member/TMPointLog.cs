/*
 * Carries one point entry as a data contract: member and card, stay times, room, order, price
 * plan, price, money, points and a point type. Every field is nullable or a string, so any part of
 * an entry can be missing.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Member
{
    [DataContract]
    public class TMPointLog
    {
        /// <summary>
        /// Fields use camelCase, except _hotel_code, and those exact names are the wire names.
        /// </summary>
        [DataMember] private string _cardNumber;
        public string CardNumber { get { return _cardNumber; } set { _cardNumber = value; } }
        /// <summary>
        /// CheckInTime and CheckOutTime are stored independently, and no nights count is derived
        /// here, so a caller computing one must handle a null on either side.
        /// </summary>
        [DataMember] private DateTime? _checkInTime;
        public DateTime? CheckInTime { get { return _checkInTime; } set { _checkInTime = value; } }
        [DataMember] private DateTime? _checkOutTime;
        public DateTime? CheckOutTime { get { return _checkOutTime; } set { _checkOutTime = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _memberId;
        public long? MemberId { get { return _memberId; } set { _memberId = value; } }
        [DataMember] private float? _money;
        public float? Money { get { return _money; } set { _money = value; } }
        [DataMember] private DateTime? _operateTime;
        public DateTime? OperateTime { get { return _operateTime; } set { _operateTime = value; } }
        [DataMember] private string _operator;
        public string Operator { get { return _operator; } set { _operator = value; } }
        [DataMember] private string _orderNo;
        public string OrderNo { get { return _orderNo; } set { _orderNo = value; } }
        /// <summary>
        /// Point and PointType are int?, while Money and Price are float?, so amounts keep about
        /// seven significant digits and points stay whole.
        /// </summary>
        [DataMember] private int? _point;
        public int? Point { get { return _point; } set { _point = value; } }
        [DataMember] private int? _pointType;
        public int? PointType { get { return _pointType; } set { _pointType = value; } }
        [DataMember] private float? _price;
        public float? Price { get { return _price; } set { _price = value; } }
        [DataMember] private string _pricePlanCode;
        public string PricePlanCode { get { return _pricePlanCode; } set { _pricePlanCode = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        [DataMember] private string _roomNo;
        public string RoomNo { get { return _roomNo; } set { _roomNo = value; } }
    }
}
