/*
 * Computes the room-fee entry to charge an order at the current moment, and holds the price
 * lookups and job helpers that go with it. GetAutoChargingAccount loads the order, builds a base
 * entry and sends it to the normal, hour or special routine by the order's standard type. Each
 * routine measures elapsed time from check-in, or from the end of the last room-fee period,
 * against the plan's thresholds. It then fills the entry with a start price, an hourly surcharge,
 * a full or half price, or clears it to null when nothing is due. GetRoomPrice and the four
 * per-market lookups supply prices, and fall back to the room type's prices when no dedicated
 * price row exists. CheckInAddJob and DelJob create and remove the scheduled job for an order.
 */
using MELREVIO.Server.Common;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Service.Jobs;
using System;
using System.Linq;

namespace MELREVIO.Server.Service.AutoCharging.Impl
{
    public partial class AutoChargingService
    {
        /// <summary>
        /// 获取自动计费账目信息
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="hotelCode"></param>
        /// <returns></returns>
        public THAccounts GetAutoChargingAccount(string orderNo, string hotelCode)
        {
            // Returns null both for a missing order number and for an unknown order. Callers must
            // treat null as "nothing to charge".
            if (orderNo == null)
            {
                return null;
            }
            TUOrder order = BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder()
            {
                OrderNo = orderNo,
                Hotelcode = hotelCode
            }).FirstOrDefault();
            if (order == null)
            {
                return null;
            }
            // Takes the first shift row with Whether = 0 for the hotel. FirstOrDefault().No throws
            // if there is none.
            string shiftNo = BusinessFacade.HShiftBusiness.SearchHShift(
                new THShift() { Whether = 0, Hotelcode = order.Hotelcode }, null).FirstOrDefault().No;
            // This instance is replaced inside SetAccountItem through ref. The entry starts as a
            // room-fee (YYXM17) entry priced at order.Price with one room night.
            THAccounts account = new THAccounts();
            SetAccountItem(order, shiftNo, ref account);
            // Only posted room-fee periods are counted; reversed entries and entries whose detail
            // lacks a date range are left out.
            System.Collections.Generic.List<THAccounts> accountList = GetFullDayAccountList(order);

            //根据前台房态标识自动计费
            switch (order.StandardType)
            {
                // Each routine may set account to null through ref, and that null is what this
                // method returns.
                case Constants.NORMAL_STANDARD://普通房自动计费
                    NormalCheckInAutoCharging(order, ref account, accountList);
                    break;
                case Constants.HOUR_STANDARD:
                    //钟点房自动计费
                    HourCheckInAutoCharging(order, ref account, accountList);
                    break;
                case Constants.SPECIAL_STANDARD://特价房自动计费
                    SpecialCheckInAutoCharging(order, ref account, accountList);
                    break;
                // Standard type 4 keeps the base entry and its order.Price amount, but sets room
                // nights to 0.
                case 4://免费房自动计费
                    account.RoomNightNo = 0;
                    account.BusinessDetail = "自动计费，免费房";
                    break;
                // An unmatched standard type returns the base entry unchanged, with an empty
                // BusinessDetail.
                default:
                    break;
            }
            // A non-null result has not been saved here; the caller decides what to do with it.
            return account;
        }

        #region 专算房自动计费
        /// <summary>
        /// 专算房自动计费
        /// </summary>
        /// <param name="order"></param>
        /// <param name="account"></param>
        /// <param name="accountList"></param>
        private void SpecialCheckInAutoCharging(TUOrder order, ref THAccounts account, System.Collections.Generic.List<THAccounts> accountList)
        {
            // The plan code comes from order.Standard. The plan must exist, because its threshold
            // fields are read with .Value.
            TRSpecialRoom standard = BusinessFacade.RSpecialRoomBusiness.SearchRSpecialRoom(new TRSpecialRoom()
            {
                PlanCode = order.Standard,
                HotelCode = order.Hotelcode
            }).FirstOrDefault();

            //专算房价
            TRSpecialRoomPrice specialRoomPrice = BusinessFacade.RSpecialRoomPriceBusiness.SearchRSpecialRoomPrice(new TRSpecialRoomPrice()
            {
                PlanCode = order.Standard,
                RoomCode = order.RoomTypeCode,
                HotelCode = order.Hotelcode
            }).FirstOrDefault();

            //实例化房价类（当房价为空时计算）
            if (specialRoomPrice == null)
            {
                // Fallback when the plan has no price row for this room type. It derives every
                // price from IndividualPrice: the start price is half of it, rounded to 2 decimals
                // (199 gives 99.5), and it is also used as the full price and the cap.
                TRRoomType roomTypeInfo = BusinessFacade.RRoomTypeBusiness.SearchRRoomType(new TRRoomType()
                {
                    HotelCode = order.Hotelcode,
                    RoomTypeCode = order.RoomTypeCode
                }).FirstOrDefault();
                specialRoomPrice = new TRSpecialRoomPrice()
                {
                    StartPrice = (float)Math.Round(Convert.ToDouble(roomTypeInfo.IndividualPrice * 0.5), 2),
                    AddUnitTimePrice = roomTypeInfo.HoursPrice,
                    FullPrice = roomTypeInfo.IndividualPrice,
                    AddTopMoney = roomTypeInfo.IndividualPrice
                };
            }

            // Without prior fees, charging is decided only by the time elapsed since check-in.
            if (accountList.Count == 0)
            {
                TimeSpan ts = DateTime.Now - order.CheckInTime.Value;
                // Below HalfPriceTime minutes nothing is due. From FullPriceTime minutes on, this
                // routine also returns null. The window between the two charges the start price.
                double totalSeconds = ts.TotalSeconds;
                //超起步价时间
                if (totalSeconds < standard.HalfPriceTime.Value * 60)
                {
                    account = null;
                    return;
                }
                //超正价时间
                if (totalSeconds >= standard.FullPriceTime.Value * 60)
                {
                    account = null;
                    return;
                }

                //进入此段区域，计收起步价
                float money = 0.0f;
                // For example, HalfPriceTime 30 and FullPriceTime 360 with 45 minutes elapsed
                // posts StartPrice as a YYXM18 item.
                money = (float)specialRoomPrice.StartPrice.Value;
                account.BusinessType = Constants.YYXM18;
                account.Money = money;
                // A start-price charge counts as half a room night.
                account.RoomNightNo = 0.5f;
                account.BusinessDetail = "自动计费,超过设定时间【" + Convert.ToString(standard.HalfPriceTime ?? 0) + "】分钟收起步价";
            }
            else
            {
                //上次房费结束时间
                DateTime endTime = GetLatestFullDayAccountEndTime(accountList);

                //下次换算时间-同时间计费
                DateTime currTime = DateTime.Now;
                // Nothing is due while the current time has not passed the last fee period's end.
                if (currTime <= endTime)
                {
                    account = null;
                    return;
                }

                //依次判断是否已超过续下一步价时间
                DateTime checkInPriceTime = endTime.AddMinutes((double)standard.OreThanPrice.Value);

                // Two thresholds follow the last fee end: OreThanPrice minutes starts the
                // surcharge, and OreThanIn minutes ends the surcharge window. At or after the
                // OreThanIn point, null is returned.
                DateTime checkInTime = endTime.AddMinutes((double)standard.OreThanIn.Value);

                //未超套内免押时间
                if (currTime < checkInPriceTime)
                {
                    // Before the surcharge point, the time is still inside the paid period and no
                    // entry is produced.
                    account = null;
                    return;
                }
                else
                {
                    //超特价时间，未超退房时间
                    if (currTime < checkInTime)
                    {
                        // A ChargeWay other than "1" or "2" leaves the base room-fee entry as
                        // built by SetAccountItem.
                        switch (standard.ChargeWay)
                        {
                            //按小时计费方式
                            case "1":
                                // Hours are counted as 1 plus the whole hours past the surcharge
                                // point, so any started hour is charged. For example, 130 minutes
                                // past gives 1 + 2 = 3 hours, which at 20 per hour gives 60.
                                int hour = 1;
                                TimeSpan ts = currTime - checkInPriceTime;
                                hour += ((int)ts.TotalMinutes) / 60;
                                var tPrice = (float)specialRoomPrice.AddUnitTimePrice.Value * hour;
                                var money = tPrice;
                                // The cap applies only when AddTopMoney is set, the amount exceeds
                                // it and IsTopFlag is 1. Otherwise the uncapped amount is kept.
                                if (money > (float)specialRoomPrice.AddTopMoney.GetValueOrDefault() && specialRoomPrice.AddTopMoney != null)
                                {
                                    //封顶
                                    if (standard.IsTopFlag != null && standard.IsTopFlag == 1)
                                    {
                                        account.Money = specialRoomPrice.AddTopMoney;
                                    }
                                    else
                                    {
                                        account.Money = money;
                                    }
                                }
                                else
                                {
                                    account.Money = money;
                                }
                                account.BusinessType = Constants.YYXM18;
                                account.RoomNightNo = 0.5f;
                                account.BusinessDetail = "自动计费,超过设定时间按小时加收";
                                break;
                            //加收半日租计费方式
                            case "2":
                                // Half of the plan's full price, rounded to 2 decimals. FullPrice
                                // 199 gives 99.5.
                                account.Money = (float)Math.Round(Convert.ToDouble(specialRoomPrice.FullPrice * 0.5), 2);
                                account.BusinessType = Constants.YYXM18;
                                account.RoomNightNo = 0.5f;
                                account.BusinessDetail = "自动计费,超过设定时间加收半日租";
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // Past OreThanIn minutes after the last fee end, no entry is produced.
                        account = null;
                    }
                }
            }
        }
        #endregion 专算房自动计费

        #region 钟点房自动计费
        /// <summary>
        /// 钟点房自动计费
        /// </summary>
        /// <param name="order"></param>
        /// <param name="account"></param>
        /// <param name="accountList"></param>
        private void HourCheckInAutoCharging(TUOrder order, ref THAccounts account, System.Collections.Generic.List<THAccounts> accountList)
        {
            // Hour plans are looked up by ZCode from order.Standard. The plan's threshold fields
            // are read with .Value, so they must be set.
            TRHourRoom standard = BusinessFacade.RHourRoomBusiness.SearchRHourRoom(new TRHourRoom()
            {
                ZCode = order.Standard,
                HotelCode = order.Hotelcode
            }).FirstOrDefault();

            //钟点房价
            TRHourRoomPrice hourRoomPrice = BusinessFacade.RHourRoomPriceBusiness.SearchRHourRoomPrice(new TRHourRoomPrice()
            {
                ZCode = order.Standard,
                RoomCode = order.RoomTypeCode,
                HotelCode = order.Hotelcode
            }).FirstOrDefault();

            //实例化房价类（当房价为空时计算）
            if (hourRoomPrice == null)
            {
                TRRoomType roomTypeInfo = BusinessFacade.RRoomTypeBusiness.SearchRRoomType(new TRRoomType()
                {
                    HotelCode = order.Hotelcode,
                    RoomTypeCode = order.RoomTypeCode
                }).FirstOrDefault();
                // Same fallback as for special rates: the start price is half of IndividualPrice,
                // and the full price and cap are IndividualPrice.
                hourRoomPrice = new TRHourRoomPrice()
                {
                    StartPrice = (float)Math.Round(Convert.ToDouble(roomTypeInfo.IndividualPrice * 0.5), 2),
                    AddUnitTimePrice = roomTypeInfo.HoursPrice,
                    Price = roomTypeInfo.IndividualPrice,
                    AddTopMoney = roomTypeInfo.IndividualPrice
                };
            }

            //钟点房价人工修改价格后生效
            if ((order.IsHandPrice == 1) || (order.IsHandPrice == 2))
            {
                // When the order's price was set by hand (IsHandPrice 1 or 2), that price replaces
                // the configured hour price for this calculation only.
                hourRoomPrice.Price = order.Price;
            }

            // Without prior fees there are four bands of elapsed time: below HalfPriceTime, start
            // price, full hour price, and full price plus hourly overtime.
            if (accountList.Count == 0)
            {
                // Elapsed time is kept in seconds, while the plan's thresholds are in minutes (and
                // TimeLength in hours), hence the *60 and *3600 conversions.
                TimeSpan ts = DateTime.Now - order.CheckInTime.Value;
                double totalSeconds = ts.TotalSeconds;
                //超起步价时间
                if (totalSeconds < standard.HalfPriceTime.Value * 60)
                {
                    account = null;
                    return;
                }
                //超钟点全价时间
                if (totalSeconds >= standard.FullPriceTime.Value * 60)
                {
                    //超租用钟点数，收全价
                    if (totalSeconds >= standard.TimeLength.Value * 60 * 60 + standard.MoreThan.Value * 60)
                    {
                        // Overtime applies from TimeLength hours plus MoreThan minutes after
                        // check-in.
                        float money = 0.0f;
                        money = (float)hourRoomPrice.Price.Value;
                        account.BusinessType = Constants.YYXM19;
                        int hour = 1;
                        // Started hours beyond that point are counted, at least 1. With TimeLength
                        // 3, MoreThan 15 and 4h30 elapsed, the stay is 4500 seconds over, giving
                        // hour = 1 + 1 = 2. Price 80 plus 2 × 20 gives 120.
                        hour += ((int)(totalSeconds - (standard.TimeLength.Value * 60 * 60) - (standard.MoreThan.Value * 60)) / 3600);
                        float aPrice = hour;
                        float oPirce = (float)hourRoomPrice.AddUnitTimePrice.Value;
                        float tPirce = aPrice * oPirce;
                        account.Money = money + tPirce;
                        // The cap here compares the total, base price included, with AddTopMoney,
                        // and applies only when IsTopFlag is 1.
                        if (standard.IsTopFlag != null && standard.IsTopFlag == 1)
                        {
                            if (account.Money > hourRoomPrice.AddTopMoney)
                            {
                                account.Money = (float)hourRoomPrice.AddTopMoney;
                            }
                        }
                        // Full hour-rate charges are posted as YYXM19 with one room night and
                        // return before the later bands are checked.
                        account.RoomNightNo = 1;
                        account.BusinessDetail = "自动计费,超过设定退房时间【" + Convert.ToString((float)standard.TimeLength.GetValueOrDefault()) + "】小时，按小时加收";
                        return;
                    }
                    // Between FullPriceTime minutes and the overtime point, the flat hour price is
                    // charged.
                    float money1 = 0.0f;
                    money1 = (float)hourRoomPrice.Price.Value;
                    account.BusinessType = Constants.YYXM19;
                    account.Money = money1;
                    account.RoomNightNo = 1;
                    account.BusinessDetail = "自动计费,超过设定时间【" + Convert.ToString(standard.FullPriceTime ?? 0) + "】分钟收钟点全价";
                    return;
                }
                // Between HalfPriceTime and FullPriceTime, the hour start price is charged as half
                // a room night.
                float money2 = 0.0f;
                money2 = (float)hourRoomPrice.StartPrice.Value;
                account.BusinessType = Constants.YYXM19;
                account.Money = money2;
                account.RoomNightNo = 0.5f;
                account.BusinessDetail = "自动计费,超过设定时间【" + Convert.ToString(standard.HalfPriceTime ?? 0) + "】分钟收钟点起步价";
                return;
            }
            else
            {
                //上次房费结束时间
                DateTime endTime = GetLatestFullDayAccountEndTime(accountList);

                DateTime currTime = DateTime.Now;
                // As in the other routines, nothing is due until the last fee period has ended.
                if (currTime <= endTime)
                {
                    account = null;
                    return;
                }
                // MoreThan minutes after the last fee end begins hourly charging, and
                // MoreThanNormal minutes ends it. Past that second point, null is returned.
                DateTime moreThanTime = endTime.AddMinutes((double)standard.MoreThan.Value);
                DateTime moreThanNormalTime = endTime.AddMinutes((double)standard.MoreThanNormal.Value);
                //未超套内免押时间
                if (currTime < moreThanTime)
                {
                    account = null;
                    return;
                }
                //超正价时间，未超退房时间
                if (currTime < moreThanNormalTime)
                {
                    // Started hours past the MoreThan point, minimum 1, times AddUnitTimePrice.
                    // For example, 59 minutes gives 1 hour and 61 minutes gives 2.
                    TimeSpan ts = currTime - moreThanTime;
                    int hour = 1;
                    hour += ((int)ts.TotalMinutes) / 60;
                    float aPrice = (float)hourRoomPrice.AddUnitTimePrice.Value * hour;
                    // The cap is used only when AddTopMoney has a value, the amount exceeds it and
                    // IsTopFlag is 1.
                    if (aPrice > (float)hourRoomPrice.AddTopMoney.GetValueOrDefault() && hourRoomPrice.AddTopMoney != null)
                    {
                        //封顶
                        if (standard.IsTopFlag != null && standard.IsTopFlag == 1)
                        {
                            account.Money = hourRoomPrice.AddTopMoney;
                        }
                        else
                        {
                            account.Money = aPrice;
                        }
                    }
                    else
                    {
                        account.Money = aPrice;
                    }

                    // Surcharges after a prior fee use YYXM18, not the YYXM19 used for the first
                    // hour-rate charge.
                    account.BusinessType = Constants.YYXM18;
                    account.RoomNightNo = 0.5f;
                    account.BusinessDetail = "自动计费,超过设定时间按小时加收";
                    return;
                }

                account = null;
            }
        }
        #endregion 钟点房自动计费

        #region 普通房自动计费
        /// <summary>
        /// 普通房自动计费
        /// </summary>
        /// <param name="order"></param>
        /// <param name="account"></param>
        /// <param name="accountList"></param>
        private void NormalCheckInAutoCharging(TUOrder order, ref THAccounts account, System.Collections.Generic.List<THAccounts> accountList)
        {
            // Normal standards are read from THStandard by order.Standard. Their thresholds are in
            // minutes after the base time.
            THStandard roomStandard = BusinessFacade.HStandardBusiness.SearchHStandard(new THStandard()
            {
                StandardCode = order.Standard,
                HotelCode = order.Hotelcode
            }).FirstOrDefault();

            // The first-day path compares the time since check-in with DayHalfTime and
            // DayFullTime.
            if (accountList.Count == 0)
            {
                // Below DayHalfTime, OutRoomModel "3" still charges the start price, and every
                // other model produces nothing.
                TimeSpan ts = DateTime.Now - order.CheckInTime.Value;
                double totalSeconds = ts.TotalSeconds;
                //超起步价时间
                if (totalSeconds < roomStandard.DayHalfTime.Value * 60)
                {
                    //非正算，30分钟录自动记账标识才会复位
                    if (roomStandard.OutRoomModel == "3")
                    {
                        float money = 0.0f;
                        money = GetRoomPrice(order, "1");
                        account.BusinessType = Constants.YYXM18;
                        account.Money = money;
                        account.RoomNightNo = 0.5f;
                        account.BusinessDetail = "自动计费,收起步价";
                    }
                    else
                    {
                        // For models other than "3", nothing is charged inside DayHalfTime.
                        account = null;
                    }
                    return;
                }
                //超正价时间
                if (totalSeconds >= roomStandard.DayFullTime.Value * 60)
                {
                    // From DayFullTime on, this routine returns null.
                    account = null;
                    return;
                }
                // Between the two thresholds, OutRoomModel "3" charges the start price plus
                // started hours, and other models charge only the start price.
                if (roomStandard.OutRoomModel == "3")
                {
                    //进入此段区域，计收价
                    float aPrice = 0.0f;
                    float oPrice = 0.0f;
                    aPrice = GetRoomPrice(order, "1");
                    oPrice = GetRoomPrice(order, "2");
                    int hour = 1;
                    // Hours are counted from check-in plus DayHalfTime, minimum 1. With
                    // DayHalfTime 30 and 100 minutes since check-in, interval 70 gives hour = 2.
                    TimeSpan interval = DateTime.Now - order.CheckInTime.Value.AddMinutes((double)roomStandard.DayHalfTime.Value);
                    hour += ((int)(interval.TotalMinutes) / 60);
                    int dayHour = hour;
                    float tPrice = dayHour * oPrice;
                    // Flag "4" is the market's cap amount. It replaces the total only when the
                    // total exceeds it and IsTopFlag is 1.
                    float money = GetRoomPrice(order, "4");
                    account.Money = aPrice + tPrice;
                    if (account.Money > money)
                    {
                        if (roomStandard.IsTopFlag != null && roomStandard.IsTopFlag == 1)
                        {
                            account.Money = money;
                        }
                    }
                    account.BusinessType = Constants.YYXM18;
                    account.RoomNightNo = 0.5f;
                    account.BusinessDetail = "自动计费,超过设定时间按小时加收";
                }
                else
                {
                    // The start price comes from the order's market type through GetRoomPrice flag
                    // "1".
                    float money = 0.0f;
                    money = GetRoomPrice(order, "1");
                    account.Money = money;
                    account.BusinessType = Constants.YYXM18;
                    account.RoomNightNo = 0.5f;
                    account.BusinessDetail = "自动计费,超过设定时间【" + Convert.ToString(roomStandard.DayHalfTime ?? 0) + "】分钟收起步价";
                }
                return;
            }
            else
            {
                //上次房费结束时间
                DateTime endTime = GetLatestFullDayAccountEndTime(accountList);

                DateTime currTime = DateTime.Now;
                // After a prior fee, nothing is due until the last period's end has passed.
                if (currTime <= endTime)
                {
                    account = null;
                    return;
                }

                //startTime:套内时长开始时间
                int startTime = roomStandard.StartTime ?? roomStandard.DayHalfTime ?? 0;
                // The in-package window is StartTime minutes, or DayHalfTime if StartTime is null,
                // or 0 if both are null, counted from the last fee end.
                DateTime moreThanTime = endTime.AddMinutes(startTime);

                //未超套内免押时间
                if (currTime < moreThanTime)
                {
                    //非正算，30分钟录自动记账标识才会复位
                    if (roomStandard.OutRoomModel == "3")
                    {
                        // Inside the window only OutRoomModel "3" charges, and it charges the
                        // start price.
                        float money = 0.0f;
                        money = GetRoomPrice(order, "1");
                        account.BusinessType = Constants.YYXM18;
                        account.Money = money;
                        account.RoomNightNo = 0.5f;
                        account.BusinessDetail = "自动计费,收起步价";
                    }
                    else
                    {
                        account = null;
                    }
                    return;
                }
                else
                {
                    // Past the window, model "3" charges the start price plus started hours. Other
                    // models follow ChargeWay.
                    if (roomStandard.OutRoomModel == "3")
                    {
                        //超正价时间，未超零点
                        //进入此段区域，计收价
                        float aPrice = 0.0f;
                        float oPrice = 0.0f;
                        aPrice = GetRoomPrice(order, "2");
                        int hour = 1;
                        TimeSpan interval = currTime - moreThanTime;
                        // Started hours past the window, at least 1. For example, 125 minutes
                        // gives 1 + 2 = 3.
                        hour += ((int)interval.TotalMinutes) / 60;

                        int dayHour = hour;
                        oPrice = GetRoomPrice(order, "1");
                        float tPrice = dayHour * aPrice;
                        float money = tPrice + oPrice;

                        // The cap is the flag "4" price, used when the total exceeds it and
                        // IsTopFlag is 1.
                        float topPrice = GetRoomPrice(order, "4");
                        if (money > topPrice)
                        {
                            if (roomStandard.IsTopFlag != null && roomStandard.IsTopFlag == 1)
                            {
                                account.Money = topPrice;
                            }
                            else
                            {
                                account.Money = money;
                            }
                        }
                        else
                        {
                            account.Money = money;
                        }
                        account.BusinessType = Constants.YYXM18;
                        account.RoomNightNo = 0.5f;
                        account.BusinessDetail = "自动计费,超过设定时间按小时加收";
                    }
                    else
                    {
                        //加收半日租
                        switch (roomStandard.ChargeWay)
                        {
                            //按小时加收
                            case "1":
                                // Unlike model "3", this path charges only the hours, with no
                                // start price added.
                                int hour = 1;
                                TimeSpan ts = currTime - moreThanTime;
                                hour += ((int)ts.TotalMinutes) / 60;
                                float aPrice = GetRoomPrice(order, "2");
                                float money = hour * aPrice;
                                float topPrice = GetRoomPrice(order, "4");
                                if (money > topPrice)
                                {
                                    if (roomStandard.IsTopFlag != null && roomStandard.IsTopFlag == 1)
                                    {
                                        account.Money = topPrice;
                                    }
                                    else
                                    {
                                        account.Money = money;
                                    }
                                }
                                else
                                {
                                    account.Money = money;
                                }

                                account.BusinessType = Constants.YYXM18;
                                account.RoomNightNo = 0.5f;
                                account.BusinessDetail = "自动计费,超过设定时间按小时加收";
                                break;
                            //半日租
                            case "2":
                                account.Money = (float)Math.Round(Convert.ToDouble(order.Price * 0.5), 2);
                                account.BusinessType = Constants.YYXM18;
                                account.RoomNightNo = 0.5f;
                                account.BusinessDetail = "自动计费,超过设定时间加收半日租";
                                break;
                            // Other ChargeWay values leave the base room-fee entry from
                            // SetAccountItem in place.
                            default:
                                break;
                        }
                    }
                }
            }
        }
        #endregion 普通房自动计费

        #region  获取房价信息
        /// <summary>
        /// 获取房价信息
        /// </summary>
        /// <param name="order">订单信息</param>
        /// <param name="flag">房价参数</param>
        /// <returns></returns>
        private float GetRoomPrice(TUOrder order, string flag)
        {
            // Returns 0 when the market type or flag matches no case, or when the chosen field is
            // null.
            float price = 0.0f;
            // Flag "1" is the start price, "2" the price per added time unit, "3" the market's
            // base price and "4" the cap. The base price field is named DiscountPrice, RoomPrice
            // or Price depending on the market's model.
            switch (order.MarketType)
            {
                //自动计费散客房价
                case "散客":
                    {
                        // The "散客" and "会员" price rows share the TURoomPrice type but are located
                        // through different member types.
                        var sKRoomPrice = GetSKRoomPrice(order);
                        switch (flag)
                        {
                            case "1":
                                price = sKRoomPrice.StartPrice ?? 0;
                                break;
                            case "2":
                                price = sKRoomPrice.AddUnitTimePrice ?? 0;
                                break;
                            case "3":
                                price = sKRoomPrice.DiscountPrice ?? 0;
                                break;
                            case "4":
                                price = sKRoomPrice.AddTopMoney ?? 0;
                                break;
                        }
                    }
                    break;
                case "中介":
                    {
                        var mediRoomPrice = GetMediRoomPrice(order);
                        switch (flag)
                        {
                            //起步价
                            case "1":
                                price = mediRoomPrice.StartPrice ?? 0;
                                break;
                            //每增加时间单元价钱
                            case "2":
                                price = mediRoomPrice.AddUnitTimePrice ?? 0;
                                break;
                            case "3":
                                price = mediRoomPrice.RoomPrice ?? 0;
                                break;
                            case "4":
                                price = mediRoomPrice.AddTopMoney ?? 0;
                                break;
                        }
                    }
                    break;
                //自动计费单位协议价
                case "单位":
                    {
                        var unitRoomPrice = GetUnitRoomPrice(order);
                        switch (flag)
                        {
                            //起步价
                            case "1":
                                price = unitRoomPrice.StartPrice ?? 0;
                                break;
                            //每增加时间单元价钱
                            case "2":
                                price = unitRoomPrice.AddUnitTimePrice ?? 0;
                                break;
                            case "3":
                                price = unitRoomPrice.Price ?? 0;
                                break;
                            case "4":
                                price = unitRoomPrice.AddTopMoney ?? 0;
                                break;
                        }
                    }
                    break;
                //自动计费会员价
                case "会员":
                    {
                        var vipRoomPrice = GetVipRoomPrice(order);
                        switch (flag)
                        {
                            case "1":
                                price = vipRoomPrice.StartPrice ?? 0;
                                break;
                            case "2":
                                price = vipRoomPrice.AddUnitTimePrice ?? 0;
                                break;
                            case "3":
                                price = vipRoomPrice.DiscountPrice ?? 0;
                                break;
                            case "4":
                                price = vipRoomPrice.AddTopMoney ?? 0;
                                break;
                        }
                    }
                    break;
            }

            // Each call repeats the database lookups for the market's price, so one charging run
            // calling this four times queries four times.
            return price;
        }

        /// <summary>
        /// 获取会员自动计费房价
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        public TURoomPrice GetVipRoomPrice(TUOrder order)
        {
            //会员信息对象
            TUMember memberInfo = BusinessFacade.UMemberBusiness.SearchUMember(new TUMember()
            {
                AccNo = order.MemberAccNo
            }).FirstOrDefault();

            //会员类型对象
            TUMemberType typeInfo = BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType()
            {
                TypeCode = memberInfo.MemberType,
                HotelCode = order.Hotelcode
            }, null).FirstOrDefault();

            //会员价对象
            TURoomPrice roomPriceInfo = BusinessFacade.URoomPriceBusiness.SearchURoomPrice(new TURoomPrice()
            {
                TypeCode = typeInfo.TypeCode,
                RoomtypeCode = order.RoomTypeCode,
                HotelCode = order.Hotelcode
            }, null).FirstOrDefault();

            // Without a member price row for this room type, the prices are derived from the room
            // type's MembersPrice. The start price is half of it, rounded to 2 decimals.
            if (roomPriceInfo == null)
            {
                TRRoomType roomTypeInfo = BusinessFacade.RRoomTypeBusiness.SearchRRoomType(new TRRoomType()
                {
                    HotelCode = order.Hotelcode,
                    RoomTypeCode = order.RoomTypeCode
                }).FirstOrDefault();
                roomPriceInfo = new TURoomPrice()
                {
                    StartPrice = (float)Math.Round(Convert.ToDouble(roomTypeInfo.MembersPrice * 0.5), 2),
                    AddUnitTimePrice = roomTypeInfo.HoursPrice,
                    DiscountPrice = roomTypeInfo.MembersPrice,
                    AddTopMoney = roomTypeInfo.MembersPrice
                };
            }
            return roomPriceInfo;
        }

        /// <summary>
        /// 获取单位自动计费房价
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        public TUProtocolPrice GetUnitRoomPrice(TUOrder order)
        {
            // The unit is found by archive number alone. The protocol price is then looked up for
            // that unit, room type and hotel.
            TUProtocolUnit unitInfo = BusinessFacade.UProtocolUnitBusiness.SearchUProtocolUnit(new TUProtocolUnit()
            {
                ArchivesNo = order.UnitAccNo
            }).FirstOrDefault();

            TUProtocolPrice prUnitInfo = BusinessFacade.UProtocolPriceBusiness.SearchUProtocolPrice(new TUProtocolPrice()
            {
                ArchivesNo = unitInfo.ArchivesNo,
                RoomTypeCode = order.RoomTypeCode,
                HotelCode = order.Hotelcode

            }).FirstOrDefault();

            // The fallback derives prices from AgreementPrice: half of it for the start price, and
            // the full value for the base price and cap.
            if (prUnitInfo == null)
            {
                TRRoomType roomTypeInfo = BusinessFacade.RRoomTypeBusiness.SearchRRoomType(new TRRoomType()
                {
                    HotelCode = order.Hotelcode,
                    RoomTypeCode = order.RoomTypeCode
                }).FirstOrDefault();
                prUnitInfo = new TUProtocolPrice()
                {
                    StartPrice = (float)Math.Round(Convert.ToDouble(roomTypeInfo.AgreementPrice * 0.5), 2),
                    AddUnitTimePrice = roomTypeInfo.HoursPrice,
                    Price = roomTypeInfo.AgreementPrice,
                    AddTopMoney = roomTypeInfo.AgreementPrice
                };
            }
            return prUnitInfo;
        }

        /// <summary>
        /// 获取中介自动计费房价
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        public TUMedRakeBack GetMediRoomPrice(TUOrder order)
        {
            // The intermediary must exist for this hotel, because its MediCode is read without a
            // check.
            TUMedi mediInfo = BusinessFacade.UMediBusiness.SearchUMedi(new TUMedi()
            {
                MediCode = order.MediCode,
                HotelCode = order.Hotelcode
            }).FirstOrDefault();

            TUMedRakeBack medRoomPrice = BusinessFacade.UMedRakeBackBusiness.SearchUMedRakeBack(new TUMedRakeBack()
            {
                MediCode = mediInfo.MediCode,
                RoomTypeCode = order.RoomTypeCode,
                HotelCode = order.Hotelcode
            }).FirstOrDefault();

            // The fallback derives prices from MediationPrice in the same half and full pattern.
            if (medRoomPrice == null)
            {
                TRRoomType roomType = BusinessFacade.RRoomTypeBusiness.SearchRRoomType(new TRRoomType()
                {
                    HotelCode = order.Hotelcode,
                    RoomTypeCode = order.RoomTypeCode
                }).FirstOrDefault();
                medRoomPrice = new TUMedRakeBack()
                {
                    StartPrice = (float)Math.Round(Convert.ToDouble(roomType.MediationPrice * 0.5), 2),
                    AddUnitTimePrice = roomType.HoursPrice,
                    RoomPrice = roomType.MediationPrice,
                    AddTopMoney = roomType.MediationPrice
                };
            }

            return medRoomPrice;
        }

        /// <summary>
        /// 获取散客自动计费房价
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        public TURoomPrice GetSKRoomPrice(TUOrder order)
        {
            //查询房间价格（散客价格）
            TUMemberType memberType = BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType()
            {
                SystemDefault = "0",
                HotelCode = order.Hotelcode
            }, null).FirstOrDefault();
            TURoomPrice sKRoomPrice = BusinessFacade.URoomPriceBusiness.SearchURoomPrice(new TURoomPrice()
            {
                TypeCode = memberType.TypeCode,
                RoomtypeCode = order.RoomTypeCode,
                HotelCode = order.Hotelcode
            }, null).FirstOrDefault();

            // The fallback uses IndividualPrice, the same source as the special and hour
            // fallbacks.
            if (sKRoomPrice == null)
            {
                TRRoomType roomTypeSK = BusinessFacade.RRoomTypeBusiness.SearchRRoomType(new TRRoomType()
                {
                    HotelCode = order.Hotelcode,
                    RoomTypeCode = order.RoomTypeCode
                }).FirstOrDefault();
                sKRoomPrice = new TURoomPrice()
                {
                    StartPrice = (float)Math.Round(Convert.ToDouble(roomTypeSK.IndividualPrice * 0.5), 2),
                    AddUnitTimePrice = roomTypeSK.HoursPrice,
                    DiscountPrice = roomTypeSK.IndividualPrice,
                    AddTopMoney = roomTypeSK.IndividualPrice
                };
            }

            return sKRoomPrice;
        }

        #endregion 获取房价信息

        #region 检入添加定时任务
        /// <summary>
        /// 添加定时任务
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="hotelCode"></param>
        public void CheckInAddJob(string orderNo, string hotelCode)
        {
            // An unknown order quietly schedules nothing.
            TUOrder order = BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder()
            {
                OrderNo = orderNo,
                Hotelcode = hotelCode
            }).FirstOrDefault();
            if (order == null)
            {
                return;
            }
            // Schedules the first charging run after check-in. Missing plan times count as 0, so
            // the job would fire at check-in time itself. Hour-rate standards are not included
            // here.
            switch (order.StandardType)
            {
                case Constants.NORMAL_STANDARD:

                    THStandard standard = BusinessFacade.HStandardBusiness.SearchHStandard(new THStandard() { StandardCode = order.Standard, HotelCode = order.Hotelcode }).FirstOrDefault();
                    // Normal and type-4 standards fire DayFullTime minutes after check-in with
                    // flag "1". For example, check-in at 14:00 with DayFullTime 600 gives 00:00.
                    AddJob(order, order.CheckInTime.Value.AddMinutes((double)(standard.DayFullTime ?? 0)), "1");
                    break;
                case Constants.HOUR_STANDARD:
                    TRHourRoom hourStandard = BusinessFacade.RHourRoomBusiness.SearchRHourRoom(new TRHourRoom() { ZCode = order.Standard, HotelCode = order.Hotelcode }).FirstOrDefault();
                    // Hour rates fire after the booked TimeLength hours plus MoreThanNormal
                    // minutes, with flag "2". For example, 4 hours plus 30 minutes after a 14:00
                    // check-in gives 18:30.
                    AddJob(order, order.CheckInTime.Value.AddHours((double)(hourStandard.TimeLength ?? 0)).AddMinutes((double)(hourStandard.MoreThanNormal ?? 0)), "2");
                    break;
                case Constants.SPECIAL_STANDARD:
                    TRSpecialRoom specialStandard = BusinessFacade.RSpecialRoomBusiness.SearchRSpecialRoom(new TRSpecialRoom() { PlanCode = order.Standard, HotelCode = order.Hotelcode }).FirstOrDefault();
                    // Special rates fire FullPriceTime minutes after check-in with flag "1".
                    AddJob(order, order.CheckInTime.Value.AddMinutes((double)(specialStandard.FullPriceTime ?? 0)), "1");
                    break;
                case 4:
                    standard = BusinessFacade.HStandardBusiness.SearchHStandard(new THStandard() { StandardCode = order.Standard, HotelCode = order.Hotelcode }).FirstOrDefault();
                    AddJob(order, order.CheckInTime.Value.AddMinutes((double)(standard.DayFullTime ?? 0)), "1");
                    break;
            }
            return;
        }
        #endregion 检入添加定时任务

        #region 退房删除定时任务
        /// <summary>
        /// 删除定时任务
        /// </summary>
        /// <param name="orderNo"></param>
        public void DelJob(string orderNo)
        {
            try
            {
                // The order is looked up by number without a hotel code. The job is then removed
                // under that order's own number and hotel code.
                var order = BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder() { OrderNo = orderNo }).FirstOrDefault();
                if (order == null) { return; }
                // The job is identified by order number and hotel code, while AddJob names jobs
                // with extra fields after these two.
                QuartzBusiness.GetInstance().DelJob(order.OrderNo, order.Hotelcode);
            }
            catch (Exception exception)
            {
                // The error is logged and then rethrown, so a failed delete stops callers such as
                // the rate-change paths before they add a new job.
                log.Error(exception.Message, exception);
                throw;
            }
        }
        #endregion 退房删除定时任务

    }
}
