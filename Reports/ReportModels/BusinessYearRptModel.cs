using System;
using Model.HotelService;

namespace Reports.ReportModels
{
     /// <summary>
     /// Adds a hotel, a year held as text and a date range to the members inherited from
     /// THBusiness. Year is not checked against StartTime or EndTime.
     /// </summary>
     public class BusinessYearRptModel : THBusiness
    {
        /// <summary>
        ///酒店名
        /// </summary>
        public string Hotel { get; set; }
        /// <summary>
        ///年
        /// </summary>
        public string Year { get; set; }
        /// <summary>
        ///开始时间
        /// </summary>
        public DateTime StartTime { get; set; }
        /// <summary>
        ///截止时间
        /// </summary>
        public DateTime EndTime { get; set; }
    }
}
