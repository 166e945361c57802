/*
 * Names the four reserve states as enum values 0 to 3 inside a static holder class. An int outside
 * 0 to 3 still casts to the enum without error.
 */
namespace MELREVIO.Server.Models.User
{
    /// <summary>
    /// 预订单（主单）状态：t_u_reserve.state 的取值
    /// </summary>
    public static class ReserveStatue
    {
        public enum EnumReserveStatue
        {
            /// <summary>已下单</summary>
            EnumRSCommited = 0,
            /// <summary>已取消</summary>
            EnumRSCancel = 1,
            /// <summary>已入住</summary>
            EnumRSChecked = 2,
            /// <summary>未到店（NoShow）</summary>
            EnumRSUnChecked = 3
        }
    }
}
