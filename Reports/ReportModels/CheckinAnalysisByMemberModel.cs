using System;

namespace Reports.ReportModels
{
    /// <summary>
    /// One row per MemberLevel. Date is the query date and is kept separate from the
    /// StartTime–EndTime range. The money and rate fields are float, so large totals keep only
    /// about seven significant digits.
    /// </summary>
    public class CheckinAnalysisByMemberModel
    {
        /// <summary>
        /// 查询日期
        /// </summary>
        public DateTime Date { set; get; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartTime { set; get; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndTime { set; get; }
        /// <summary>
        /// 房数
        /// </summary>
        public int ZFS { set; get; }
        /// <summary>
        /// 间夜数
        /// </summary>
        public float Nights { set; get; }
        /// <summary>
        ///出租率 
        /// </summary>
        public float RentRate { set; get; }
        /// <summary>
        /// 房费
        /// </summary>
        public float Revenues { set; get; }
        /// <summary>
        /// 平均房价
        /// </summary>
        public float AverageFJ { set; get; }
        /// <summary>
        /// 会员等级
        /// </summary>
        public string MemberLevel { set; get; }
    }
}
