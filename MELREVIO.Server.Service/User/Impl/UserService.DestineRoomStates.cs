/*
 * Calculates room availability for reservation and room assignment screens from a few bulk queries
 * that are then filtered in memory. SelectDestineRoomState works out, for each room type and each
 * day, the rooms that are still free, then keeps each type's lowest daily figure and puts a total
 * row first. SelectFwardRoomTypeStates and SelectFwardRoomStates build grids of strings: a header
 * row, then one row per day from now through the given check-in date. The first of these two shows
 * "total|available" per room type; the second shows one state word per room.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using MELREVIO.Server.Models.Room;

using MELREVIO.Server.Models.User;
using MELREVIO.Server.Service.User.Impl;
using System.ServiceModel;

namespace MELREVIO.Server.Service.User.Impl
{
	public partial class UserService : BaseService, IUUserService, IURoomPriceService,
		IUMemberTypeService, IUOrderService, IUPayMethodService, IUCheckInLogService, IUMemberService, IUGuestService, IUTeamService,
		IUOrderRelaService, IUnitMediService, ICheckInService, IUReserveService, IUReserveRoomService, IUMaleModelService, IUProjectRelaService,
		IUMalePayService, IUTogtherService, IUMedRakeBackService, IUHistoryOrderService, IUProtocolPriceService, ISetLinkService, IUBreakfastVoucherService,
		IUGuestsGoodsManagementService
	{

		/// <summary>
		/// 选择房间预定状态信息
		/// </summary>
		/// <returns></returns>
		public List<DestineRoomState> SelectDestineRoomState(DateTime starttime, DateTime endtime, string orderno, string hotelcode)
		{
			// Reservations for orderno are loaded only so they can be removed from the pending
			// reservations below, which stops that order's own rooms from being counted as
			// reserved against it.
			IList<Hashtable> tmpdestineinghotel = new List<Hashtable>();

			if (!string.IsNullOrWhiteSpace(orderno))
			{
				tmpdestineinghotel = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.SelectDestineRoom(new TUReserve()
				{
					OrderNo = orderno
				}, "");
			}
			;


			// Both bounds are widened to whole days: a start of day D 14:00 becomes day D 00:00,
			// and an end of day D+2 09:00 becomes day D+2 23:59:59.999.
			starttime = starttime.Date;//起始时间
			endtime = endtime.Date.AddDays(1).AddMilliseconds(-1);//截至

			// The current user's hotel is read on every call, even when a hotelcode is passed in.
			var userhotelcode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
			if (string.IsNullOrWhiteSpace(hotelcode))
			{
				hotelcode = userhotelcode;
			}
			var resultlist = new List<DestineRoomState>();
			#region

			var tmplist = new List<DestineRoomState>();

			#region
			// Only rooms matching Publish 1 and LockRoom 1 for this hotel form the base count of
			// each room type.
			var rrooms = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom() { Publish = 1, HotelCode = hotelcode, LockRoom = 1 });
			var rroomtypes = BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.SearchRRoomType(new TRRoomType() { HotelCode = hotelcode });
			var manyCustomer = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder() { Hotelcode = hotelcode });
			var tmphousedowns = BusinessDataAccessFacade.BusinessFacade.RRepairPlanBusiness.QueryRRepairPlan(new TRRepairPlan() { Remark = "0,3", HotelCode = hotelcode }).ToList();
			// Pending reservations are those with State "0"; each row carries a room type code, in
			// and out times and an amount.
			var tmpdestineinghotel2 = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.SelectDestineRoom(new TUReserve() { Hotelcode = hotelcode, State = "0" }, "");

			//从预计列表中筛选出来的数据，预定变为实住

			foreach (var item in tmpdestineinghotel)
			{
				// For each row of the excluded order, one pending row with the same order number
				// is removed; if none is found, Remove(null) changes nothing.
				tmpdestineinghotel2.Remove(tmpdestineinghotel2.FirstOrDefault(f => Equals(f["order_no"], item["order_no"])));
			}


			// Days truncates the span: day D to day D+2 gives 2 days 23:59:59.999, so Days is 2
			// and the loop covers D and D+1. A same-day range gives 0, which the next line raises
			// to 1.
			int rrate = 0, inrate = 0, canroomtotal = 0, dayinterval = (endtime - starttime).Days;
			dayinterval = dayinterval == 0 ? 1 : dayinterval;

			#region 每天的数据


			for (int i = 0; i < dayinterval; i++)
			{
				#region 将房型状态赋值到房间信息中(遍历每个房间，ui已经isdeleted=0的前提下)

				// resultlist gets one entry per room type per day, so 3 types over 2 days give 6
				// entries.
				foreach (var typeitem in rroomtypes)
				{
					int sroomnum = 0;
					int usedroomnum = 0;
					int testroomnum = 0;
					int lockroomnum = 0;//锁房数

					var DestineRoom = new DestineRoomState();
					//总数

					Func<TRRoom, bool> condition1 = delegate(TRRoom x) { return x.RoomTypeCode == typeitem.RoomTypeCode; };


					var rrooms1 = rrooms.Where(condition1);

					// Despite its name, lockroomnum is the total number of selected rooms of this
					// type.
					lockroomnum = rrooms1.Count();
					//在住数
					Func<TUOrder, bool> condition2 = delegate(TUOrder x) { return x.RoomTypeCode == typeitem.RoomTypeCode && (x.InHotel == 0); };

					var manyCustomer1 = manyCustomer.Where(condition2);
					// In-house orders (InHotel 0) are counted without regard to day i, so they
					// reduce every day equally.
					usedroomnum += manyCustomer1.Count();


					foreach (var rt in rrooms1)
					{
						Func<Hashtable, bool> condition3 = delegate(Hashtable x) { return rt.RoomCode == x["room_code"].ToString() && (x["room_state"].ToString() != "8"); };


						var tmphousedowns1 = tmphousedowns.Where(condition3);
						// Distinct room codes give 0 or 1 per room, so a room with several repair
						// plans counts once; plans whose room_state is "8" are ignored.
						testroomnum += tmphousedowns1.Select(cc => cc["room_code"]).Distinct().Count();
					}
					// A reservation occupies day i when its in date is on or before the day and
					// its out date is after it, so the departure day is free.
					Func<Hashtable, bool> condition4 = delegate(Hashtable x) { return x["roomtype_code"].ToString() == typeitem.RoomTypeCode && Convert.ToDateTime(x["in_time"]).Date <= starttime.AddDays(i) && Convert.ToDateTime(x["out_time"]).Date > starttime.AddDays(i); };

					var tmpdestineinghotel1 = tmpdestineinghotel2.Where(condition4);
					// A reservation row can hold several rooms, so its amount is added rather than
					// counted as one.
					foreach (var item in tmpdestineinghotel1) { sroomnum += Convert.ToInt32(item["amount"]); }
					DestineRoom.Roomtype = typeitem.RoomTypeTitle;
					DestineRoom.Trroomtype.RoomTypeCode = typeitem.RoomTypeCode;
					DestineRoom.Trroomtype.IndividualPrice = typeitem.IndividualPrice;
					DestineRoom.Trroomtype.AgreementPrice = typeitem.AgreementPrice;
					DestineRoom.Trroomtype.MediationPrice = typeitem.MediationPrice;
					DestineRoom.Trroomtype.MembersPrice = typeitem.MembersPrice;
					DestineRoom.Trroomtype.MarketPrice = typeitem.MarketPrice;
					//可排房总数
					rrate = 0;
					rrate = typeitem.OverReserveNum == null ? 0 : Convert.ToInt32(typeitem.OverReserveNum);
					// Example: 10 rooms, 1 under repair, 3 reserved, 4 in house and an
					// over-reserve allowance of 2 give 10-1-3-4+2 = 4. A negative result is
					// clamped to 0 on the next line.
					int rt1 = lockroomnum - testroomnum - sroomnum - usedroomnum + rrate;
					DestineRoom.Canroomnum = rt1 < 0 ? 0 : rt1;
					//可超售房数 2013-01-07
					DestineRoom.Canpassroomnum = rrate;

					resultlist.Add(DestineRoom);
				}

				#endregion
			}
			#endregion
			#region(得到最小的房型并将房型统计)

			// For each type, the day with the smallest Canroomnum is kept; a type whose minimum is
			// 0 is left out and adds nothing to the totals.
			foreach (var typeitem in rroomtypes)
			{
				Func<DestineRoomState, bool> condition5 = delegate(DestineRoomState x) { return x.Trroomtype.RoomTypeCode == typeitem.RoomTypeCode; };


				var minRoom = resultlist.Where(condition5).OrderBy(x => x.Canroomnum).ToList();
				if (minRoom.Any() && minRoom[0].Canroomnum > 0)
				{
					tmplist.Add(minRoom[0]);

					canroomtotal += minRoom[0].Canroomnum;
					// Canpassroomnum equals the type's over-reserve allowance, and that same
					// allowance is already included in Canroomnum.
					inrate += minRoom[0].Canpassroomnum;
				}
			}
			// The total row goes in at index 0, so the types follow it in room type search order.
			tmplist.Insert(0, new DestineRoomState()
			{
				Roomtype = "全部房型",
				Canroomnum = canroomtotal,
				Canpassroomnum = inrate
			});

			return tmplist;
			#endregion

			#endregion
			#endregion
		}

		/// <summary>
		/// 客房分布状态（房型房态，排房管理中使用）
		/// </summary>
		/// <param name="_checkintime"></param>
		/// <returns></returns>
		public List<FWardRoomState> SelectFwardRoomTypeStates(DateTime _checkintime)
		{
			// The days are counted from the current clock time, not from midnight.
			var datetime = System.DateTime.Now;
			var resultlist = new List<FWardRoomState>();
			// None of these queries filters by hotel, unlike SelectDestineRoomState.
			var tmprooms = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom() { Publish = 1 });
			var tmptypes = BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.SearchRRoomType(new TRRoomType() { });
			var manyCustomer = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder() { InHotel = 0 });
			var tmphousedowns = BusinessDataAccessFacade.BusinessFacade.RRepairPlanBusiness.QueryRRepairPlan(new TRRepairPlan() { Remark = "0,3" });
			var tmpdestineinghotel = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.SelectDestineRoom(new TUReserve() { InTime = _checkintime, State = "0" }, "");
			var title = new FWardRoomState();
			// Column order is fixed here: a blank cell, a label, then each type code. Every day
			// row must add its cells in the same type order.
			title.Content.Add(" ");
			title.Content.Add("房型");
			tmptypes.ForEach(type => title.Content.Add(type.RoomTypeCode));
			resultlist.Add(title);
			var inhours = (_checkintime - datetime).Days;
			// Days truncates toward zero and the loop is inclusive, so a check-in time later today
			// gives a single row for today. A check-in time more than a day in the past gives only
			// the header.
			for (int i = 0; i <= inhours; i++)
			{
				var fward = new FWardRoomState();
				fward.Content.Add(datetime.AddDays(i).ToShortDateString());
				fward.Content.Add("总房数|可用房");
				int surl = 0, inrate = 0, oritt = 0, aa = 0;
				foreach (var typeitem in tmptypes)
				{
					var rrooms = tmprooms.Where(x => x.RoomTypeCode == typeitem.RoomTypeCode);
					aa = rrooms.Count();
					// In-house orders count the same on every day.
					surl += manyCustomer.Where(x => x.RoomTypeCode == typeitem.RoomTypeCode).Count();

					foreach (var rt in rrooms)
					{
						var tmphousedowns1 = tmphousedowns.Where(x => rt.RoomCode == x["room_code"].ToString()).ToList();
						// Every matching repair row is counted, so a room with two plans lowers
						// availability by two.
						oritt += tmphousedowns1.Count();
					}

					// The overlap rule is the same as in SelectDestineRoomState: the arrival day
					// counts and the departure day does not.
					var tmpdestineinghotel1 = tmpdestineinghotel.Where(x => x["roomtype_code"].ToString() == typeitem.RoomTypeCode && Convert.ToDateTime(x["in_time"]).Date <= datetime.Date.AddDays(i) && Convert.ToDateTime(x["out_time"]).Date > datetime.Date.AddDays(i)).ToList();
					foreach (var item in tmpdestineinghotel1) { inrate += Convert.ToInt32(item["amount"]); }
					// Example: 12 rooms, 2 repair rows, 3 reserved and 5 in house give the cell
					// "12|2". No clamping is applied, so the second number can be negative.
					fward.Content.Add(aa + "|" + (aa - oritt - inrate - surl));
					// The counters are reset after each type so that the next type starts from
					// zero.
					aa = 0;
					oritt = 0;
					inrate = 0;
					surl = 0;
				}
				resultlist.Add(fward);
			}
			return resultlist;
		}

		/// <summary>
		/// 客房分布状态信息（排房管理中使用）
		/// </summary>
		/// <param name="_checkintime"></param>
		/// <returns></returns>
		public List<FWardRoomState> SelectFwardRoomStates(DateTime _checkintime, TRRoomType _rtype)
		{
			var datetime = System.DateTime.Now;
			var resultlist = new List<FWardRoomState>();
			// With a null _rtype, an empty room type code is placed in the filter.
			var tmprooms = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom() { Publish = 1, RoomTypeCode = _rtype == null ? string.Empty : _rtype.RoomTypeCode });
			var manyCustomer = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder() { RoomTypeCode = _rtype == null ? string.Empty : _rtype.RoomTypeCode, InHotel = 0 });
			// Repair plans are searched with an empty filter, and no state or remark is checked.
			var tmphousedowns = BusinessDataAccessFacade.BusinessFacade.RRepairPlanBusiness.SearchRRepairPlan(new TRRepairPlan());
			var tmpdestineinghotel = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.SelectDestineRoom(new TUReserve() { InTime = _checkintime }, "");
			var title = new FWardRoomState();
			title.Content.Add("房号");
			tmprooms.ForEach(room => title.Content.Add(room.RoomCode));
			resultlist.Add(title);
			//	查询客房的状态，将状态放入集合
			var inhours = (_checkintime - datetime).Days;
			// The day range is the same as in SelectFwardRoomTypeStates: from now through
			// _checkintime inclusive.
			for (int i = 0; i <= inhours; i++)
			{
				var fward = new FWardRoomState();
				fward.Content.Add(datetime.AddDays(i).ToShortDateString());
				// The checks run in a fixed order: in house, then repair, then a reservation
				// overlapping the day, else empty. The first two do not depend on day i, so such
				// rooms show the same word on every row.
				foreach (var room in tmprooms)
				{
					if (manyCustomer.Where(x => x.RoomCode == room.RoomCode).Count() > 0)
					{
						fward.Content.Add("在住");
						continue;
					}
					if (tmphousedowns.Where(x => x.RoomCode == room.RoomCode).Count() > 0)
					{
						fward.Content.Add("维修");
						continue;
					}
					// This match uses the row's room_code with string.Equals(object), so it holds
					// only when that value is a string equal to the room code.
					if (tmpdestineinghotel.Where(x => room.RoomCode.Equals(x["room_code"]) && Convert.ToDateTime(x["in_time"]).Date <= datetime.Date.AddDays(i) && Convert.ToDateTime(x["out_time"]).Date > datetime.Date.AddDays(i)).Count() > 0)
					{
						fward.Content.Add("排房");
						continue;
					}
					fward.Content.Add("空");
				}
				resultlist.Add(fward);
			}
			return resultlist;
		}
	}
}
