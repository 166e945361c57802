namespace Common
{
    /// <summary>
    /// 客户端共用的全局值
    /// </summary>
    public static class CommonEnums
    {
        /// <summary>
        /// 报表查询的酒店编码（报表中心所选酒店）
        /// </summary>
        public static string ReportHotelCode { get; set; }
    }
}
