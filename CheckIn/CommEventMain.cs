/*
 * Finds room-price events and prices a room with them. GetInUseEventMain must run first: it loads
 * the hotel's events from the service and keeps in _inUse only those that are enabled and current
 * on the given date. Both event lookups and GetRoomPrice read just that list. GetRoomPrice takes
 * the service price for the room type and, when the event code names a kept event with a rule for
 * that room type and check-in type, passes the price through ApplyEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.HotelService;
using Model.ServiceConnect;

namespace CheckIn
{
    /// <summary>
    /// 房价活动（开房、预订共用）：先取某日有效的活动，再按房型与客源筛选；
    /// 房价按房型、入住方式、客源、入住标准向服务取得，选了活动时按活动的优惠方式调整
    /// </summary>
    public class CommEventMain
    {
        private List<THEventMain> _inUse = new List<THEventMain>();

        /// <summary>取该日有效（启用且在起止日期内）的活动</summary>
        public void GetInUseEventMain(DateTime date)
        {
            PageUtil pageUtil = null;
            var events = HotelConnect.SearchTHEventMainByRoomPricePage(new THEventMain { _hotel_code = Common.User.GetUser()._hotel_code }, ref pageUtil);
            _inUse = events.Where(e => IsInUse(e, date)).ToList();
        }

        public static bool IsInUse(THEventMain eventMain, DateTime date)
        {
            // Dates compare without their time parts, and a missing bound is open. A start of day
            // 10 with no end accepts day 10 and every later day.
            return eventMain._is_enable == 1
                   && (!eventMain._start_date.HasValue || eventMain._start_date.Value.Date <= date.Date)
                   && (!eventMain._end_date.HasValue || date.Date <= eventMain._end_date.Value.Date);
        }

        /// <summary>有效活动中含该房型按天（或不分入住类型）房价、且活动对象含该客源（类型与代码，或别的类型而代码即该客源的）的活动；没有对象或对象为全部客源（7）的活动对所有客源有效</summary>
        public List<THEventMain> GetEventMain(string roomTypeCode, string targetType, string targetCode)
        {
            // Only rules for the day check-in type, or rules with no type, make an event eligible;
            // a null rule array counts as empty.
            return _inUse.Where(e => (e._th_event_room_price ?? new THEventRoomPrice[0]).Any(p => p._room_type_code == roomTypeCode && (!p._check_in_type.HasValue || p._check_in_type == CheckIn.ViewModel.CheckInTypeTime.DAY))
                                     && IsTarget(e, targetType, targetCode)).ToList();
        }

        public static bool IsTarget(THEventMain eventMain, string targetType, string targetCode)
        {
            var targets = eventMain._th_event_target ?? new THEventTarget[0];
            // && binds tighter than ||. A target therefore matches when its type is 7, when its
            // code equals targetCode whatever its type, or when its type text equals targetType
            // and either code is empty. For example, type 2 with no code matches any customer of
            // type "2".
            return targets.Length == 0 || targets.Any(t => t._target_type == 7 || t._target_code == targetCode || Convert.ToString(t._target_type) == targetType
                                                           && (string.IsNullOrEmpty(t._target_code) || string.IsNullOrEmpty(targetCode)));
        }

        /// <summary>按活动代码取有效活动</summary>
        public THEventMain GetEventMain(string eventCode)
        {
            return _inUse.FirstOrDefault(e => e._event_code == eventCode);
        }

        /// <summary>房价与早餐：服务按房型、入住方式、客源、入住标准给出；再按所选活动调整房价</summary>
        public RoomPriceModelNew GetRoomPrice(string roomTypeCode, int checkInType, string customerType, string customerCode, string standardCode, string eventCode, string hotelCode)
        {
            // Uses the first row with no room type or with the requested one. When there is none,
            // a model carrying only the room type is used, so the price stays at its default.
            var price = HotelConnect.GetRoomPrice(new[] { roomTypeCode }, checkInType.ToString(), customerType, customerCode, standardCode, hotelCode)
                            .FirstOrDefault(p => p.RoomTypeCode == null || p.RoomTypeCode == roomTypeCode)
                        ?? new RoomPriceModelNew { RoomTypeCode = roomTypeCode };
            var eventMain = string.IsNullOrEmpty(eventCode) ? null : GetEventMain(eventCode);
            if (eventMain != null)
            {
                var rule = (eventMain._th_event_room_price ?? new THEventRoomPrice[0])
                    .FirstOrDefault(p => p._room_type_code == roomTypeCode && (!p._check_in_type.HasValue || p._check_in_type == checkInType));
                if (rule != null)
                {
                    // A missing pattern becomes 5 and a missing value 0; pattern 5 falls to the
                    // default case and leaves the price unchanged.
                    price.RoomPrice = ApplyEvent(price.RoomPrice, rule._event_pattern ?? 5, (decimal)(rule._value ?? 0));
                }
            }
            return price;
        }

        /// <summary>
        /// 活动优惠：1 一口价；2 折扣率（0–1，0.85 即八五折）；3 上浮固定金额；4 下浮固定金额（不低于 0）；其他不变
        /// </summary>
        public static decimal ApplyEvent(decimal price, int pattern, decimal value)
        {
            switch (pattern)
            {
                case 1: return value;
                // Rounded to two decimals: 300 at 0.85 gives 255.00, and 199 at 0.85 gives 169.15.
                case 2: return Math.Round(price * value, 2);
                case 3: return price + value;
                // Floors at zero: 100 minus 150 gives 0.
                case 4: return Math.Max(0m, price - value);
                default: return price;
            }
        }
    }
}
