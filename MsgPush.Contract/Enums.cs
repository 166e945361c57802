/*
 * Declares the module, message-type and state codes carried by push messages. Every member is a
 * distinct power of two, so a set of codes can be summed into one int and read back bit by bit
 * with the PushMsgUtils helpers.
 */
using System.Runtime.Serialization;

namespace MsgPush.Contract
{
    public class Enums
    {
        /// <summary>
        /// Target modules for a notification; a set such as FOREGROUND plus ROOMS sums to 1 + 8 =
        /// 9.
        /// </summary>
        public enum Module
        {
            [EnumMember] FOREGROUND = 1,
            [EnumMember] BACKGROUND = 1 << 1,
            [EnumMember] WAREHOUSE = 1 << 2,
            [EnumMember] ROOMS = 1 << 3,
            [EnumMember] FINANCE = 1 << 4,
            [EnumMember] MARKET = 1 << 5,
            [EnumMember] SMS = 1 << 6,
            [EnumMember] Reserve = 1 << 7,
            [EnumMember] Inform = 1 << 8,
            [EnumMember] house = 1 << 9,
            [EnumMember] Thirdparty = 1 << 10,
            [EnumMember] Room = 1 << 11,
            [EnumMember] Passenger = 1 << 12,
            [EnumMember] Housekeeping = 1 << 13,
            [EnumMember] FrontDesk = 1 << 14,
            [EnumMember] RoomService = 1 << 15,
            [EnumMember] ChildrenOfRoomService = 1 << 16
        }

        /// <summary>
        /// Members run from bit 0 to bit 24 in declaration order, which is the order
        /// Int2ListOfEnums walks when it maps array position i to bit i+1.
        /// </summary>
        public enum MsgType
        {
            [EnumMember] ROOMCODE = 1,
            [EnumMember] BOOK_MSG = 1 << 1,
            [EnumMember] ADS = 1 << 2,
            [EnumMember] NEWS = 1 << 3,
            [EnumMember] NOTICE = 1 << 4,
            [EnumMember] SYN_MSG = 1 << 5,
            [EnumMember] ROOM_CTRL = 1 << 6,
            [EnumMember] ROOM_REMIND = 1 << 7,
            [EnumMember] TV_MSG = 1 << 8,
            [EnumMember]Login_Tip = 1 << 9,
            [EnumMember] Reserve = 1 << 10,
            [EnumMember] HotelSales = 1 << 11,
            [EnumMember] RefreshClientData = 1 << 12,
            [EnumMember] states = 1 << 13,
            [EnumMember] SynchronousMessage = 1 << 14,
            [EnumMember] SendToFrontDesk = 1 << 15,
            [EnumMember] SYSTEM_MSG = 1 << 16,
            [EnumMember] RoomCheckInNotify = 1 << 17,
            [EnumMember] ReloadHotelRoomState = 1 << 18,
            [EnumMember] ROOMSTATE = 1 << 19,
            [EnumMember] Personal = 1 << 20,
            [EnumMember] Notification = 1 << 21,
            [EnumMember] ControlChangeState = 1 << 22,
            [EnumMember] RoomServiceMsg = 1 << 23,
            [EnumMember] MT_RoomService_ChkOk = 1 << 24
        }

        public enum State
        {
            [EnumMember] UNSEND = 1,
            [EnumMember] SENDED = 1 << 1,
            [EnumMember] RECEIVED = 1 << 2,
            [EnumMember] HANDLED = 1 << 3,
            /// <summary>
            /// Second name for the value 1, so State.Unsent == State.UNSEND holds and a stored 1
            /// matches both names.
            /// </summary>
            Unsent = UNSEND
        }
    }
}
