/*
 * Data contract for a room state change record. It holds the room and its type, old and new state
 * strings, who made the change and who cleaned, a change time, and extra time, state and count
 * members. Private fields are serialized, so the keys are the field names.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Room
{
    [DataContract]
    public class TRRoomStateLog
    {
        [DataMember] private DateTime? _change_time;
        public DateTime? ChangeTime { get { return _change_time; } set { _change_time = value; } }
        [DataMember] private string _clean_person;
        public string CleanPerson { get { return _clean_person; } set { _clean_person = value; } }
        [DataMember] private string _creater;
        public string Creater { get { return _creater; } set { _creater = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        /// <summary>
        /// IsContinueLive is a string, not a bool, so its value is whatever text the writer stores.
        /// </summary>
        [DataMember] private string _is_continue_live;
        public string IsContinueLive { get { return _is_continue_live; } set { _is_continue_live = value; } }
        /// <summary>
        /// NewState, OldState and the numbered NewState2, OldState1 and OldState2 are five separate
        /// string members, and nothing here ties the numbered ones to the plain ones.
        /// </summary>
        [DataMember] private string _new_state;
        public string NewState { get { return _new_state; } set { _new_state = value; } }
        [DataMember] private string _old_state;
        public string OldState { get { return _old_state; } set { _old_state = value; } }
        /// <summary>
        /// Here RoomNum is a real field, _room_num, unlike the read-only RoomNum alias on TRRoom.
        /// </summary>
        [DataMember] private string _room_num;
        public string RoomNum { get { return _room_num; } set { _room_num = value; } }
        /// <summary>
        /// ChangeTimeBegin and ChangeTimeEnd are nullable and separate from ChangeTime.
        /// </summary>
        [DataMember] private DateTime? _change_time_begin;
        public DateTime? ChangeTimeBegin { get { return _change_time_begin; } set { _change_time_begin = value; } }
        [DataMember] private DateTime? _change_time_end;
        public DateTime? ChangeTimeEnd { get { return _change_time_end; } set { _change_time_end = value; } }
        [DataMember] private string _new_state2;
        public string NewState2 { get { return _new_state2; } set { _new_state2 = value; } }
        [DataMember] private string _old_state1;
        public string OldState1 { get { return _old_state1; } set { _old_state1 = value; } }
        [DataMember] private string _old_state2;
        public string OldState2 { get { return _old_state2; } set { _old_state2 = value; } }
        [DataMember] private string _room_type;
        public string RoomType { get { return _room_type; } set { _room_type = value; } }
        /// <summary>
        /// TopCount is a nullable int, so null stays distinct from 0.
        /// </summary>
        [DataMember] private int? _top_count;
        public int? TopCount { get { return _top_count; } set { _top_count = value; } }
        [DataMember] private string _clean_person_id;
        public string CleanPersonId { get { return _clean_person_id; } set { _clean_person_id = value; } }
    }
}
