/*
 * Holds a report row with salesperson, contract number and MediName text, plus nights, room fee,
 * other and subtotal values and their Sum fields. ZJS is the only int.
 */
using System;

namespace Reports.ReportModels
{
    public class MediFeatRptModel
    {
        public DateTime StartTime { set; get; }
        public DateTime EndTime { set; get; }
        public string SalesMan { set; get; }
        public int ZJS { set; get; }
        public string ContractNo { set; get; }
        public string MediName { set; get; }
        public float Night { set; get; }
        public float RoomFee { set; get; }
        public float Other { set; get; }
        public float SmallTotal { set; get; }
        public string ArchMode { set; get; }
        /// <summary>
        /// FY pairs with FYSum in the same way that the other amounts pair with their Sum fields.
        /// </summary>
        public float FY { set; get; }
        public float MediSum { set; get; }
        public float NightSum { set; get; }
        public float RoomFeeSum { set; get; }
        public float OtherSum { set; get; }
        public float AllTotal { set; get; }
        public float FYSum { set; get; }
    }
}
