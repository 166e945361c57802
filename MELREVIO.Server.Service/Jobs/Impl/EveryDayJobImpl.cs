/*
 * Runs a daily batch of hotel maintenance steps. Repair plans are closed or started, reserved
 * rooms due today are handed to SessionEx, and reservations whose OutTime date has passed go
 * through the check-in service. Orders are then repriced against the price events valid today, and
 * business reports are generated. Execute calls these steps in a fixed order; each step resolves
 * its services by name from SpringContextHolder on every call, so the job keeps no state between
 * runs besides its logger. Repricing relies on price lookups that try a specific price table first
 * and fall back to a room-type default.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using MELREVIO.Server.Business.Hotel;
using MELREVIO.Server.Business.Room;
using MELREVIO.Server.Business.Room.Impl;
using MELREVIO.Server.Business.User;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.NewModel.Hotel;
using MELREVIO.Server.NewModel.ZhongHui;
using MELREVIO.Server.Service.BusinessReport;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Service.Hotel;
using MELREVIO.Server.Service.Room;
using MELREVIO.Server.Service.User;
using Quartz;

#endregion

namespace MELREVIO.Server.Service.Jobs.Impl
{
    public class EveryDayJobImpl : IJob
    {
        private static readonly log4net.ILog log =
            log4net.LogManager.GetLogger(typeof (EveryDayJobImpl));

        /// <summary>
        ///     实现每日的维修计划,一室多价,预定自动分房
        /// </summary>
        /// <param name="context"></param>
        public void Execute(JobExecutionContext context)
        {
            // The first four steps catch and log their own exceptions, so a failure in one does
            // not stop the next; report generation has no handler of its own, so its exceptions
            // land here and are logged without being rethrown.
            try
            {
                log.Info("进入EveryDayJobImpl:" + context.JobDetail.Name);

                // Step order is repair plans, room assignment, overdue reservations, repricing,
                // then reports; because reports run last, an exception there skips only the
                // closing log line.
                RepairPlanAction();

                ReserveAction();
                ReserveActionByNoshow();
                RoomEventAction();
                EveryDayGenerateBusinessRpt();

                log.Info("结束EveryDayJobImpl:" + context.JobDetail.Name);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// 修改手工价活动
        /// </summary>
        private static void RoomEventAction()
        {
            try
            {
                // "UserService" is fetched here as IUOrderService and later, in the
                // overdue-reservation step, as ICheckInService.
                var userService =
                    SpringContextHolder<IUOrderService>.GetObject("UserService");
                var uorderBus =
                    SpringContextHolder<IUOrderBusiness>.GetObject("UOrderBusiness");
                var hstandardBus =
                    SpringContextHolder<IHStandardBusiness>.GetObject("HStandardBusiness");
                var hotelServce =
                    SpringContextHolder<IHEventMainService>.GetObject("HotelService");
                var hEventMainBus =
                    SpringContextHolder<IHEventMainBusiness>.GetObject(
                        "HEventMainBusiness");
                // An empty TUOrder filter is passed, so SearchUOrder alone decides which orders
                // are examined.
                var orderSearch = new TUOrder();
                var orderList = uorderBus.SearchUOrder(orderSearch);

                string archivesNo = null;
                foreach (var item in orderList)
                {
                    // Orders with IsHandPrice 1 or StandardType 4 are left untouched; every other
                    // order is checked against the events valid today.
                    if (item.IsHandPrice != 1 && item.StandardType != 4)
                    {
                        var evnetPatternId = 0;
                        float? activitionValue = 0;
                        float? skValue = 0;
                        short targetType = 0;
                        // The search window is today from 00:00:00 to 23:59:59, built as
                        // tomorrow's midnight minus one second; for example, a run at 14:30 on the
                        // 5th searches the 5th from 00:00:00 to 23:59:59.
                        var newEventMain = new THEventMain()
                        {
                            Id = -4,
                            StartDate = DateTime.Now.Date,
                            EndDate = DateTime.Now.AddDays(1).Date.AddSeconds(-1),
                            EventType = "2", IsEnable = 1, HotelCode = item.Hotelcode
                        };
                        // The market type picks the archive number and target type used in the
                        // event search; a market type outside these three cases leaves targetType
                        // at 0.
                        switch (item.MarketType)
                        {
                            case "会员":
                                archivesNo = item.MemberAccNo;
                                targetType = 4;
                                break;
                            case "单位":
                                archivesNo = item.UnitAccNo;
                                targetType = 5;
                                break;
                            case "中介":
                                archivesNo = item.MediCode;
                                targetType = 6;
                                break;
                        }
                        
                        var thEventMainByRoomType = new THEventMainByRoomType()
                        {
                            MarketType = item.MarketType,
                            ArchivesNo = archivesNo,
                            RoomTypeCode = item.RoomTypeCode,
                            StandardType = item.StandardType,
                            TargetType = targetType,
                            ThEventMain = newEventMain,
                        };
                        // The search combines the order's market type, archive number, room type
                        // and standard type with today's window and the hotel code.
                        var eventRoomList =
                            hotelServce.SearchTHEventMainList(thEventMainByRoomType).ToList();
                        if (eventRoomList.Any())
                        {
                            var priceList = new List<THEventRoomPrice>();
                            // With an existing activity code, the order is repriced only when that
                            // code is missing from today's events; an order whose activity is
                            // still running keeps its current price.
                            if (!string.IsNullOrWhiteSpace(item.ActivityCode))
                            {
                                var idx =eventRoomList.Where(x => x.EventCode == item.ActivityCode).ToList();
                                if (idx.Count <= 0)
                                {
                                    // The first event returned supplies its prices for the order's
                                    // room type, and the first of those prices supplies the
                                    // pattern id and value.
                                    priceList = eventRoomList.FirstOrDefault().THEventRoomPrice.Where(x =>
                                              x.RoomTypeCode == item.RoomTypeCode).ToList();
                                    evnetPatternId = priceList.FirstOrDefault().EventPattern.Value;
                                    activitionValue = priceList.FirstOrDefault().Value;
                                    // Only MarketType is set to "散客", so the event is applied to
                                    // the walk-in base price whatever the order's own market type;
                                    // GetSkRoomPrice ignores ArchivesNo for that case.
                                    var skThEventMainByRoomType = new THEventMainByRoomType()
                                    {
                                        MarketType = "散客",
                                    };
                                    skValue = GetSkRoomPrice(item.RoomTypeCode, evnetPatternId,
                                        skThEventMainByRoomType, activitionValue);
                                    // IsHandPrice 2 is written together with the event's code and
                                    // the new price, scoped to the order's hotel.
                                    userService.UpdateUOrderJob(new TUOrder
                                    {
                                        Id = item.Id,
                                        IsHandPrice = 2,
                                        ActivityCode = priceList.FirstOrDefault().EventCode,
                                        Price = skValue,
                                    },item.Hotelcode);
                                }
                            }
                            else
                            {
                                // Orders without an activity code always take the first matching
                                // event's price whenever any event applies today.
                                priceList = eventRoomList.FirstOrDefault().THEventRoomPrice.Where(x =>
                                              x.RoomTypeCode == item.RoomTypeCode).ToList();
                                evnetPatternId = priceList.FirstOrDefault().EventPattern.Value;
                                activitionValue = priceList.FirstOrDefault().Value;
                                var skThEventMainByRoomType = new THEventMainByRoomType()
                                {
                                    MarketType = "散客",
                                };
                                skValue = GetSkRoomPrice(item.RoomTypeCode, evnetPatternId,
                                    skThEventMainByRoomType, activitionValue);
                                userService.UpdateUOrderJob(new TUOrder
                                {
                                    Id = item.Id,
                                    IsHandPrice = 2,
                                    ActivityCode = priceList.FirstOrDefault().EventCode,
                                    Price = skValue,
                                },item.Hotelcode);
                            }

                           
                        }
                        else
                        {
                            // When no event applies today, an order still carrying an activity
                            // code has it cleared and IsHandPrice set to 0; orders without an
                            // activity code are not touched.
                            if (!string.IsNullOrWhiteSpace(item.ActivityCode))
                            {
                                // patternId and activitionValue are still 0 here, so
                                // GetSkRoomPrice takes its default branch and returns the plain
                                // base price for the order's own market type and archive number.
                                // For example, a "单位" order gets its protocol price or the room
                                // type's AgreementPrice.
                                skValue = GetSkRoomPrice(item.RoomTypeCode, evnetPatternId,
                                    thEventMainByRoomType, activitionValue);
                                userService.UpdateUOrderJob(new TUOrder
                                    {
                                        Id = item.Id,
                                        IsHandPrice = 0,
                                        ActivityCode = string.Empty,
                                        Price = skValue,
                                    },item.Hotelcode);
                            }

                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // An exception on any order ends the loop, leaving the remaining orders unchanged
                // until the next run.
                log.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Computes the price in two stages: a base price chosen by orderItem's market type, then
        /// the event pattern applied to it with value. An unrecognised market type leaves the base
        /// at 0.
        /// </summary>
        private static float? GetSkRoomPrice(string roomTypeCode, int patternId, THEventMainByRoomType orderItem, float? value)
        {
            float? yinsheng = 0;

            float? orderprice = 0;
            switch (orderItem.MarketType)
            {
                case "散客":
                    orderprice = GetSkRoomPrice(roomTypeCode);
                    break;
                case "会员":
                    orderprice = GetVipRoomPrice(orderItem.ArchivesNo, roomTypeCode);
                    break;
                case "单位":
                    orderprice = GetUnitRoomPrice(orderItem.ArchivesNo, roomTypeCode);
                    break;
                case "中介":
                    orderprice = GetMediRoomPrice(orderItem.ArchivesNo, roomTypeCode);
                    break;
            }

            // Worked example with a base of 300: pattern 1 with value 250 gives 250 whatever the
            // base, pattern 2 with 0.8 gives 240, pattern 3 with 20 gives 320, pattern 4 with 20
            // gives 280, and any other id such as 0 returns 300. A null value converts to 0
            // through Convert.ToSingle.
            switch (patternId)
            {
                // 一口价
                case 1:
                    yinsheng = Convert.ToSingle(value);
                    break;
                // 折扣
                case 2:
                    yinsheng = orderprice * (Convert.ToSingle(value));
                    break;
                // 加点
                case 3:
                    yinsheng = orderprice + (Convert.ToSingle(value));
                    break;
                // 减点
                case 4:
                    yinsheng = orderprice - (Convert.ToSingle(value));
                    break;
                default:
                    yinsheng = orderprice;
                    break;
            }
            return yinsheng;
        }

        /// <summary>
        /// Member base price comes from the room-price row matching the member code and room type,
        /// read from its discount_price column. Without such a row it is the room type's
        /// MembersPrice, and it is 0 when the room type is not found either.
        /// </summary>
        private static float? GetVipRoomPrice(string memberCode, string roomTypeCode)
        {
            float? price = 0;
            var roomBus =
                SpringContextHolder<IRRoomTypeBusiness>.GetObject("RRoomTypeBusiness");
            var urBus =
                SpringContextHolder<IURoomPriceBusiness>.GetObject("URoomPriceBusiness");
            var umemberBus =
                SpringContextHolder<IUMemberBusiness>.GetObject("UMemberBusiness");

            var protrice =
                urBus.QueryURoomPrice(new TURoomPrice
                {
                    TypeCode = memberCode,
                    RoomtypeCode = roomTypeCode
                }).FirstOrDefault();
            if (protrice != null)
            {
                return Convert.ToSingle(protrice["discount_price"]);
            }
            else
            {
                var roomType =
                    roomBus.SearchRRoomType(new TRRoomType
                    {
                        RoomTypeCode = roomTypeCode
                    }).FirstOrDefault();
                if (roomType != null)
                {
                    return roomType.MembersPrice;
                }
            }
            return price;
        }

        /// <summary>
        /// Unit base price is the protocol price for the archive number and room type, else the
        /// room type's AgreementPrice, else 0.
        /// </summary>
        private static float? GetUnitRoomPrice(string archivesNo, string roomTypeCode)
        {
            var urBus =
                SpringContextHolder<IURoomPriceBusiness>.GetObject("URoomPriceBusiness");
            var roomBus =
                SpringContextHolder<IRRoomTypeBusiness>.GetObject("RRoomTypeBusiness");
            var upBus =
                SpringContextHolder<IUProtocolPriceBusiness>.GetObject("UProtocolPriceBusiness");
            float? price = 0;
            var protocolPrice =
                upBus.SearchUProtocolPrice(new TUProtocolPrice
                {
                    ArchivesNo = archivesNo,
                    RoomTypeCode = roomTypeCode
                }).
                                         FirstOrDefault();
            if (protocolPrice != null)
            {
                price = protocolPrice.Price;
            }
            else
            {
                var roomType =
                    roomBus.SearchRRoomType(new TRRoomType
                    {
                        RoomTypeCode = roomTypeCode
                    }).FirstOrDefault();
                if (roomType != null)
                {
                    price = roomType.AgreementPrice;
                }
            }
            return price;
        }

        /// <summary>
        /// Agent base price is the rake-back record's RoomPrice for the agent code and room type,
        /// else the room type's MediationPrice, else 0.
        /// </summary>
        private static float? GetMediRoomPrice(string mediCode, string roomTypeCode)
        {
            float? price = 0;
            var roomBus =
                SpringContextHolder<IRRoomTypeBusiness>.GetObject("RRoomTypeBusiness");
            var upBus =
                SpringContextHolder<IUProtocolPriceBusiness>.GetObject("UProtocolPriceBusiness");
            var umedBus =
                SpringContextHolder<IUMedRakeBackBusiness>.GetObject("UMedRakeBackBusiness");

            var mediPrice =
                umedBus.SearchUMedRakeBack(new TUMedRakeBack
                {
                    MediCode = mediCode,
                    RoomTypeCode = roomTypeCode
                }).FirstOrDefault();
            if (mediPrice != null)
            {
                return mediPrice.RoomPrice;
            }
            else
            {
                var roomType =
                    roomBus.SearchRRoomType(new TRRoomType
                    {
                        RoomTypeCode = roomTypeCode
                    }).FirstOrDefault();
                if (roomType != null)
                {
                    return roomType.MediationPrice;
                }
            }
            return price;
        }

        /// <summary>
        /// Walk-in base price is read from the room prices of the first member type whose
        /// SystemDefault is "0", with the room type's IndividualPrice as fallback.
        /// </summary>
        private static float? GetSkRoomPrice(string roomTypeCode)
        {
            var umemberTypeBus =
                SpringContextHolder<IUMemberTypeBusiness>.GetObject("UMemberTypeBusiness");
            var urBus =
                SpringContextHolder<IURoomPriceBusiness>.GetObject("URoomPriceBusiness");
            var roomTypeBus =
                SpringContextHolder<IRRoomTypeBusiness>.GetObject("RRoomTypeBusiness");
            float? price = 0;
            //默认协议单位
            var memtype =
                umemberTypeBus.SearchUMemberType(new TUMemberType
                {
                    SystemDefault = "0"
                }, null).FirstOrDefault();
            // Without such a member type the result stays 0, and IndividualPrice is not consulted.
            if (memtype != null)
            {
                var protrice =
                    urBus.QueryURoomPrice(new TURoomPrice
                    {
                        TypeCode = memtype.TypeCode,
                        RoomtypeCode = roomTypeCode
                    }).FirstOrDefault();
                if (protrice != null)
                {
                    price = Convert.ToSingle(protrice["discount_price"]);
                }
                else
                {
                    var roomType =
                        roomTypeBus.SearchRRoomType(new TRRoomType
                        {
                            RoomTypeCode = roomTypeCode
                        }).FirstOrDefault();
                    if (roomType != null)
                    {
                        price = roomType.IndividualPrice;
                    }
                }
            }
            return price;
        }


        /// <summary>
        ///     自动预定分房
        /// </summary>
        private static void ReserveAction()
        {
            try
            {
                var op = SpringContextHolder<IUReserveRoomBusiness>.GetObject("UReserveRoomBusiness");
                // Reserve rooms in State "0" are fetched, and only those that already hold a room
                // code are considered.
                var list = op.QueryUReserveRoomJob(new TUReserveRoom
                {
                    State = "0"
                });

                var queryList = list.Where(x => !string.IsNullOrWhiteSpace(x.RoomCode));
                foreach (var item in queryList)
                {
                    var uReserveBus = SpringContextHolder<IUReserveBusiness>.GetObject("UReserveBusiness");
                    // The main reservation is found by order number, and the room is passed to
                    // SessionEx only when its InTime date is today. Rooms for later dates wait for
                    // the run on their own day, and rooms whose reservation has no InTime are
                    // skipped.
                    var uRentBus = uReserveBus.SearchUReserve(new TUReserve()
                    {
                        OrderNo = item.MainOrderNo,
                    }).FirstOrDefault();
                    if (uRentBus != null)
                    {
                        if (uRentBus.InTime.HasValue)
                        {
                            if (uRentBus.InTime.Value.Date == DateTime.Now.Date)
                            {
                                SessionEx.AddRoomListToSeeion(item.RoomCode);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
            }
        }

        /// <summary>
        ///     自动NOSHOW处理
        /// </summary>
        private static void ReserveActionByNoshow()
        {
            try
            {
                var reserveBus =
                    SpringContextHolder<IUReserveBusiness>.GetObject(
                        "UReserveBusiness");
                // Candidates are reservations in State "0" whose OrderSource is "2" or "3";
                // reservations from any other source are never processed here.
                var list =
                    reserveBus.SearchUReserve(new TUReserve
                    {
                        State = "0"
                    }).ToList();
                var queryList = list.Where(p => p.OrderSource == "2" || p.OrderSource == "3");
                foreach (var item in queryList)
                {
                    // A reservation is handled once its OutTime date is before today; for example,
                    // an OutTime on the 4th is processed by the run on the 5th. A reservation
                    // without OutTime throws, and the catch below then ends processing of the
                    // remaining reservations.
                    if (item.OutTime.Value.Date < DateTime.Now.Date)
                    {
                        var reserveRoomBus =
                            SpringContextHolder<IUReserveRoomBusiness>.GetObject(
                                "UReserveRoomBusiness");
                        // Only the reservation's rooms still in State "0" are handed to the
                        // check-in service.
                        var reserveRoomList =
                            reserveRoomBus.QueryUReserveRoomJob(new TUReserveRoom
                            {
                                State = "0",
                                MainOrderNo = item.OrderNo
                            });
                        var userService = SpringContextHolder<ICheckInService>.GetObject("UserService");
                        // An empty order list is passed to both check-in service calls.
                        var orderList = new List<TUOrder>();
                        // OrderType "7" goes through ZhongHuiOrderFlashCheckin with "4"; every
                        // other type goes through ZhongHuiOrderAuditing with "14" and
                        // Orderstatus.noshow.
                        if (item.OrderType == "7")
                        {
                            userService.ZhongHuiOrderFlashCheckin(orderList, item, reserveRoomList, "4");
                        }
                        else
                        {
                            userService.ZhongHuiOrderAuditing(orderList, item, reserveRoomList, "14",
                                Orderstatus.noshow);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                log.Error("自动noshow错误:" + ex.Message, ex);
            }
        }

        /// <summary>
        ///     维修单自动处理
        /// </summary>
        private static void RepairPlanAction()
        {
            try
            {
                // "RoomService" is resolved under two interfaces: one for repair-plan queries and
                // updates, one for rooms.
                var repairService =
                    SpringContextHolder<IRRepairPlanService>.GetObject("RoomService");
                var roomService =
                    SpringContextHolder<IRRoomService>.GetObject("RoomService");
                var roomBus =
                    SpringContextHolder<RRoomBusiness>.GetObject("RRoomBusiness");
                var repairPlanBus =
                    SpringContextHolder<RRepairPlanBusiness>.GetObject(
                        "RRepairPlanBusiness");


                // Collects Type 1 plans in State 0 and in State 3 and merges them with Union,
                // which drops entries that compare equal.
                var plans =
                    repairService.QueryRepairRecordPage_Job(new TRRepairPlan
                    {
                        Type = 1,
                        HotelCode = null,
                        State = 0
                    }, null).List.ToList();

                plans =
                    plans.Union(
                        repairService.QueryRepairRecordPage_Job(new TRRepairPlan
                        {
                            Type = 1,
                            HotelCode = null,
                            State = 3
                        }, null).List).ToList();

                // The branches are tested in order, and the two end-date branches apply the same
                // update, so every plan whose end day is before today gets State 2 and an EndTime
                // of now.
                foreach (var item in plans)
                {
                    // For example, on a run on the 10th, a plan ending on the 8th is closed here.
                    if (item.EndTime.Value.Date.CompareTo(DateTime.Now.Date.AddDays(-1)) < 0)
                    {
                        repairService.UpdateRRepairPlan_Job(new TRRepairPlan
                        {
                            Id = item.Id,
                            State = 2,
                            IsSetDirty = item.IsSetDirty,
                            RoomCode = item.RoomCode,
                            EndTime = DateTime.Now
                        });
                    }
                    else if (item.StartTime.Value.Date.CompareTo(DateTime.Now.Date) == 0)
                    {
                        // A plan starting today looks up its room; First throws when no room
                        // matches, and the catch then ends this run's processing of the remaining
                        // plans.
                        var room =
                            roomBus.SearchRRoom(new TRRoom
                            {
                                RoomCode = item.RoomCode
                            }).First();
                        // A room in state Constants.OC or Constants.OD closes the plan at once
                        // through RRepairPlanBusiness with a remark. Any other state moves the
                        // plan to State 3 through the service, along with IsSetDirty and RoomCode.
                        if (Constants.OC.Equals(room.RoomStateCode) ||
                            Constants.OD.Equals(room.RoomStateCode))
                        {
                            repairPlanBus.UpdateRRepairPlan(new TRRepairPlan
                            {
                                Id = item.Id,
                                EndTime = DateTime.Now,
                                State = 2,
                                Remark = "房间已住人"//维修单 结束时间 备注信息
                            });
                        }
                        else
                        {
                            // State 3 plans are queried again on later runs, so the end-date
                            // branches close them once their end day has passed.
                            repairService.UpdateRRepairPlan_Job(new TRRepairPlan
                            {
                                Id = item.Id,
                                State = 3,
                                IsSetDirty = item.IsSetDirty,
                                RoomCode = item.RoomCode
                            });
                        }
                    }
                    else if (item.EndTime.Value.Date.CompareTo(DateTime.Now.Date.AddDays(-1)) == 0)
                    {
                        // An end date of exactly yesterday is closed like the first branch. This
                        // test comes after the start-date branch, so a plan starting today is
                        // handled there instead on this run.
                        repairService.UpdateRRepairPlan_Job(new TRRepairPlan
                        {
                            Id = item.Id,
                            State = 2,
                            IsSetDirty = item.IsSetDirty,
                            RoomCode = item.RoomCode,
                            EndTime = DateTime.Now
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
            }
        }

        /// <summary>
        ///     经营报表/调用生成
        /// </summary>
        private void EveryDayGenerateBusinessRpt()
        {
            var hotelSer = SpringContextHolder<IHotelService>.GetObject("HotelService");
            var sysConstantBus = SpringContextHolder<IHSysConstantBusiness>.GetObject("HSysConstantBusiness");
            var generateBusinessReptSer = SpringContextHolder<IGenerateBusinessReptSer>.GetObject("GenerateBusinessReptSer");

            var hotelList = hotelSer.SearchHHotel_qly(new THHotel());
            // All constants are fetched once with an empty filter and then filtered per hotel in
            // memory.
            var sysList = sysConstantBus.SearchHSysConstant(new THSysConstant());

            if (hotelList.Count > 0)
            {
                foreach (var item in hotelList)
                {
                    var hsysList = sysList.Where(x => x.HotelCode == item.HotelCode).ToList();
                    var isJob = QuartzBusiness.GetInstance().IsExistsBusinessReportJob(item.HotelCode);
                    // Hotels without any constant row are skipped, and the first row for the hotel
                    // decides the path. FirstValue "1" runs GenerateRept. Any other value
                    // generates from the hotel's business begin date, but only when QuartzBusiness
                    // reports no business-report job for that hotel.
                    if (hsysList.Count > 0)
                    {
                        if (hsysList[0].FirstValue == "1")
                        {
                            GenerateRept(item.HotelCode);
                        }
                        else
                        {
                            if (!isJob)
                            {
                                var dateTime = generateBusinessReptSer.GetBusinessBeginDateTime(item.HotelCode);
                                generateBusinessReptSer.GenerateBusinessRptByHotelCode(item.HotelCode, dateTime);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 自动生成经营报表
        /// </summary>
        /// <param name="hotelCode"></param>
        private void GenerateRept(string hotelCode)
        {
            // The report date is two days before today; for example, a run on the 12th targets the
            // 10th.
            var busDate = DateTime.Now.Date.AddDays(-2);
            var businessReptSer =
                        SpringContextHolder<IGenerateBusinessReptSer>.GetObject(
                                            "GenerateBusinessReptSer");
            var hbusinessBus =
                        SpringContextHolder<IHBusinessBusiness>.GetObject(
                                            "HBusinessBusiness");
            var hbuList = hbusinessBus.SearchHBusiness(new THBusiness()
            {
                HotelCode = hotelCode,
                BusinessDate = busDate,
            });
            // Generation is skipped when a business record for that hotel and date already exists.
            if (hbuList.Count == 0)
            {
                businessReptSer.GenerateBusinessRptByHotelCode(hotelCode, busDate);
            }

        }
    }
}
