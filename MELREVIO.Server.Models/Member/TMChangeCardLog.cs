/*
 * Carries old and new card numbers for a member, with the change time, operator, remark and hotel
 * code, serialized as a data contract.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Member
{
    [DataContract]
    public class TMChangeCardLog
    {
        /// <summary>
        /// These fields use camelCase names such as _changeTime, unlike _hotel_code, and the wire
        /// names follow the fields exactly, so a peer must match both styles.
        /// </summary>
        [DataMember] private DateTime? _changeTime;
        public DateTime? ChangeTime { get { return _changeTime; } set { _changeTime = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _memberId;
        public long? MemberId { get { return _memberId; } set { _memberId = value; } }
        [DataMember] private string _newCardNo;
        public string NewCardNo { get { return _newCardNo; } set { _newCardNo = value; } }
        [DataMember] private string _oldCardNo;
        public string OldCardNo { get { return _oldCardNo; } set { _oldCardNo = value; } }
        [DataMember] private string _operator;
        public string Operator { get { return _operator; } set { _operator = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
    }
}
