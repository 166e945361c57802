/*
 * Holds a member card selling summary row keyed by Sales text, with card count, nights and fees,
 * plus Sum fields that the caller fills separately.
 */
using System;

namespace Reports.ReportModels
{
    public class MemberSellingSummaryRptModel
    {
        public DateTime StartTime{ set; get; }
        public DateTime EndTime{ set; get; }
        public string Sales { set; get; }
        /// <summary>
        /// CardNum is an int; every other measure is a float.
        /// </summary>
        public int CardNum { set; get; }
        public float Nights { set; get; }
        public float RoomFee { set; get; }
        public float OtherFee { set; get; }
        public float SmallTotal { set; get; }
        public float CardSum { set; get; }
        public float NightsSum { set; get; }
        public float RoomFeeSum { set; get; }
        public float OtherFeeSum { set; get; }
        public float TotalSum { set; get; }
    }
}
