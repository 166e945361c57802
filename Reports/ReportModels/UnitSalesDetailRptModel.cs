/*
 * Flat record for a unit sales detail report. It holds the report period, the figures for one row,
 * and a set of total fields, with no logic of its own.
 */
using System;

namespace Reports.ReportModels
{
    public class UnitSalesDetailRptModel
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }

        public string Sales { get; set; }
        public string ContractNo { get; set; }
        public int UnitNum { get; set; }
        public string Unit { get; set; }
        public float Nights { get; set; }
        public float RoomFee { get; set; }
        public float OtherFee { get; set; }
        public float Dining { get; set; }
        public float Entertainment { get; set; }
        public float Total { get; set; }

        /// <summary>
        /// The total fields sit on the same object as the per-row figures and nothing here computes
        /// them, so whoever fills the model must set them.
        /// </summary>
        public int UnitTotal { get; set; }
        public float NightsTotal { get; set; }
        public float RoomFeeTotal { get; set; }
        public float OtherFeeTotal { get; set; }
        public float DiningTotal { get; set; }
        public float LeisureTotal { get; set; }
        public float AllTotal { get; set; }
    }
}
