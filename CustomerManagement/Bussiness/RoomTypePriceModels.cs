/*
 * Pairs a room type name with one intermediary rebate record or one protocol-price record for
 * per-room-type grids. Both are plain auto-properties that raise no change notifications.
 */
using Model;
using Model.UserService;

namespace CustomerManagement.Bussiness
{
    /// <summary>
    /// 中介按房型的返佣（房型名 + 返佣记录）
    /// </summary>
    public class uMedRakeBackModel : ModelsBase
    {
        public string _room_type_tile { get; set; }
        public TUMedRakeBack _uMedRakeBack { get; set; }
    }

    /// <summary>
    /// 协议单位按房型的协议价（房型名 + 协议价记录）
    /// </summary>
    public class uProtocolPriceModel : ModelsBase
    {
        public string _room_type_tile { get; set; }
        public TUProtocolPrice _uProtocolPrice { get; set; }
    }
}
