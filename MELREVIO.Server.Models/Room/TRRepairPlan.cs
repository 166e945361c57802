/*
 * Data contract for a room repair plan. It holds the room and hotel, start and end times with the
 * operators who began and ended the plan, state and type codes, content and remark, and a dirty
 * flag. Private fields are serialized, so the keys follow their names.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Room
{
    [DataContract]
    public class TRRepairPlan
    {
        [DataMember] private DateTime? _end_time;
        public DateTime? EndTime { get { return _end_time; } set { _end_time = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        /// <summary>
        /// IsSetDirty is a nullable int, not a bool.
        /// </summary>
        [DataMember] private int? _is_set_dirty;
        public int? IsSetDirty { get { return _is_set_dirty; } set { _is_set_dirty = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        [DataMember] private string _room_code;
        public string RoomCode { get { return _room_code; } set { _room_code = value; } }
        [DataMember] private DateTime? _start_time;
        public DateTime? StartTime { get { return _start_time; } set { _start_time = value; } }
        /// <summary>
        /// State, Type and NotState are nullable ints, and this type does not list their codes.
        /// </summary>
        [DataMember] private int? _state;
        public int? State { get { return _state; } set { _state = value; } }
        [DataMember] private int? _type;
        public int? Type { get { return _type; } set { _type = value; } }
        [DataMember] private string _begin_op;
        public string BeginOp { get { return _begin_op; } set { _begin_op = value; } }
        [DataMember] private string _content;
        public string Content { get { return _content; } set { _content = value; } }
        [DataMember] private string _end_op;
        public string EndOp { get { return _end_op; } set { _end_op = value; } }
        [DataMember] private int? _not_state;
        public int? NotState { get { return _not_state; } set { _not_state = value; } }
        /// <summary>
        /// RoomId is an int? while Id is a long?, so the two hold numbers of different ranges.
        /// </summary>
        [DataMember] private int? _room_id;
        public int? RoomId { get { return _room_id; } set { _room_id = value; } }
        /// <summary>
        /// WhereTime is a nullable DateTime kept separate from StartTime and EndTime.
        /// </summary>
        [DataMember] private DateTime? _where_time;
        public DateTime? WhereTime { get { return _where_time; } set { _where_time = value; } }
        /// <summary>所修房间的房型（查询时取自客房）</summary>
        [DataMember] private string _copy_room_type_code;
        public string CopyRoomTypeCode { get { return _copy_room_type_code; } set { _copy_room_type_code = value; } }
    }
}
