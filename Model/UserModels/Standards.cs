/*
 * Holds the check-in standard and price-event models that the booking and check-in screens select
 * from. EventRoomPriceType can be built from an event contract. It picks that event's price entry
 * for one room type and copies the entry's pattern and value, with null entries treated as empty
 * or zero.
 */
using System.Linq;
using Model.HotelService;

namespace Model.UserModels
{
    /// <summary>
    /// 入住标准（全天房方案、钟点房方案）：预订、入住界面选择的入住方式及其价格
    /// </summary>
    public class CheckInStandard : ModelsBase
    {
        public string StandardCode { get { return Get<string>(); } set { Set(value); } }
        public string StandardName { get { return Get<string>(); } set { Set(value); } }
        public System.DateTime? OutTime { get { return Get<System.DateTime?>(); } set { Set(value); } }
        public float? TimeLength { get { return Get<float?>(); } set { Set(value); } }
        public string RoomCode { get { return Get<string>(); } set { Set(value); } }
        public float? FullPrice { get { return Get<float?>(); } set { Set(value); } }
    }

    /// <summary>
    /// 房价活动：活动代码、名称，及该房型的优惠方式（1 一口价、2 折扣率、3 上浮固定、4 下浮固定、5 无）和优惠值
    /// </summary>
    public class EventRoomPriceType : ModelsBase
    {
        public EventRoomPriceType()
        {
        }

        public EventRoomPriceType(THEventMain eventMain, string roomTypeCode)
        {
            Event_code = eventMain._event_code;
            Event_name = eventMain._event_name;
            // A null price list counts as empty, and the first entry for the room type wins.
            var price = (eventMain._th_event_room_price ?? new THEventRoomPrice[0]).FirstOrDefault(p => p._room_type_code == roomTypeCode);
            // With no matching entry, Event_pattern_id and RoomPriceValue are never set.
            if (price != null)
            {
                Event_pattern_id = price._event_pattern ?? 0;
                // A null value becomes 0 before the conversion to decimal.
                RoomPriceValue = (decimal)(price._value ?? 0);
            }
        }

        public string Event_code { get { return Get<string>(); } set { Set(value); } }
        public string Event_name { get { return Get<string>(); } set { Set(value); } }
        public int Event_pattern_id { get { return Get<int>(); } set { Set(value); } }
        public decimal RoomPriceValue { get { return Get<decimal>(); } set { Set(value); } }
    }
}
