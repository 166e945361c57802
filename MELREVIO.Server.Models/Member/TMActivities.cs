/*
 * Carries an activity's name, type, time window, card type id, flag and last change details as a
 * data contract, with every value nullable.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Member
{
    [DataContract]
    public class TMActivities
    {
        [DataMember] private string _activities_name;
        public string ActivitiesName { get { return _activities_name; } set { _activities_name = value; } }
        [DataMember] private int? _activity_type;
        public int? ActivityType { get { return _activity_type; } set { _activity_type = value; } }
        /// <summary>
        /// BeginTime and EndTime are independent DateTime? values that are never ordered or checked
        /// here, so a test of whether a moment falls inside the window must handle a null on either
        /// end.
        /// </summary>
        [DataMember] private DateTime? _begin_time;
        public DateTime? BeginTime { get { return _begin_time; } set { _begin_time = value; } }
        [DataMember] private long? _card_typeid;
        public long? CardTypeId { get { return _card_typeid; } set { _card_typeid = value; } }
        [DataMember] private DateTime? _end_time;
        public DateTime? EndTime { get { return _end_time; } set { _end_time = value; } }
        [DataMember] private int? _flag;
        public int? Flag { get { return _flag; } set { _flag = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private DateTime? _last_mod_time;
        public DateTime? LastModTime { get { return _last_mod_time; } set { _last_mod_time = value; } }
        [DataMember] private string _operator;
        public string Operator { get { return _operator; } set { _operator = value; } }
        /// <summary>
        /// QueryDate is serialized like the stored values; LastModTime is also only carried and is
        /// never updated by this class.
        /// </summary>
        [DataMember] private DateTime? _query_date;
        public DateTime? QueryDate { get { return _query_date; } set { _query_date = value; } }
    }
}
