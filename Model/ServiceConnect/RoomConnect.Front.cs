/*
 * Saves and updates hourly room schemes, and saves per-room-type price settings as hourly or
 * special room prices. The RoomPriceModel overloads of SaveRHourRoomPrice and
 * SaveRSpecialRoomPrice first convert the rows with ToHourRoomPrices or ToSpecialRoomPrices. They
 * then pass the converted list to the overload that takes TRHourRoomPrice or TRSpecialRoomPrice
 * rows.
 */
using System.Collections.Generic;
using System.Linq;
using Model.RoomModels;
using Model.RoomService;

namespace Model.ServiceConnect
{
    /// <summary>
    /// 房务服务：钟点房方案的保存与修改；房型价格设置表（RoomPriceModel）转为钟点房价、特殊房价后保存
    /// </summary>
    public static partial class RoomConnect
    {
        public static string SaveRHourRoom(TRHourRoom trHourRoom)
        {
            return ServiceChannel.Call<IRRoomHourService, string>("RoomService", c => c.SaveRHourRoom(trHourRoom));
        }

        public static string UpdateRHourRoom(TRHourRoom trHourRoom)
        {
            return ServiceChannel.Call<IRRoomHourService, string>("RoomService", c => c.UpdateRHourRoom(trHourRoom));
        }

        public static string SaveRHourRoomPrice(IEnumerable<RoomPriceModel> models)
        {
            // The converter turns a null sequence into an empty list, so this overload never
            // passes null on.
            return SaveRHourRoomPrice(ToHourRoomPrices(models));
        }

        public static string SaveRSpecialRoomPrice(IEnumerable<RoomPriceModel> models)
        {
            return SaveRSpecialRoomPrice(ToSpecialRoomPrices(models));
        }

        /// <summary>
        /// 每个房型一行：方案代码 → z_code，房型代码 → room_code，全价、起步价、续时价、封顶价、押金；有 Id 的为修改
        /// </summary>
        public static List<TRHourRoomPrice> ToHourRoomPrices(IEnumerable<RoomPriceModel> models)
        {
            // A null models sequence yields an empty list rather than an exception. AdvanceRoomFee
            // is stored as _deposit, and every other field is copied without change.
            return (models ?? Enumerable.Empty<RoomPriceModel>()).Select(m => new TRHourRoomPrice
            {
                _id = m.Id,
                _z_code = m.Code,
                _hotel_code = m.HotelCode,
                _room_code = m.RoomTypeCode,
                _price = m.FullPrice,
                _start_price = m.StartPrice,
                _add_unit_time_price = m.AddUnitTimePrice,
                _add_top_money = m.AddTopMoney,
                _deposit = m.AdvanceRoomFee,
                _last_mod_time = m.LastModTime
            }).ToList();
        }

        /// <summary>
        /// 每个房型一行：方案代码 → plan_code，房型代码 → room_code，全价 → full_price，其余同钟点房价
        /// </summary>
        public static List<TRSpecialRoomPrice> ToSpecialRoomPrices(IEnumerable<RoomPriceModel> models)
        {
            // This is the same mapping as ToHourRoomPrices, except that Code goes to _plan_code
            // and FullPrice to _full_price. Both converters read the same RoomPriceModel fields,
            // so a change to that model touches both.
            return (models ?? Enumerable.Empty<RoomPriceModel>()).Select(m => new TRSpecialRoomPrice
            {
                _id = m.Id,
                _plan_code = m.Code,
                _hotel_code = m.HotelCode,
                _room_code = m.RoomTypeCode,
                _full_price = m.FullPrice,
                _start_price = m.StartPrice,
                _add_unit_time_price = m.AddUnitTimePrice,
                _add_top_money = m.AddTopMoney,
                _deposit = m.AdvanceRoomFee,
                _last_mod_time = m.LastModTime
            }).ToList();
        }
    }
}
