/*
 * Holds one anomaly event for a report: the room, when it happened, its type, before-and-after
 * values for room number, protocol code and price, and the operator and remark.
 */
using System;

namespace Reports.ReportModels
{
    public class AnomalyReportModel
    {
        //房间号
        public string RoomNo { get; set; }
        //发生时间
        public DateTime Time { get; set; }
        //异常类型
        public string  AnomalyType { get; set; }
        //原房号
        public string OldRoomNo { get; set; }
        //新房号
        public string NewRoomNo { get; set; }
        //原协议码
        public string OldRoomProtocol { get; set; }
        //新协议码
        public string NewRoomProtocol { get; set; }
        //原房价
        public float OldPrice { get; set; }
        //新房价
        public float NewPrice { get; set; }
        //操作员
        public string Employee { get; set; }
        //备注
        public string Remark { get; set; }

        /// <summary>
        /// HotelName is a plain string that stays null unless the filler sets it.
        /// </summary>
        public string HotelName { get; set; }


    }
}
