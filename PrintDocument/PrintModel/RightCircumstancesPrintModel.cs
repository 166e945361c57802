/*
 * Holds order, guest, room, stay, deposit and service guide data for this document. Deposit is the
 * only property with logic: non-blank input gets a space and the text from
 * Common.MoneyToString.GetCnString appended, and blank input is stored as "". ServiceGuides keeps
 * whatever list reference is assigned.
 */
using System.Collections.Generic;

namespace PrintDocument.PrintModel
{
   public class RightCircumstancesPrintModel:BasePrintModel
    {
       public string OrderNo
       {
           get;
           set;
       }
       public string Name
       {
           get;
           set;
       }

       /// <summary>
       /// Stays null until Deposit is first set.
       /// </summary>
       private string _deposit;
       public string Deposit
       {
           get
           {
               return _deposit;
           }
           set
           {
               if (!string.IsNullOrWhiteSpace(value))
               {
                   _deposit = value+" "+Common.MoneyToString.GetCnString(value);
               }
               else
               {
                   _deposit = "";
               }
           }
       }
        public string Team
        {
            get;
            set;
        }
        public string RoomNo
        {
            get;
            set;
        }
        public string PayWay
        {
            get;
            set;
        }
        public string IdNo
        {
            get;
            set;
        }
        public string Price
        {
            get;
            set;
        }
        public string InStandard
        {
            get;
            set;
        }
        /// <summary>
        /// RoomNum is a separate string next to RoomNo, and nothing here relates the two.
        /// </summary>
        public string RoomNum
        {
            get;
            set;
        }
        public string RoomType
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
        public string Phone
        {
            get;
            set;
        }
        public string Remark
        {
            get;
            set;
        }
        private List<string> _serviceGuides;
        public List<string> ServiceGuides
        {
            get { return _serviceGuides; }
            set { _serviceGuides = value; }
        }
        public string Cashier
        {
            get;
            set;
        }
    }
}
