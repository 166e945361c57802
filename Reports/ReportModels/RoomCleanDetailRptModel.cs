/*
 * Holds one room cleaning detail row with cleaner, room, room type and operator. IsContinueLive is
 * text, not a bool, and TotalRoom is an int stored on each row.
 */
using System;

namespace Reports.ReportModels
{
    public class RoomCleanDetailRptModel
    {
        public DateTime StartTime { set; get; }
        public DateTime EndTime { set; get; }
        public DateTime CleanDate { set; get; }
        public string Cleaner { set; get; }
        public string Roomno { set; get; }
        public string RoomType { set; get; }
        public string IsContinueLive { set; get; }
        public string Operator { set; get; }
        public int TotalRoom { set; get; }
    }
}
