using System;

namespace Reports.ReportModels
{
    /// <summary>
    /// Totalroom is float even though it counts rooms. TotalMoney is stored, not summed from Money
    /// here. BusinessTime reads as DateTime.MinValue when unset.
    /// </summary>
    public class ChildReportShiftByRoomMoney
    {
        /// <summary>
        /// 项目分类
        /// </summary>
        public string  Project { set; get; }
        /// <summary>
        /// 房间号
        /// </summary>
        public string RoomNo { set; get; }
        /// <summary>
        /// 客人名称
        /// </summary>
        public string Name { set; get; }
        /// <summary>
        /// 金额
        /// </summary>
        public float Money { set; get; }
        /// <summary>
        /// 业务详情
        /// </summary>
        public string BusinessDetail { set; get; }
        /// <summary>
        /// 业务发生时间
        /// </summary>
        public DateTime BusinessTime { set; get; }
        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo { set; get; }
        /// <summary>
        /// 房数
        /// </summary>
        public float Totalroom { set; get; }
        /// <summary>
        /// 金额合计
        /// </summary>
        public float TotalMoney { set; get; }
        /// <summary>
        /// 操作员
        /// </summary>
        public string Operator { set; get; }
    }
}
