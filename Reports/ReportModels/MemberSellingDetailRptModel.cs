/*
 * Holds a member card selling detail row: salesperson, card number and holder data, nights, room
 * fee and other amounts, with report-wide totals stored on the same object.
 */
using System;

namespace Reports.ReportModels
{
    public class MemberSellingDetailRptModel
    {
        public DateTime StartTime { set; get; }
        public DateTime EndTime { set; get; }
        public string Sales { set; get; }
        public string CardNo { set; get; }
        /// <summary>
        /// Nights is a float, so it can hold fractional night counts.
        /// </summary>
        public float Nights { set; get; }
        public float RoomFee { set; get; }
        public float Other { set; get; }
        /// <summary>
        /// 每张会员卡总计
        /// </summary>
        public float SmallTotal { set; get; }
        public string Name { set; get; }
        public string Tel { set; get; }
        public string CardType { set; get; }
        /// <summary>
        /// SellDate stays at DateTime.MinValue if left unset, like the other DateTime fields.
        /// </summary>
        public DateTime SellDate { set; get; }
        public string SellPlace { set; get; }
        /// <summary>
        /// 售卡总数
        /// </summary>
        public int TotalOfCard { set; get; }
        /// <summary>
        /// 晚数总计
        /// </summary>
        public float TotalOfNights { set; get; }
        /// <summary>
        /// 房费总计
        /// </summary>
        public float TotalOfRoomfee { set; get; }
        /// <summary>
        /// 其他项总计
        /// </summary>
        public float  TotalOfOther { set; get; }
        /// <summary>
        /// 总合计
        /// </summary>
        public float Sum { set; get; }

    }
}
