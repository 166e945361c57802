namespace MELREVIO.Server.NewModel.Hotel
{
    /// <summary>
    /// 积分兑房活动（THEventMain）的 SQL 语句名，供通用分页查询使用
    /// </summary>
    public static class THEventMainMap
    {
        /// <summary>积分兑房活动</summary>
        public const string SelectTHEventMainByEventPoint = "THEventMainMap.SelectTHEventMainByEventPoint";

        /// <summary>活动房价</summary>
        public const string SelectTHEventMainByEventRoom = "THEventMainMap.SelectTHEventMainByEventRoom";
    }
}
