/*
 * Holds one row of a room business analysis by HouseType for a Date. Nights, rental rate, room
 * charge and average price are repeated for day, month and year under the D, M and Y prefixes. The
 * class is internal and only stores values.
 */
using System;

namespace Reports.ReportModels
{
    class ChamberBusinessAnalysisRptModel
  {
        public DateTime Date { set; get; }
        public string HouseType { set; get; }
        public float TotalRoom { set; get; }
        public float SumTotalRoom { set; get; }
        public float DailyNights { set; get; }
        public float DRentalRate { set; get; }
        public float DRoomCharge { set; get; }
        public float DAveragePrice { set; get; }
        public float MonthlyNights { set; get; }
        public float MRentalRate { set; get; }
        public float MRoomCharge { set; get; }
        public float MAveragePrice { set; get; }
        public float YearlyNights { set; get; }
        public float YRentalRate { set; get; }
        public float YRoomCharge { set; get; }
        public float YAveragePrice { set; get; }
        /// <summary>
        /// The Total groups repeat the same four measures for each period. None of them is derived
        /// here from the per-type fields or from TotalRoom.
        /// </summary>
        public float DTotalNights { set; get; }
        public float DTotalRate { set; get; }
        public float DTotalCharge { set; get; }
        public float DTotalPrice { set; get; }
        public float MTotalNights { set; get; }
        public float MTotalRate { set; get; }
        public float MTotalCharge { set; get; }
        public float MTotalPrice { set; get; }
        public float YTotalNights { set; get; }
        public float YTotalRate { set; get; }
        public float YTotalCharge { set; get; }
        public float YTotalPrice { set; get; }
   
  }
}
