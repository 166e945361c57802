/*
 * Changes the room-rate standard of an order that is already checked in, and reschedules its
 * charging job. AlterStandard sends the call to one of three paths by standard type. Each path
 * first rewrites the order's standard and price. It then reads the order's existing room-fee
 * entries and takes either the check-in time or the end of the last fee period as the base time.
 * From that base it computes the next charging time and the expected check-out time. Each path
 * saves the order, deletes the old scheduled job and adds a new one, in that order.
 */
using MELREVIO.Server.Common;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.User;
using System;
using System.Linq;

namespace MELREVIO.Server.Service.AutoCharging.Impl
{
    public partial class AutoChargingService
    {
        #region 修改房价标准
        /// <summary>
        /// 修改房价标准
        /// </summary>
        /// <param name="standardCode">修改的房价代码</param>
        /// <param name="standardType">修改的房价类型</param>
        /// <param name="hotelCode">门店代码</param>
        /// <param name="orderNo">单号</param>
        public void AlterStandard(string standardCode, short standardType, string hotelCode, string orderNo)
        {

            // A standardType that matches none of the three constants falls through the switch, so
            // nothing is changed or rescheduled.
            switch (standardType)
            {
                case Constants.NORMAL_STANDARD:
                    AlterToNormalStandard(standardCode, hotelCode, orderNo);
                    break;
                case Constants.HOUR_STANDARD:
                    AlterToHourStandard(standardCode, hotelCode, orderNo);
                    break;
                case Constants.SPECIAL_STANDARD:
                    AlterToSpecialStandard(standardCode, hotelCode, orderNo);
                    break;
            }

        }
        #endregion 修改房价标准

        #region 修改为专属房价
        /// <summary>
        /// 修改为专属房价
        /// </summary>
        /// <param name="standardCode"></param>
        /// <param name="hotelCode"></param>
        /// <param name="orderNo"></param>
        private void AlterToSpecialStandard(string standardCode, string hotelCode, string orderNo)
        {
            // Both lookups take the first match or null, and the code after them reads fields of
            // both without a check, so the plan code and order number must exist for this hotel.
            TRSpecialRoom specialStandard = BusinessFacade.RSpecialRoomBusiness.SearchRSpecialRoom(new TRSpecialRoom() { PlanCode = standardCode, HotelCode = hotelCode }).FirstOrDefault();

            TUOrder order = BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder() { OrderNo = orderNo, Hotelcode = hotelCode }).FirstOrDefault();

            // This runs before the fee list is read. The order passed to GetFullDayAccountList
            // already carries the new standard, but the fee list only depends on the order number
            // and hotel.
            this.AlterSpecialStandardUpdateOrder(specialStandard, order);//将order的standard和price修改了
            System.Collections.Generic.List<THAccounts> accountList = GetFullDayAccountList(order);
            DateTime nextTime = new DateTime();
            //没算房费
            if (accountList.Count == 0)
            {
                // With no room-fee entries yet, the next charging run is FullPriceTime minutes
                // after check-in. For example, a check-in at 15:00 with FullPriceTime 360 gives
                // 21:00.
                nextTime = order.CheckInTime.Value.AddMinutes((double)specialStandard.FullPriceTime.Value);

                // Picks the next OutTime after check-in. If the check-in time of day is strictly
                // later than OutTime, it moves to the next day's OutTime; otherwise it uses the
                // same day's. Check-in at 15:00 with OutTime 12:00 gives the next day at 12:00,
                // and check-in at 09:00 gives the same day at 12:00.
                var addMin1 = order.CheckInTime.Value.TimeOfDay > specialStandard.OutTime.Value.TimeOfDay ? order.CheckInTime.Value.Date.AddDays(1).AddHours(specialStandard.OutTime.Value.Hour).AddMinutes(specialStandard.OutTime.Value.Minute) :
                    order.CheckInTime.Value.Date.AddHours(specialStandard.OutTime.Value.Hour).AddMinutes(specialStandard.OutTime.Value.Minute);

                // Only the empty-history path sets the expected check-out to an absolute time.
                order.DueCheckOutTime = addMin1;
            }
            //算房费
            else
            {
                // Once fees exist, the end of the newest non-reversed fee period replaces check-in
                // as the base time.
                var lastTime = GetLatestFullDayAccountEndTime(accountList);
                nextTime = lastTime.AddMinutes((double)specialStandard.FullPriceTime.Value);

                // Uses the same OutTime rule as the empty-history branch, applied to the last fee
                // period's end.
                var addMin = lastTime.TimeOfDay > specialStandard.OutTime.Value.TimeOfDay ? lastTime.Date.AddDays(1).AddHours(specialStandard.OutTime.Value.Hour).AddMinutes(specialStandard.OutTime.Value.Minute) :
                    lastTime.Date.AddHours(specialStandard.OutTime.Value.Hour).AddMinutes(specialStandard.OutTime.Value.Minute);

                // Here only the hour and minute of addMin are added as offsets to the order's
                // current DueCheckOutTime. DueCheckOutTime must already have a value, or .Value
                // throws.
                order.DueCheckOutTime = order.DueCheckOutTime.Value.AddHours(addMin.Hour).AddMinutes(addMin.Minute);
            }

            // First() throws if the hotel code has no hotel row. QlyHotelCode is passed on to
            // UpdateUOrder together with the hotel code.
            string houseCode = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = hotelCode }).First().QlyHotelCode;
            BusinessFacade.UOrderBusiness.UpdateUOrder(order,houseCode, hotelCode);
            // The old job has to be removed before the new one is added, or the order would keep
            // both triggers. DelJob finds the order by number alone.
            DelJob(orderNo);
            // Special-rate changes always schedule with flag "1".
            AddJob(order, nextTime, "1");
        }

        /// <summary>
        /// 修改房价信息
        /// </summary>
        /// <param name="specialStandard"></param>
        /// <param name="order"></param>
        private void AlterSpecialStandardUpdateOrder(TRSpecialRoom specialStandard, TUOrder order)
        {
            // Sets the type and plan code in memory only; the caller persists the order later
            // through UpdateUOrder.
            order.StandardType = (short)Constants.SPECIAL_STANDARD;
            order.Standard = specialStandard.PlanCode;
            // The price comes from the special price row for this hotel, room type and plan. If no
            // row exists, a row is built from the room type's prices.
            var specialRoomPrice = BusinessFacade.RSpecialRoomPriceBusiness.SearchRSpecialRoomPrice(new TRSpecialRoomPrice() { HotelCode = order.Hotelcode, RoomCode = order.RoomTypeCode, PlanCode = specialStandard.PlanCode }).FirstOrDefault();
            if (specialRoomPrice == null)
            {
                var roomType = BusinessFacade.RRoomTypeBusiness.SearchRRoomType(new TRRoomType()
                {
                    HotelCode = order.Hotelcode,
                    RoomTypeCode = order.RoomTypeCode
                }).FirstOrDefault();
                // In this fallback only FullPrice is read back below, so the order price becomes
                // the room type's IndividualPrice.
                specialRoomPrice = new TRSpecialRoomPrice()
                {
                    StartPrice = (float)Math.Round(Convert.ToDouble(roomType.IndividualPrice * 0.5), 2),
                    AddUnitTimePrice = roomType.HoursPrice,
                    FullPrice = roomType.IndividualPrice,
                    AddTopMoney = roomType.IndividualPrice
                };
            }
            order.Price = specialRoomPrice.FullPrice;
        }
        #endregion 修改为专属房价

        /// <summary>
        /// 修改为钟点房价
        /// </summary>
        /// <param name="standardCode"></param>
        /// <param name="hotelCode"></param>
        /// <param name="orderNo"></param>
        private void AlterToHourStandard(string standardCode, string hotelCode, string orderNo)
        {
            // Hour-rate plans are keyed by ZCode. The plan and the order must both exist, because
            // their fields are read without null checks.
            TRHourRoom hourStandard = BusinessFacade.RHourRoomBusiness.SearchRHourRoom(new TRHourRoom() { ZCode = standardCode, HotelCode = hotelCode }).FirstOrDefault();

            TUOrder order = BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder() { OrderNo = orderNo, Hotelcode = hotelCode }).FirstOrDefault();

            // Sets the order's type, hour plan code and price before the new times are computed.
            this.AlterHourStandardUpdateOrder(hourStandard, order);//将order的standard和price修改了
            System.Collections.Generic.List<THAccounts> accountList = GetFullDayAccountList(order);
            DateTime nextTime = new DateTime();
            if (accountList.Count == 0)
            {
                // Without fee entries, the next run is FullPriceTime minutes after check-in, and
                // the expected check-out is TimeLength hours after check-in. For example, check-in
                // at 14:00 with TimeLength 4 gives 18:00.
                nextTime = order.CheckInTime.Value.AddMinutes((double)hourStandard.FullPriceTime.Value);
                var time = order.CheckInTime.Value.AddHours((double)hourStandard.TimeLength.Value);
                //修改订单预期退房时间
                order.DueCheckOutTime = time;
            }
            else
            {
                var lastTime = GetLatestFullDayAccountEndTime(accountList);
                nextTime = lastTime.AddMinutes((double)hourStandard.FullPriceTime.Value);
                // With fee entries, the same offsets are measured from the end of the last fee
                // period. The expected check-out is then an absolute time, unlike the special and
                // normal paths.
                var time = lastTime.AddHours((double)hourStandard.TimeLength.Value);
                //修改订单预期退房时间
                order.DueCheckOutTime = time;
            }
            // The rest matches the special path: save the order, delete the old job, then add the
            // new one with flag "1".
            string houseCode = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = hotelCode }).First().QlyHotelCode;
            BusinessFacade.UOrderBusiness.UpdateUOrder(order, houseCode, hotelCode);
            DelJob(orderNo);
            AddJob(order, nextTime, "1");
        }

        /// <summary>
        /// 修改房价信息
        /// </summary>
        /// <param name="hourStandard"></param>
        /// <param name="order"></param>
        private void AlterHourStandardUpdateOrder(TRHourRoom hourStandard, TUOrder order)
        {
            // When no hour price row exists, the order price falls back to the room type's
            // IndividualPrice.
            order.StandardType = (short)Constants.HOUR_STANDARD;
            order.Standard = hourStandard.ZCode;
            var hourRoomPrice = BusinessFacade.RHourRoomPriceBusiness.SearchRHourRoomPrice(new TRHourRoomPrice() { HotelCode = order.Hotelcode, RoomCode = order.RoomTypeCode, ZCode = hourStandard.ZCode }).FirstOrDefault();
            if (hourRoomPrice == null)
            {
                var roomType = BusinessFacade.RRoomTypeBusiness.SearchRRoomType(new TRRoomType()
                {
                    HotelCode = order.Hotelcode,
                    RoomTypeCode = order.RoomTypeCode
                }).FirstOrDefault();
                hourRoomPrice = new TRHourRoomPrice()
                {
                    StartPrice = (float)Math.Round(Convert.ToDouble(roomType.IndividualPrice * 0.5), 2),
                    AddUnitTimePrice = roomType.HoursPrice,
                    Price = roomType.IndividualPrice,
                    AddTopMoney = roomType.IndividualPrice
                };
            }
            // Only Price is taken from the row. The other prices are read again at charging time
            // by HourCheckInAutoCharging.
            order.Price = hourRoomPrice.Price;
        }

        #region 修改为普通房价
        /// <summary>
        /// 修改为普通房价
        /// </summary>
        /// <param name="standardCode"></param>
        /// <param name="hotelCode"></param>
        /// <param name="orderNo"></param>
        public void AlterToNormalStandard(string standardCode, string hotelCode, string orderNo)
        {
            //获取房价信息
            THStandard normalStandard = BusinessFacade.HStandardBusiness.SearchHStandard(new THStandard()
            {
                StandardCode = standardCode,
                HotelCode = hotelCode
            }).FirstOrDefault();

            //获取订单账目信息
            TUOrder order = BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder()
            {
                OrderNo = orderNo,
                Hotelcode = hotelCode
            }).FirstOrDefault();

            // The order is passed by ref, but the method only sets its fields. Along with type,
            // code and price it may set the breakfast fields.
            this.AlterNormalStandardUpdateOrder(normalStandard, ref order);//将order的standard和price和否供早餐修改了
            System.Collections.Generic.List<THAccounts> accountList = GetFullDayAccountList(order);
            DateTime nextTime = new DateTime();

            // An empty list means no room fee has been posted yet, so check-in is the base time.
            if (accountList.Count == 0)//未算房费
            {
                string fullModel = normalStandard.FullModel;
                // FullModel "1" runs at a fixed time of day on the check-in date, and "2" runs
                // FullLength minutes after check-in. Any other value leaves nextTime at
                // default(DateTime), which AddJob treats as past and fires with no delay.
                switch (fullModel)
                {
                    //指定时间
                    case "1":
                        // For example, check-in at 02:00 on day D with FullTime 06:00 gives D
                        // 06:00. Check-in at 10:00 gives D 06:00 as well, a time already passed.
                        nextTime = order.CheckInTime.Value.Date.AddHours(normalStandard.FullTime.Value.Hour).AddMinutes(normalStandard.FullTime.Value.Minute);
                        break;
                    //日租加时
                    case "2":
                        nextTime = order.CheckInTime.Value.AddMinutes((double)normalStandard.FullLength.GetValueOrDefault());
                        break;
                }
                // SetEndTime_Normal returns the period end from OutRoomModel: the next day's
                // OutTime for "1", or 24 hours later for "2" and "3".
                var addMin = SetEndTime_Normal(normalStandard, order.CheckInTime.Value);
                order.DueCheckOutTime = addMin;
            }
            else
            {
                var lastTime = GetLatestFullDayAccountEndTime(accountList);
                //安计计算下次换算时间
                string fullModel = normalStandard.FullModel;
                switch (fullModel)
                {
                    //指定时间
                    case "1":
                        // Same FullModel rule as above, measured from the last fee period's end
                        // instead of check-in.
                        nextTime = lastTime.Date.AddHours(normalStandard.FullTime.Value.Hour).AddMinutes(normalStandard.FullTime.Value.Minute);
                        break;
                    //日租加时
                    case "2":
                        nextTime = lastTime.AddMinutes((double)normalStandard.FullLength.GetValueOrDefault());
                        break;
                }

                // The period end is computed from the last fee end. Only its hour and minute are
                // then added to the current DueCheckOutTime, which must be non-null.
                var addMin = SetEndTime_Normal(normalStandard, lastTime);
                order.DueCheckOutTime = order.DueCheckOutTime.Value.AddHours(addMin.Hour).AddMinutes(addMin.Minute);
            }
            string houseCode = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = hotelCode }).First().QlyHotelCode;
            BusinessFacade.UOrderBusiness.UpdateUOrder(order,houseCode, hotelCode);

            // The old job is deleted after the order is saved and before the new job is added, as
            // in the other two paths.
            DelJob(orderNo);
            AddJob(order, nextTime, "1");
        }

        /// <summary>
        /// 修改房价信息
        /// </summary>
        /// <param name="normalStandard"></param>
        /// <param name="order"></param>
        private void AlterNormalStandardUpdateOrder(THStandard normalStandard, ref TUOrder order)
        {
            // Sets only fields in memory. Both AlterToNormalStandard and
            // ConvertToNoramlCheckInAction persist the order afterwards.
            order.StandardType = (short)Constants.NORMAL_STANDARD;
            order.Standard = normalStandard.StandardCode;
            // Flag "3" asks GetRoomPrice for the base price that matches the order's MarketType.
            // An unmatched market type gives 0.
            order.Price = GetRoomPrice(order, "3");
            // Breakfast is set only for the "散客" and "会员" market types, and only when the matching
            // price row has a breakfast count above 0. In every other case the order's breakfast
            // fields keep their values.
            if (order.MarketType == "散客")
            {
                var skRoomPrice = this.GetSKRoomPrice(order);
                if (skRoomPrice.BreakfastNum.GetValueOrDefault() > 0)
                {
                    order.NeedBreakfast = 1;//含早餐
                    order.Breakfast = skRoomPrice.BreakfastNum.ToString();
                }
            }
            else if (order.MarketType == "会员")
            {
                var vipRoomPrice = this.GetVipRoomPrice(order);
                if (vipRoomPrice.BreakfastNum.GetValueOrDefault() > 0)
                {
                    order.NeedBreakfast = 1;
                    order.Breakfast = vipRoomPrice.BreakfastNum.ToString();
                }
            }
        }
        #endregion 修改为普通房价


    }
}
