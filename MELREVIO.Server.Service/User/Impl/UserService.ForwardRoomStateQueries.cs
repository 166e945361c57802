/*
 * Builds day-by-day room availability grids and confirms online reservations. Each grid method
 * loads rooms, room types, orders, repair plans and reservation rows once through BusinessFacade.
 * It then walks the dates and filters those in-memory lists for each day. The output is either
 * rows of strings in FWardRoomState.Content, led by header rows whose cells use "@" as a
 * separator, or typed forwardRoomState records. Per-room grids pick one state per room and day: an
 * order wins over repair, repair over reservation, and reservation over vacant. ConfirmUReserve
 * calls the external confirmation first, then updates the reservation and its rooms, rewrites the
 * deposit account entry, logs the result and may record an XML upload.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Service.Hotel;
using MELREVIO.Server.Service.Room;
using MELREVIO.Server.Common;
using System.Web;
using System.Runtime.Serialization.Json;
using System.Data;
using System.ServiceModel;
using MELREVIO.Server.NewCommon;
using MELREVIO.Server.NewModel;

using MELREVIO.Server.NewModel.WeiWang.Request;
using MELREVIO.Server.NewModel.WeiWang;
using MELREVIO.Server.NewModel.WeiWang.Response;
namespace MELREVIO.Server.Service.User.Impl
{
    public partial class UserService : BaseService, IUUserService, IURoomPriceService, IUMemberTypeService, IUOrderService, IUPayMethodService, IUCheckInLogService, IUMemberService, IUGuestService, IUTeamService, IUOrderRelaService, IUnitMediService, ICheckInService, IUReserveService, IUReserveRoomService, IUMaleModelService, IUProjectRelaService, IUMalePayService, IUTogtherService, IUMedRakeBackService, IUHistoryOrderService, IUProtocolPriceService, ISetLinkService, IUBreakfastVoucherService, IUGuestsGoodsManagementService
    {
       /// <summary>
        /// 查询未来30天的间态情况
        /// </summary>
        /// <param name="beginDate">开始日期</param>
        /// <param name="roomType">房型</param>
        /// <returns>未来30天的间态情况</returns>
        public  List<FWardRoomState> GetForwardRoomStateData(DateTime beginDate, TRRoomType roomType)
        {
            //结束时间为一个月后
            DateTime endTime = beginDate.AddMonths(1);

            //未来间态列表
            List<FWardRoomState> list = new List<FWardRoomState>();

            //查出酒店内所有房型
            var hotelCode = Common.User.GetUser().HotelCode;
            // Room types of the current user's hotel are used only by the all-types branch below,
            // one grid column per type.
            var roomTypeList = BusinessFacade.RRoomTypeBusiness.SearchRRoomType(new TRRoomType() { HotelCode = hotelCode });
            // Rooms are filtered by the selected type's code (an empty string when roomType is
            // null), by hotel, and by Publish = 1 and LockRoom = 1. Their order fixes the order of
            // the per-room columns in the single-type grid.
            var roomlist = BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom(){ Publish = 1, RoomTypeCode = roomType == null ? string.Empty : roomType.RoomTypeCode, HotelCode = hotelCode, LockRoom = 1 });
            //查询未来一个月的在住信息
            var orders = BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder(){RoomTypeCode = roomType == null ? string.Empty : roomType.RoomTypeCode, Hotelcode = hotelCode });
            //查询未来一个月的维修信息
            var repairs = BusinessFacade.RRepairPlanBusiness.SearchArrayHasRRepairPlan(new TRRepairPlan() { Type = 1, State = 0, StartTime = beginDate, EndTime = endTime, HotelCode = hotelCode });
            //查询未来一个月的预定排房信息
            var reserves = BusinessFacade.UReserveRoomBusiness.SelectDestineRoom(new TUReserve() { State = "0", Hotelcode = hotelCode }, "");

            // Orders carry no date filter, so each day below re-filters the full lists in memory.
            // The loops run from 0 to forDateNum inclusive, so the end date gets its own row. For
            // example, begin 01-10 gives 31 days and 32 day rows.
            int forDateNum = (endTime - beginDate).Days;//循环次数
            //不是选择所有房型
            if (!roomType.RoomTypeTitle.Equals("所有房型"))
            {
                //add colums
                FWardRoomState col1 = new FWardRoomState();
                // First header row: date, weekday, sellable-count and reserved-count labels, then
                // one "@"+room code cell per room in roomlist order.
                col1.Content.Add("日期");
                col1.Content.Add("@星期");
                col1.Content.Add("@可售间数");
                col1.Content.Add("@预订间数");
                roomlist.ForEach(room => col1.Content.Add("@" + room.RoomCode));
                list.Add(col1);

                FWardRoomState col2 = new FWardRoomState();
                // The second header row pads the four fixed columns with "@@" so that each room's
                // RoomNum lines up under its code.
                for (int i = 0; i < 4; i++)
                    col2.Content.Add("@@");
                roomlist.ForEach(room => col2.Content.Add("@" + room.RoomNum));
                list.Add(col2);
            
                // Each day row holds the date as MM-dd, the weekday character, the sellable count,
                // the reserved count, then one state per room. The counts come before the states
                // even though the states are computed first.
                for (int i = 0; i <= forDateNum; i++)
                {
                    //客房当天状态实体
                    DateTime date = beginDate.AddDays(i);
                    DayOfWeek week = date.DayOfWeek;
                    // Zaiz counts rooms with an order on this date and Wxian counts rooms under
                    // repair. Because of the if/else chain, each room adds to at most one of them.
                    int Zaiz = 0, Wxian = 0;
                    int reserveRoomNum = 0;//预定间数
                    FWardRoomState model = new FWardRoomState();
                    model.Content.Add(date.ToString("MM-dd"));
                    model.Content.Add(Convert2WeekCN(week));
                    // Room states are collected separately and appended only once both counts are
                    // known.
                    List<string> eachRoomState = new List<string>();
                    //判断是什么状态
                    foreach (TRRoom room in roomlist)
                    {
                        //判断有无订单
                        if (orders.Where(x => x.RoomCode == room.RoomCode && x.CheckInTime.Value.Date <= date && x.DueCheckOutTime.Value.Date >= date).ToList().Count > 0)
                        {
                            // An order covers the date from check-in through the due check-out
                            // day, both inclusive.
                            eachRoomState.Add("在住");
                            Zaiz += 1;
                        }
                        else
                        {
                            //判断有无维修
                            if (repairs.Where(x => x.RoomCode == room.RoomCode && x.StartTime.Value.Date <= date && x.EndTime.Value.Date >= date).ToList().Count > 0)
                            {
                                // A repair plan covers StartTime through EndTime inclusive and is
                                // checked only when no order covers the room.
                                eachRoomState.Add("维修");
                                Wxian += 1;
                            }
                            else
                            {
                                //判断预定及排房
                                if (reserves.Where(x => x["roomtype_code"].ToString() == room.RoomTypeCode && Convert.ToDateTime(x["in_time"]).Date <= date && Convert.ToDateTime(x["out_time"]).Date > date).Count() > 0)
                                {
                                    // Reservations are matched by room type, not by room, and
                                    // out_time is exclusive. Any reservation row of this type
                                    // covering the date therefore marks every otherwise free room
                                    // of that type this way.
                                    eachRoomState.Add("预订且排房");
                                }
                                else
                                {
                                    // Neither an order, a repair nor a reservation covers the room
                                    // on this date.
                                    eachRoomState.Add("空");
                                }

                            }
                        }
                    }

                    // Reserved rooms for the day are the reservation rows of the selected type
                    // whose stay covers the date, check-out day excluded. Their amount fields are
                    // summed, with a null amount counted as 0.
                    var reserveRoomList = reserves.Where(x => Convert.ToDateTime(x["in_time"]).Date <= date && Convert.ToDateTime(x["out_time"]).Date > date && x["roomtype_code"].ToString() == roomType.RoomTypeCode).ToList();
                    reserveRoomList.ForEach(x => reserveRoomNum += x["amount"] == null ? 0 : Convert.ToInt32(x["amount"]));

                    //可售数=总房数-在住数-维修数-排房数
                    var roomnum = roomlist.Count - Zaiz - Wxian - reserveRoomNum;

                    // Sellable example: 10 rooms with 3 occupied, 1 under repair and reservation
                    // amounts totalling 2 gives 10 - 3 - 1 - 2 = 4.
                    model.Content.Add(roomnum.ToString());
                    model.Content.Add(reserveRoomNum.ToString()); 
                    // Room states follow the counts in the same order as the room columns in the
                    // header rows.
                    eachRoomState.ForEach(es => model.Content.Add(es));

                    list.Add(model);
                }
            }
            else//选全部房型
            {
                //add colums
                FWardRoomState col1 = new FWardRoomState();
                FWardRoomState col2 = new FWardRoomState();
                // In the all-types header, col1 holds the date and weekday labels and then one
                // "title@code" cell per room type. col2 only pads the two fixed columns.
                col1.Content.Add("@日期");
                col1.Content.Add("@星期");

                for (int i = 0; i < 2; i++)
                    col2.Content.Add("@@");
                roomTypeList.ForEach(roomtype => col1.Content.Add(roomtype.RoomTypeTitle + "@" + roomtype.RoomTypeCode));

               
                list.Add(col1);
                list.Add(col2);

                // Each day row holds the date, the weekday, then one sellable count per room type
                // in roomTypeList order.
                for (int i = 0; i <= forDateNum; i++)
                {
                    //客房当天状态实体
                    DateTime date = beginDate.AddDays(i);
                    DayOfWeek week = date.DayOfWeek;
                    FWardRoomState model = new FWardRoomState();
                    model.Content.Add(date.ToString("MM-dd"));
                    model.Content.Add(Convert2WeekCN(week));

                    roomTypeList.ForEach(x => {
                        // Occupied and repair counts use distinct room codes, so a room with
                        // several overlapping orders or repair plans on the date counts once.
                        // Repairs are matched to the type through CopyRoomTypeCode.
                        int Zaiz = 0, Wxian = 0;

                        //在住
                        Zaiz = orders.Where(o => o.RoomTypeCode == x.RoomTypeCode && o.CheckInTime.Value.Date <= date && o.DueCheckOutTime.Value.Date >= date).Select(o => o.RoomCode).Distinct().Count();

                        //维修
                        Wxian = repairs.Where(r => r.CopyRoomTypeCode == x.RoomTypeCode && r.StartTime.Value.Date <= date && r.EndTime.Value.Date >= date).Select(r => r.RoomCode).Distinct().Count();

                        // The total here is the type's configured RoomNum, not a count of loaded
                        // rooms, and reservations are not subtracted. For example, RoomNum 20 with
                        // 5 occupied and 2 under repair gives 13.
                        int roomNum = x.RoomNum;
                        //可售数=总房数-在住数-维修数
                        var num = roomNum - Zaiz - Wxian;

                        model.Content.Add(num.ToString());
                    });
                    list.Add(model);
                }
            }

            return list;
        }

        /// <summary>
        /// Builds a per-room grid from today up to _checkintime. It has a header row "房号" plus the
        /// room codes, then one row per day with the date as MM/dd and each room's state. State
        /// precedence and date rules match GetForwardRoomStateData.
        /// </summary>
        public List<FWardRoomState> SelectFwardRoomStateByRoomCode(DateTime _checkintime, TRRoom _room)
        {
           

            List<FWardRoomState> list = new List<FWardRoomState>();
            // Today's date at midnight, obtained by formatting the current time as a date string
            // and parsing it back; it is the first day of the grid.
            DateTime _datetime =Convert.ToDateTime(System.DateTime.Now.ToString("yyyy-MM-dd") +" 00:00:00") ;
            // Rooms, orders and repair plans are narrowed by _room's room code, or by an empty
            // string when _room is null.
            List<TRRoom> roomlist = BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom(){Publish = 1, RoomCode = _room == null ? string.Empty : _room.RoomCode });

            List<TUOrder> orders = BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder(){RoomCode = _room == null ? string.Empty : _room.RoomCode });

            List<TRRepairPlan> repairs = BusinessFacade.RRepairPlanBusiness.SearchRRepairPlan(new TRRepairPlan() { RoomCode = _room == null ? string.Empty : _room.RoomCode });

            // Reservation rows are selected by the check-in time _checkintime.
            var reserves = BusinessFacade.UReserveRoomBusiness.SelectDestineRoom(new TUReserve() { InTime = _checkintime }, "");

            FWardRoomState fward = new FWardRoomState();
            fward.Content.Add("房号");
            roomlist.ForEach(room => fward.Content.Add(room.RoomCode));
            list.Add(fward);

            // Counts whole days from today's midnight to _checkintime. Today 05-01 and
            // _checkintime 05-03 10:00 give 2, so 3 day rows. A _checkintime at least a full day
            // before today gives a negative count, and only the header row is returned.
            int forDateNum = ((_checkintime - _datetime).Days);
            for (int i = 0; i <= forDateNum; i++)
            {
                //客房当天状态实体
                DateTime date = _datetime.AddDays(i);
                FWardRoomState model = new FWardRoomState();
                model.Content.Add(date.ToString("MM/dd"));
                //判断是什么状态
                foreach (TRRoom room in roomlist)
                {
                    //判断有无订单
                    if (orders.Where(x => x.RoomCode == room.RoomCode && x.CheckInTime.Value.Date <= date && x.DueCheckOutTime.Value.Date >= date).ToList().Count > 0)
                    {
                        model.Content.Add("在住");
                    }
                    else
                    {
                        //判断有无维修
                        if (repairs.Where(x => x.RoomCode == room.RoomCode && x.StartTime.Value.Date <= date && x.EndTime.Value.Date >= date).ToList().Count > 0)
                        {
                            model.Content.Add("维修");
                        }
                        else
                        {
                            //判断预定及排房
                            if (reserves.Where(x => x["roomtype_code"].ToString() == room.RoomTypeCode && Convert.ToDateTime(x["in_time"]).Date <= date && Convert.ToDateTime(x["out_time"]).Date > date).Count() > 0)
                            {
                                // A matching reservation of the room's type shows as "排房" here,
                                // not the "预订且排房" text used by GetForwardRoomStateData.
                                model.Content.Add("排房");
                            }
                            else
                            {
                                model.Content.Add("空");
                            }

                        }
                    }
                }
                
                    
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// Confirms an online reservation and returns Constants.SUCCESS when the local update
        /// succeeds. It returns ERROR0 when the update fails and ERROR3 when no reservation has
        /// uReserve.Id.
        /// </summary>
        public string ConfirmUReserve(TUReserve uReserve)
        {
            var hotelCode = Common.User.GetUser().HotelCode;
            // First() throws when the current user's hotel code matches no hotel record.
            // QlyHotelCode is the hotel code passed to the confirmation call.
            var hotel = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = hotelCode }).First();
            var qlyhotelcode = hotel.QlyHotelCode;

            QuhuhuOrder order = new QuhuhuOrder();
            // The confirmation is sent before the local existence check, so it goes out even when
            // the method later returns ERROR3. Its result is used only in the log text.
            var result = order.ConfirmOrder(uReserve.Channel, qlyhotelcode, uReserve.ThirdOrderNo, uReserve.OrderNo, Common.User.GetUser().UserId, Common.User.GetUser().Name);

            var uReserveList = new List<TUReserve>();
            bool IsSuccess = false;
            uReserveList = BusinessFacade.UReserveBusiness.SearchUReserve(new TUReserve { Id = uReserve.Id });

            if (uReserveList.Count > 0)
            {
                // The caller's object, with State set to "0", is what gets saved, not the record
                // just read.
                uReserve.State = "0";
                IsSuccess = BusinessFacade.UReserveBusiness.UpdateUReserve(uReserve);
                if (IsSuccess)
                {
                    // 先更改主位状态
                    var reserveRooms = BusinessFacade.UReserveRoomBusiness.QueryUReserveRoomJob(new TUReserveRoom { MainOrderNo = uReserve.OrderNo });
                    // Every reserve room under this main order number is set to State "0" and
                    // saved one by one; the result of each update is not checked.
                    foreach (var reserveRoom in reserveRooms)
                    {
                        reserveRoom.State = "0";
                        BusinessFacade.UReserveRoomBusiness.UpdateUReserveRoom(reserveRoom);
                    }

                    // Any existing "YW-JS-DJ-YSQ" account entry for this order is deleted first.
                    // The deposit entry saved below then replaces it instead of adding a second
                    // one.
                    BusinessFacade.HAccountsBusiness.DeleteHAccounts(new THAccounts { HotelCode = uReserve.Hotelcode, No = uReserve.OrderNo, BusinessType = "YW-JS-DJ-YSQ" });
                    // 直联预订金
                    if (uReserve.State == "0" && uReserve.OrderType == "1")
                    {
                        {
                            // The deposit entry is written only for OrderType "1". It is one unit
                            // of CreditLimit, dated at the reservation's creation time, paid by
                            // "ZFFS-YSQ" and created by "System".
                            var thAccounts = new THAccounts();
                            thAccounts.HotelCode = uReserve.Hotelcode;
                            thAccounts.No = uReserve.OrderNo;
                            thAccounts.ConsumeTime = uReserve.CreateTime;
                            thAccounts.BusinessType = "YW-JS-DJ-YSQ";
                            thAccounts.BusinessDetail = "去哪儿直连预订金";
                            thAccounts.Money = uReserve.CreditLimit;
                            thAccounts.Num = 1;

                            // The entry is tied to the first shift found with Whether = 0 for the
                            // hotel. With no such shift, ClassNo is left unset.
                            var thShift = BusinessFacade.HShiftBusiness.SearchHShift(new THShift { Whether = 0, Hotelcode = uReserve.Hotelcode }, null).FirstOrDefault();
                            if (thShift != null)
                                thAccounts.ClassNo = thShift.No;
                            thAccounts.Creater = "System";
                            thAccounts.CreateTime = DateTime.Now;
                            thAccounts.PaymentMethod = "ZFFS-YSQ";
                            BusinessFacade.HAccountsBusiness.SaveHAccounts(thAccounts);
                        }
                    }

                    // A check-in log entry records the confirmation and the external call's result
                    // under the current user's name and IP.
                    var uCheckInLogTime = new TUCheckInLog();
                    uCheckInLogTime.OrderNo = uReserve.OrderNo;
                    uCheckInLogTime.Price = 0f;
                    var tuser = Common.User.GetUser();
                    uCheckInLogTime.Creater = tuser.Name;
                    
                    uCheckInLogTime.CreateTime = DateTime.Now;
                    uCheckInLogTime.BusinessDetail = "预订日志（确认预定:" + uCheckInLogTime.OrderNo + ",结果:" + result + ")";
                    uCheckInLogTime.HotelCode = hotelCode;
                    uCheckInLogTime.Ip = tuser.Ip;

                    uCheckInLogTime.BusinessType = Logtype.GetBusinesstype("预订日志", "确认预定");
                    // The big business type is the first two characters of the business type code.
                    uCheckInLogTime.Bigbusinesstype = uCheckInLogTime.BusinessType.Substring(0, 2); //大业务类型
                    BusinessFacade.UCheckInLogBusiness.SaveUCheckInLog(uCheckInLogTime);

                    // The hotel record is read again, and an XML upload record is made only when
                    // the hotel has a non-empty QlyHotelCode.
                    var newqlyhotelcode = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = hotelCode }).First().QlyHotelCode;
                    if (!string.IsNullOrEmpty(newqlyhotelcode))
                    {
                        //xml上传SaaS
                        var xmlUpdown = new Models.Hotel.THXmlUpdown()
                        {
                            Hotelcode = hotelCode,
                            QlyHotelcode = newqlyhotelcode
                        };

                        var xmlData = "2";
                        // SaveHXmlUpdown receives the order number twice along with the fixed
                        // values "3" and "2".
                        SaveHXmlUpdown(xmlUpdown, Models.Hotel.Bussinesstype.BusinessType.OnlineReserveOrder, "3", uReserve.OrderNo, uReserve.OrderNo, xmlData);
                    }

                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            else
            {
                return Constants.ERROR3;
            }
        }

        /// <summary>
        /// Returns one forwardRoomState per day and matching room type, in day order, for the hotel
        /// given by roomType.HotelCode. Occupancy counts only orders whose PayType equals the name
        /// of the given member type.
        /// </summary>
        public List<NewModel.WeiWang.Response.forwardRoomState> GetForwardRoomStateData_ww(DateTime beginDate, DateTime endDate, TRRoomType roomType, TUMemberType membertype)
        {
            
            string hotelCode = roomType.HotelCode;
            List<NewModel.WeiWang.Response.forwardRoomState> forwardRoomstates = new List<NewModel.WeiWang.Response.forwardRoomState>();
            List<TRRoomType> roomTypeList = BusinessFacade.RRoomTypeBusiness.SearchRRoomType(new TRRoomType() { HotelCode = hotelCode, RoomTypeCode = roomType.RoomTypeCode });
            var roomlist = BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom() { Publish = 1, RoomTypeCode = roomType == null ? string.Empty : roomType.RoomTypeCode, HotelCode = hotelCode, LockRoom = 1 });
            List<TUOrder> orders = BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder() { RoomTypeCode = roomType == null ? string.Empty : roomType.RoomTypeCode, Hotelcode = hotelCode });
            var repairs = BusinessFacade.RRepairPlanBusiness.SearchArrayHasRRepairPlan(new TRRepairPlan() { Type = 1, State = 0, StartTime = beginDate, EndTime = endDate, HotelCode = hotelCode });
            var reserves = BusinessFacade.UReserveRoomBusiness.SelectDestineRoom(new TUReserve() { State = "0", Hotelcode = hotelCode }, "");
            // First() throws if the member type code has no record in this hotel.
            var membertypes = BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType() { HotelCode = hotelCode, TypeCode = membertype.TypeCode }).First();

            int forDateNum = (endDate - beginDate).Days;//循环次数

            // A span over 15 days is cut to 14, giving 15 days (indices 0 to 14), while a span of
            // exactly 15 gives 16 days. For example, 06-01 to 06-30 is 29, cut to 14, so 06-01 to
            // 06-15 are returned.
            if (forDateNum > 15) {
                forDateNum = 14;
            }
            
                for (int i = 0; i <= forDateNum; i++)
                {
                    //客房当天状态实体
                    DateTime date = beginDate.AddDays(i);
                    DayOfWeek week = date.DayOfWeek;
                        // roomTypeList holds only types with the requested code, and each of them
                        // adds one entry per day.
                        roomTypeList.ForEach(x =>
                        {
                            int Zaiz = 0, Wxian = 0;
                            int reserveRoomNum = 0;//预定间数
                            NewModel.WeiWang.Response.forwardRoomState forwardRoomstate = new NewModel.WeiWang.Response.forwardRoomState();
                            // x comes from roomTypeList itself, so the lookup returns the title of
                            // the first type with the same code.
                            forwardRoomstate.roomTypeName = Convert2RoomTypeTitle(x.RoomTypeCode, roomTypeList);
                            //在住
                            Zaiz = orders.Where(o => o.RoomTypeCode == x.RoomTypeCode && o.CheckInTime.Value.Date <= date && o.DueCheckOutTime.Value.Date >= date && o.PayType == membertypes.Name).Select(o => o.RoomCode).Distinct().Count();

                            // Occupied rooms are distinct room codes, so several orders on one
                            // room count once.
                            forwardRoomstate.zaizu = Zaiz;
                            forwardRoomstate.weixiu = Wxian;
                            //可售数=总房数-在住数-维修数-排房数
                            reserveRoomNum = reserves.Where(r => r["roomtype_code"].ToString() == x.RoomTypeCode && Convert.ToDateTime(r["in_time"]).Date <= date && Convert.ToDateTime(r["out_time"]).Date > date).Count();

                            // Unlike GetForwardRoomStateData, reserved rooms here are the number
                            // of matching reservation rows, not the sum of their amounts. For
                            // example, RoomNum 12, 4 occupied and 3 rows give keshou 5 and paifang
                            // 3.
                            int roomNum = x.RoomNum;
                            var num = roomNum - Zaiz - Wxian - reserveRoomNum;
                            forwardRoomstate.keshou = num;

                            forwardRoomstate.paifang = reserveRoomNum;

                            // time is the full yyyy-MM-dd date, unlike the MM-dd used by the grid
                            // methods.
                            forwardRoomstate.time = date.ToString("yyyy-MM-dd");
                            forwardRoomstates.Add(forwardRoomstate);
                        });
                }
                return forwardRoomstates;
            }
      

        /// <summary>
        /// Builds a one-month grid with one column per room type, sorted by hotel code, holding
        /// sellable counts per day. The hotel code passed in is the filter for every query.
        /// </summary>
        public List<FWardRoomState> GetLinkForwardRoomStateData(DateTime beginDate, TRRoomType roomType, string hotelcode = null)
        {
            var hotelCode = hotelcode;
            //结束时间为一个月后
            DateTime endTime = beginDate.AddMonths(1);

            //未来间态列表
            List<FWardRoomState> list = new List<FWardRoomState>();

            //查集团下所有酒店
            THHotel hotel = new THHotel();
            if (string.IsNullOrWhiteSpace(hotelcode)) 
            {
                hotelcode = null;
            }
            var hotelList = BusinessFacade.HHotelBusiness.SearchHHotel(hotel);

            //查出酒店内所有房型
            var roomTypeList = BusinessFacade.RRoomTypeBusiness.SearchRRoomType(new TRRoomType() { HotelCode = hotelCode });
            //按酒店编码排序
            roomTypeList = roomTypeList.OrderBy(x => x.HotelCode).ToList();

            var roomlist = BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom() { Publish = 1, RoomTypeCode = roomType == null ? string.Empty : roomType.RoomTypeCode, HotelCode = hotelCode, LockRoom = 1 });
            //查询未来一个月的在住信息
            var orders = BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder() { RoomTypeCode = roomType == null ? string.Empty : roomType.RoomTypeCode, Hotelcode = hotelCode });
            //查询未来一个月的维修信息
            var repairs = BusinessFacade.RRepairPlanBusiness.SearchArrayHasRRepairPlan(new TRRepairPlan() { Type = 1, State = 0, StartTime = beginDate, EndTime = endTime, HotelCode = hotelCode });
            //查询未来一个月的预定排房信息
            var reserves = BusinessFacade.UReserveRoomBusiness.SelectDestineRoom(new TUReserve() { State = "0", Hotelcode = hotelCode }, "");

            // As in GetForwardRoomStateData, the day loop includes the end date one month after
            // beginDate.
            int forDateNum = (endTime - beginDate).Days;//循环次数

            FWardRoomState col0 = new FWardRoomState();
            FWardRoomState col1 = new FWardRoomState();
            FWardRoomState col2 = new FWardRoomState();
            // col0 holds the hotel-name label and col1 the date and weekday labels plus
            // "hotelcode@title@roomnum" per type. col2 holds the room totals, with a leading "-"
            // on the first type of each hotel.
            col0.Content.Add("@酒店名称");
            col0.Content.Add("@");

            col1.Content.Add("@日期");
            col1.Content.Add("@星期");
            for (int i = 0; i < 2; i++)
                col2.Content.Add("@@");
            string temphotelcode="";
            roomTypeList.ForEach(roomtype =>
            {
                //计算总间数
                int roomnum = roomtype.RoomNum;
                col1.Content.Add(roomtype.HotelCode + "@" + roomtype.RoomTypeTitle + "@" + roomnum);
                // Because the list is sorted by hotel code, a change of code starts a new hotel
                // group. Types A1, A2, B1 give "-@", "@", "-@". The first type gets "-" because
                // temphotelcode starts empty, unless its own hotel code is empty.
                if (temphotelcode == roomtype.HotelCode)
                {
                    col2.Content.Add("@" + roomnum);
                }
                else 
                {
                    col2.Content.Add("-@" + roomnum);
                }
                temphotelcode = roomtype.HotelCode;
                
            });

            list.Add(col0);
            list.Add(col1);
            list.Add(col2);

            for (int i = 0; i <= forDateNum; i++)
            {
                //客房当天状态实体
                DateTime date = beginDate.AddDays(i);
                DayOfWeek week = date.DayOfWeek;
                FWardRoomState model = new FWardRoomState();
               
                model.Content.Add(date.ToString("MM-dd"));
                model.Content.Add(Convert2WeekCN(week));

                roomTypeList.ForEach(x =>
                {
                    // Occupancy also matches the order's hotel code, so orders from another hotel
                    // with the same type code are not counted.
                    int Zaiz = 0, Wxian = 0;

                    //在住
                    Zaiz = orders.Where(o => o.CheckInTime.Value.Date <= date && o.DueCheckOutTime.Value.Date >= date && o.RoomTypeCode == x.RoomTypeCode && o.Hotelcode == x.HotelCode).Select(o => o.RoomCode).Distinct().Count();

                    //维修(屏蔽自由预订，否则可售房数重复计算。)
                    Wxian = repairs.Where(r => r.StartTime.Value.Date <= date && r.EndTime.Value.Date >= date && r.CopyRoomTypeCode == x.RoomTypeCode && HasNoStayingOrder(r.RoomCode,x.HotelCode)).Select(o => o.RoomCode).Distinct().Count();

                    // Sellable is the type's RoomNum minus distinct occupied rooms and the
                    // filtered repair rooms; reservations are not deducted in this grid.
                    int roomNum = x.RoomNum;
                    //可售数=总房数-在住数-维修数
                    var num = roomNum - Zaiz - Wxian;

                    model.Content.Add(num.ToString());
                });
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// 根据房型代码取房型名称
        /// </summary>
        /// <param name="roomtypecode">房型代码</param>
        /// <param name="roomTypeList">房型列表</param>
        /// <returns>房型名称</returns>
        private string Convert2RoomTypeTitle(string roomtypecode, List<TRRoomType> roomTypeList)
        {
            // Returns the title of the first type with that code, or an empty string when none
            // matches.
            var roomType = roomTypeList.FirstOrDefault(x => x.RoomTypeCode == roomtypecode);
            if (roomType != null)
            {
                return roomType.RoomTypeTitle;
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// 将英文星期转中文
        /// </summary>
        private string Convert2WeekCN(DayOfWeek week)
        {
            string weekCN = null;
            // Maps each DayOfWeek to its Chinese numeral, with Sunday as "日". weekCN stays null
            // only for a value outside the seven named days.
            switch (week)
            {
                case DayOfWeek.Friday:
                    weekCN = "五";
                    break;
                case DayOfWeek.Monday:
                    weekCN = "一";
                    break;
                case DayOfWeek.Saturday:
                    weekCN = "六";
                    break;
                case DayOfWeek.Sunday:
                    weekCN = "日";
                    break;
                case DayOfWeek.Thursday:
                    weekCN = "四";
                    break;
                case DayOfWeek.Tuesday:
                    weekCN = "二";
                    break;
                case DayOfWeek.Wednesday:
                    weekCN = "三";
                    break;
            }
            return weekCN;
        }
    }
}
