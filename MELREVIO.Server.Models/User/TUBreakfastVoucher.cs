/*
 * Records one breakfast voucher: its number, the hotel, order and room it belongs to, a count, a
 * state string, its creator and creation time, a shift number and validity dates. The fields mix
 * naming styles (_breakfastNo, _shif_no). Since [DataMember] sits on the fields, those exact
 * spellings become the serialized names.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.User
{
    [DataContract]
    public class TUBreakfastVoucher
    {
        [DataMember] private string _breakfastNo;
        public string BreakfastNo { get { return _breakfastNo; } set { _breakfastNo = value; } }
        [DataMember] private string _creater;
        public string Creater { get { return _creater; } set { _creater = value; } }
        [DataMember] private DateTime? _createTime;
        public DateTime? CreateTime { get { return _createTime; } set { _createTime = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        /// <summary>
        /// Num is int? and unchecked, so zero, negatives and null all pass.
        /// </summary>
        [DataMember] private int? _num;
        public int? Num { get { return _num; } set { _num = value; } }
        [DataMember] private string _orderNo;
        public string OrderNo { get { return _orderNo; } set { _orderNo = value; } }
        [DataMember] private string _roomNo;
        public string RoomNo { get { return _roomNo; } set { _roomNo = value; } }
        [DataMember] private string _shif_no;
        public string ShifNo { get { return _shif_no; } set { _shif_no = value; } }
        [DataMember] private string _standardName;
        public string StandardName { get { return _standardName; } set { _standardName = value; } }
        [DataMember] private string _state;
        public string State { get { return _state; } set { _state = value; } }
        /// <summary>
        /// The three nullable validity dates (_valid_date, _valid_date1, _valid_date2) are set
        /// independently, and nothing orders or relates them. The property for the first one keeps
        /// its underscore, as Valid_date.
        /// </summary>
        [DataMember] private DateTime? _valid_date;
        public DateTime? Valid_date { get { return _valid_date; } set { _valid_date = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        [DataMember] private DateTime? _valid_date2;
        public DateTime? ValidDate2 { get { return _valid_date2; } set { _valid_date2 = value; } }
        [DataMember] private DateTime? _valid_date1;
        public DateTime? ValidDate1 { get { return _valid_date1; } set { _valid_date1 = value; } }
    }
}
