/*
 * Holds a cleaning summary row with No and Cleaner text, an int subtotal and an int overall total.
 */
using System;

namespace Reports.ReportModels
{
    public class RoomCleanSummaryModel
    {
        public DateTime StartTime { set; get; }
        public DateTime EndTime { set; get; }
        public string No { set; get; }
        public string Cleaner { set; get; }
        public int SmallTotal { set; get; }
        public int Totals { set; get; }
    }
}
