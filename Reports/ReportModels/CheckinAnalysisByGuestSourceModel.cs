/*
 * Holds a check-in analysis row split by guest source. Five groups, prefixed SK, HY, ZJ, DW and T,
 * each store nights, rent rate, revenue and an AverageFJ figure, and each of those has a twin
 * ending in DY. DayFS and MonthFS are the only int counts; all other measures are floats.
 */
using System;

namespace Reports.ReportModels
{
     public class CheckinAnalysisByGuestSourceModel
    {
         public DateTime Date { get; set; }
         /// <summary>
         /// SatrtTime holds the start of the period under that spelling, and code that reads it
         /// must use the same spelling.
         /// </summary>
         public DateTime  SatrtTime { get; set; }
         public DateTime EndTime { get; set; }
         public int DayFS { get; set; }
         public int MonthFS { get; set; }
         public float SKNights { get; set; }
         public float SKRentRate { get; set; }
         public float SKRevenues { get; set; }
         public float SKAverageFJ { get; set; }
         /// <summary>
         /// Each DY field is a separate stored value, not derived from its twin without DY.
         /// </summary>
         public float SKNightsDY { get; set; }
         public float SKRentRateDY { get; set; }
         public float SKRevenuesDY { get; set; }
         public float SKAverageFJDY { get; set; }
         public float HYNights { get; set; }
         public float HYRentRate { get; set; }
         public float HYRevenues { get; set; }
         public float HYAverageFJ { get; set; }
         public float HYNightsDY { get; set; }
         public float HYRentRateDY { get; set; }
         public float HYRevenuesDY { get; set; }
         public float HYAverageFJDY { get; set; }
         public float ZJNights { get; set; }
         public float ZJRentRate { get; set; }
         public float ZJRevenues { get; set; }
         public float ZJAverageFJ { get; set; }
         public float ZJNightsDY { get; set; }
         public float ZJRentRateDY { get; set; }
         public float ZJRevenuesDY { get; set; }
         public float ZJAverageFJDY { get; set; }
         public float DWNights { get; set; }
         public float DWRentRate { get; set; }
         public float DWRevenues { get; set; }
         public float DWAverageFJ { get; set; }
         public float DWNightsDY { get; set; }
         public float DWRentRateDY { get; set; }
         public float DWRevenuesDY { get; set; }
         public float DWAverageFJDY { get; set; }
         /// <summary>
         /// Every field, the T group included, is set independently. No value here is computed from
         /// another.
         /// </summary>
         public float TNights { get; set; }
         public float TRentRate { get; set; }
         public float TRevenues { get; set; }
         public float TAverageFJ { get; set; }
         public float TNightsDY { get; set; }
         public float TRentRateDY { get; set; }
         public float TRevenuesDY { get; set; }
         public float TAverageFJDY { get; set; }
    }
}
