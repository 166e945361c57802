/*
 * Holds one row of a daily receivable detail report: room, guest, customer and state text, four
 * timestamps, and price and charge amounts with their totals.
 */
using System;

namespace Reports.ReportModels
{
    /// <summary>
    /// Internal, so it is visible only within its assembly. Id is a string rather than a number.
    /// </summary>
    class DailyReceiveableDetailRptModel
  {
         public string Roomno { set; get; }
          public string Name { set; get; }
         public string Customer { set; get; }
         public string HousingScheme { set; get; }
         public string State { set; get; }
         public string Id { set; get; }
         public DateTime StartTime { set; get; }
         public DateTime EndTime { set; get; }
         public DateTime CheckinTime { set; get; }
         public DateTime CheckoutTime { set; get; }
         public float Price { set; get; }
         public float Charge { set; get; }
         public float other { set; get; }
         public float TotalPrice { set; get; }
         public float Total { set; get; }
         public float TotalOther { set; get; }
         public float Totalff { set; get; }
  }
}
