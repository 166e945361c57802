/*
 * Holds a check-in report row with room and guest details, per-row counts and fees, running
 * totals, team figures, and a set of fields ending in t. Everything is stored as set.
 */
using System;

namespace Reports.ReportModels
{
     public class  CheckinFeatRptModel
    {
         public DateTime StartTime { set; get; }
         public DateTime EndTime { set; get; }
         public string Cashier { set; get; }
         public string Roomno { set; get; }
         public string GuestName { set; get; }
         public string RoomType { set; get; }
         public float RoomPrice { set; get; }
         public DateTime CheckinTime { set; get; }
         public DateTime CheckoutTime { set; get; }
         /// <summary>
         /// num and NumTotal are ints, while nights and money values are floats.
         /// </summary>
         public int num { set; get; }
         public float Nights { set; get; }
         public float RoomFee { set; get; }
         public float Consume { set; get; }
         public int NumTotal { set; get; }
         public float NightsTotal { set; get; }
         public float RoomFeeTotal { set; get; }
         public float ConsumeTotal { set; get; }
         /// <summary>
         /// teamRoom is a float while teamNum is an int, so the two team counts use different
         /// types.
         /// </summary>
         public int teamNum { set; get; }
         public float teamRoom { set; get; }
         public float teamNights { set; get; }
         public float teamConsume { set; get; }
         public int Numt { set; get; }
         public float Roomt { set; get; }
         public float Nightst { set; get; }
         public float Consumet { set; get; }
        }
}
