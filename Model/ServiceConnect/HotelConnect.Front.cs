/*
 * Forwards front-desk check-out and room-price lookups to the hotel service. Both methods copy
 * their IEnumerable argument into an array, leaving null as null, because the service operations
 * take arrays. GetRoomPrice also turns a null reply into an empty list.
 */
using System.Collections.Generic;
using Model.HotelService;
using Model.UserService;

namespace Model.ServiceConnect
{
    /// <summary>
    /// 酒店服务：前台结账
    /// </summary>
    public static partial class HotelConnect
    {
        /// <summary>
        /// 结账：保存结账的各笔账务（消费、收款、挂账…），关联单 rela_code，离店时带历史订单
        /// </summary>
        public static string SaveFCheckOut(IEnumerable<THAccounts> hAccounts, string rela_code, TUHistoryOrder historyOrder, string relatedOrderNo)
        {
            // The array is built once here, so the lambda sends a fixed array even if the source
            // sequence is lazy.
            var list = hAccounts == null ? null : System.Linq.Enumerable.ToArray(hAccounts);
            return ServiceChannel.Call<IHAccounts, string>("HotelService", c => c.SaveFCheckOut(list, rela_code, historyOrder, relatedOrderNo));
        }
    }
}

namespace Model.ServiceConnect
{
    public static partial class HotelConnect
    {
        /// <summary>
        /// 房价：按房型、入住方式、客源类型与代码、入住标准取房价与早餐数
        /// </summary>
        public static System.Collections.Generic.List<RoomPriceModelNew> GetRoomPrice(System.Collections.Generic.IEnumerable<string> roomTypeCodes, string checkinType, string customType, string customCode, string checkinStandCode, string hotelCode)
        {
            var codes = roomTypeCodes == null ? null : System.Linq.Enumerable.ToArray(roomTypeCodes);
            var prices = ServiceChannel.Call<IThStandardService, RoomPriceModelNew[]>("HotelService", c => c.GetRoomPrice(codes, checkinType, customType, customCode, checkinStandCode, hotelCode));
            // A null reply becomes an empty list.
            return new System.Collections.Generic.List<RoomPriceModelNew>(prices ?? new RoomPriceModelNew[0]);
        }
    }
}
