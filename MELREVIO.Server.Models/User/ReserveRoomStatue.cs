namespace MELREVIO.Server.Models.User
{
    /// <summary>
    /// 预订房间（子单）状态：t_u_reserve_room.state 的取值
    /// </summary>
    public enum ReserveRoomStatue
    {
        /// <summary>已下单</summary>
        EnumRStateCommited = 0,
        /// <summary>已取消</summary>
        EnumRStateCancel = 1,
        /// <summary>已退房</summary>
        EnumRStateCheckOut = 3,
        /// <summary>未到店（NoShow）</summary>
        EnumRStateUnCheckOut = 4
    }
}
