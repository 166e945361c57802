/*
 * Data contract for one hotel room. It holds the room number and code, building and floor, room
 * type, state and service-state codes, and door-lock location and parameter strings. It also holds
 * a phone extension, creation data and a set of nullable short flags. DataMember sits on the
 * private fields, so the serialized keys are field names such as _room_no, and the properties only
 * pass values through; RoomNum is the one property with no field of its own.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Room
{
    [DataContract]
    public class TRRoom
    {
        /// <summary>
        /// Building and Floor are strings, not numbers, so a value such as "03" keeps its leading
        /// zero.
        /// </summary>
        [DataMember] private string _building;
        public string Building { get { return _building; } set { _building = value; } }
        /// <summary>
        /// CardNum and GuestNum are nullable ints, so null and 0 stay distinct.
        /// </summary>
        [DataMember] private int? _card_num;
        public int? CardNum { get { return _card_num; } set { _card_num = value; } }
        [DataMember] private DateTime? _create_time;
        public DateTime? CreateTime { get { return _create_time; } set { _create_time = value; } }
        [DataMember] private string _creater;
        public string Creater { get { return _creater; } set { _creater = value; } }
        /// <summary>
        /// The door-lock location is held as three strings apart from Building and Floor, so it can
        /// differ from them.
        /// </summary>
        [DataMember] private string _door_lock_build;
        public string DoorLockBuild { get { return _door_lock_build; } set { _door_lock_build = value; } }
        [DataMember] private string _door_lock_floor;
        public string DoorLockFloor { get { return _door_lock_floor; } set { _door_lock_floor = value; } }
        [DataMember] private string _door_lock_num;
        public string DoorLockNum { get { return _door_lock_num; } set { _door_lock_num = value; } }
        [DataMember] private string _floor;
        public string Floor { get { return _floor; } set { _floor = value; } }
        [DataMember] private int? _guest_num;
        public int? GuestNum { get { return _guest_num; } set { _guest_num = value; } }
        [DataMember] private string _hotel_code;
        public string HotelCode { get { return _hotel_code; } set { _hotel_code = value; } }
        /// <summary>
        /// Id is a nullable long and stays null until set.
        /// </summary>
        [DataMember] private long? _id;
        public long? Id { get { return _id; } set { _id = value; } }
        [DataMember] private string _interface_code;
        public string InterfaceCode { get { return _interface_code; } set { _interface_code = value; } }
        [DataMember] private DateTime? _last_time;
        public DateTime? LastTime { get { return _last_time; } set { _last_time = value; } }
        [DataMember] private string _lock_info;
        public string LockInfo { get { return _lock_info; } set { _lock_info = value; } }
        /// <summary>
        /// Five lock parameter strings that differ only in the last letter of the name; each one is
        /// its own serialized key.
        /// </summary>
        [DataMember] private string _lock_parameterf;
        public string LockParameterf { get { return _lock_parameterf; } set { _lock_parameterf = value; } }
        [DataMember] private string _lock_parametero;
        public string LockParametero { get { return _lock_parametero; } set { _lock_parametero = value; } }
        [DataMember] private string _lock_parameters;
        public string LockParameters { get { return _lock_parameters; } set { _lock_parameters = value; } }
        [DataMember] private string _lock_parametert;
        public string LockParametert { get { return _lock_parametert; } set { _lock_parametert = value; } }
        [DataMember] private string _lock_parameterv;
        public string LockParameterv { get { return _lock_parameterv; } set { _lock_parameterv = value; } }
        /// <summary>
        /// LockRoom, Publish, Quiet, ReverseOpen, Road, Smokeless and Window are nullable shorts,
        /// not bools, and null means unset.
        /// </summary>
        [DataMember] private short? _lock_room;
        public short? LockRoom { get { return _lock_room; } set { _lock_room = value; } }
        [DataMember] private string _order_no;
        public string OrderNo { get { return _order_no; } set { _order_no = value; } }
        [DataMember] private string _outside_line;
        public string OutsideLine { get { return _outside_line; } set { _outside_line = value; } }
        [DataMember] private short? _publish;
        public short? Publish { get { return _publish; } set { _publish = value; } }
        [DataMember] private short? _quiet;
        public short? Quiet { get { return _quiet; } set { _quiet = value; } }
        [DataMember] private string _remark;
        public string Remark { get { return _remark; } set { _remark = value; } }
        [DataMember] private short? _reverse_open;
        public short? ReverseOpen { get { return _reverse_open; } set { _reverse_open = value; } }
        [DataMember] private short? _road;
        public short? Road { get { return _road; } set { _road = value; } }
        /// <summary>
        /// RoomCode is serialized as _room_code, the same member name that TRRepairPlan and
        /// TRHourRoomPrice use.
        /// </summary>
        [DataMember] private string _room_code;
        public string RoomCode { get { return _room_code; } set { _room_code = value; } }
        [DataMember] private string _room_no;
        /// <summary>
        /// RoomNum, just below, also reads _room_no but has no setter, no field and no DataMember.
        /// It is therefore never serialized and always equals RoomNo.
        /// </summary>
        public string RoomNo { get { return _room_no; } set { _room_no = value; } }
        /// <summary>房号（同 RoomNo），远期房态表头用</summary>
        public string RoomNum { get { return _room_no; } }
        /// <summary>
        /// Three state codes sit side by side: service state, room state and, further down,
        /// RoomStateInCode.
        /// </summary>
        [DataMember] private string _room_service_state_code;
        public string RoomServiceStateCode { get { return _room_service_state_code; } set { _room_service_state_code = value; } }
        [DataMember] private string _room_state_code;
        public string RoomStateCode { get { return _room_state_code; } set { _room_state_code = value; } }
        [DataMember] private string _room_type_code;
        public string RoomTypeCode { get { return _room_type_code; } set { _room_type_code = value; } }
        [DataMember] private short? _smokeless;
        public short? Smokeless { get { return _smokeless; } set { _smokeless = value; } }
        [DataMember] private string _toward;
        public string Toward { get { return _toward; } set { _toward = value; } }
        [DataMember] private short? _window;
        public short? Window { get { return _window; } set { _window = value; } }
        /// <summary>
        /// The mixed-case field name _room_state_inCode is the serialized key, and keys are
        /// case-sensitive.
        /// </summary>
        [DataMember] private string _room_state_inCode;
        public string RoomStateInCode { get { return _room_state_inCode; } set { _room_state_inCode = value; } }
        /// <summary>
        /// TelExt and InRoomCode serialize as _tel_ext and _in_room_code.
        /// </summary>
        [DataMember] private string _tel_ext;
        public string TelExt { get { return _tel_ext; } set { _tel_ext = value; } }
        [DataMember] private string _in_room_code;
        public string InRoomCode { get { return _in_room_code; } set { _in_room_code = value; } }
    }
}
