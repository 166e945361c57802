using System;

namespace Reports.ReportModels
{
    /// <summary>
    /// Same shape as the member model, but keyed by CheckinStandard and with separate day and month
    /// room counts. Each DY field is the single-month counterpart of the field without the suffix,
    /// for example NightsDY beside Nights. Float fields hold about seven significant digits, so
    /// large revenue sums round.
    /// </summary>
    public class CheckinAnalysisByStandardModel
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
        /// 日房数
        /// </summary>
        public int DayFS { set; get; }
        /// <summary>
        /// 月房数
        /// </summary>
        public int MonthFS { set; get; }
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
        /// 单月间夜数
        /// </summary>
        public float NightsDY { set; get; }
        /// <summary>
        /// 单月出租率
        /// </summary>
        public float RentRateDY { set; get; }
        /// <summary>
        /// 单月房费
        /// </summary>
        public float RevenuesDY { set; get; }
        /// <summary>
        /// 单月平均房价
        /// </summary>
        public float AverageFJDY { set; get; }
        /// <summary>
        /// 入住牌价
        /// </summary>
        public string CheckinStandard { set; get; }

    }
}
