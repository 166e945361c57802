/*
 * Holds one row of an account detail report: guest and room text, charges and payments by channel
 * as floats, and the query window as DateTime values. It only stores values and computes nothing.
 */
using System;

namespace Reports.ReportModels
{
   public class AccountDetailRptModel
    { public string RoomNo { get; set; }
     public string Name { get; set; }
     /// <summary>
     /// Arrival and leave times are strings, unlike BeginTime and EndTime, so any date comparison
     /// needs parsing first.
     /// </summary>
     public string ArrivalTime { get;set; }
     public string LeaveTime { get; set; }
     public float RoomPrice  { get; set; }
     public float MiniBar { get; set; }
     public float OtherConsumption { get; set; }
     /// <summary>
     /// TotalConsumption and the other Total fields are set separately from their parts. Nothing
     /// here keeps them equal to the sum.
     /// </summary>
     public float TotalConsumption { get; set; }
     public float CashDeposit { get; set; }
     public float CashCollection { get; set; }
     public float CashRefund { get; set; }
     public float TotalCash { get; set; }
     public float Bank { get; set; }
     public float MemberCard { get; set; }
     public float Free { get; set; }
     public float Gua { get; set; }
     public float AliPay { get; set; }
     public float AliRefund { get; set; }
     public float TotalAli { get; set; }
     public float WXinPay { get; set; }
     public float WXinRefund { get; set; }
     public float TotalWXin { get; set; }
     public float CreditInPay { get; set; }
     public float OtherPay { get; set; }
     public float TotalPay { get; set; }
     public string OrderNo { get; set; }
     public DateTime BeginTime { get; set; }
     public DateTime EndTime { get; set; }
     public string TeamName { get; set; }

    }
}
