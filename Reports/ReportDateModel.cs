using System;
namespace Reports
{
    /// <summary>
    /// Nothing here checks that StartTime comes before EndTime.
    /// </summary>
    public class ReportDateModel
    {
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndTime { get; set; }

        /// <summary>
        /// RP酒店
        /// </summary>
        public string HotelName { get; set; }
    }
}
