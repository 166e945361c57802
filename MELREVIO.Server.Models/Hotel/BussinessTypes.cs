namespace MELREVIO.Server.Models.Hotel
{
    /// <summary>
    /// 千里眼上传业务类型的别名
    /// </summary>
    public static class BussinessTypes
    {
        /// <summary>阿里信用住预订入住后，上传以更新阿里订单状态</summary>
        public const Bussinesstype.BusinessType HOTELBOOKDATAIMPORT = Bussinesstype.BusinessType.修改阿里订单状态;
    }
}
