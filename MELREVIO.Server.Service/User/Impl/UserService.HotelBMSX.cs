/*
 * Builds the JSON grids for a fifteen-day room calendar that starts at a given date, as part of
 * UserService. GetRoomState writes a header of hotel and room-type cells, then fills one block per
 * day. For a single room type, each block lists the free room numbers; for all room types, it
 * gives an available count and a reserved count per published type. RepairCount gives each room
 * returned for LockRoom 1 and Publish 1 one label per day. Both methods query orders, repair plans
 * and reservations again for every day through BusinessDataAccessFacade, nest the results in
 * FWardRoomState objects and wrap them with IToolKits.WrapperModelJsonResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELREVIO.Server.Common;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Business.User;
using MELREVIO.Server.Business.Room;
using MELREVIO.Server.Business.Hotel;
using MELREVIO.Server.Business;
using System.ServiceModel;

namespace MELREVIO.Server.Service.User.Impl
{
    public partial class UserService : BaseService, IUUserService, IURoomPriceService, IUMemberTypeService, IUOrderService, IUPayMethodService
        , IUCheckInLogService, IUMemberService, IUGuestService, IUTeamService, IUOrderRelaService, IUnitMediService, ICheckInService,IUReserveService,IUReserveRoomService,
        IUMaleModelService,IUProjectRelaService,IUMalePayService,IUTogtherService,IUMedRakeBackService,IUHistoryOrderService,IUProtocolPriceService,ISetLinkService,
        IUBreakfastVoucherService, IUGuestsGoodsManagementService
    {
        #region 房态表
        /// <summary>
        /// 房态表
        /// </summary>
        /// <param name="datetime"></param>
        /// <param name="roomType"></param>
        /// <param name="hotelCode"></param>
        /// <returns></returns>
        public string GetRoomState(DateTime datetime, TRRoomType roomType, string hotelCode)
        {
            // Holds the hotel of the previous room type, so the header writes a hotel name only
            // when the hotel changes between consecutive room types.
            var temphotelcode = "";
            FWardRoomState model = new FWardRoomState();
            var cols0 = new List<string>() { "酒店名称", "房间类型" }; //基础表格列表
            var cols1 = new List<string>() { "日期", "" };
            // col0 and col1 are the default header cells; the all-types branch adds two entries
            // per room type to them, and the single-type branch rebuilds them.
            var col0 = new FWardRoomState() { StyleName = "fv_RoomType", Content = cols0, Rows = 2 };
            col0.StyleNames.Add("fv_hotelname");
            col0.StyleNames.Add("fv_RoomType");
            var col1 = new FWardRoomState() { StyleName = "fv_date", Content = cols1, Rows = 2 };
            col1.StyleNames.Add("fv_datetime");
            col1.StyleNames.Add("fv_date");
            // col2 is a third header row that only the all-types branch adds; it carries the two
            // figure labels for each room type.
            var col2 = new FWardRoomState() { Content = new List<string>() };
            model.Rowlist.Add(col0);
            model.Rowlist.Add(col1);
            //获取酒店根据条件--酒店代码有值查该酒店代码，否则查所有的
            List<THHotel> hotelList = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHotelByWhere("");
            // A null, empty or blank hotel code keeps every hotel; otherwise the hotel is matched
            // case-insensitively, so "h001" selects HotelCode "H001".
            if (!string.IsNullOrWhiteSpace(hotelCode))
            {
                hotelList = hotelList.Where(h => string.Equals(h.HotelCode, hotelCode, StringComparison.OrdinalIgnoreCase)).ToList();
            }
            List<TRRoomType> roomTypeList = new List<TRRoomType>();
            // With a room type, the header names only that type and each day lists free room
            // numbers; without one, each day shows counts for every published room type of the
            // selected hotels.
            if (roomType != null)
            {
                var model1 = new FWardRoomState() { StyleName = "fv_date", Content = new List<string>() };
                model1.StyleNames.Add("fv_datetime");
                model1.StyleNames.Add("fv_date");
                // In both branches an empty date-styled entry takes the first slot of SubRowState,
                // ahead of the fifteen day blocks.
                model.SubRowState.Add(model1);
                cols1 = new List<string>() { "", roomType.RoomTypeTitle };
                col0 = new FWardRoomState() { StyleName = "fv_RoomType", Content = cols0, Rows = 2 };
                col1 = new FWardRoomState() { StyleName = "fv_date", Content = cols1, Rows = 2 };
                col0.StyleNames.Add("fv_hotelname");
                col0.StyleNames.Add("fv_RoomType");
                col1.StyleNames.Add("fv_datetime");
                col1.StyleNames.Add("fv_date");
                // col0 and col1 were already added before this branch, so Rowlist is cleared and
                // refilled to keep exactly two header rows; the second row now carries the
                // room-type title instead of the date label.
                model.Rowlist.Clear();
                model.Rowlist.Add(col0);
                model.Rowlist.Add(col1);
            }
            else
            {
                var model1 = new FWardRoomState() { StyleName = "fv_date", Content = new List<string>() };
                model1.StyleNames.Add("fv_datetime");
                model1.StyleNames.Add("fv_date");
                model.SubRowState.Add(model1);
                model.Rowlist.Add(col2);
                // Keeps only room types with Publish = 1 whose HotelCode is in the filtered hotel
                // list; this order fixes the column order that every day block below follows.
                roomTypeList = BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.SearchRRoomType(new TRRoomType { Publish = 1 })
                    .Where(rt => hotelList.Any(h => h.HotelCode == rt.HotelCode)).ToList();
                roomTypeList.ForEach(x =>
                {
                    // Each room type adds two entries to col0, col1 and col2 so the header lines
                    // up with the two figures per type in each day block; the hotel lookup always
                    // finds a match because the room types were filtered by hotel membership.
                    if (temphotelcode == hotelList.FirstOrDefault(hotelcodex => hotelcodex.HotelCode == x.HotelCode).HotelCode)
                    {
                        col0.Content.Add("@");//第一行补位
                        col0.Content.Add("@");//第一行补位
                    }
                    else
                    {
                        var hotelname = hotelList.FirstOrDefault(hotelcodex => hotelcodex.HotelCode == x.HotelCode).Name;
                        col0.Content.Add("@" + hotelname);
                        col0.Content.Add("@");
                        temphotelcode = x.HotelCode;
                    }
                    col1.Content.Add("@" + x.RoomTypeTitle);
                    col2.Content.Add("@@可售数");
                    col1.Content.Add("@");//第二行补位
                    col2.Content.Add("@@预定数");
                });
            }
            // One block for each of fifteen consecutive days, so a start on the 1st covers the 1st
            // through the 15th.
            for (int i = 0; i < 15; i++)
            {
                // Orders are requested with DueCheckOutTime set to one second before the next
                // midnight (23:59:59 on this date), and the code below filters them again per
                // room.
                var date = datetime.AddDays(i);
                //查询订单及房间维修记录
                var orders = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.GetNowOrder(new TUOrder()
                {
                    HotelCode = hotelCode,
                    DueCheckOutTime = date.AddDays(1).AddSeconds(-1)
                });
                // Repair plans are requested with StartTime = date, and overlap with the day is
                // decided per room below, counting both start and end dates.
                var repairs = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearcRRepairPlan(new TRRepairPlan()
                {
                    HotelCode = hotelCode,
                    StartTime = date
                });
                // A reservation counts for the day when it ends after noon of this date and starts
                // before noon of the next, with state 0 or 1; its rows are read by column name
                // below.
                var reserves = BusinessDataAccessFacade.BusinessFacade.HallReserveManagerBusiness.GetReserve("AND hr.out_time>'" + date.ToString("yyyy-MM-dd 12:00:00") + "'   and hr.in_time<'" + date.AddDays(1).ToString("yyyy-MM-dd 12:00:00") + "' AND HR.state IN('0','1')", hotelCode);
                var datecols = new List<string> { date.ToString("yyyy-MM-dd") };
                var weeks = new List<string> { "星期" + TimeParseUtil.GetWeekText((int)date.DayOfWeek) };
                var datecol = new FWardRoomState() { Content = datecols, StyleName = "fv_date" };
                datecol.StyleNames.Add("fv_datetime");
                datecol.StyleNames.Add("fv_date");
                var weekcol = new FWardRoomState() { Content = weeks, StyleName = "fv_week" };
                weekcol.StyleNames.Add("fv_datetime");
                weekcol.StyleNames.Add("fv_date");
                var state = new FWardRoomState() { Content = new List<string>() };
                state.Rowlist.Add(datecol);
                state.Rowlist.Add(weekcol);
                // In the single-type branch, row stays empty and col receives the number of each
                // room that is neither occupied nor under repair on this date.
                if (roomType != null)
                {
                    var row = new FWardRoomState() { Content = new List<string>() };
                    var col = new FWardRoomState() { StyleName = "fv_roomstates", Content = new List<string>() };
                    col.StyleNames.Add("fv_roomnos");
                    col.StyleNames.Add("fv_roomdata");
                    BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom()
                    {
                        Publish = 1,
                        RoomTypeCode = roomType == null ? string.Empty : roomType.RoomTypeCode,
                        HotelCode = hotelCode,
                        LockRoom = 1
                    }).ForEach(y =>
                    {
                        // A room is occupied from its check-in date up to but not including its
                        // due check-out date, so in on the 3rd and due out on the 5th blocks only
                        // the 3rd and 4th; a repair blocks both its start and end dates.
                        if (orders.Count(order => y.RoomCode.Equals(order.RoomCode) && order.CheckInTime.Value.Date <= date.Date && date.Date < order.DueCheckOutTime.Value.Date) == 0)
                        {
                            if (repairs.Count(rep => y.RoomCode.Equals(rep.RoomCode) && rep.StartTime.Value.Date <= date.Date && date.Date <= rep.EndTime.Value.Date) == 0)
                            {
                                col.Content.Add(y.RoomNo);
                            }
                        }
                    });
                    state.Rowlist.Add(row);
                    state.Rowlist.Add(col);
                }
                else
                {
                    var rc = new FWardRoomState() { Content = new List<string>() };
                    var col = new FWardRoomState() { StyleName = "fv_roomstates", Content = new List<string>() };
                    col.StyleNames.Add("fv_roomnos");
                    col.StyleNames.Add("fv_roomdata");
                    roomTypeList.ForEach(x =>
                    {
                        // For each room type, used, repaired and reserved rooms are subtracted
                        // from the number of rooms of that type.
                        int roomNum = 0;
                        int reserveRoomNum = 0;
                        int usedNum = 0, repairedNum = 0;
                        var rooms = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom()
                        {
                            Publish = 1,
                            RoomTypeCode = x.RoomTypeCode,
                            HotelCode = hotelCode,
                            LockRoom = 1
                        });
                        rooms.ForEach(room =>
                        {
                            if (orders.Count(order => room.RoomCode.Equals(order.RoomCode) && order.CheckInTime.Value.Date <= date.Date && date.Date < order.DueCheckOutTime.Value.Date) > 0)
                            {
                                // A room already counted as occupied is not checked for repairs,
                                // so no room is subtracted twice.
                                usedNum++;//已用房间数
                            }
                            else
                            {
                                if (repairs.Count(rep => room.RoomCode.Equals(rep.RoomCode) && rep.StartTime.Value.Date <= date.Date && date.Date <= rep.EndTime.Value.Date) > 0)
                                {
                                    repairedNum++;
                                }
                            }
                        });

                        // A reservation whose in date is on or before this date and whose out date
                        // is after it adds its amount when its roomtype_code matches; when this
                        // room type's own code is blank, every such reservation counts.
                        reserves.Where(res => Convert.ToDateTime(res["in_time"]).Date <= date.Date && date.Date < Convert.ToDateTime(res["out_time"]).Date && (string.IsNullOrWhiteSpace(x.RoomTypeCode) || res["roomtype_code"].ToString() == x.RoomTypeCode)).ToList().ForEach(y =>
                        {
                            reserveRoomNum += Convert.ToInt32(y["amount"]);
                        });
                        // For example, 10 rooms with 3 occupied, 1 under repair and reservations
                        // totalling 2 give 10 - 3 - 1 - 2 = 4; the value is not clamped at zero.
                        roomNum = rooms.Count - usedNum - repairedNum - reserveRoomNum;
                        // Available count first, then reserved count, in the same order as the two
                        // labels this type added to col2.
                        col.Content.Add(roomNum.ToString());
                        col.Content.Add(reserveRoomNum.ToString());
                    });
                    state.Rowlist.Add(rc);
                    state.Rowlist.Add(col);
                }
                // Day blocks follow the leading empty entry, so SubRowState holds sixteen entries
                // in all.
                model.SubRowState.Add(state);
            }
            return IToolKits.WrapperModelJsonResult(true, model);
        }


        #endregion

        /// <summary>
        /// 维修房间统计
        /// </summary>
        /// <param name="datetime"></param>
        /// <returns></returns>
        public string RepairCount(DateTime datetime)
        {
            // fward.Content holds the room numbers that head the columns, and each day block
            // writes one label per room in the same order.
            FWardRoomState fward = new FWardRoomState() { StyleName = "", Content = new List<string>() };
            // No hotel filter is applied, so rooms from all hotels with LockRoom 1 and Publish 1
            // are included.
            var crs = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom()
            {
                LockRoom = (short)1,
                Publish = 1
            });
            crs.ForEach(r =>
            {
                fward.Content.Add(r.RoomNo);
            });
            for (int i = 0; i < 15; i++)
            {
                // Orders and repair plans are fetched with empty filters inside the loop, so they
                // are loaded again for each of the fifteen days.
                var orders = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder() { });
                var repairs = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearcRRepairPlan(new TRRepairPlan() { });
                // Takes reservations with state '0' whose in time is before noon of the next day
                // and whose out time is after noon of this day; the date is written as yyyyMMdd,
                // not in the dashed form used in GetRoomState.
                var reserves = BusinessDataAccessFacade.BusinessFacade.HallReserveManagerBusiness.SearchReserves(" and `state`='0' AND in_time<'" + datetime.AddDays(i + 1).ToString("yyyyMMdd 12:00:00") + "' AND out_time>'" + datetime.AddDays(i).ToString("yyyyMMdd 12:00:00") + "'");
                var datecols = new List<string> { datetime.AddDays(i).ToString("yyyy-MM-dd") };
                var weeks = new List<string> { "星期" + TimeParseUtil.GetWeekText((int)datetime.AddDays(i).DayOfWeek) };
                var datecol = new FWardRoomState() { Content = datecols, StyleName = "fv_date" };
                datecol.StyleNames.Add("fv_datetime");
                datecol.StyleNames.Add("fv_date");
                var weekcol = new FWardRoomState() { Content = weeks, StyleName = "fv_week" };
                weekcol.StyleNames.Add("fv_datetime");
                weekcol.StyleNames.Add("fv_date");
                var state = new FWardRoomState() { Content = new List<string>() };
                state.Rowlist.Add(datecol);
                state.Rowlist.Add(weekcol);
                //房间状态维修,预订特殊处理
                var col = new FWardRoomState() { StyleName = "fv_roomstates", Content = new List<string>() };
                col.StyleNames.Add("fv_roomnos");
                col.StyleNames.Add("fv_roomdata");
                // Each room gets one of three labels: '维护' when it is unoccupied and a repair
                // covers the date; '预订' when it is unoccupied and a state-0 reservation for its
                // room_code covers the date; '维护/预订' in every other case, occupied or not.
                crs.ForEach(room =>
                {
                    // Uses the same occupancy rule as GetRoomState: from the check-in date up to
                    // but not including the due check-out date.
                    if (orders.Count(order => order.RoomCode.Equals(room.RoomCode) && order.CheckInTime.Value.Date <= datetime.AddDays(i).Date && datetime.AddDays(i).Date < order.DueCheckOutTime.Value.Date) == 0)
                    {
                        // Repair is checked first, so a room with both a repair and a reservation
                        // on the same day is labelled '维护'.
                        if (repairs.Count(rep => rep.RoomCode.Equals(room.RoomCode) && rep.StartTime.Value.Date <= datetime.AddDays(i).Date && datetime.AddDays(i).Date <= rep.EndTime.Value.Date) > 0)
                        {
                            col.Content.Add("维护");
                        }
                        else if (reserves.Count(res => (string)res["room_code"] == room.RoomCode && (string)res["state"] == "0" && datetime.AddDays(i).Date >= Convert.ToDateTime(res["in_time"]).Date && datetime.AddDays(i).Date < Convert.ToDateTime(res["out_time"]).Date) > 0)
                        {
                            col.Content.Add("预订");
                        }
                        else
                        {
                            col.Content.Add("维护/预订");
                        }
                    }
                    else
                    {
                        col.Content.Add("维护/预订");
                    }
                });
                state.Rowlist.Add(col);
                fward.SubRowState.Add(state);
            }
            // Returns the room-number header and the fifteen day blocks as one JSON result.
            return IToolKits.WrapperModelJsonResult(true, fward);
        }

    }
}
