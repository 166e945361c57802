/*
 * Holds the hotel card fields as nineteen ints, in a single block that the native card library
 * reads when writing a card and fills in when reading one.
 */
namespace LockNameSpace
{
    /// <summary>
    /// Keep the field order as is: a C# struct lays its fields out in declared order for interop,
    /// so the fields must line up with what the library expects.
    /// </summary>
    struct CardInfo//酒店卡
    {
        public int nCardType;
        public int BeginYear;
        public int BeginMonth;
        public int BeginDay;
        public int BeginHour;
        public int BeginMinute;
        public int BeginNum;
        public int nBuildingID;
        public int nFloorID;
        public int nRoomID;
        public int isReportLost;
        public int EndYear;
        public int EndMonth;
        public int EndDay;
        public int EndHour;
        public int EndMinute;
        public int Reserved1;
        public int Reserved2;
        public int Reserved3;
    }
}
