/*
 * Holds the data for a team summary: team, bill number, room count and room numbers, stay dates,
 * amount totals and a ConsumeList of BillInfo rows. Every property is a plain auto-property, so
 * unlike CheckInPrintModel nothing here adds labels or handles blank input. CardType,
 * AvailablePoints and Deposit print exactly as assigned. Totals such as TotalConsumption are not
 * computed from ConsumeList or the other amounts.
 */
using System.Collections.Generic;

namespace PrintDocument.PrintModel
{
   public class TeamSummarizingPrintModel:BasePrintModel
    {
       public string TeamName
       {
           get;
           set;
       }
       public string BillNo
       {
           get;
           set;
       }
       public string PublicPay
       {
           get;
           set;
       }
       public string RoomCount
       {
           get;
           set;
       }
       public string Arrival
       {
           get;
           set;
       }
       public string Departure
       {
           get;
           set;
       }
       /// <summary>
       /// RoomNoList is a single string, not a list, so joining the room numbers is up to the
       /// caller.
       /// </summary>
       public string RoomNoList
       {
           get;
           set;
       }
       public string RoomMoney
       {
           get;
           set;
       }
       public string OtherMoney
       {
           get;
           set;
       }
       public string Deposit
       {
           get;
           set;
       }
       public string Invoice
       {
           get;
           set;
       }
       public string TotalConsumption
       {
           get;
           set;
       }
       public string TotalReceipts
       {
           get;
           set;
       }
       public string GuaMoney
       {
           get;
           set;
       }
       public string BookTel
       {
           get;
           set;
       }
       public string OutMoney
       {
           get;
           set;
       }
       public string Cashier
       {
           get;
           set;
       }
        public string Address
        {
            get;
            set;
        }
        public string VipCardBalance
        {
            get;
            set;
        }
        public string AvailablePoints
        {
            get;
            set;
        }
        public string OrderSocuce
        {
            get;
            set;
        }
        public string Roomprice
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        public string Customer
        {
            get;
            set;
        }
        public string Mediation
        {
            get;
            set;
        }
        public string Company
        {
            get;
            set;
        }
        public string CardID
        {
            get;
            set;
        }
        /// <summary>
        /// Plain text, unlike the labelled CardType in DetailBillPrintModel and CheckInPrintModel,
        /// so a caller that wants the label must add it.
        /// </summary>
        public string CardType
        {
            get;
            set;
        }
        

        /// <summary>
        /// These rows do not feed OtherTotal or any other total in this class.
        /// </summary>
        public List<BillInfo> ConsumeList
        {
            get;
            set;
        }
        public string OtherTotal
        {
            get;
            set;
        }
    }
}
