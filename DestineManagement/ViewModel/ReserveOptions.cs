namespace DestineManagement.ViewModel
{
    /// <summary>
    /// 预订筛选项：抵店时间（今日、明日、七日内…）
    /// </summary>
    public class ReserveIntime
    {
        /// <summary>
        /// ReserveDate is a string, not a DateTime, so it can hold range labels such as today or
        /// within seven days.
        /// </summary>
        public string ReserveDate { get; set; }
    }

    /// <summary>
    /// 预订单状态筛选项
    /// </summary>
    public class ReserveState
    {
        public string State { get; set; }
    }

    /// <summary>
    /// 预订房间的入住状态筛选项
    /// </summary>
    public class ReserveCheckState
    {
        public string State { get; set; }
    }

    /// <summary>
    /// 预订方式（订单来源）筛选项
    /// </summary>
    public class ReserveMethod
    {
        public string OrderSource { get; set; }
    }

    /// <summary>
    /// 原因类型：代码与显示值
    /// </summary>
    public class ReasonType
    {
        /// <summary>
        /// ReasonCode is the stored code and ReasonValue the text shown for it.
        /// </summary>
        public string ReasonCode { get; set; }
        public string ReasonValue { get; set; }
    }
}
