/*
 * Mirrors the native card record that the card library reads and fills by reference. It holds
 * nineteen 32-bit integers in declaration order, so reordering or retyping a field would shift
 * every later value on the native side.
 */
using System.Runtime.InteropServices;

namespace LockNameSpace
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]               //得到非托管内存的结构类型
    internal struct CardInfo
    {
        /// <summary>
        /// MakeLockCard never sets this, so cards it writes carry 0 here.
        /// </summary>
        public int nCardType;			//卡类型
        public int BeginYear;			//旅客入住时间（年）
        public int BeginMonth;			//旅客入住时间（月）
        public int BeginDay;			//旅客入住时间（日）
        public int BeginHour;			//旅客入住时间（时）
        public int BeginMinute;		    //旅客入住时间（分）
        public int BeginNum;			//旅客入住次数
        public int nBuildingID;		//旅客入住楼号
        public int nFloorID;			//旅客入住楼层
        public int nRoomID;			//旅客入住房号
        public int isReportLost;		//旅客退房损坏上报（0~无，1~有）
        public int EndYear;			//退房时间（年）
        public int EndMonth;			//退房时间（月）
        public int EndDay;				//退房时间（日）
        public int EndHour;			//退房时间（时）
        public int EndMinute;			//退房时间（分）
        public int Reserved1;
        public int Reserved2;
        public int Reserved3;
    }
}
