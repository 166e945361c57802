using System.Runtime.Serialization;

namespace MsgPush.Contract
{
    public class Enums
    {
        public enum Module
        {
            [EnumMember] FOREGROUND = 1,
            [EnumMember] BACKGROUND = 1 << 1,
            [EnumMember] WAREHOUSE = 1 << 2,
            [EnumMember] ROOMS = 1 << 3,
            [EnumMember] FINANCE = 1 << 4,
            [EnumMember] MARKET = 1 << 5,
            [EnumMember] SMS = 1 << 6
        }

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
            [EnumMember]Login_Tip = 1 << 9
        }

        public enum State
        {
            [EnumMember] UNSEND = 1,
            [EnumMember] SENDED = 1 << 1,
            [EnumMember] RECEIVED = 1 << 2,
            [EnumMember] HANDLED = 1 << 3
        }
    }
}
