/*
 * Two integer-backed enums for order fields: the standard type and the guest source type, each
 * numbered from 1 to 4.
 */
namespace RoomManager
{
    /// <summary>
    /// 订单的入住标准类型（t_u_order.standard_type）
    /// </summary>
    public enum OrderStandardType
    {
        /// <summary>正常标准</summary>
        OrderStandardTypeOne = 1,
        /// <summary>钟点房</summary>
        OrderStandardTypeTwo = 2,
        /// <summary>特价房</summary>
        OrderStandardTypeThree = 3,
        /// <summary>免费</summary>
        OrderStandardTypeFour = 4
    }

    /// <summary>
    /// 订单的客源类型：会员、协议单位、中介、散客
    /// </summary>
    public enum GuestSourceType
    {
        /// <summary>
        /// Values start at 1, so default(GuestSourceType), which is 0, matches no member.
        /// </summary>
        GuestSourceTypeOne = 1,
        GuestSourceTypeTwo = 2,
        GuestSourceTypeThree = 3,
        GuestSourceTypeFour = 4
    }
}
