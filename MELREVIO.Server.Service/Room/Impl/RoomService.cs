/*
 * Implements the room side of a hotel service hosted through System.ServiceModel. It covers rooms,
 * buildings and floors, room types, managers, hourly and special rooms, room state logs, anomalies
 * and repair plans. Most methods stamp a hotel code onto the query object, usually the session
 * user's, and delegate to BusinessDataAccessFacade.BusinessFacade. Room writes go through
 * UpdateRRoom, UpdateRRoom_code or their _Job variants, which call WriteRoomStateLog to log a
 * state change, queue an upload record through SaveHXmlUpdown when the hotel has a QlyHotelCode,
 * and notify passage control when its config file exists. FilterRoom and FilterRoom_third start
 * from vacant rooms and add or remove rooms using orders, repair plans and reservations, while
 * ChangeRoom moves an order to another room and then flips both room states.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using System.Web;
using MELREVIO.Server.Service.User;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Service.Common;
using log4net;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Common;
using MELREVIO.Server.Common.Utils;
using System.ServiceModel;
using System.Collections;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Service.Hotel;
using MELREVIO.Server.Service.Sms;
using static MELREVIO.Server.Models.Hotel.Bussinesstype;
using MELREVIO.Server.Service.AutoCharging;
using MELREVIO.Server.NewModel.RegisterApi;
using MELREVIO.Server.NewModel.TvSystemApi;
namespace MELREVIO.Server.Service.Room.Impl
{
  [ServiceBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false, IncludeExceptionDetailInFaults = true)]
  public partial class RoomService : BaseService, IRRoomService, IRBuildingService, IRRoomTypeService, IULeaseMangerService, IRRoomHourService, IRRoomHourPriceService, IRSpecialRoomService, IRSpecialRoomPriceService, IRRoomStateLogService, IRAnomalyService, MELREVIO.Server.Service.Room.IRRepairPlanService
  {
    /// <summary>
    /// log4net logger for this class. QueryRoomOrder and ChangeItvSystemRoom log and do not
    /// rethrow, UpdateRRepairPlan_Job logs and then rethrows, and the background room-change thread
    /// in ChangeRoom also logs through it.
    /// </summary>
    private ILog log = LogManager.GetLogger(typeof (RoomService));

    /// <summary>
    /// 获取可选择房间列表，支持立即办理时间限制，支持预约时间限制
    /// </summary>
    /// <param name="StartDate">办理时间</param>
    /// <param name="EndDate">离店时间</param>
    /// <param name="RoomType">房型代码</param>
    /// <param name="selectRoomType">0:立即办理,1:预约办理</param>
    /// <returns>返回操作结果</returns>
    public List<MELREVIO.Server.Models.Room.TRRoom> FilterRoom(DateTime StartDate, DateTime EndDate, MELREVIO.Server.Models.Room.TRRoomType RoomType, string selectRoomType)
    {
      // The session user must exist, because GetUser().HotelCode is read unconditionally. A
      // non-blank RoomType.HotelCode then replaces that code, so a caller can list another hotel's
      // rooms. RoomType must not be null, since its HotelCode is read on the next line.
      string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
      if (!string.IsNullOrWhiteSpace(RoomType.HotelCode))
        hotelCode = RoomType.HotelCode;
      List<MELREVIO.Server.Models.Room.TRRoom> trRoomList = new List<MELREVIO.Server.Models.Room.TRRoom>();
      // Room query template: only rooms with Publish = 1 and LockRoom = 1 in the hotel, narrowed
      // to the room type when one is given. An empty RoomTypeCode leaves the type open.
      MELREVIO.Server.Models.Room.TRRoom rRoom1 = new MELREVIO.Server.Models.Room.TRRoom();
      if (RoomType != null && !string.IsNullOrWhiteSpace(RoomType.RoomTypeCode))
        rRoom1.RoomTypeCode = RoomType.RoomTypeCode;
      rRoom1.Publish = new short?((short) 1);
      rRoom1.LockRoom = new short?((short) 1);
      rRoom1.HotelCode = hotelCode;
      // list keeps every matching room whatever its state and serves as the lookup source for
      // rooms added back later. trRoomList is the running result that the following steps add to
      // and remove from.
      List<MELREVIO.Server.Models.Room.TRRoom> list = this.SearchRRoom(rRoom1).ToList<MELREVIO.Server.Models.Room.TRRoom>();
      // The result starts with vacant rooms only, clean (VC) or dirty (VD). Occupied rooms can
      // enter only through the booking-ahead step below.
      trRoomList = list.Where<MELREVIO.Server.Models.Room.TRRoom>(x => x.RoomStateCode == MELREVIO.Server.Core.Common.Constants.VC || x.RoomStateCode == MELREVIO.Server.Core.Common.Constants.VD).ToList<MELREVIO.Server.Models.Room.TRRoom>();
      // Mode "1" (booking ahead) also offers rooms whose current order is due to check out on or
      // before the start date, compared by calendar date only. Example: an order due out at noon
      // on day 5 with a StartDate of day 5 at 18:00 gives day 5 >= day 5, so its room is added.
      if (selectRoomType == "1")
      {
        // Orders of this room type in the hotel come from the "UserService" bean resolved through
        // SpringContextHolder. Every returned order must have a DueCheckOutTime, because the
        // filter below reads its Value.
        List<MELREVIO.Server.Models.User.TUOrder> list1 = MELREVIO.Server.Core.Common.SpringContextHolder<IUOrderService>.GetObject("UserService").SearchUOrder(new MELREVIO.Server.Models.User.TUOrder()
        {
          RoomTypeCode = RoomType.RoomTypeCode,
          Hotelcode = hotelCode
        });
        if (list1.Count > 0)
        {
          List<MELREVIO.Server.Models.User.TUOrder> list2 = list1.Where<MELREVIO.Server.Models.User.TUOrder>(order => StartDate.Date >= order.DueCheckOutTime.Value.Date).ToList<MELREVIO.Server.Models.User.TUOrder>();
          if (list2.Count > 0)
          {
            foreach (MELREVIO.Server.Models.User.TUOrder order in list2)
            {
              MELREVIO.Server.Models.User.TUOrder tuOrder = order;
              // A room is added back only when it is in list, meaning published, LockRoom = 1 and
              // of the requested type. An order whose RoomCode matches none of those rooms adds
              // nothing.
              MELREVIO.Server.Models.Room.TRRoom trRoom = list.Where<MELREVIO.Server.Models.Room.TRRoom>(x => x.RoomCode == tuOrder.RoomCode).FirstOrDefault<MELREVIO.Server.Models.Room.TRRoom>();
              if (trRoom != null)
                trRoomList.Add(trRoom);
            }
          }
        }
      }
      // days is the whole-day part of the full span, truncated. Example: StartDate at 14:00 on day
      // 1 and EndDate at 12:00 on day 3 are 46 hours apart, so days = 1 and the repair window runs
      // from StartDate to StartDate + 1 day.
      int days = (EndDate - StartDate).Days;
      // Repair plans with State 2 that fall in the stay window are fetched once for the hotel. How
      // a plan counts as inside the window is decided by SearchArrayHasRRepairPlan.
      List<MELREVIO.Server.Models.Room.TRRepairPlan> list3 = BusinessDataAccessFacade.BusinessFacade.RRepairPlanBusiness.SearchArrayHasRRepairPlan(new MELREVIO.Server.Models.Room.TRRepairPlan()
      {
        StartTime = new DateTime?(StartDate),
        EndTime = new DateTime?(StartDate.AddDays(days)),
        State = new int?(2),
        HotelCode = hotelCode
      });
      for (int index = 0; index <= days; ++index)
      {
        if (list3.Count > 0)
        {
          foreach (MELREVIO.Server.Models.Room.TRRepairPlan repairItem in list3)
          {
            MELREVIO.Server.Models.Room.TRRepairPlan item = repairItem;
            // The room is matched on both RoomCode and the requested RoomTypeCode. A plan for a
            // room of another type, or for a room outside list, never touches the result.
            MELREVIO.Server.Models.Room.TRRoom trRoom = list.Where<MELREVIO.Server.Models.Room.TRRoom>(x => x.RoomCode == item.RoomCode && x.RoomTypeCode == RoomType.RoomTypeCode).FirstOrDefault<MELREVIO.Server.Models.Room.TRRoom>();
            if (trRoom != null && !string.IsNullOrWhiteSpace(trRoom.RoomCode))
            {
              MELREVIO.Server.Models.Room.TRRoom trRoom2 = trRoomList.Where<MELREVIO.Server.Models.Room.TRRoom>(x => x.RoomCode == trRoom.RoomCode).FirstOrDefault<MELREVIO.Server.Models.Room.TRRoom>();
              if (trRoom2 != null)
                trRoomList.Remove(trRoom2);
            }
          }
        }
      }
      // num counts calendar nights between the two dates. In the example above (day 1 to day 3) it
      // is 2, so reservations arriving on day 1 and day 2 are checked. A same-day range gives 0
      // and skips this step entirely.
      int num = (EndDate.Date - StartDate.Date).Days;
      for (int index = 0; index < num; ++index)
      {
        // One reservation query is run per night: pending reservations (State "0") in this hotel
        // whose InTime1 is that date. The database is therefore queried once per night and again
        // for each reservation found.
        List<MELREVIO.Server.Models.User.TUReserve> list1 = MELREVIO.Server.Core.Common.SpringContextHolder<MELREVIO.Server.Service.User.IUReserveService>.GetObject("UserService").SearchUReserve(new MELREVIO.Server.Models.User.TUReserve()
        {
          InTime1 = new DateTime?(StartDate.Date.AddDays(index)),
          State = "0",
          Hotelcode = hotelCode
        }).ToList<MELREVIO.Server.Models.User.TUReserve>();
        if (list1.Count > 0)
        {
          foreach (MELREVIO.Server.Models.User.TUReserve tuReserve in list1)
          {
            // Reserve-room rows for this reservation with State "0" and the requested type. Each
            // row is a Hashtable keyed by column name, so the room is read through the "room_code"
            // key.
            IList<Hashtable> list2 = MELREVIO.Server.Core.Common.SpringContextHolder<MELREVIO.Server.Service.User.IUReserveRoomService>.GetObject("UserService").SearchUReserveRoom(new MELREVIO.Server.Models.User.TUReserveRoom()
            {
              MainOrderNo = tuReserve.OrderNo,
              State = "0",
              RoomtypeCode = RoomType.RoomTypeCode,
              Hotelcode = hotelCode
            });
            if (list2.Count > 0)
            {
              foreach (Hashtable hashtable in (IEnumerable<Hashtable>) list2)
              {
                // A row without an assigned room_code, such as a reservation held only by room
                // type, removes nothing.
                if (hashtable["room_code"] != null && !string.IsNullOrWhiteSpace(hashtable["room_code"].ToString()))
                {
                  // The reserved room is looked up again through this.SearchRRoom instead of in
                  // list, so it resolves even when it falls outside the published and LockRoom
                  // filter. Its code is then removed from the result.
                  List<MELREVIO.Server.Models.Room.TRRoom> reserveRooms = this.SearchRRoom(new MELREVIO.Server.Models.Room.TRRoom()
                  {
                    RoomCode = hashtable["room_code"].ToString(),
                    HotelCode = hotelCode
                  }).ToList<MELREVIO.Server.Models.Room.TRRoom>();
                  if (reserveRooms.Count > 0)
                  {
                    MELREVIO.Server.Models.Room.TRRoom trRoom = reserveRooms[0];
                    // Every result entry with that room code is removed, including one added by
                    // the check-out step above.
                    List<MELREVIO.Server.Models.Room.TRRoom> list5 = trRoomList.Where<MELREVIO.Server.Models.Room.TRRoom>(x => x.RoomCode == trRoom.RoomCode).ToList<MELREVIO.Server.Models.Room.TRRoom>();
                    if (list5.Count > 0)
                    {
                      foreach (MELREVIO.Server.Models.Room.TRRoom trRoom1 in list5)
                        trRoomList.Remove(trRoom1);
                    }
                  }
                }
              }
            }
          }
        }
      }
      // The result is ordered by RoomNo through its CompareTo before it is returned.
      trRoomList.Sort((Comparison<MELREVIO.Server.Models.Room.TRRoom>) ((rlist1, rlist2) => rlist1.RoomNo.CompareTo(rlist2.RoomNo)));
      return trRoomList;
    }

    /// <summary>
    /// Moves an order to targetRoom. It reads the hotel, the order and the guest, each with First,
    /// so a missing row throws InvalidOperationException. It then checks that the target is still
    /// vacant, notifies the optional passage, registration and TV integrations, writes the order,
    /// sets both room states and starts the IoT exchange. Each write commits on its own, so a throw
    /// after UpdateUOrder leaves the order already pointing at the target room.
    /// </summary>
    public string ChangeRoom(string orderNo, MELREVIO.Server.Models.Room.TRRoom originRoom, MELREVIO.Server.Models.Room.TRRoom targetRoom, float? newPrice, int isHandPrice, string activity_code)
    {
      string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
      THHotel thHotel = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel()
      {
        HotelCode = hotelCode
      }).First<THHotel>();
      // QlyHotelCode is passed to UpdateUOrder and to the IoT call. The hotel name goes into the
      // integration payloads.
      string qlycode = thHotel.QlyHotelCode;
      string hotelName = thHotel.Name;
      MELREVIO.Server.Models.User.TUOrder tuOrder = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new MELREVIO.Server.Models.User.TUOrder()
      {
        OrderNo = orderNo,
        Hotelcode = hotelCode
      }).ToList<MELREVIO.Server.Models.User.TUOrder>().First<MELREVIO.Server.Models.User.TUOrder>();
      MELREVIO.Server.Models.User.TUGuest tuGuest = BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.SearchUGuest(new MELREVIO.Server.Models.User.TUGuest()
      {
        ArchivesNo = tuOrder.ArchivesNo
      }).First<MELREVIO.Server.Models.User.TUGuest>();
      MELREVIO.Server.Models.User.TUOrder order;
      // Both branches write the same fields, with Price set to newPrice in either case, null
      // included. A hand-entered price (isHandPrice == 1) stores an empty ActivityCode. Otherwise
      // activity_code is stored with the order.
      if (isHandPrice == 1)
        order = new MELREVIO.Server.Models.User.TUOrder()
        {
          OrderNo = orderNo,
          Hotelcode = hotelCode,
          RoomNo = targetRoom.RoomNo,
          RoomCode = targetRoom.RoomCode,
          RoomTypeCode = targetRoom.RoomTypeCode,
          Price = newPrice,
          IsHandPrice = new int?(isHandPrice),
          ActivityCode = ""
        };
      else
        order = new MELREVIO.Server.Models.User.TUOrder()
        {
          OrderNo = orderNo,
          Hotelcode = hotelCode,
          RoomNo = targetRoom.RoomNo,
          RoomCode = targetRoom.RoomCode,
          RoomTypeCode = targetRoom.RoomTypeCode,
          Price = newPrice,
          IsHandPrice = new int?(isHandPrice),
          ActivityCode = activity_code
        };
      // A blank orderNo aborts here, before any integration is called or anything is written.
      if (string.IsNullOrWhiteSpace(orderNo))
        throw new Exception("换房失败");
      // Fresh read of the target room by code, hotel and type. If its stored state is no longer VC
      // or VD, the change is refused with an exception. If no row matches, the check is skipped
      // and the change proceeds.
      List<MELREVIO.Server.Models.Room.TRRoom> list1 = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new MELREVIO.Server.Models.Room.TRRoom()
      {
        RoomCode = targetRoom.RoomCode,
        HotelCode = hotelCode,
        RoomTypeCode = targetRoom.RoomTypeCode
      });
      if (list1.Count > 0)
      {
        string roomStateCode = list1.FirstOrDefault<MELREVIO.Server.Models.Room.TRRoom>().RoomStateCode;
        if (roomStateCode != MELREVIO.Server.Core.Common.Constants.VC && roomStateCode != MELREVIO.Server.Core.Common.Constants.VD)
          throw new Exception("换入的房间状态发生变化,换房失败");
      }
      // The passage-control step runs only when Passengercontrol.Config exists in the process's
      // current directory. The switch, process type and address come from Utils, and each of the
      // two process-type values handled here builds its own AddressBook.
      if (System.IO.File.Exists(Environment.CurrentDirectory + "\\Passengercontrol.Config"))
      {
        string isOpen = MELREVIO.Server.Common.Utils.Utils.Isopen();
        string processType = MELREVIO.Server.Common.Utils.Utils.Processtype();
        string address = MELREVIO.Server.Common.Utils.Utils.Ipaddress();
        MELREVIO.Server.Common.Passengercontrol passengercontrol = new MELREVIO.Server.Common.Passengercontrol();
        if (processType.Equals("Feierde"))
        {
          // arrdate is the target room's LastTime when it has a value, otherwise now. The
          // ToString/Parse round trip drops fractions of a second, e.g. 10:15:30.742 becomes
          // 10:15:30.
          DateTime now = DateTime.Now;
          DateTime dateTime = DateTime.Parse(now.ToString("yyyy-MM-dd HH:mm:ss"));
          DateTime? lastTime = targetRoom.LastTime;
          if (lastTime.HasValue)
          {
            lastTime = targetRoom.LastTime;
            dateTime = DateTime.Parse(lastTime.Value.ToString("yyyy-MM-dd HH:mm:ss"));
          }
          // The device room number is the target room's stored LockParameterv, read again from the
          // database. First throws when the room is not found.
          string lockParameter = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new MELREVIO.Server.Models.Room.TRRoom()
          {
            RoomCode = targetRoom.RoomCode,
            HotelCode = targetRoom.HotelCode
          }).First<MELREVIO.Server.Models.Room.TRRoom>().LockParameterv;
          // state carries the target room's RoomStateCode as passed in by the caller, since the
          // room is switched to occupied only later in this method.
          passengercontrol.ExePassegeControl(
                   new AddressBook()
                   {
                     roomid = targetRoom.Id,
                     roomno = lockParameter,
                     depdate = new DateTime?(DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))),
                     arrdate = new DateTime?(dateTime),
                     state = targetRoom.RoomStateCode,
                     HotelCode = targetRoom.HotelCode,
                     HotelName = hotelName,
                     guestname = tuGuest.Name,
                     mobile = tuGuest.Mobile,
                     sex = tuGuest.Sex.ToString()
                   }, isOpen, processType, address);
        }
        // The second process type sends the old and new device room numbers together in a single
        // payload.
        if (processType.Equals("ZhongYiXing"))
        {
          DateTime now = DateTime.Now;
          DateTime dateTime = DateTime.Parse(now.ToString("yyyy-MM-dd HH:mm:ss"));
          DateTime? lastTime = targetRoom.LastTime;
          if (lastTime.HasValue)
          {
            lastTime = targetRoom.LastTime;
            dateTime = DateTime.Parse(lastTime.Value.ToString("yyyy-MM-dd HH:mm:ss"));
          }
          string lockParameterv1 = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new MELREVIO.Server.Models.Room.TRRoom()
          {
            RoomCode = targetRoom.RoomCode,
            HotelCode = targetRoom.HotelCode
          }).First<MELREVIO.Server.Models.Room.TRRoom>().LockParameterv;
          // The origin room's LockParameterv is looked up with the target's HotelCode. The
          // payload's state is the literal "ChangeRoom" instead of a room state code.
          string lockParameterv2 = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new MELREVIO.Server.Models.Room.TRRoom()
          {
            RoomCode = originRoom.RoomCode,
            HotelCode = targetRoom.HotelCode
          }).First<MELREVIO.Server.Models.Room.TRRoom>().LockParameterv;
          AddressBook addressBook = new AddressBook()
          {
            roomid = targetRoom.Id,
            roomno = lockParameterv1,
            newroomid = lockParameterv1,
            oldroomid = lockParameterv2,
            depdate = new DateTime?(DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))),
            arrdate = new DateTime?(dateTime),
            state = "ChangeRoom",
            HotelCode = targetRoom.HotelCode,
            HotelName = hotelName,
            guestname = tuGuest.Name,
            mobile = tuGuest.Mobile,
            sex = tuGuest.Sex.ToString()
          };
          passengercontrol.ExePassegeControl(addressBook, isOpen, processType, address);
        }
      }
      // Registration push runs only when RegisterRoom.Config exists, Utils.IsRoot() returns "1"
      // and RegistType matches the value checked here. Both room types are resolved to their
      // titles, so the device receives titles rather than codes, and each First throws when a type
      // is missing.
      if (System.IO.File.Exists(Environment.CurrentDirectory + "\\RegisterRoom.Config") && MELREVIO.Server.Common.Utils.Utils.IsRoot().Equals("1") && MELREVIO.Server.Common.Utils.Utils.RegistType().Equals("yumu"))
      {
        string str = BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.SearchRRoomType(new MELREVIO.Server.Models.Room.TRRoomType()
        {
          HotelCode = hotelCode,
          RoomTypeCode = originRoom.RoomTypeCode
        }).First<MELREVIO.Server.Models.Room.TRRoomType>().RoomTypeTitle;
        string roomTypeTitle = BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.SearchRRoomType(new MELREVIO.Server.Models.Room.TRRoomType()
        {
          HotelCode = hotelCode,
          RoomTypeCode = targetRoom.RoomTypeCode
        }).First<MELREVIO.Server.Models.Room.TRRoomType>().RoomTypeTitle;
        // Two records are sent in order: checkType false with the origin type title, then
        // checkType true with the guest, target type, floor and price. A null order price is sent
        // as 0, since Convert.ToSingle(null) returns 0. RegistRoom swallows failures, so this push
        // never stops the change.
        RoomService.RegistRoom(new CheckInfo()
        {
          checkTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
          checkType = false,
          type = str,
          sn = targetRoom.RoomNo
        }, new CheckInfo()
        {
          checkTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
          checkType = true,
          customerName = tuGuest.Name,
          type = roomTypeTitle,
          floor = targetRoom.Floor,
          hotelName = hotelName,
          idCard = tuGuest.CarNo,
          price = (double) Convert.ToSingle((object) order.Price),
          phone = tuGuest.Mobile
        });
      }
      // TV system push runs only when ItvSystemRoom.Config exists, Utils.TvIsRoot() returns "1"
      // and TvType matches the value checked here.
      if (System.IO.File.Exists(Environment.CurrentDirectory + "\\ItvSystemRoom.Config") && MELREVIO.Server.Common.Utils.Utils.TvIsRoot().Equals("1") && MELREVIO.Server.Common.Utils.Utils.TvType().Equals("shiguang"))
      {
        MELREVIO.Server.NewModel.TvSystemApi.ChangeRoom newroom = new MELREVIO.Server.NewModel.TvSystemApi.ChangeRoom();
        newroom.changeRoomTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        newroom.days = order.Days.ToString();
        newroom.userName = tuGuest.Name;
        // userSex is "1" only when Sex holds the value 1. A null Sex or any other value gives "0".
        newroom.userSex = tuGuest.Sex.GetValueOrDefault() == (short) 1 && tuGuest.Sex.HasValue ? "1" : "0";
        newroom.usriId = targetRoom.RoomNo;
        // The team name comes from the order's relation code. First throws when the order has no
        // TUOrderRela row, and teamName stays unset when no team matches.
        string relaCode = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(new MELREVIO.Server.Models.User.TUOrderRela()
        {
          Hotelcode = order.Hotelcode,
          OrderNo = order.OrderNo
        }).First<MELREVIO.Server.Models.User.TUOrderRela>().RelaCode;
        List<MELREVIO.Server.Models.User.TUTeam> list = BusinessDataAccessFacade.BusinessFacade.UTeamBusiness.SearchUTeam(new MELREVIO.Server.Models.User.TUTeam()
        {
          RelaCode = relaCode,
          Hotelcode = order.Hotelcode
        });
        if (list.Count > 0 && list != null)
          newroom.teamName = list.First<MELREVIO.Server.Models.User.TUTeam>().TeamName;
        // freeRoom is "1" for a priced stay and "0" when the price is null or exactly 0. For
        // example, newPrice 198 gives "1" and newPrice 0 gives "0".
        newroom.freeRoom = "1";
        if (!order.Price.HasValue)
          newroom.freeRoom = "0";
        if (order.Price.HasValue && order.Price.Value == 0f)
          newroom.freeRoom = "0";
        this.ChangeItvSystemRoom(originRoom, newroom);
      }
      // The order row is written only after all integrations, so their calls see the order as it
      // was before the change. A false result throws before either room state changes.
      if (!BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.UpdateUOrder(order, qlycode, hotelCode))
        throw new Exception("换房失败");
      // The origin room becomes vacant dirty (VD) with its service state cleared. UpdateRRoom also
      // records the state change through WriteRoomStateLog.
      originRoom.RoomStateCode = MELREVIO.Server.Core.Common.Constants.VD;
      originRoom.RoomServiceStateCode = "";
      string originResult = this.UpdateRRoom(originRoom);
      if (!originResult.Equals(MELREVIO.Server.Core.Common.Constants.SUCCESS))
        throw new Exception("更新房态失败");
      // The target state follows the incoming state: VD becomes OD and anything else becomes OC.
      // For example, a clean vacant room (VC) turns into occupied clean (OC).
      targetRoom.RoomStateCode = !(targetRoom.RoomStateCode == MELREVIO.Server.Core.Common.Constants.VD) ? MELREVIO.Server.Core.Common.Constants.OC : MELREVIO.Server.Core.Common.Constants.OD;
      string targetResult = this.UpdateRRoom(targetRoom);
      if (!targetResult.Equals(MELREVIO.Server.Core.Common.Constants.SUCCESS))
        throw new Exception("更新房态失败");
      // The IoT exchange runs only when the guest has a mobile number and at least one of the two
      // rooms carries the IoT marker in LockParametert.
      if (!string.IsNullOrWhiteSpace(tuGuest.Mobile))
      {
        bool result = "wulian".Equals(originRoom.LockParametert) || "wulian".Equals(targetRoom.LockParametert);
        if (result)
          new Thread(new ThreadStart(() =>
          {
            try
            {
              bool isWulian = "wulian".Equals(originRoom.LockParametert) || "wulian".Equals(targetRoom.LockParametert);
              if (isWulian)
              {
                // The mode comes from GetModeValue according to which room carries the marker. A
                // client result other than "0" is logged together with every value that was sent.
                string mode = this.GetModeValue("wulian".Equals(originRoom.LockParametert), "wulian".Equals(targetRoom.LockParametert));
                MELREVIO.Server.WebService.MelrevioServiceClient client = new MELREVIO.Server.WebService.MelrevioServiceClient();
                string resultCode = client.exchangeRoom(tuGuest.Mobile, originRoom.RoomNo, targetRoom.RoomNo, qlycode, mode, tuOrder.CheckInTime.Value.ToString("yyyy-MM-dd HH:mm:ss"), tuOrder.DueCheckOutTime.Value.ToString("yyyy-MM-dd HH:mm:ss"));
                if (!"0".Equals(resultCode))
                  this.log.Error(string.Format("物联换房失败：ResultCode:{0},PostData:{1},{2},{3},{4},{5},{6},{7}", resultCode, tuGuest.Mobile, originRoom.RoomNo, targetRoom.RoomNo, qlycode, mode, tuOrder.CheckInTime.Value.ToString("yyyy-MM-dd HH:mm:ss"), tuOrder.DueCheckOutTime.Value.ToString("yyyy-MM-dd HH:mm:ss")));
              }
            }
            catch (Exception ex)
            {
              this.log.Error("物联换房接口调用失败：", ex);
            }
          }))
          {
            Name = "物联换房"
          }.Start();
      }
      return MELREVIO.Server.Core.Common.Constants.SUCCESS;
    }

    /// <summary>
    /// Maps which room carries the marker to a mode string: both rooms gives "1", only the target
    /// "2", only the origin "3", and neither null. ChangeRoom calls it only after confirming that
    /// one side has the marker, so null is not produced from there.
    /// </summary>
    private string GetModeValue(bool originRoom, bool targetRoom)
    {
      if (originRoom && targetRoom)
        return "1";
      if (!originRoom && targetRoom)
        return "2";
      if (originRoom && !targetRoom)
        return "3";
      return null;
    }

    /// <summary>
    /// Sends the origin record and then the target record through one Registerbypad instance. Any
    /// exception from either call is swallowed, so a failure on the first silently skips the
    /// second.
    /// </summary>
    private static void RegistRoom(CheckInfo oldroom, CheckInfo newroom)
    {
      try
      {
        Registerbypad registerbypad = new Registerbypad();
        registerbypad.ExeRegister(oldroom);
        registerbypad.ExeRegister(newroom);
      }
      catch (Exception ex)
      {
      }
    }

    /// <summary>
    /// Copies the prepared change into a new ChangeRoom and fills usroId with the origin room's
    /// RoomNo, next to the target's usriId. Failures are logged and not rethrown, so ChangeRoom
    /// goes on to write the order.
    /// </summary>
    private void ChangeItvSystemRoom(MELREVIO.Server.Models.Room.TRRoom oldroom, MELREVIO.Server.NewModel.TvSystemApi.ChangeRoom newroom)
    {
      try
      {
        TvSystem tvSystem = new TvSystem();
        tvSystem.changeRoom(new MELREVIO.Server.NewModel.TvSystemApi.ChangeRoom()
        {
          usriId = newroom.usriId,
          usroId = oldroom.RoomNo,
          userSex = newroom.userSex,
          userName = newroom.userName,
          teamName = newroom.teamName,
          freeRoom = newroom.freeRoom,
          changeRoomTime = newroom.changeRoomTime,
          days = newroom.days
        });
      }
      catch (Exception ex)
      {
        this.log.Error("电视系统进行换房失败：", ex);
      }
    }
    /// <summary>
    /// 获取房间列表
    /// </summary>
    /// <param name="rRoom">房间信息</param>
    /// <returns>返回操作结果</returns>
    public List<MELREVIO.Server.Models.Room.TRRoom> SearchRRoom(MELREVIO.Server.Models.Room.TRRoom rRoom)
    {
      try
      {
        // The hotel code is filled from the session only when a user is logged in and the template
        // leaves it blank. Job and third-party callers without a session keep whatever HotelCode
        // they set, including none.
        if (MELREVIO.Server.Service.Common.User.GetUser() != null && string.IsNullOrWhiteSpace(rRoom.HotelCode))
        {
          string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
          rRoom.HotelCode = hotelCode;
        }
        return BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(rRoom);
      }
      catch (Exception ex)
      {
        // The rethrow keeps only the message: callers receive a plain Exception without the
        // original type or stack. The other wrapper methods in this class follow the same pattern.
        throw new Exception(ex.Message);
      }
    }

    /// <summary>
    /// 获取房间列表(临时方法)
    /// </summary>
    /// <param name="rRoom">房间信息</param>
    /// <returns>返回操作结果</returns>
    public List<MELREVIO.Server.Models.Room.TRRoom> LS_SearchRRoom(MELREVIO.Server.Models.Room.TRRoom rRoom)
    {
      try
      {
        // Unlike SearchRRoom, no hotel code is added here, so a template without HotelCode matches
        // rooms of every hotel.
        return BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(rRoom);
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 查询房间列表（带楼宇，楼层，类型）
    /// </summary>
    /// <param name="rRoom">房间信息</param>
    /// <returns>返回操作结果</returns>
    public List<MELREVIO.Server.Models.Room.TRRoom> QueryRRoom(MELREVIO.Server.Models.Room.TRRoom rRoom)
    {
      try
      {
        // The hotel code is always overwritten with the session user's, so this method cannot read
        // another hotel's rooms.
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rRoom.HotelCode = hotelCode;
        return BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.QueryRRoom(rRoom);
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 添加房间信息
    /// </summary>
    /// <param name="rRoom">房间信息</param>
    /// <returns>返回操作结果</returns>
    public string SaveRRoom(MELREVIO.Server.Models.Room.TRRoom rRoom)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rRoom.HotelCode = hotelCode;
        // The duplicate check searches with the whole incoming object, so any existing room that
        // matches its set fields returns ERROR2. Otherwise SaveRRoom's bool maps to SUCCESS or
        // ERROR0.
        if (BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(rRoom).Count > 0)
          return MELREVIO.Server.Common.Constants.ERROR2;
        return BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SaveRRoom(rRoom) ? MELREVIO.Server.Common.Constants.SUCCESS : MELREVIO.Server.Common.Constants.ERROR0;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 批量添加房间信息
    /// </summary>
    /// <param name="rRooms">房间信息</param>
    /// <returns>返回操作结果</returns>
    public string BatchSaveRRoom(List<MELREVIO.Server.Models.Room.TRRoom> rRooms)
    {
      return MELREVIO.Server.Common.Constants.SUCCESS;
    }
    /// <summary>
    /// 更新或者添加房间信息
    /// </summary>
    /// <param name="rRoom">房间信息</param>
    /// <returns>返回操作结果</returns>
    public string UpdateorAddRRoom(MELREVIO.Server.Models.Room.TRRoom rRoom)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rRoom.HotelCode = hotelCode;
        // Creater is stamped with the session user id on both paths. A room with an Id is updated
        // and a room without one is inserted. Both paths reject a RoomNo already held by another
        // room of the hotel with ERROR2.
        rRoom.Creater = MELREVIO.Server.Service.Common.User.GetUser().UserId;
        bool flag = false;
        MELREVIO.Server.Models.Room.TRRoom rRoom1 = new MELREVIO.Server.Models.Room.TRRoom();
        List<MELREVIO.Server.Models.Room.TRRoom> list = (List<MELREVIO.Server.Models.Room.TRRoom>) null;
        MELREVIO.Server.Models.Room.TRRoom rRoom1_1 = (MELREVIO.Server.Models.Room.TRRoom) null;
        if (rRoom.Id.HasValue)
        {
          rRoom1.HotelCode = hotelCode;
          // The stored row for this Id is loaded first, and First throws when it is missing. It is
          // kept as rRoom1_1 so the code after the write can choose which upload record to queue.
          rRoom1_1 = this.SearchRRoom(new MELREVIO.Server.Models.Room.TRRoom()
          {
            Id = rRoom.Id,
            HotelCode = hotelCode
          }).First<MELREVIO.Server.Models.Room.TRRoom>();
          // All rooms of the hotel are read to check RoomNo uniqueness against every other room.
          list = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(rRoom1);
          if (list.Count >= 1)
          {
            // Duplicate rule for updates: another room (different Id) with the same RoomNo.
            // Example: giving room Id 7 the number "305" fails when Id 9 already holds "305" and
            // succeeds when only Id 7 has it.
            list = list.Where<MELREVIO.Server.Models.Room.TRRoom>(cc => cc.Id != rRoom.Id && cc.RoomNo == rRoom.RoomNo).ToList<MELREVIO.Server.Models.Room.TRRoom>();
            if (list.Count<MELREVIO.Server.Models.Room.TRRoom>() > 0)
              return MELREVIO.Server.Common.Constants.ERROR2;
            // UpdateRRoom sets HotelCode again, writes the row and logs any state change.
            string str = this.UpdateRRoom(rRoom);
            flag = str.Equals(MELREVIO.Server.Core.Common.Constants.SUCCESS);
          }
        }
        else
        {
          rRoom1.HotelCode = hotelCode;
          rRoom1.RoomNo = rRoom.RoomNo;
          // Insert path: any existing room with this RoomNo in the hotel blocks the save with
          // ERROR2.
          List<MELREVIO.Server.Models.Room.TRRoom> rooms = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(rRoom1);
          if (rooms.Count > 0)
            return MELREVIO.Server.Common.Constants.ERROR2;
          flag = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SaveRRoom(rRoom);
        }
        if (flag)
        {
          string hotelCode1 = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
          string qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel()
          {
            HotelCode = hotelCode1
          }).First<THHotel>().QlyHotelCode;
          // Upload records are queued only for hotels that have a QlyHotelCode.
          if (!string.IsNullOrEmpty(qlyHotelCode))
          {
            THXmlUpdown hXmlUpdown = new THXmlUpdown()
            {
              Hotelcode = hotelCode1,
              QlyHotelcode = qlyHotelCode
            };
            if (rRoom1_1 != null)
            {
              // On the update path a FangJian action "3" record is queued only when the state is
              // unchanged or not given. A changed state is already queued as a FangJianZhuanTai
              // record by WriteRoomStateLog inside UpdateRRoom. The insert path queues action "1"
              // with the incoming Id.
              if (rRoom.RoomStateCode == rRoom1_1.RoomStateCode || rRoom.RoomStateCode == null)
                this.SaveHXmlUpdown(hXmlUpdown, BusinessType.FangJian, "3", rRoom1_1.Id.ToString(), string.Empty, string.Empty, string.Empty);
            }
            else
              this.SaveHXmlUpdown(hXmlUpdown, BusinessType.FangJian, "1", rRoom.Id.ToString(), string.Empty, string.Empty, string.Empty);
          }
          return MELREVIO.Server.Common.Constants.SUCCESS;
        }
        return MELREVIO.Server.Common.Constants.ERROR0;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 更新房间信息
    /// </summary>
    /// <param name="rRoom">房间信息</param>
    /// <returns>返回操作结果</returns>
    public string UpdateRRoom(MELREVIO.Server.Models.Room.TRRoom rRoom)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rRoom.HotelCode = hotelCode;
        // The room must be identified by Id, RoomCode or RoomNo, otherwise the update is refused
        // by throwing.
        if (!rRoom.Id.HasValue && string.IsNullOrWhiteSpace(rRoom.RoomCode) && string.IsNullOrWhiteSpace(rRoom.RoomNo))
          throw new Exception("更新房间信息失败");
        // The previous state is read by Id before the write, so WriteRoomStateLog can compare old
        // and new states. First throws when no row has that Id.
        MELREVIO.Server.Models.Room.TRRoom oldRoom = this.SearchRRoom(new MELREVIO.Server.Models.Room.TRRoom()
        {
          Id = rRoom.Id,
          HotelCode = hotelCode
        }).First<MELREVIO.Server.Models.Room.TRRoom>();
        // Everything after this line runs only when the business-layer update reports success. A
        // false result returns ERROR0 with nothing logged or queued.
        if (BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.UpdateRRoom(rRoom))
        {
          string qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel()
          {
            HotelCode = hotelCode
          }).First<THHotel>().QlyHotelCode;
          // Rooms matching the room code and Id are read again after the write, without a hotel
          // filter, to get the Ids for the upload records.
          List<MELREVIO.Server.Models.Room.TRRoom> list = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new MELREVIO.Server.Models.Room.TRRoom()
          {
            RoomCode = rRoom.RoomCode,
            Id = rRoom.Id
          });
          if (!string.IsNullOrEmpty(qlyHotelCode))
          {
            foreach (MELREVIO.Server.Models.Room.TRRoom trRoom in list)
            {
              // A FangJian action "3" record is queued per room only when LockRoom is set or the
              // new state is "OO". Other field changes queue nothing here.
              if (rRoom.LockRoom.HasValue || "OO".Equals(rRoom.RoomStateCode) && rRoom.RoomStateCode != null)
              {
                THXmlUpdown hXmlUpdown = new THXmlUpdown()
                {
                  Hotelcode = hotelCode,
                  QlyHotelcode = qlyHotelCode
                };
                this.SaveHXmlUpdown(hXmlUpdown, BusinessType.FangJian, "3", trRoom.Id.ToString(), string.Empty, string.Empty, string.Empty);
              }
            }
          }
          // State logging runs last, with the session user's Name as the creator and no cleaning
          // person.
          this.WriteRoomStateLog(rRoom, oldRoom, MELREVIO.Server.Service.Common.User.GetUser().Name, "");
          return MELREVIO.Server.Common.Constants.SUCCESS;
        }
        return MELREVIO.Server.Common.Constants.ERROR0;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }

    /// <summary>
    /// Records a state change only when the new state is non-null, differs from the old one and is
    /// not "OO". Example: old VC with new OC is logged, while old VC with new VC or null logs
    /// nothing. A logged change also queues an upload and may notify passage control, and the room
    /// code is handed to SessionEx in every case.
    /// </summary>
    private void WriteRoomStateLog(MELREVIO.Server.Models.Room.TRRoom rRoom, MELREVIO.Server.Models.Room.TRRoom oldRoom, string creater, string cleanPerson = "")
    {
      if (oldRoom.RoomStateCode != rRoom.RoomStateCode && rRoom.RoomStateCode != null && !rRoom.RoomStateCode.Equals("OO"))
      {
        // IsContinueLive is "1" only when the room leaves OD, otherwise "0". The log's room
        // number, hotel and old state all come from oldRoom.
        BusinessDataAccessFacade.BusinessFacade.RRoomStateLogBusiness.SaveRRoomStateLog(new TRRoomStateLog()
        {
          RoomNum = oldRoom.RoomNo,
          OldState = oldRoom.RoomStateCode,
          NewState = rRoom.RoomStateCode,
          ChangeTime = new DateTime?(DateTime.Now),
          Creater = creater,
          HotelCode = oldRoom.HotelCode,
          CleanPerson = cleanPerson,
          IsContinueLive = oldRoom.RoomStateCode == MELREVIO.Server.Core.Common.Constants.OD ? "1" : "0"
        });
        // The hotel row comes through the "HotelService" bean's SearchHHotel_qly rather than the
        // facade. First throws when the hotel code has no row.
        IHotelService objectFrist = SpringContextHolder<IHotelService>.GetObject("HotelService");
        THHotel thHotel = objectFrist.SearchHHotel_qly(new THHotel()
        {
          HotelCode = oldRoom.HotelCode
        }).First<THHotel>();
        string qlyHotelCode = thHotel.QlyHotelCode;
        string name = thHotel.Name;
        if (!string.IsNullOrEmpty(qlyHotelCode))
        {
          THXmlUpdown hXmlUpdown = new THXmlUpdown()
          {
            Hotelcode = oldRoom.HotelCode,
            QlyHotelcode = qlyHotelCode
          };
          // Unlike the FangJian records, this one is keyed by room code and carries the new state
          // code as its first extra parameter.
          this.SaveHXmlUpdown(hXmlUpdown, BusinessType.FangJianZhuanTai, "3", oldRoom.RoomCode, rRoom.RoomStateCode, string.Empty, string.Empty);
        }
        // Passage control is notified here only when the same config file used by ChangeRoom
        // exists. This payload has no guest fields.
        if (System.IO.File.Exists(Environment.CurrentDirectory + "\\Passengercontrol.Config"))
        {
          string isOpen = MELREVIO.Server.Common.Utils.Utils.Isopen();
          string processType = MELREVIO.Server.Common.Utils.Utils.Processtype();
          string address = MELREVIO.Server.Common.Utils.Utils.Ipaddress();
          DateTime now = DateTime.Now;
          // arrdate again uses LastTime when it is set, otherwise now, cut to whole seconds by the
          // format/parse round trip.
          DateTime dateTime = DateTime.Parse(now.ToString("yyyy-MM-dd HH:mm:ss"));
          DateTime? lastTime = rRoom.LastTime;
          if (lastTime.HasValue)
          {
            lastTime = rRoom.LastTime;
            dateTime = DateTime.Parse(lastTime.Value.ToString("yyyy-MM-dd HH:mm:ss"));
          }
          // The device number is the room's stored LockParameterv, looked up by room code and the
          // hotel code on rRoom. First throws when no row matches.
          string lockParameter = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new MELREVIO.Server.Models.Room.TRRoom()
          {
            RoomCode = rRoom.RoomCode,
            HotelCode = rRoom.HotelCode
          }).First<MELREVIO.Server.Models.Room.TRRoom>().LockParameterv;
          MELREVIO.Server.Common.Passengercontrol passengercontrol = new MELREVIO.Server.Common.Passengercontrol();
          passengercontrol.ExePassegeControl(new AddressBook()
                   {
                     roomid = rRoom.Id,
                     roomno = lockParameter,
                     depdate = new DateTime?(DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))),
                     arrdate = new DateTime?(dateTime),
                     state = rRoom.RoomStateCode,
                     HotelCode = rRoom.HotelCode,
                     HotelName = name
                   }, isOpen, processType, address);
        }
      }
      // Runs whether or not a change was logged, so every call through here passes the room code
      // to SessionEx.AddRoomListToSeeion.
      SessionEx.AddRoomListToSeeion(oldRoom.RoomCode);
    }
    /// <summary>
    /// 更新房间信息
    /// </summary>
    /// <param name="rRoom">房间信息</param>
    /// <returns>返回操作结果</returns>
    public string UpdateRRoom_code(MELREVIO.Server.Models.Room.TRRoom rRoom)
    {
      try
      {
        // Works without a session: the hotel code is overwritten only when a user is logged in.
        // Otherwise the caller's HotelCode is kept.
        if (MELREVIO.Server.Service.Common.User.GetUser() != null)
        {
          string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
          rRoom.HotelCode = hotelCode;
        }
        // The old state is read by room code (not by Id), and the hotel's QlyHotelCode is read
        // before the write. Either First throws when its row is missing.
        MELREVIO.Server.Models.Room.TRRoom oldRoom = this.SearchRRoom(new MELREVIO.Server.Models.Room.TRRoom()
        {
          HotelCode = rRoom.HotelCode,
          RoomCode = rRoom.RoomCode
        }).First<MELREVIO.Server.Models.Room.TRRoom>();
        string qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel()
        {
          HotelCode = rRoom.HotelCode
        }).First<THHotel>().QlyHotelCode;
        if (BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.UpdateRRoom_code(rRoom))
        {
          List<MELREVIO.Server.Models.Room.TRRoom> list = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(rRoom);
          // Rooms are re-read with the updated template. An upload record is queued for each room
          // only when the new state is "OO".
          if (!string.IsNullOrEmpty(qlyHotelCode) && rRoom.RoomStateCode != null && rRoom.RoomStateCode.Equals("OO"))
          {
            foreach (MELREVIO.Server.Models.Room.TRRoom trRoom in list)
            {
              THXmlUpdown hXmlUpdown = new THXmlUpdown()
              {
                Hotelcode = rRoom.HotelCode,
                QlyHotelcode = qlyHotelCode
              };
              this.SaveHXmlUpdown(hXmlUpdown, BusinessType.FangJian, "3", trRoom.Id.ToString(), string.Empty, string.Empty, string.Empty);
            }
          }
          string creater = string.Empty;
          // The creator is the session user's Name, or a fixed self-service label when no user is
          // logged in.
          if (MELREVIO.Server.Service.Common.User.GetUser() != null)
            creater = MELREVIO.Server.Service.Common.User.GetUser().Name;
          else
            creater = "自助机";
          // An unchanged state is set to null on the caller's object, so the state log records
          // nothing for it. A caller that reuses rRoom afterwards sees RoomStateCode as null.
          if (rRoom.RoomStateCode == oldRoom.RoomStateCode)
            rRoom.RoomStateCode = null;
          this.WriteRoomStateLog(rRoom, oldRoom, creater, "");
          return MELREVIO.Server.Common.Constants.SUCCESS;
        }
        return MELREVIO.Server.Common.Constants.ERROR0;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 更新房间信息
    /// </summary>
    /// <param name="rRoom">房间信息</param>
    /// <returns>返回操作结果</returns>
    public string UpdateRRoom_Job(MELREVIO.Server.Models.Room.TRRoom rRoom)
    {
      try
      {
        // Job variant without a session. The old row is found by room code alone across all
        // hotels, the change is logged with creator "System", and no FangJian upload record is
        // queued here.
        MELREVIO.Server.Models.Room.TRRoom oldRoom = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new MELREVIO.Server.Models.Room.TRRoom()
        {
          RoomCode = rRoom.RoomCode
        }).FirstOrDefault<MELREVIO.Server.Models.Room.TRRoom>();
        // The write uses UpdateRRoom_code in the business layer, which is the same call the
        // session path uses.
        bool flag = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.UpdateRRoom_code(rRoom);
        if (flag)
        {
          this.WriteRoomStateLog(rRoom, oldRoom, "System", "");
          string qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel()
          {
            HotelCode = oldRoom.HotelCode
          }).First<THHotel>().QlyHotelCode;
          BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(rRoom);
          return MELREVIO.Server.Common.Constants.SUCCESS;
        }
        return MELREVIO.Server.Common.Constants.ERROR0;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 更新房间清扫
    /// </summary>
    /// <param name="rRoom">房间信息</param>
    /// <param name="cleanPerson">清扫人员</param>
    /// <returns>返回操作结果</returns>
    public string MakeCleanRoom(MELREVIO.Server.Models.Room.TRRoom rRoom, string cleanPerson)
    {
      try
      {
        // Only a null HotelCode is filled from the session. An empty string is kept as given.
        if (rRoom.HotelCode == null)
        {
          string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
          rRoom.HotelCode = hotelCode;
        }
        MELREVIO.Server.Models.Room.TRRoom oldRoom = this.SearchRRoom(new MELREVIO.Server.Models.Room.TRRoom()
        {
          RoomCode = rRoom.RoomCode,
          HotelCode = rRoom.HotelCode
        }).First<MELREVIO.Server.Models.Room.TRRoom>();
        // After the write, the state log records cleanPerson using the same creator rule as
        // UpdateRRoom_code: the session user's Name, or the self-service label.
        if (BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.UpdateRRoom_code(rRoom))
        {
          string creater = string.Empty;
          if (MELREVIO.Server.Service.Common.User.GetUser() != null)
            creater = MELREVIO.Server.Service.Common.User.GetUser().Name;
          else
            creater = "自助机";
          this.WriteRoomStateLog(rRoom, oldRoom, creater, cleanPerson);
          string hotelCode = rRoom.HotelCode;
          string qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel()
          {
            HotelCode = hotelCode
          }).First<THHotel>().QlyHotelCode;
          if (!string.IsNullOrEmpty(qlyHotelCode))
          {
            THXmlUpdown hXmlUpdown = new THXmlUpdown()
            {
              Hotelcode = hotelCode,
              QlyHotelcode = qlyHotelCode
            };
          }
          return MELREVIO.Server.Common.Constants.SUCCESS;
        }
        return MELREVIO.Server.Common.Constants.ERROR0;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 更新房间清扫
    /// </summary>
    /// <param name="rRoom">房间信息</param>
    /// <param name="cleanPerson">清扫人员</param>
    /// <returns>返回操作结果</returns>
    public string MakeCleanRoom_Job(MELREVIO.Server.Models.Room.TRRoom rRoom, string cleanPerson)
    {
      try
      {
        // Job variant: the old row is found by room code alone, the creator is "System" and
        // cleanPerson is passed through. First throws when the code matches nothing.
        MELREVIO.Server.Models.Room.TRRoom oldRoom = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new MELREVIO.Server.Models.Room.TRRoom()
        {
          RoomCode = rRoom.RoomCode
        }).First<MELREVIO.Server.Models.Room.TRRoom>();
        if (BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.UpdateRRoom_code(rRoom))
        {
          this.WriteRoomStateLog(rRoom, oldRoom, "System", cleanPerson);
          return MELREVIO.Server.Common.Constants.SUCCESS;
        }
        return MELREVIO.Server.Common.Constants.ERROR0;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }

    /// <summary>
    /// 更新房间锁定
    /// </summary>
    /// <param name="rRoom">房间信息</param>
    /// <returns>返回操作结果</returns>
    public string UpdateRoomLock(MELREVIO.Server.Models.Room.TRRoom rRoom)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rRoom.HotelCode = hotelCode;
        // Updates the lock flag for one room. The hotel code is forced to the session's, and
        // neither a state log nor an upload record is written.
        return BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.UpdateRoomLock(rRoom) ? MELREVIO.Server.Common.Constants.SUCCESS : MELREVIO.Server.Common.Constants.ERROR0;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 删除房间信息
    /// </summary>
    /// <param name="rRoom">房间信息</param>
    /// <returns>返回操作结果</returns>
    public string DeleteRRoom(MELREVIO.Server.Models.Room.TRRoom rRoom)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rRoom.HotelCode = hotelCode;
        // A room referenced by any current order with the same RoomNo and RoomTypeCode is not
        // deleted and returns ERROR2. This order query carries no hotel code.
        if (BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new MELREVIO.Server.Models.User.TUOrder()
        {
          RoomNo = rRoom.RoomNo,
          RoomTypeCode = rRoom.RoomTypeCode
        }).Count > 0)
          return MELREVIO.Server.Common.Constants.ERROR2;
        // First throws when the session's hotel has no row, ending in the rethrow below.
        string qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel()
        {
          HotelCode = hotelCode
        }).First<THHotel>().QlyHotelCode;
        if (!string.IsNullOrEmpty(qlyHotelCode))
        {
          // FangJian action "2" records are queued for the room's Id before the delete runs, so a
          // delete that returns false still leaves them queued.
          List<MELREVIO.Server.Models.Room.TRRoom> list = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new MELREVIO.Server.Models.Room.TRRoom()
          {
            Id = rRoom.Id
          });
          foreach (MELREVIO.Server.Models.Room.TRRoom trRoom in list)
          {
            THXmlUpdown hXmlUpdown = new THXmlUpdown()
            {
              Hotelcode = hotelCode,
              QlyHotelcode = qlyHotelCode
            };
            this.SaveHXmlUpdown(hXmlUpdown, BusinessType.FangJian, "2", trRoom.Id.ToString(), string.Empty, string.Empty, string.Empty);
          }
        }
        return BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.DeleteRRoom(rRoom) ? MELREVIO.Server.Common.Constants.SUCCESS : MELREVIO.Server.Common.Constants.ERROR0;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }

    public Page<Hashtable> QueryRoomManageInfoPage(MELREVIO.Server.Models.Room.TRRoom rRoom, PageUtil pageUtil)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rRoom.HotelCode = hotelCode;
        // Page rows come from the paged query. The total is a second, unpaged run of the same
        // query, so counting costs a full fetch. A null pageUtil returns all rows and sets no
        // total.
        IList<Hashtable> ret = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.QueryRoomManageInfoPage(rRoom, pageUtil);
        if (pageUtil != null)
          pageUtil.setTotalCount(BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.QueryRoomManageInfoPage(rRoom, (PageUtil) null).Count);
        return new Page<Hashtable>()
        {
          List = ret,
          pageUtil = pageUtil
        };
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 获取楼列表
    /// </summary>
    /// <param name="rBuilding">楼信息</param>
    /// <returns>返回操作结果</returns>
    public List<MELREVIO.Server.Models.Room.TRBuilding> SearchRBuilding(MELREVIO.Server.Models.Room.TRBuilding rBuilding)
    {
      try
      {
        // The hotel code is filled only when blank, so a caller may read another hotel's buildings
        // by setting it.
        if (string.IsNullOrWhiteSpace(rBuilding.HotelCode))
          rBuilding.HotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        return BusinessDataAccessFacade.BusinessFacade.RBuildingBusiness.SearchRBuilding(rBuilding);
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 查询房间楼号列表
    /// </summary>
    /// <param name="rBuilding">楼信息</param>
    /// <returns>返回操作结果</returns>
    public IList<Hashtable> QueryRBuilding(MELREVIO.Server.Models.Room.TRBuilding rBuilding)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rBuilding.HotelCode = hotelCode;
        return BusinessDataAccessFacade.BusinessFacade.RBuildingBusiness.QueryRBuilding(rBuilding);
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 删除楼层信息
    /// </summary>
    /// <param name="rBuilding">楼层信息</param>
    /// <returns>返回操作结果</returns>
    public string DeleteRBuilding(MELREVIO.Server.Models.Room.TRBuilding rBuilding)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rBuilding.HotelCode = hotelCode;
        // ParentCode "0" marks a top-level building, so rooms are matched by Building; any other
        // parent means a floor, matched by Floor. Example: code B1 with parent "0" checks rooms in
        // building B1, and code F3 under B1 checks rooms on floor F3. A null ParentCode throws.
        MELREVIO.Server.Models.Room.TRRoom trRoom = new MELREVIO.Server.Models.Room.TRRoom()
        {
          Building = rBuilding.ParentCode.Equals("0") ? rBuilding.Code : string.Empty,
          Floor = !rBuilding.ParentCode.Equals("0") ? rBuilding.Code : string.Empty,
          HotelCode = hotelCode
        };
        List<MELREVIO.Server.Models.Room.TRRoom> list1 = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(trRoom);
        MELREVIO.Server.Models.Room.TRBuilding trBuilding = new MELREVIO.Server.Models.Room.TRBuilding()
        {
          ParentCode = rBuilding.Code,
          HotelCode = hotelCode
        };
        // Any room in the building or on the floor blocks the delete with ERROR2.
        if (list1.Count > 0)
          return MELREVIO.Server.Common.Constants.ERROR2;
        // Direct children (ParentCode equal to this code) are read before the parent is deleted
        // and are then deleted one by one. Grandchildren are not searched, and each child's delete
        // result is ignored.
        List<MELREVIO.Server.Models.Room.TRBuilding> list2 = BusinessDataAccessFacade.BusinessFacade.RBuildingBusiness.SearchRBuilding(trBuilding);
        if (BusinessDataAccessFacade.BusinessFacade.RBuildingBusiness.DeleteRBuilding(rBuilding))
        {
          if (list2.Count > 0)
          {
            foreach (MELREVIO.Server.Models.Room.TRBuilding trBuilding1 in list2)
              BusinessDataAccessFacade.BusinessFacade.RBuildingBusiness.DeleteRBuilding(trBuilding1);
          }
          return MELREVIO.Server.Common.Constants.SUCCESS;
        }
        return MELREVIO.Server.Common.Constants.ERROR0;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 更新楼层信息
    /// </summary>
    /// <param name="rBuilding">楼层信息</param>
    /// <returns>返回操作结果</returns>
    public string UpdateRBuilding(MELREVIO.Server.Models.Room.TRBuilding rBuilding)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rBuilding.HotelCode = hotelCode;
        List<MELREVIO.Server.Models.Room.TRBuilding> list = BusinessDataAccessFacade.BusinessFacade.RBuildingBusiness.SearchRBuilding(rBuilding);
        // ERROR2 when a search with the full object finds any row matching its fields. Otherwise
        // the update's bool maps to SUCCESS or ERROR0.
        return list.Count > 0 ? MELREVIO.Server.Common.Constants.ERROR2 : (BusinessDataAccessFacade.BusinessFacade.RBuildingBusiness.UpdateRBuilding(rBuilding) ? MELREVIO.Server.Common.Constants.SUCCESS : MELREVIO.Server.Common.Constants.ERROR0);
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 添加楼层信息
    /// </summary>
    /// <param name="rBuilding">楼层信息</param>
    /// <returns>返回操作结果</returns>
    public string SaveRBuilding(MELREVIO.Server.Models.Room.TRBuilding rBuilding)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rBuilding.HotelCode = hotelCode;
        // Same pattern as UpdateRBuilding: any match for the incoming object blocks the insert
        // with ERROR2.
        return BusinessDataAccessFacade.BusinessFacade.RBuildingBusiness.SearchRBuilding(rBuilding).Count > 0 ? MELREVIO.Server.Common.Constants.ERROR2 : (BusinessDataAccessFacade.BusinessFacade.RBuildingBusiness.SaveRBuilding(rBuilding) ? MELREVIO.Server.Common.Constants.SUCCESS : MELREVIO.Server.Common.Constants.ERROR0);
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 更新或者添加楼层信息
    /// </summary>
    /// <param name="obj">楼层信息</param>
    /// <returns>返回操作结果</returns>
    public string UpdateorAddRBuilding(MELREVIO.Server.Models.Room.TRBuilding obj)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        obj.HotelCode = hotelCode;
        bool flag = false;
        List<MELREVIO.Server.Models.Room.TRBuilding> list1 = (List<MELREVIO.Server.Models.Room.TRBuilding>) null;
        // Titles must be unique among siblings under the same ParentCode. On update, a sibling
        // with the same Title and a different Id gives ERROR2. On insert, any sibling with that
        // Title gives ERROR2.
        if (obj.Id.HasValue)
        {
          List<MELREVIO.Server.Models.Room.TRBuilding> list2 = BusinessDataAccessFacade.BusinessFacade.RBuildingBusiness.SearchRBuilding(new MELREVIO.Server.Models.Room.TRBuilding()
          {
            ParentCode = obj.ParentCode,
            HotelCode = hotelCode
          });
          list1 = list2.Where<MELREVIO.Server.Models.Room.TRBuilding>(cc => cc.Id != obj.Id && cc.Title == obj.Title).ToList<MELREVIO.Server.Models.Room.TRBuilding>();
          if (list1 != null && list1.Count > 0)
            return MELREVIO.Server.Common.Constants.ERROR2;
          flag = BusinessDataAccessFacade.BusinessFacade.RBuildingBusiness.UpdateRBuilding(obj);
        }
        else
        {
          List<MELREVIO.Server.Models.Room.TRBuilding> list2 = BusinessDataAccessFacade.BusinessFacade.RBuildingBusiness.SearchRBuilding(new MELREVIO.Server.Models.Room.TRBuilding()
          {
            ParentCode = obj.ParentCode,
            Title = obj.Title,
            HotelCode = hotelCode
          });
          if (list2.Count > 0)
            return MELREVIO.Server.Common.Constants.ERROR2;
          flag = BusinessDataAccessFacade.BusinessFacade.RBuildingBusiness.SaveRBuilding(obj);
        }
        return flag ? MELREVIO.Server.Common.Constants.SUCCESS : MELREVIO.Server.Common.Constants.ERROR0;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }

    /// <summary>
    /// 获取房型列表
    /// </summary>
    /// <param name="rRoomType">房型信息</param>
    /// <returns>返回操作结果</returns>
    public List<MELREVIO.Server.Models.Room.TRRoomType> SearchRRoomType(MELREVIO.Server.Models.Room.TRRoomType rRoomType)
    {
      try
      {
        // A blank hotel code falls back to the session user's. An explicit code is kept.
        if (string.IsNullOrWhiteSpace(rRoomType.HotelCode))
          rRoomType.HotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        return BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.SearchRRoomType(rRoomType);
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 查询房型集合
    /// </summary>
    /// <param name="rRoomType">房型信息</param>
    /// <returns>返回操作结果</returns>
    public IList<Hashtable> QueryRRoomType(MELREVIO.Server.Models.Room.TRRoomType rRoomType)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rRoomType.HotelCode = hotelCode;
        return BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.QueryRRoomType(rRoomType);
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 根据房型代码查询房型列表
    /// </summary>
    /// <param name="rRoomType">房型信息</param>
    /// <returns>返回操作结果</returns>
    public IList<Hashtable> SelectAllStandardByRoomType(MELREVIO.Server.Models.Room.TRRoomType rRoomType)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rRoomType.HotelCode = hotelCode;
        return BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.SelectAllStandardByRoomType(rRoomType);
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 删除房型记录
    /// </summary>
    /// <param name="rRoomType">房型信息</param>
    /// <returns>返回操作结果</returns>
    public string DeleteRRoomType(MELREVIO.Server.Models.Room.TRRoomType rRoomType)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rRoomType.HotelCode = hotelCode;
        MELREVIO.Server.Models.Room.TRRoom trRoom = new MELREVIO.Server.Models.Room.TRRoom()
        {
          RoomTypeCode = rRoomType.RoomTypeCode,
          HotelCode = hotelCode
        };
        // Matching types are read up front so their Ids are available for the upload records. The
        // type is kept (ERROR2) while any room of this hotel, any current order or any history
        // order uses its code. The two order counts are not filtered by hotel.
        List<MELREVIO.Server.Models.Room.TRRoomType> list = BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.SearchRRoomType(rRoomType);
        int orderCount = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new MELREVIO.Server.Models.User.TUOrder()
        {
          RoomTypeCode = rRoomType.RoomTypeCode
        }).Count<MELREVIO.Server.Models.User.TUOrder>();
        int historyOrderCount = BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.SearchUHistoryOrder(new MELREVIO.Server.Models.User.TUHistoryOrder()
        {
          Roomtypecode = rRoomType.RoomTypeCode
        }).Count<MELREVIO.Server.Models.User.TUHistoryOrder>();
        List<MELREVIO.Server.Models.Room.TRRoom> rooms = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(trRoom);
        if (rooms.Count > 0 || orderCount > 0 || historyOrderCount > 0)
          return MELREVIO.Server.Common.Constants.ERROR2;
        string qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel()
        {
          HotelCode = hotelCode
        }).First<THHotel>().QlyHotelCode;
        if (!string.IsNullOrEmpty(qlyHotelCode))
        {
          foreach (MELREVIO.Server.Models.Room.TRRoomType trRoomType in list)
          {
            THXmlUpdown hXmlUpdown = new THXmlUpdown()
            {
              Hotelcode = hotelCode,
              QlyHotelcode = qlyHotelCode
            };
            // Each matching type gets a RoomType action "2" upload record before the delete itself
            // runs.
            this.SaveHXmlUpdown(hXmlUpdown, BusinessType.RoomType, "2", trRoomType.Id.ToString(), string.Empty, string.Empty, string.Empty);
          }
        }
        if (BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.DeleteRRoomType(rRoomType))
        {
          // After a successful delete, room prices, rake-back rows and protocol prices keyed by
          // this type code are removed as well. With an empty code these cleanups are skipped, and
          // their results are not checked.
          if (!string.IsNullOrEmpty(rRoomType.RoomTypeCode))
          {
            BusinessDataAccessFacade.BusinessFacade.URoomPriceBusiness.DeleteURoomPrice(new MELREVIO.Server.Models.User.TURoomPrice()
            {
              RoomtypeCode = rRoomType.RoomTypeCode
            });
            BusinessDataAccessFacade.BusinessFacade.UMedRakeBackBusiness.DeleteUMedRakeBack(new MELREVIO.Server.Models.User.TUMedRakeBack()
            {
              RoomTypeCode = rRoomType.RoomTypeCode
            });
            BusinessDataAccessFacade.BusinessFacade.UProtocolPriceBusiness.DeleteUProtocolPrice(new MELREVIO.Server.Models.User.TUProtocolPrice()
            {
              RoomTypeCode = rRoomType.RoomTypeCode
            });
          }
          return MELREVIO.Server.Common.Constants.SUCCESS;
        }
        return MELREVIO.Server.Common.Constants.ERROR0;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    ///  更新房型信息
    /// </summary>
    /// <param name="rRoomType">房型信息</param>
    /// <returns>返回操作结果</returns>
    public string UpdateRRoomType(MELREVIO.Server.Models.Room.TRRoomType rRoomType)
    {
      try
      {
        // No hotel code stamping and no duplicate check: the object is written exactly as given.
        return BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.UpdateRRoomType(rRoomType) ? MELREVIO.Server.Common.Constants.SUCCESS : MELREVIO.Server.Common.Constants.ERROR0;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 保存房型信息
    /// </summary>
    /// <param name="rRoomType">房型信息</param>
    /// <returns>返回操作结果</returns>
    public string SaveRRoomType(MELREVIO.Server.Models.Room.TRRoomType rRoomType)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rRoomType.HotelCode = hotelCode;
        // Any existing type matching the incoming object blocks the insert with ERROR2.
        return BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.SearchRRoomType(rRoomType).Count > 0 ? MELREVIO.Server.Common.Constants.ERROR2 : (BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.SaveRRoomType(rRoomType) ? MELREVIO.Server.Common.Constants.SUCCESS : MELREVIO.Server.Common.Constants.ERROR0);
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 更新或者添加房型信息
    /// </summary>
    /// <param name="obj">房型信息</param>
    /// <returns>返回操作结果</returns>
    public string UpdateorAddRRoomType(MELREVIO.Server.Models.Room.TRRoomType obj)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        obj.HotelCode = hotelCode;
        bool flag = false;
        List<MELREVIO.Server.Models.Room.TRRoomType> list = BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.SearchRRoomType(new MELREVIO.Server.Models.Room.TRRoomType()
        {
          HotelCode = hotelCode
        });
        // All types of the hotel are read once. On update, a type with the same title but another
        // Id gives ERROR2. The row with obj.Id is then fetched with First, which throws when that
        // Id is not in this hotel, and updated. Example: renaming Id 4 to a title owned by Id 6
        // gives ERROR2, while keeping Id 4's own title updates it.
        if (obj.Id.HasValue)
        {
          if (list.Where<MELREVIO.Server.Models.Room.TRRoomType>(p => p.RoomTypeTitle == obj.RoomTypeTitle && p.HotelCode == obj.HotelCode).Count<MELREVIO.Server.Models.Room.TRRoomType>() != 0)
          {
            long? id1 = list.Where<MELREVIO.Server.Models.Room.TRRoomType>(p => p.RoomTypeTitle == obj.RoomTypeTitle && p.HotelCode == obj.HotelCode).First<MELREVIO.Server.Models.Room.TRRoomType>().Id;
            long? id2 = obj.Id;
            if (id1 != id2)
              return MELREVIO.Server.Common.Constants.ERROR2;
          }
          long? id3 = list.Where<MELREVIO.Server.Models.Room.TRRoomType>(p => p.Id == obj.Id).First<MELREVIO.Server.Models.Room.TRRoomType>().Id;
          long? id4 = obj.Id;
          if (id3 == id4)
            flag = BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.UpdateRRoomType(obj);
        }
        else
        {
          // Insert path: any type with this title in the hotel blocks the save with ERROR2.
          if (BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.SearchRRoomType(new MELREVIO.Server.Models.Room.TRRoomType()
          {
            RoomTypeTitle = obj.RoomTypeTitle,
            HotelCode = obj.HotelCode
          }).Count > 0)
            return MELREVIO.Server.Common.Constants.ERROR2;
          flag = BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.SaveRRoomType(obj);
        }
        if (flag)
        {
          // On success, the hotel's QlyHotelCode decides whether a RoomType upload record is
          // queued.
          string qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel()
          {
            HotelCode = hotelCode
          }).First<THHotel>().QlyHotelCode;
          if (!string.IsNullOrEmpty(qlyHotelCode))
          {
            THXmlUpdown hXmlUpdown = new THXmlUpdown()
            {
              Hotelcode = hotelCode,
              QlyHotelcode = qlyHotelCode
            };
            if (list != null)
              this.SaveHXmlUpdown(hXmlUpdown, BusinessType.RoomType, "3", obj.Id.ToString(), string.Empty, string.Empty, string.Empty);
            else
              this.SaveHXmlUpdown(hXmlUpdown, BusinessType.RoomType, "1", string.Empty, string.Empty, string.Empty, string.Empty);
          }
          return MELREVIO.Server.Common.Constants.SUCCESS;
        }
        return MELREVIO.Server.Common.Constants.ERROR0;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 获取管理人列表
    /// </summary>
    /// <param name="uLeaseManger">管理人信息</param>
    /// <returns>返回操作结果</returns>
    public List<MELREVIO.Server.Models.User.TULeaseManger> SearchULeaseManger(MELREVIO.Server.Models.User.TULeaseManger uLeaseManger)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        uLeaseManger.HotelCode = hotelCode;
        return BusinessDataAccessFacade.BusinessFacade.ULeaseMangerBusiness.SearchULeaseManger(uLeaseManger);
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 查询管理人信息列表
    /// </summary>
    /// <param name="uLeaseManger">管理人信息</param>
    /// <returns>返回操作结果</returns>
    public IList<Hashtable> QueryULeaseManger(MELREVIO.Server.Models.User.TULeaseManger uLeaseManger)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        uLeaseManger.HotelCode = hotelCode;
        return BusinessDataAccessFacade.BusinessFacade.ULeaseMangerBusiness.QueryULeaseManger(uLeaseManger);
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 删除管理人记录
    /// </summary>
    /// <param name="uLeaseManger">管理人信息</param>
    /// <returns>返回操作结果</returns>
    public string DeleteULeaseManger(MELREVIO.Server.Models.User.TULeaseManger uLeaseManger)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        uLeaseManger.HotelCode = hotelCode;
        return BusinessDataAccessFacade.BusinessFacade.ULeaseMangerBusiness.DeleteULeaseManger(uLeaseManger) ? MELREVIO.Server.Common.Constants.SUCCESS : MELREVIO.Server.Common.Constants.ERROR0;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    ///  更新管理人信息
    /// </summary>
    /// <param name="uLeaseManger">管理人信息</param>
    /// <returns>返回操作结果</returns>
    public string UpdateULeaseManger(MELREVIO.Server.Models.User.TULeaseManger uLeaseManger)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        uLeaseManger.HotelCode = hotelCode;
        // A search with the full object that finds any row returns ERROR2 before updating.
        // SaveULeaseManger below applies the same check before inserting.
        return BusinessDataAccessFacade.BusinessFacade.ULeaseMangerBusiness.SearchULeaseManger(uLeaseManger).Count > 0 ? MELREVIO.Server.Common.Constants.ERROR2 : (BusinessDataAccessFacade.BusinessFacade.ULeaseMangerBusiness.UpdateULeaseManger(uLeaseManger) ? MELREVIO.Server.Common.Constants.SUCCESS : MELREVIO.Server.Common.Constants.ERROR0);
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 保存管理人信息
    /// </summary>
    /// <param name="uLeaseManger">管理人信息</param>
    /// <returns>返回操作结果</returns>
    public string SaveULeaseManger(MELREVIO.Server.Models.User.TULeaseManger uLeaseManger)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        uLeaseManger.HotelCode = hotelCode;
        return BusinessDataAccessFacade.BusinessFacade.ULeaseMangerBusiness.SearchULeaseManger(uLeaseManger).Count > 0 ? MELREVIO.Server.Common.Constants.ERROR2 : (BusinessDataAccessFacade.BusinessFacade.ULeaseMangerBusiness.SaveULeaseManger(uLeaseManger) ? MELREVIO.Server.Common.Constants.SUCCESS : MELREVIO.Server.Common.Constants.ERROR0);
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }

    /// <summary>
    /// 更新或者添加管理人信息
    /// </summary>
    /// <param name="obj">管理人信息</param>
    /// <returns>返回操作结果</returns>
    public string UpdateorAddULeaseManger(MELREVIO.Server.Models.User.TULeaseManger obj)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        obj.HotelCode = hotelCode;
        bool flag = false;
        if (obj.Id.HasValue)
        {
          // Both paths run QueryULeaseManger with the incoming object and refuse with ERROR2 when
          // it returns any row. What counts as a match is decided by that query.
          IList<Hashtable> list = BusinessDataAccessFacade.BusinessFacade.ULeaseMangerBusiness.QueryULeaseManger(obj);
          if (list != null && list.Count > 0)
            return MELREVIO.Server.Common.Constants.ERROR2;
          flag = BusinessDataAccessFacade.BusinessFacade.ULeaseMangerBusiness.UpdateULeaseManger(obj);
        }
        else
        {
          if (BusinessDataAccessFacade.BusinessFacade.ULeaseMangerBusiness.QueryULeaseManger(obj).Count > 0)
            return MELREVIO.Server.Common.Constants.ERROR2;
          flag = BusinessDataAccessFacade.BusinessFacade.ULeaseMangerBusiness.SaveULeaseManger(obj);
        }
        return flag ? MELREVIO.Server.Common.Constants.SUCCESS : MELREVIO.Server.Common.Constants.ERROR0;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }

    /// <summary>
    /// 保存钟点房
    /// </summary>
    /// <param name="trHourRoom">钟点房信息</param>
    /// <returns>返回操作结果</returns>
    public string SaveRHourRoom(MELREVIO.Server.Models.Room.TRHourRoom trHourRoom)
    {
      string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
      trHourRoom.HotelCode = hotelCode;
      // A missing ZCode is drawn from the "HSTAND" serial sequence before the duplicate check, so
      // the check sees the new code. This method has no try/catch, so exceptions reach the caller
      // with their own type.
      if (string.IsNullOrEmpty(trHourRoom.ZCode))
        trHourRoom.ZCode = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo("HSTAND");
      // QueryRHourRoom finding any row for the incoming object returns ERROR2. Otherwise the save
      // result maps to SUCCESS or ERROR0.
      if (BusinessDataAccessFacade.BusinessFacade.RHourRoomBusiness.QueryRHourRoom(trHourRoom).Count <= 0)
        return BusinessDataAccessFacade.BusinessFacade.RHourRoomBusiness.SaveRHourRoom(trHourRoom) ? MELREVIO.Server.Common.Constants.SUCCESS : MELREVIO.Server.Common.Constants.ERROR0;
      return MELREVIO.Server.Common.Constants.ERROR2;
    }

    /// <summary>
    /// 查询钟点房信息（相同空闲限制时间段判断） 客户端使用
    /// </summary>
    /// <param name="trHourRoom">钟点房信息</param>
    /// <returns>返回操作结果</returns>
    public List<MELREVIO.Server.Models.Room.TRHourRoom> SearchRHourRoom(MELREVIO.Server.Models.Room.TRHourRoom trHourRoom)
    {
      string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
      if (string.IsNullOrWhiteSpace(trHourRoom.HotelCode))
        trHourRoom.HotelCode = hotelCode;
      List<MELREVIO.Server.Models.Room.TRHourRoom> hourRooms = BusinessDataAccessFacade.BusinessFacade.RHourRoomBusiness.SearchRHourRoom(trHourRoom);
      List<MELREVIO.Server.Models.Room.TRHourRoom> result;
      // Time-of-day filtering applies only when the query's LimitLogo is "1"; otherwise every
      // fetched row is returned. Rows that are not LimitLogo "1", or that lack either time, are
      // always kept by the fall-through at the end of the loop body.
      if (trHourRoom.LimitLogo == "1")
      {
        result = new List<MELREVIO.Server.Models.Room.TRHourRoom>();
        foreach (MELREVIO.Server.Models.Room.TRHourRoom trHourRoom1 in hourRooms)
        {
          if (trHourRoom1.LimitLogo == "1")
          {
            DateTime? startTime1 = trHourRoom1.StartTime;
            if (startTime1.HasValue)
            {
              DateTime? endTime1 = trHourRoom1.EndTime;
              if (endTime1.HasValue)
              {
                // Start, end and now are reduced to hour and minute on the fixed day 1900-01-01,
                // so only time of day counts and seconds are ignored.
                DateTime dateTime1 = Convert.ToDateTime("1900-01-01");
                DateTime? startTime2 = trHourRoom1.StartTime;
                DateTime dateTime2 = startTime2.GetValueOrDefault();
                DateTime dateTime3 = dateTime1.AddHours(dateTime2.Hour);
                startTime2 = trHourRoom1.StartTime;
                DateTime dateTime4 = startTime2.GetValueOrDefault();
                DateTime limitStart = dateTime3.AddMinutes(dateTime4.Minute);
                DateTime dateTime6 = Convert.ToDateTime("1900-01-01");
                DateTime? endTime2 = trHourRoom1.EndTime;
                DateTime dateTime7 = endTime2.GetValueOrDefault();
                DateTime dateTime8 = dateTime6.AddHours(dateTime7.Hour);
                endTime2 = trHourRoom1.EndTime;
                DateTime limitEnd = dateTime8.AddMinutes(endTime2.GetValueOrDefault().Minute);
                DateTime dateTime10 = Convert.ToDateTime("1900-01-01");
                DateTime now = DateTime.Now;
                DateTime dateTime11 = dateTime10.AddHours(now.Hour);
                now = DateTime.Now;
                DateTime timeOfDay = dateTime11.AddMinutes(now.Minute);
                // Same-day window: the row is kept when now is within start..end inclusive.
                // Example: a 09:00–17:00 window keeps it at 12:30 and drops it at 18:00.
                if (limitEnd >= limitStart)
                {
                  if (!(timeOfDay >= limitStart) || !(timeOfDay <= limitEnd))
                    continue;
                  result.Add(trHourRoom1);
                  continue;
                }
                // Window across midnight (end before start): the row is kept when now is at or
                // after start, or before start and at or before end. Example: a 22:00–06:00 window
                // keeps it at 23:30 and at 03:00 and drops it at 12:00.
                if ((!(timeOfDay >= limitStart) || !(timeOfDay > limitEnd)) && (!(timeOfDay < limitStart) || !(timeOfDay <= limitEnd)))
                  continue;
                result.Add(trHourRoom1);
                continue;
              }
            }
          }
          // Reached only by rows without an active limit or without both times; limited rows
          // always leave through continue above.
          result.Add(trHourRoom1);
        }
      }
      else
        result = hourRooms;
      return result;
    }

    /// <summary>
    /// 查询钟点房信息（相同空闲限制时间段判断） 临时
    /// </summary>
    /// <param name="trHourRoom">钟点房信息</param>
    /// <returns>返回操作结果</returns>
    public List<MELREVIO.Server.Models.Room.TRHourRoom> LS_SearchRHourRoom(MELREVIO.Server.Models.Room.TRHourRoom trHourRoom)
    {
      // Same filter as SearchRHourRoom but without session access. The template is passed to the
      // business layer as given, so no hotel code is added.
      List<MELREVIO.Server.Models.Room.TRHourRoom> hourRooms = BusinessDataAccessFacade.BusinessFacade.RHourRoomBusiness.SearchRHourRoom(trHourRoom);
      List<MELREVIO.Server.Models.Room.TRHourRoom> result;
      if (trHourRoom.LimitLogo == "1")
      {
        result = new List<MELREVIO.Server.Models.Room.TRHourRoom>();
        foreach (MELREVIO.Server.Models.Room.TRHourRoom trHourRoom1 in hourRooms)
        {
          if (trHourRoom1.LimitLogo == "1")
          {
            DateTime? startTime1 = trHourRoom1.StartTime;
            if (startTime1.HasValue)
            {
              DateTime? endTime1 = trHourRoom1.EndTime;
              if (endTime1.HasValue)
              {
                DateTime dateTime1 = Convert.ToDateTime("1900-01-01");
                DateTime? startTime2 = trHourRoom1.StartTime;
                DateTime dateTime2 = startTime2.GetValueOrDefault();
                DateTime dateTime3 = dateTime1.AddHours(dateTime2.Hour);
                startTime2 = trHourRoom1.StartTime;
                DateTime dateTime4 = startTime2.GetValueOrDefault();
                DateTime limitStart = dateTime3.AddMinutes(dateTime4.Minute);
                DateTime dateTime6 = Convert.ToDateTime("1900-01-01");
                DateTime? endTime2 = trHourRoom1.EndTime;
                DateTime dateTime7 = endTime2.GetValueOrDefault();
                DateTime dateTime8 = dateTime6.AddHours(dateTime7.Hour);
                endTime2 = trHourRoom1.EndTime;
                DateTime limitEnd = dateTime8.AddMinutes(endTime2.GetValueOrDefault().Minute);
                DateTime dateTime10 = Convert.ToDateTime("1900-01-01");
                DateTime now = DateTime.Now;
                DateTime dateTime11 = dateTime10.AddHours(now.Hour);
                now = DateTime.Now;
                DateTime timeOfDay = dateTime11.AddMinutes(now.Minute);
                if (limitEnd >= limitStart)
                {
                  if (!(timeOfDay >= limitStart) || !(timeOfDay <= limitEnd))
                    continue;
                  result.Add(trHourRoom1);
                  continue;
                }
                if ((!(timeOfDay >= limitStart) || !(timeOfDay > limitEnd)) && (!(timeOfDay < limitStart) || !(timeOfDay <= limitEnd)))
                  continue;
                result.Add(trHourRoom1);
                continue;
              }
            }
          }
          result.Add(trHourRoom1);
        }
      }
      else
        result = hourRooms;
      return result;
    }

    /// <summary>
    /// 更新钟点房信息
    /// </summary>
    /// <param name="trHourRoom">钟点房信息</param>
    /// <returns>返回操作结果</returns>
    public string UpdateRHourRoom(MELREVIO.Server.Models.Room.TRHourRoom trHourRoom)
    {
      string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
      trHourRoom.HotelCode = hotelCode;
      // ERROR2 when QueryRHourRoom finds any row for the incoming object. Otherwise the update's
      // result maps to SUCCESS or ERROR0.
      if (BusinessDataAccessFacade.BusinessFacade.RHourRoomBusiness.QueryRHourRoom(trHourRoom).Count <= 0)
        return BusinessDataAccessFacade.BusinessFacade.RHourRoomBusiness.UpdateRHourRoom(trHourRoom) ? MELREVIO.Server.Common.Constants.SUCCESS : MELREVIO.Server.Common.Constants.ERROR0;
      return MELREVIO.Server.Common.Constants.ERROR2;
    }

    /// <summary>
    /// 删除钟点房信息
    /// </summary>
    /// <param name="trHourRoom">钟点房信息</param>
    /// <returns>返回操作结果</returns>
    public string DeleteRHourRoom(MELREVIO.Server.Models.Room.TRHourRoom trHourRoom)
    {
      string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
      trHourRoom.HotelCode = hotelCode;
      // ERROR3 when no hourly room matches. Otherwise the room is deleted only when no current
      // order, history order or team of the hotel uses its ZCode as Standard; any such use gives
      // ERROR2.
      if (BusinessDataAccessFacade.BusinessFacade.RHourRoomBusiness.SearchRHourRoom(trHourRoom).Count > 0)
      {
        List<MELREVIO.Server.Models.User.TUOrder> list1 = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new MELREVIO.Server.Models.User.TUOrder()
        {
          Standard = trHourRoom.ZCode,
          Hotelcode = hotelCode
        });
        List<MELREVIO.Server.Models.User.TUHistoryOrder> list2 = BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.SearchUHistoryOrder(new MELREVIO.Server.Models.User.TUHistoryOrder()
        {
          Standard = trHourRoom.ZCode,
          Hotelcode = hotelCode
        });
        List<MELREVIO.Server.Models.User.TUTeam> list3 = BusinessDataAccessFacade.BusinessFacade.UTeamBusiness.SearchUTeam(new MELREVIO.Server.Models.User.TUTeam()
        {
          Hotelcode = hotelCode,
          Standard = trHourRoom.ZCode
        });
        return list1.Count<MELREVIO.Server.Models.User.TUOrder>() == 0 && list2.Count<MELREVIO.Server.Models.User.TUHistoryOrder>() == 0 && list3.Count<MELREVIO.Server.Models.User.TUTeam>() == 0 ? (BusinessDataAccessFacade.BusinessFacade.RHourRoomBusiness.DeleteRHourRoom(trHourRoom) ? MELREVIO.Server.Common.Constants.SUCCESS : MELREVIO.Server.Common.Constants.ERROR0) : MELREVIO.Server.Common.Constants.ERROR2;
      }
      return MELREVIO.Server.Common.Constants.ERROR3;
    }
    /// <summary>
    /// 保存钟点房价格
    /// </summary>
    /// <param name="trHourRoomPrices">钟点房价格信息</param>
    /// <returns>返回操作结果</returns>
    public string SaveRHourRoomPrice(List<MELREVIO.Server.Models.Room.TRHourRoomPrice> trHourRoomPrices)
    {
      string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
      // Items are handled in list order, each stamped with the hotel code and LastModTime. A new
      // row is saved unless a match exists, in which case ERROR2 returns at once and earlier items
      // stay saved. A row with an Id is updated only when exactly one row has that Id in the
      // hotel. Save and update results are not checked.
      foreach (MELREVIO.Server.Models.Room.TRHourRoomPrice trHourRoomPrice in trHourRoomPrices)
      {
        trHourRoomPrice.HotelCode = hotelCode;
        trHourRoomPrice.LastModTime = new DateTime?(DateTime.Now);
        if (!trHourRoomPrice.Id.HasValue)
        {
          if (BusinessDataAccessFacade.BusinessFacade.RHourRoomPriceBusiness.SearchRHourRoomPrice(trHourRoomPrice).Count <= 0)
            BusinessDataAccessFacade.BusinessFacade.RHourRoomPriceBusiness.SaveRHourRoomPrice(trHourRoomPrice);
          else
            return MELREVIO.Server.Common.Constants.ERROR2;
        }
        else if (BusinessDataAccessFacade.BusinessFacade.RHourRoomPriceBusiness.SearchRHourRoomPrice(new MELREVIO.Server.Models.Room.TRHourRoomPrice()
        {
          Id = trHourRoomPrice.Id,
          HotelCode = hotelCode
        }).Count == 1)
          BusinessDataAccessFacade.BusinessFacade.RHourRoomPriceBusiness.UpdateRHourRoomPrice(trHourRoomPrice);
      }
      return MELREVIO.Server.Common.Constants.SUCCESS;
    }
    /// <summary>
    /// 查询钟点房价格
    /// </summary>
    /// <param name="rHourRoomPrice">钟点房价格信息</param>
    /// <returns>返回操作结果</returns>
    public List<MELREVIO.Server.Models.Room.TRHourRoomPrice> SearchRHourRoomPrice(MELREVIO.Server.Models.Room.TRHourRoomPrice rHourRoomPrice)
    {
      string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
      rHourRoomPrice.HotelCode = hotelCode;
      List<MELREVIO.Server.Models.Room.TRHourRoomPrice> list = BusinessDataAccessFacade.BusinessFacade.RHourRoomPriceBusiness.SearchRHourRoomPrice(rHourRoomPrice);
      // Returns the business result unchanged, null included.
      return list != null ? list : (List<MELREVIO.Server.Models.Room.TRHourRoomPrice>) null;
    }
    /// <summary>
    /// 删除钟点房价格
    /// </summary>
    /// <param name="rHourRoomPrice">钟点房价格信息</param>
    /// <returns>返回操作结果</returns>
    public string DeleteRHourRoomPrice(MELREVIO.Server.Models.Room.TRHourRoomPrice rHourRoomPrice)
    {
      string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
      rHourRoomPrice.HotelCode = hotelCode;
      if (BusinessDataAccessFacade.BusinessFacade.RHourRoomPriceBusiness.SearchRHourRoomPrice(rHourRoomPrice).Count > 0)
        return BusinessDataAccessFacade.BusinessFacade.RHourRoomPriceBusiness.DeleteRHourRoomPrice(rHourRoomPrice) ? MELREVIO.Server.Common.Constants.SUCCESS : MELREVIO.Server.Common.Constants.ERROR0;
      return MELREVIO.Server.Common.Constants.ERROR3;
    }
    /// <summary>
    /// 查询特殊房信息（相同空闲限制时间段判断） 客户端使用
    /// </summary>
    /// <param name="rSpecialRoom">特殊房信息</param>
    /// <returns>返回操作结果</returns>
    public List<MELREVIO.Server.Models.Room.TRSpecialRoom> SearchRSpecialRoom(MELREVIO.Server.Models.Room.TRSpecialRoom rSpecialRoom)
    {
      // The database query uses a fresh template holding only the hotel code, so other fields of
      // rSpecialRoom do not filter. Only its LimitLogo matters here, choosing the time-of-day
      // filter explained in SearchRHourRoom.
      string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
      MELREVIO.Server.Models.Room.TRSpecialRoom trSpecialRoom = new MELREVIO.Server.Models.Room.TRSpecialRoom();
      if (string.IsNullOrWhiteSpace(rSpecialRoom.HotelCode))
      {
        rSpecialRoom.HotelCode = hotelCode;
        trSpecialRoom.HotelCode = hotelCode;
      }
      else
        trSpecialRoom.HotelCode = rSpecialRoom.HotelCode;
      List<MELREVIO.Server.Models.Room.TRSpecialRoom> specialRooms = BusinessDataAccessFacade.BusinessFacade.RSpecialRoomBusiness.SearchRSpecialRoom(trSpecialRoom);
      List<MELREVIO.Server.Models.Room.TRSpecialRoom> result;
      if (rSpecialRoom.LimitLogo == "1")
      {
        result = new List<MELREVIO.Server.Models.Room.TRSpecialRoom>();
        foreach (MELREVIO.Server.Models.Room.TRSpecialRoom trSpecialRoom1 in specialRooms)
        {
          if (trSpecialRoom1.LimitLogo == "1")
          {
            DateTime? startTime1 = trSpecialRoom1.StartTime;
            if (startTime1.HasValue)
            {
              DateTime? endTime1 = trSpecialRoom1.EndTime;
              if (endTime1.HasValue)
              {
                DateTime dateTime1 = Convert.ToDateTime("1900-01-01");
                DateTime? startTime2 = trSpecialRoom1.StartTime;
                DateTime dateTime2 = startTime2.GetValueOrDefault();
                DateTime dateTime3 = dateTime1.AddHours(dateTime2.Hour);
                startTime2 = trSpecialRoom1.StartTime;
                DateTime dateTime4 = startTime2.GetValueOrDefault();
                DateTime limitStart = dateTime3.AddMinutes(dateTime4.Minute);
                DateTime dateTime6 = Convert.ToDateTime("1900-01-01");
                DateTime? endTime2 = trSpecialRoom1.EndTime;
                DateTime dateTime7 = endTime2.GetValueOrDefault();
                DateTime dateTime8 = dateTime6.AddHours(dateTime7.Hour);
                endTime2 = trSpecialRoom1.EndTime;
                DateTime limitEnd = dateTime8.AddMinutes(endTime2.GetValueOrDefault().Minute);
                DateTime dateTime10 = Convert.ToDateTime("1900-01-01");
                DateTime now = DateTime.Now;
                DateTime dateTime11 = dateTime10.AddHours(now.Hour);
                now = DateTime.Now;
                DateTime timeOfDay = dateTime11.AddMinutes(now.Minute);
                if (limitEnd >= limitStart)
                {
                  if (!(timeOfDay >= limitStart) || !(timeOfDay <= limitEnd))
                    continue;
                  result.Add(trSpecialRoom1);
                  continue;
                }
                if ((!(timeOfDay >= limitStart) || !(timeOfDay > limitEnd)) && (!(timeOfDay < limitStart) || !(timeOfDay <= limitEnd)))
                  continue;
                result.Add(trSpecialRoom1);
                continue;
              }
            }
          }
          result.Add(trSpecialRoom1);
        }
      }
      else
        result = specialRooms;
      return result;
    }

    /// <summary>
    /// 查询特殊房信息（相同空闲限制时间段判断） (临时)
    /// </summary>
    /// <param name="rSpecialRoom">特殊房信息</param>
    /// <returns>返回操作结果</returns>
    public List<MELREVIO.Server.Models.Room.TRSpecialRoom> LS_SearchRSpecialRoom(MELREVIO.Server.Models.Room.TRSpecialRoom rSpecialRoom)
    {
      // The template is empty, so special rooms of every hotel are fetched before the same
      // time-of-day filter is applied.
      MELREVIO.Server.Models.Room.TRSpecialRoom trSpecialRoom = new MELREVIO.Server.Models.Room.TRSpecialRoom();
      List<MELREVIO.Server.Models.Room.TRSpecialRoom> specialRooms = BusinessDataAccessFacade.BusinessFacade.RSpecialRoomBusiness.SearchRSpecialRoom(trSpecialRoom);
      List<MELREVIO.Server.Models.Room.TRSpecialRoom> result;
      if (rSpecialRoom.LimitLogo == "1")
      {
        result = new List<MELREVIO.Server.Models.Room.TRSpecialRoom>();
        foreach (MELREVIO.Server.Models.Room.TRSpecialRoom trSpecialRoom1 in specialRooms)
        {
          if (trSpecialRoom1.LimitLogo == "1")
          {
            DateTime? startTime1 = trSpecialRoom1.StartTime;
            if (startTime1.HasValue)
            {
              DateTime? endTime1 = trSpecialRoom1.EndTime;
              if (endTime1.HasValue)
              {
                DateTime dateTime1 = Convert.ToDateTime("1900-01-01");
                DateTime? startTime2 = trSpecialRoom1.StartTime;
                DateTime dateTime2 = startTime2.GetValueOrDefault();
                DateTime dateTime3 = dateTime1.AddHours(dateTime2.Hour);
                startTime2 = trSpecialRoom1.StartTime;
                DateTime dateTime4 = startTime2.GetValueOrDefault();
                DateTime limitStart = dateTime3.AddMinutes(dateTime4.Minute);
                DateTime dateTime6 = Convert.ToDateTime("1900-01-01");
                DateTime? endTime2 = trSpecialRoom1.EndTime;
                DateTime dateTime7 = endTime2.GetValueOrDefault();
                DateTime dateTime8 = dateTime6.AddHours(dateTime7.Hour);
                endTime2 = trSpecialRoom1.EndTime;
                DateTime limitEnd = dateTime8.AddMinutes(endTime2.GetValueOrDefault().Minute);
                DateTime dateTime10 = Convert.ToDateTime("1900-01-01");
                DateTime now = DateTime.Now;
                DateTime dateTime11 = dateTime10.AddHours(now.Hour);
                now = DateTime.Now;
                DateTime timeOfDay = dateTime11.AddMinutes(now.Minute);
                if (limitEnd >= limitStart)
                {
                  if (!(timeOfDay >= limitStart) || !(timeOfDay <= limitEnd))
                    continue;
                  result.Add(trSpecialRoom1);
                  continue;
                }
                if ((!(timeOfDay >= limitStart) || !(timeOfDay > limitEnd)) && (!(timeOfDay < limitStart) || !(timeOfDay <= limitEnd)))
                  continue;
                result.Add(trSpecialRoom1);
                continue;
              }
            }
          }
          result.Add(trSpecialRoom1);
        }
      }
      else
        result = specialRooms;
      return result;
    }

    /// <summary>
    /// 删除特殊房信息
    /// </summary>
    /// <param name="rSpecialRoom">特殊房信息</param>
    /// <returns>返回操作结果</returns>
    public string DeleteRSpecialRoom(MELREVIO.Server.Models.Room.TRSpecialRoom rSpecialRoom)
    {
      string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
      rSpecialRoom.HotelCode = hotelCode;
      // Same rules as DeleteRHourRoom, keyed on PlanCode: ERROR3 when nothing matches, ERROR2 when
      // an order, history order or team uses the code as Standard.
      if (BusinessDataAccessFacade.BusinessFacade.RSpecialRoomBusiness.SearchRSpecialRoom(rSpecialRoom).Count > 0)
      {
        List<MELREVIO.Server.Models.User.TUOrder> list1 = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new MELREVIO.Server.Models.User.TUOrder()
        {
          Standard = rSpecialRoom.PlanCode,
          Hotelcode = hotelCode
        });
        List<MELREVIO.Server.Models.User.TUHistoryOrder> list2 = BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.SearchUHistoryOrder(new MELREVIO.Server.Models.User.TUHistoryOrder()
        {
          Standard = rSpecialRoom.PlanCode,
          Hotelcode = hotelCode
        });
        List<MELREVIO.Server.Models.User.TUTeam> list3 = BusinessDataAccessFacade.BusinessFacade.UTeamBusiness.SearchUTeam(new MELREVIO.Server.Models.User.TUTeam()
        {
          Hotelcode = hotelCode,
          Standard = rSpecialRoom.PlanCode
        });
        return list1.Count<MELREVIO.Server.Models.User.TUOrder>() == 0 && list2.Count<MELREVIO.Server.Models.User.TUHistoryOrder>() == 0 && list3.Count<MELREVIO.Server.Models.User.TUTeam>() == 0 ? (BusinessDataAccessFacade.BusinessFacade.RSpecialRoomBusiness.DeleteRSpecialRoom(rSpecialRoom) ? MELREVIO.Server.Common.Constants.SUCCESS : MELREVIO.Server.Common.Constants.ERROR0) : MELREVIO.Server.Common.Constants.ERROR2;
      }
      return MELREVIO.Server.Common.Constants.ERROR3;
    }
    /// <summary>
    /// 更新特殊房信息
    /// </summary>
    /// <param name="rSpecialRoom">特殊房信息</param>
    /// <returns>返回操作结果</returns>
    public string UpdateRSpecialRoom(MELREVIO.Server.Models.Room.TRSpecialRoom rSpecialRoom)
    {
      string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
      rSpecialRoom.HotelCode = hotelCode;
      // QueryRSpecialRoom finding any row for the incoming object blocks the update with ERROR2.
      // SaveRSpecialRoom applies the same check before inserting.
      if (BusinessDataAccessFacade.BusinessFacade.RSpecialRoomBusiness.QueryRSpecialRoom(rSpecialRoom).Count <= 0)
        return BusinessDataAccessFacade.BusinessFacade.RSpecialRoomBusiness.UpdateRSpecialRoom(rSpecialRoom) ? MELREVIO.Server.Common.Constants.SUCCESS : MELREVIO.Server.Common.Constants.ERROR0;
      return MELREVIO.Server.Common.Constants.ERROR2;
    }
    /// <summary>
    /// 保存特殊房记录
    /// </summary>
    /// <param name="rSpecialRoom">特殊房信息</param>
    /// <returns>返回操作结果</returns>
    public string SaveRSpecialRoom(MELREVIO.Server.Models.Room.TRSpecialRoom rSpecialRoom)
    {
      string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
      rSpecialRoom.HotelCode = hotelCode;
      if (BusinessDataAccessFacade.BusinessFacade.RSpecialRoomBusiness.QueryRSpecialRoom(rSpecialRoom).Count <= 0)
        return BusinessDataAccessFacade.BusinessFacade.RSpecialRoomBusiness.SaveRSpecialRoom(rSpecialRoom) ? MELREVIO.Server.Common.Constants.SUCCESS : MELREVIO.Server.Common.Constants.ERROR0;
      return MELREVIO.Server.Common.Constants.ERROR2;
    }
    /// <summary>
    /// 查询特殊房价格信息
    /// </summary>
    /// <param name="rSpecialRoomPrice">特殊房价格信息</param>
    /// <returns>返回操作结果</returns>
    public List<MELREVIO.Server.Models.Room.TRSpecialRoomPrice> SearchRSpecialRoomPrice(MELREVIO.Server.Models.Room.TRSpecialRoomPrice rSpecialRoomPrice)
    {
      string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
      rSpecialRoomPrice.HotelCode = hotelCode;
      List<MELREVIO.Server.Models.Room.TRSpecialRoomPrice> list = BusinessDataAccessFacade.BusinessFacade.RSpecialRoomPriceBusiness.SearchRSpecialRoomPrice(rSpecialRoomPrice);
      return list != null ? list : (List<MELREVIO.Server.Models.Room.TRSpecialRoomPrice>) null;
    }
    /// <summary>
    /// 删除特殊房价格信息
    /// </summary>
    /// <param name="rSpecialRoomPrice">特殊房价格信息</param>
    /// <returns>返回操作结果</returns>
    public string DeleteRSpecialRoomPrice(MELREVIO.Server.Models.Room.TRSpecialRoomPrice rSpecialRoomPrice)
    {
      string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
      rSpecialRoomPrice.HotelCode = hotelCode;
      if (BusinessDataAccessFacade.BusinessFacade.RSpecialRoomPriceBusiness.SearchRSpecialRoomPrice(rSpecialRoomPrice).Count > 0)
        return BusinessDataAccessFacade.BusinessFacade.RSpecialRoomPriceBusiness.DeleteRSpecialRoomPrice(rSpecialRoomPrice) ? MELREVIO.Server.Common.Constants.SUCCESS : MELREVIO.Server.Common.Constants.ERROR0;
      return MELREVIO.Server.Common.Constants.ERROR3;
    }

    /// <summary>
    /// 保存特殊房价格信息
    /// </summary>
    /// <param name="trHourRoomPrices">特殊房价格信息</param>
    /// <returns>返回操作结果</returns>
    public string SaveRSpecialRoomPrice(List<MELREVIO.Server.Models.Room.TRSpecialRoomPrice> trHourRoomPrices)
    {
      string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
      // Same per-item rules as SaveRHourRoomPrice. A duplicate new row returns ERROR2 at once, and
      // rows saved before it stay saved.
      foreach (MELREVIO.Server.Models.Room.TRSpecialRoomPrice trHourRoomPrice in trHourRoomPrices)
      {
        trHourRoomPrice.HotelCode = hotelCode;
        trHourRoomPrice.LastModTime = new DateTime?(DateTime.Now);
        if (!trHourRoomPrice.Id.HasValue)
        {
          if (BusinessDataAccessFacade.BusinessFacade.RSpecialRoomPriceBusiness.SearchRSpecialRoomPrice(trHourRoomPrice).Count <= 0)
            BusinessDataAccessFacade.BusinessFacade.RSpecialRoomPriceBusiness.SaveRSpecialRoomPrice(trHourRoomPrice);
          else
            return MELREVIO.Server.Common.Constants.ERROR2;
        }
        else if (BusinessDataAccessFacade.BusinessFacade.RSpecialRoomPriceBusiness.SearchRSpecialRoomPrice(new MELREVIO.Server.Models.Room.TRSpecialRoomPrice()
        {
          Id = trHourRoomPrice.Id,
          HotelCode = hotelCode
        }).Count == 1)
          BusinessDataAccessFacade.BusinessFacade.RSpecialRoomPriceBusiness.UpdateRSpecialRoomPrice(trHourRoomPrice);
      }
      return MELREVIO.Server.Common.Constants.SUCCESS;
    }
    /// <summary>
    /// 查询客房在住信息
    /// </summary>
    /// <param name="rRoom">客房信息</param>
    /// <returns>返回操作结果</returns>
    public IList<Hashtable> QueryRoomOrder(MELREVIO.Server.Models.Room.TRRoom rRoom)
    {
      // Builds the room-status board. The room rows from QueryRoomOrder are each given a
      // reservation flag, an order-type label, an occupancy state, a balance level, and standard
      // and market labels. Any exception is logged and the rows finished so far are returned
      // instead of throwing.
      string str1 = rRoom.HotelCode;
      if (string.IsNullOrEmpty(str1))
        str1 = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
      rRoom.HotelCode = str1;
      List<Hashtable> list = new List<Hashtable>();
      try
      {
        MELREVIO.Server.Models.Hotel.THSysConstant thSysConstant = new MELREVIO.Server.Models.Hotel.THSysConstant()
        {
          Code = MELREVIO.Server.Common.Constants.QJCY,
          HotelCode = str1,
          Type = MELREVIO.Server.Common.Constants.CONSTANT_TYPE_0
        };
        string str2 = "";
        // The balance threshold is the FirstValue of the QJCY constant of type CONSTANT_TYPE_0 for
        // this hotel. When no such constant exists it stays "", and Convert.ToDecimal("") throws
        // FormatException at the first non-negative balance, which ends the loop through the
        // catch.
        List<MELREVIO.Server.Models.Hotel.THSysConstant> thSysConstantList = BusinessDataAccessFacade.BusinessFacade.HSysConstantBusiness.SearchHSysConstant(thSysConstant);
        if (thSysConstantList != null && thSysConstantList.Count > 0)
          str2 = thSysConstantList[0].FirstValue;
        IList<Hashtable> roomStatusDetailInfo = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.QueryRoomOrder(rRoom);
        IList<Hashtable> hashtableList = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.SearchUReserveRoom_day(new MELREVIO.Server.Models.User.TUReserveRoom()
        {
          Hotelcode = str1
        });
        // Reserve-room rows are indexed by room_code, and the first row for a code wins. A room
        // found in this index gets yyd = "1".
        Hashtable hashtable1 = new Hashtable();
        foreach (Hashtable hashtable2 in (IEnumerable<Hashtable>) hashtableList)
        {
          if (!hashtable1.ContainsKey(hashtable2["room_code"]))
            hashtable1.Add(hashtable2["room_code"], hashtable2);
        }
        // Shared balances per relation code are fetched once per call and used for rows with
        // group_mark "1".
        IList<Hashtable> lianFangBalance = this.GetLianFangBalance(str1);
        if (roomStatusDetailInfo != null && roomStatusDetailInfo.Count > 0)
        {
          foreach (Hashtable roomlist in (IEnumerable<Hashtable>) roomStatusDetailInfo)
          {
            if (hashtable1.ContainsKey(roomlist["room_code"]))
              roomlist["yyd"] = "1";
            if (roomlist["order_no"] != null)
            {
              // Order type "6" becomes an online or offline credit-stay label depending on whether
              // third_order_no equals order_no. third_order_no must be present, or ToString
              // throws.
              if (roomlist["order_type"] != null && roomlist["order_type"].ToString() == "6")
              {
                if (roomlist["third_order_no"].ToString() == roomlist["order_no"].ToString())
                  roomlist["order_type"] = "线上信用住";
                else
                  roomlist["order_type"] = "线下信用住";
              }
              // order_source values 4, 2 and 3 overwrite order_type with channel labels, and
              // source 2 combined with order type 7 gets a label of its own. These checks run
              // after the type-6 mapping, so a source label replaces it.
              if (roomlist["order_source"] != null && roomlist["order_source"].ToString() == "4")
                roomlist["order_type"] = "去哪儿";
              if (roomlist["order_source"] != null && roomlist["order_source"].ToString() == "2")
              {
                if (roomlist["order_type"] != null && roomlist["order_type"].ToString() == "7")
                  roomlist["order_type"] = "携程闪住";
                else
                  roomlist["order_type"] = "携程";
              }
              if (roomlist["order_source"] != null && roomlist["order_source"].ToString() == "3")
                roomlist["order_type"] = "艺龙";
              // Rows with an order: a group_mark other than "0" gives FTBZ2 for "1" and FTBZ1
              // otherwise. Without a group mark, sex "1" or "2" gives FTBZ4 or FTBZ5.
              if (roomlist["group_mark"] != null && !roomlist["group_mark"].Equals("0"))
              {
                if (roomlist["group_mark"].ToString().Equals("1"))
                  roomlist["state"] = MELREVIO.Server.Common.Constants.FTBZ2;
                else
                  roomlist["state"] = MELREVIO.Server.Common.Constants.FTBZ1;
              }
              else if (roomlist["sex"] != null)
              {
                if (roomlist["sex"].ToString().Equals("1"))
                  roomlist["state"] = MELREVIO.Server.Common.Constants.FTBZ4;
                else if (roomlist["sex"].ToString().Equals("2"))
                  roomlist["state"] = MELREVIO.Server.Common.Constants.FTBZ5;
              }
            }
            else if (roomlist["room_state_code"] != null)
            {
              // Rows without an order take their state from room_state_code: OO gives FTBZ6, VD
              // gives FTBZ8, and VC gives FTBZ7 when lock_room is "1", else FTBZ10. Other codes
              // leave state untouched.
              if (roomlist["room_state_code"].Equals(MELREVIO.Server.Common.Constants.OO))
                roomlist["state"] = MELREVIO.Server.Common.Constants.FTBZ6;
              else if (roomlist["room_state_code"].Equals(MELREVIO.Server.Common.Constants.VD))
                roomlist["state"] = MELREVIO.Server.Common.Constants.FTBZ8;
              else if (roomlist["room_state_code"].Equals(MELREVIO.Server.Common.Constants.VC))
              {
                if (Convert.ToString(roomlist["lock_room"]).Equals("1"))
                  roomlist["state"] = MELREVIO.Server.Common.Constants.FTBZ7;
                else
                  roomlist["state"] = MELREVIO.Server.Common.Constants.FTBZ10;
              }
            }
            if (roomlist["group_mark"] != null && "1".Equals(roomlist["group_mark"].ToString()))
            {
              // A row with group_mark "1" takes its balance from the shared relation-code balance
              // instead of its own. SingleOrDefault throws when two balance rows share a
              // rela_code.
              Hashtable hashtable2 = lianFangBalance.Where<Hashtable>(cc => cc["rela_code"].ToString() == roomlist["rela_code"].ToString()).SingleOrDefault<Hashtable>();
              if (hashtable2 != null && hashtable2["yue"] != null)
              {
                // Balance levels: below 0 is YEZT3, below the threshold YEZT2, otherwise YEZT1.
                // Example with threshold 100: a balance of -5 gives YEZT3, 50 gives YEZT2 and 100
                // gives YEZT1.
                if (Convert.ToDecimal(hashtable2["yue"]) < 0M)
                  roomlist["yu_e"] = MELREVIO.Server.Common.Constants.YEZT3;
                else if (Convert.ToDecimal(hashtable2["yue"]) < Convert.ToDecimal(str2))
                  roomlist["yu_e"] = MELREVIO.Server.Common.Constants.YEZT2;
                else
                  roomlist["yu_e"] = MELREVIO.Server.Common.Constants.YEZT1;
              }
            }
            else if (roomlist["yu_e"] != null)
            {
              if (Convert.ToDecimal(roomlist["yu_e"]) < 0M)
                roomlist["yu_e"] = MELREVIO.Server.Common.Constants.YEZT3;
              else if (Convert.ToDecimal(roomlist["yu_e"]) < Convert.ToDecimal(str2))
                roomlist["yu_e"] = MELREVIO.Server.Common.Constants.YEZT2;
              else
                roomlist["yu_e"] = MELREVIO.Server.Common.Constants.YEZT1;
            }
            // standard_type values 1–3 and market_type values 1–4 are replaced with their display
            // constants. Other values pass through unchanged.
            if (roomlist["standard_type"] != null)
            {
              if (roomlist["standard_type"].ToString().Equals("1"))
                roomlist["standard_type"] = MELREVIO.Server.Common.Constants.RZBZLX1;
              else if (roomlist["standard_type"].ToString().Equals("2"))
                roomlist["standard_type"] = MELREVIO.Server.Common.Constants.RZBZLX2;
              else if (roomlist["standard_type"].ToString().Equals("3"))
                roomlist["standard_type"] = MELREVIO.Server.Common.Constants.RZBZLX3;
            }
            if (roomlist["market_type"] != null)
            {
              if (roomlist["market_type"].ToString().Equals("1"))
                roomlist["market_type"] = MELREVIO.Server.Common.Constants.RZSCFL1;
              else if (roomlist["market_type"].ToString().Equals("2"))
                roomlist["market_type"] = MELREVIO.Server.Common.Constants.RZSCFL2;
              else if (roomlist["market_type"].ToString().Equals("3"))
                roomlist["market_type"] = MELREVIO.Server.Common.Constants.RZSCFL3;
              else if (roomlist["market_type"].ToString().Equals("4"))
                roomlist["market_type"] = MELREVIO.Server.Common.Constants.RZSCFL4;
            }
            list.Add(roomlist);
          }
        }
      }
      catch (Exception ex)
      {
        this.log.Error(ex.Message, ex);
      }
      return (IList<Hashtable>) list;
    }
    /// <summary>
    /// 查询客房在住信息详细
    /// </summary>
    /// <param name="rRoom">客房信息</param>
    /// <returns>返回操作结果</returns>
    public IList<Hashtable> QueryRoomOrderInfo(MELREVIO.Server.Models.Room.TRRoom rRoom)
    {
      try
      {
        List<Hashtable> retList = new List<Hashtable>();
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rRoom.HotelCode = hotelCode;
        IList<Hashtable> roomStatusDetailInfo = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.QueryRoomOrderInfo(rRoom);
        // The threshold constant is queried by code "QJ-CY" alone, without a hotel code. With
        // several rows the last FirstValue wins; with none it stays "".
        MELREVIO.Server.Models.Hotel.THSysConstant thSysConstant = new MELREVIO.Server.Models.Hotel.THSysConstant()
        {
          Code = "QJ-CY"
        };
        string str1 = "";
        foreach (MELREVIO.Server.Models.Hotel.THSysConstant thSysConstant1 in BusinessDataAccessFacade.BusinessFacade.HSysConstantBusiness.SearchHSysConstant(thSysConstant))
          str1 = thSysConstant1.FirstValue;
        foreach (Hashtable rooms in (IEnumerable<Hashtable>) roomStatusDetailInfo)
        {
          // When together is empty it is built from the TUTogether rows of rRoom.OrderNo: the
          // count plus 人, then the names joined by 、 in parentheses, with the trailing separator
          // cut off by Substring. Example: companions A and B give "2人(A、B)"; none gives "0人".
          if (rooms["together"] == null || "".Equals(rooms["together"]))
          {
            string str2 = "";
            List<MELREVIO.Server.Models.User.TUTogether> list = BusinessDataAccessFacade.BusinessFacade.UTogetherBusiness.SearchUTogether(new MELREVIO.Server.Models.User.TUTogether()
            {
              CheckInNo = rRoom.OrderNo
            });
            str2 = str2 + list.Count + "人";
            if (list.Count > 0)
            {
              str2 += "(";
              foreach (MELREVIO.Server.Models.User.TUTogether tuTogether in list)
              {
                str2 += tuTogether.Name;
                str2 += "、";
              }
              str2 = str2.Substring(0, str2.Length - 1);
              str2 += ")";
            }
            rooms["together"] = str2;
          }
          // yu_e_state uses the same three balance levels as QueryRoomOrder, against this method's
          // threshold.
          if (rooms["yu_e_state"] != null)
          {
            if (Convert.ToDecimal(rooms["yu_e_state"]) < 0M)
              rooms["yu_e_state"] = MELREVIO.Server.Common.Constants.YEZT3;
            else if (Convert.ToDecimal(rooms["yu_e_state"]) < Convert.ToDecimal(str1))
              rooms["yu_e_state"] = MELREVIO.Server.Common.Constants.YEZT2;
            else
              rooms["yu_e_state"] = MELREVIO.Server.Common.Constants.YEZT1;
          }
          // sex 1 maps to FTBZ4, 2 to FTBZ5, and anything else to FTBZ14. A null sex throws on
          // ToString.
          if (rooms["sex"].ToString().Equals("1"))
            rooms["sex"] = MELREVIO.Server.Common.Constants.FTBZ4;
          else if (rooms["sex"].ToString().Equals("2"))
            rooms["sex"] = MELREVIO.Server.Common.Constants.FTBZ5;
          else
            rooms["sex"] = MELREVIO.Server.Common.Constants.FTBZ14;
          if (rooms["market_type"] != null)
          {
            if (rooms["market_type"].ToString().Equals("1"))
              rooms["market_type"] = MELREVIO.Server.Common.Constants.RZSCFL1;
            else if (rooms["market_type"].ToString().Equals("2"))
              rooms["market_type"] = MELREVIO.Server.Common.Constants.RZSCFL2;
            else if (rooms["market_type"].ToString().Equals("3"))
              rooms["market_type"] = MELREVIO.Server.Common.Constants.RZSCFL3;
            else if (rooms["market_type"].ToString().Equals("4"))
              rooms["market_type"] = MELREVIO.Server.Common.Constants.RZSCFL4;
          }
          // Only OO, VC and VD set state here. Unlike QueryRoomOrder, VC always gives FTBZ10
          // regardless of lock_room.
          if (rooms["room_state_code"] != null)
          {
            if (rooms["room_state_code"].Equals(MELREVIO.Server.Common.Constants.OO))
              rooms["state"] = MELREVIO.Server.Common.Constants.FTBZ6;
            else if (rooms["room_state_code"].Equals(MELREVIO.Server.Common.Constants.VC))
              rooms["state"] = MELREVIO.Server.Common.Constants.FTBZ10;
            else if (rooms["room_state_code"].Equals(MELREVIO.Server.Common.Constants.VD))
              rooms["state"] = MELREVIO.Server.Common.Constants.FTBZ8;
          }
          float num2 = 0.0f;
          // The auto-charging bean and account are fetched inside the loop, once per row, always
          // for rRoom.OrderNo.
          IAutoChargingService objectFrist = SpringContextHolder<IAutoChargingService>.GetObject("AutoChargingService");
          string orderNo = rRoom.OrderNo;
          string hotelCode1 = hotelCode;
          THAccounts autoChargingAccount = objectFrist.GetAutoChargingAccount(orderNo, hotelCode1);
          if (autoChargingAccount != null)
            num2 = (num2 + autoChargingAccount.Money).Value;
          // A pending auto-charge is added to ff and subtracted from yu_e, rounded to two
          // decimals, and sr = xf + ff. Example: xf 300, ff 100, yu_e 500 and an auto-charge of 50
          // give ff 150, yu_e 450 and sr 450.
          if (rooms["xf"] == null)
            rooms["xf"] = 0;
          if (rooms["ff"] == null)
            rooms["ff"] = num2;
          else
            rooms["ff"] = (Convert.ToSingle(rooms["ff"]) + num2);
          rooms["yu_e"] = System.Math.Round((double) (Convert.ToSingle(rooms["yu_e"]) - num2), 2);
          rooms["sr"] = (Convert.ToDecimal(rooms["xf"]) + Convert.ToDecimal(rooms["ff"]));
          retList.Add(rooms);
        }
        return (IList<Hashtable>) retList;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 查询客房在预订信息
    /// </summary>
    /// <param name="rRoom">客房信息</param>
    /// <returns>返回操作结果</returns>
    public IList<Hashtable> QueryRoomReserveInfo(MELREVIO.Server.Models.Room.TRRoom rRoom)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rRoom.HotelCode = hotelCode;
        return BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.QueryRoomReserveInfo(rRoom);
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }

    private IList<Hashtable> GetLianFangBalance(string hotelCode)
    {
      return BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.GetLianFangBalance(hotelCode);
    }

    /// <summary>
    /// 查询房间状态记录
    /// </summary>
    /// <param name="rRoomStateLog">房间状态记录</param>
    /// <returns>返回操作结果</returns>
    public Page<TRRoomStateLog> SearchRRoomStateLogPage(TRRoomStateLog rRoomStateLog, PageUtil pageUtil)
    {
      try
      {
        if (string.IsNullOrEmpty(rRoomStateLog.HotelCode))
          rRoomStateLog.HotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        IList<TRRoomStateLog> ret = BusinessDataAccessFacade.BusinessFacade.RRoomStateLogBusiness.SearchRRoomStateLogPage(rRoomStateLog, pageUtil);
        // A second, unpaged run supplies the total count. A null pageUtil returns every row.
        if (pageUtil != null)
          pageUtil.setTotalCount(BusinessDataAccessFacade.BusinessFacade.RRoomStateLogBusiness.SearchRRoomStateLogPage(rRoomStateLog, (PageUtil) null).Count);
        return new Page<TRRoomStateLog>()
        {
          List = ret,
          pageUtil = pageUtil
        };
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 查询房间状态记录 
    /// </summary>
    /// <param name="rRoomStateLog">房间状态记录</param>
    /// <returns>返回操作结果</returns>
    public List<TRRoomStateLog> SearchRRoomStateLog(TRRoomStateLog rRoomStateLog)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rRoomStateLog.HotelCode = hotelCode;
        return BusinessDataAccessFacade.BusinessFacade.RRoomStateLogBusiness.SearchRRoomStateLog(rRoomStateLog);
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 查询房间状态记录
    /// </summary>
    /// <param name="rRoomStateLog">房间状态记录</param>
    /// <returns>返回操作结果</returns>
    public IList<Hashtable> QueryRRoomStateLog(TRRoomStateLog rRoomStateLog)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rRoomStateLog.HotelCode = hotelCode;
        return BusinessDataAccessFacade.BusinessFacade.RRoomStateLogBusiness.QueryRRoomStateLog(rRoomStateLog);
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 删除房间状态记录
    /// </summary>
    /// <param name="rRoomStateLog">房间状态记录</param>
    /// <returns>返回操作结果</returns>
    public string DeleteRRoomStateLog(TRRoomStateLog rRoomStateLog)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rRoomStateLog.HotelCode = hotelCode;
        return BusinessDataAccessFacade.BusinessFacade.RRoomStateLogBusiness.DeleteRRoomStateLog(rRoomStateLog) ? MELREVIO.Server.Common.Constants.SUCCESS : MELREVIO.Server.Common.Constants.ERROR0;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 更新房间状态记录
    /// </summary>
    /// <param name="rRoomStateLog">房间状态记录</param>
    /// <returns>返回操作结果</returns>
    public string UpdateRRoomStateLog(TRRoomStateLog rRoomStateLog)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rRoomStateLog.HotelCode = hotelCode;
        return BusinessDataAccessFacade.BusinessFacade.RRoomStateLogBusiness.UpdateRRoomStateLog(rRoomStateLog) ? MELREVIO.Server.Common.Constants.SUCCESS : MELREVIO.Server.Common.Constants.ERROR0;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 添加房间状态记录
    /// </summary>
    /// <param name="rRoomStateLog">房间状态记录</param>
    /// <returns>返回操作结果</returns>
    public string SaveRRoomStateLog(TRRoomStateLog rRoomStateLog)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rRoomStateLog.HotelCode = hotelCode;
        return BusinessDataAccessFacade.BusinessFacade.RRoomStateLogBusiness.SaveRRoomStateLog(rRoomStateLog) ? MELREVIO.Server.Common.Constants.SUCCESS : MELREVIO.Server.Common.Constants.ERROR0;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 获取房间设备故障记录
    /// </summary>
    /// <param name="rAnomaly">房间设备故障信息</param>
    /// <returns>返回操作结果</returns>
    public List<MELREVIO.Server.Models.Room.TRAnomaly> SearchRAnomaly(MELREVIO.Server.Models.Room.TRAnomaly rAnomaly)
    {
      try
      {
        // A blank hotel code falls back to the session user's. An explicit code is kept.
        if (string.IsNullOrWhiteSpace(rAnomaly.HotelCode))
        {
          string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
          rAnomaly.HotelCode = hotelCode;
        }
        return BusinessDataAccessFacade.BusinessFacade.RAnomalyBusiness.SearchRAnomaly(rAnomaly);
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 查询房间设备故障记录列表
    /// </summary>
    /// <param name="rAnomaly">房间设备故障信息</param>
    /// <returns>返回操作结果</returns>
    public IList<Hashtable> QueryRAnomaly(MELREVIO.Server.Models.Room.TRAnomaly rAnomaly)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rAnomaly.HotelCode = hotelCode;
        return BusinessDataAccessFacade.BusinessFacade.RAnomalyBusiness.QueryRAnomaly(rAnomaly);
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 添加房间设备故障记录
    /// </summary>
    /// <param name="rAnomaly">房间设备故障信息</param>
    /// <returns>返回操作结果</returns>
    public long SaveRAnomaly(MELREVIO.Server.Models.Room.TRAnomaly rAnomaly)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rAnomaly.HotelCode = hotelCode;
        // The save returns a number; any value above -1 counts as success. That same number is
        // returned to the caller in both cases.
        long num = BusinessDataAccessFacade.BusinessFacade.RAnomalyBusiness.SaveRAnomaly(rAnomaly);
        if (num > -1L)
        {
          // The check-in log is written first (see SaveBusinessAnomaly). Anomalies of type YDHF
          // and YDFJ then each enqueue an entry on the "CreateSmsQueue" bean, with type 8 or 9
          // respectively.
          this.SaveBusinessAnomaly(rAnomaly, hotelCode);
          if (rAnomaly.AnomalyTypeCode.Equals(MELREVIO.Server.Common.Constants.YDHF))
          {
            ICreateQueueServcie objectFrist = SpringContextHolder<ICreateQueueServcie>.GetObject("CreateSmsQueue");
            int logType = 8;
            objectFrist.CreateAnomalyQueue(rAnomaly, logType);
          }
          if (rAnomaly.AnomalyTypeCode.Equals(MELREVIO.Server.Common.Constants.YDFJ))
          {
            ICreateQueueServcie objectFrist = SpringContextHolder<ICreateQueueServcie>.GetObject("CreateSmsQueue");
            int anomalyType = 9;
            objectFrist.CreateAnomalyQueue(rAnomaly, anomalyType);
          }
          string qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel()
          {
            HotelCode = hotelCode
          }).First<THHotel>().QlyHotelCode;
          if (!string.IsNullOrEmpty(qlyHotelCode))
          {
            // Anomalies matching the saved object are read again to get the Ids for the WeiXiuJiLu
            // action "1" upload records.
            List<MELREVIO.Server.Models.Room.TRAnomaly> list = BusinessDataAccessFacade.BusinessFacade.RAnomalyBusiness.SearchRAnomaly(rAnomaly);
            foreach (MELREVIO.Server.Models.Room.TRAnomaly trAnomaly in list)
            {
              THXmlUpdown hXmlUpdown = new THXmlUpdown()
              {
                Hotelcode = hotelCode,
                QlyHotelcode = qlyHotelCode
              };
              this.SaveHXmlUpdown(hXmlUpdown, BusinessType.WeiXiuJiLu, "1", trAnomaly.Id.ToString(), string.Empty, string.Empty, string.Empty);
            }
          }
          return num;
        }
        return num;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 更新房间设备故障记录
    /// </summary>
    /// <param name="rAnomaly">房间设备故障信息</param>
    /// <returns>返回操作结果</returns>
    public string UpdateRAnomaly(MELREVIO.Server.Models.Room.TRAnomaly rAnomaly)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rAnomaly.HotelCode = hotelCode;
        MELREVIO.Server.Models.Room.TRRoom trRoom = new MELREVIO.Server.Models.Room.TRRoom()
        {
          HotelCode = hotelCode,
          RoomNo = rAnomaly.NewRoom
        };
        List<MELREVIO.Server.Models.Room.TRRoom> list1 = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(trRoom);
        if (list1.Count < 0)
          return MELREVIO.Server.Common.Constants.ERROR2;
        // When exactly one room in the hotel has RoomNo equal to NewRoom and its RoomStateCode
        // differs from FTBZ10, the update is refused with ERROR2. Zero or several matching rooms
        // do not block it.
        if (list1.Count == 1 && list1[0].RoomStateCode != MELREVIO.Server.Common.Constants.FTBZ10)
          return MELREVIO.Server.Common.Constants.ERROR2;
        if (BusinessDataAccessFacade.BusinessFacade.RAnomalyBusiness.UpdateRAnomaly(rAnomaly))
        {
          List<MELREVIO.Server.Models.Room.TRAnomaly> list2 = BusinessDataAccessFacade.BusinessFacade.RAnomalyBusiness.SearchRAnomaly(rAnomaly);
          string qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel()
          {
            HotelCode = hotelCode
          }).First<THHotel>().QlyHotelCode;
          // SaveBusinessAnomaly logs the change after the update succeeds, and the upload records
          // for the re-read anomalies use action "3".
          this.SaveBusinessAnomaly(rAnomaly, hotelCode);
          if (!string.IsNullOrEmpty(qlyHotelCode))
          {
            foreach (MELREVIO.Server.Models.Room.TRAnomaly trAnomaly in list2)
            {
              THXmlUpdown hXmlUpdown = new THXmlUpdown()
              {
                Hotelcode = hotelCode,
                QlyHotelcode = qlyHotelCode
              };
              this.SaveHXmlUpdown(hXmlUpdown, BusinessType.WeiXiuJiLu, "3", trAnomaly.Id.ToString(), string.Empty, string.Empty, string.Empty);
            }
          }
          return MELREVIO.Server.Common.Constants.SUCCESS;
        }
        return MELREVIO.Server.Common.Constants.ERROR0;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }

    public string DeleteRAnomaly(MELREVIO.Server.Models.Room.TRAnomaly rAnomaly)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rAnomaly.HotelCode = hotelCode;
        MELREVIO.Server.Models.Room.TRRoom trRoom = new MELREVIO.Server.Models.Room.TRRoom()
        {
          HotelCode = hotelCode,
          RoomNo = rAnomaly.NewRoom
        };
        List<MELREVIO.Server.Models.Room.TRRoom> list1 = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(trRoom);
        if (list1.Count < 0)
          return MELREVIO.Server.Common.Constants.ERROR2;
        // Same room check as UpdateRAnomaly, applied before deleting.
        if (list1.Count == 1 && list1[0].RoomStateCode != MELREVIO.Server.Common.Constants.FTBZ10)
          return MELREVIO.Server.Common.Constants.ERROR2;
        // Matching anomalies are read before the delete, so their Ids are still known for the
        // WeiXiuJiLu action "2" records.
        List<MELREVIO.Server.Models.Room.TRAnomaly> list2 = BusinessDataAccessFacade.BusinessFacade.RAnomalyBusiness.SearchRAnomaly(rAnomaly);
        if (BusinessDataAccessFacade.BusinessFacade.RAnomalyBusiness.DeleteRAnomaly(rAnomaly))
        {
          string qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel()
          {
            HotelCode = hotelCode
          }).First<THHotel>().QlyHotelCode;
          if (!string.IsNullOrEmpty(qlyHotelCode))
          {
            foreach (MELREVIO.Server.Models.Room.TRAnomaly trAnomaly in list2)
            {
              THXmlUpdown hXmlUpdown = new THXmlUpdown()
              {
                Hotelcode = hotelCode,
                QlyHotelcode = qlyHotelCode
              };
              this.SaveHXmlUpdown(hXmlUpdown, BusinessType.WeiXiuJiLu, "2", trAnomaly.Id.ToString(), string.Empty, string.Empty, string.Empty);
            }
          }
          return MELREVIO.Server.Common.Constants.SUCCESS;
        }
        return MELREVIO.Server.Common.Constants.ERROR0;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }

    /// <summary>
    /// 查询房间维修记录列表
    /// </summary>
    /// <param name="rRepairPlan">房间维修记录信息</param>
    /// <param name="pageUtil">分页信息</param>
    /// <returns>返回操作结果</returns>
    public Page<MELREVIO.Server.Models.Room.TRRepairPlan> QueryRepairRecordPage(MELREVIO.Server.Models.Room.TRRepairPlan rRepairPlan, PageUtil pageUtil)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rRepairPlan.HotelCode = hotelCode;
        // Page rows and total are computed the same way as in the other paged queries, with the
        // session hotel stamped on the template first.
        IList<MELREVIO.Server.Models.Room.TRRepairPlan> ret = BusinessDataAccessFacade.BusinessFacade.RRepairPlanBusiness.QueryRepairRecordPage(rRepairPlan, pageUtil);
        if (pageUtil != null)
          pageUtil.setTotalCount(BusinessDataAccessFacade.BusinessFacade.RRepairPlanBusiness.QueryRepairRecordPage(rRepairPlan, (PageUtil) null).Count);
        return new Page<MELREVIO.Server.Models.Room.TRRepairPlan>()
        {
          List = ret,
          pageUtil = pageUtil
        };
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }

    public Page<MELREVIO.Server.Models.Room.TRRepairPlan> QueryRepairRecordPage_Job(MELREVIO.Server.Models.Room.TRRepairPlan rRepairPlan, PageUtil pageUtil)
    {
      try
      {
        // Job variant: no hotel code stamping, so the template's own HotelCode, if any, is the
        // only hotel filter.
        IList<MELREVIO.Server.Models.Room.TRRepairPlan> ret = BusinessDataAccessFacade.BusinessFacade.RRepairPlanBusiness.QueryRepairRecordPage(rRepairPlan, pageUtil);
        if (pageUtil != null)
          pageUtil.setTotalCount(BusinessDataAccessFacade.BusinessFacade.RRepairPlanBusiness.QueryRepairRecordPage(rRepairPlan, (PageUtil) null).Count);
        return new Page<MELREVIO.Server.Models.Room.TRRepairPlan>()
        {
          List = ret,
          pageUtil = pageUtil
        };
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 获取房间维修计划列表
    /// </summary>
    /// <param name="rRepairPlan">房间维修计划信息</param>
    /// <returns>返回操作结果</returns>
    public List<MELREVIO.Server.Models.Room.TRRepairPlan> SearchRRepairPlan(MELREVIO.Server.Models.Room.TRRepairPlan rRepairPlan)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rRepairPlan.HotelCode = hotelCode;
        return BusinessDataAccessFacade.BusinessFacade.RRepairPlanBusiness.SearchRRepairPlan(rRepairPlan);
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 查询房间维修计划列表
    /// </summary>
    /// <param name="rRepairPlan">房间维修计划信息</param>
    /// <returns>返回操作结果</returns>
    public IList<Hashtable> QueryRRepairPlan(MELREVIO.Server.Models.Room.TRRepairPlan rRepairPlan)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rRepairPlan.HotelCode = hotelCode;
        return BusinessDataAccessFacade.BusinessFacade.RRepairPlanBusiness.QueryRRepairPlan(rRepairPlan);
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 删除房间维修计划
    /// </summary>
    /// <param name="rRepairPlan">房间维修计划信息</param>
    /// <returns>返回操作结果</returns>
    public string DeleteRRepairPlan(MELREVIO.Server.Models.Room.TRRepairPlan rRepairPlan)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rRepairPlan.HotelCode = hotelCode;
        return BusinessDataAccessFacade.BusinessFacade.RRepairPlanBusiness.DeleteRRepairPlan(rRepairPlan) ? MELREVIO.Server.Common.Constants.SUCCESS : MELREVIO.Server.Common.Constants.ERROR0;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 更新房间维修计划
    /// </summary>
    /// <param name="rRepairPlan">房间维修计划信息</param>
    /// <returns>返回操作结果</returns>
    public string UpdateRRepairPlan(MELREVIO.Server.Models.Room.TRRepairPlan rRepairPlan)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rRepairPlan.HotelCode = hotelCode;
        bool flag = BusinessDataAccessFacade.BusinessFacade.RRepairPlanBusiness.UpdateRRepairPlan(rRepairPlan);
        // The room is read after the plan update, through SearchRRoom with the session hotel. When
        // the update succeeded and the room is not occupied (OC or OD), it is released. A failed
        // room update returns ERROR0 even though the plan is already saved.
        MELREVIO.Server.Models.Room.TRRoom trRoom = this.SearchRRoom(new MELREVIO.Server.Models.Room.TRRoom()
        {
          RoomCode = rRepairPlan.RoomCode
        }).FirstOrDefault<MELREVIO.Server.Models.Room.TRRoom>();
        if (flag)
        {
          if (trRoom != null && !MELREVIO.Server.Core.Common.Constants.OC.Equals(trRoom.RoomStateCode) && !MELREVIO.Server.Core.Common.Constants.OD.Equals(trRoom.RoomStateCode))
          {
            int? isSetDirty = rRepairPlan.IsSetDirty;
            // IsSetDirty 1 sets the room to VD through UpdateRRoom_code. Any other value, null
            // included, makes it VC through MakeCleanRoom with no cleaner.
            if (isSetDirty.GetValueOrDefault() == 1 && isSetDirty.HasValue)
            {
              string str = this.UpdateRRoom_code(new MELREVIO.Server.Models.Room.TRRoom()
              {
                RoomCode = rRepairPlan.RoomCode,
                RoomStateCode = MELREVIO.Server.Core.Common.Constants.VD
              });
              if (!str.Equals(MELREVIO.Server.Core.Common.Constants.SUCCESS))
                return MELREVIO.Server.Common.Constants.ERROR0;
            }
            else
            {
              string str = this.MakeCleanRoom(new MELREVIO.Server.Models.Room.TRRoom()
              {
                RoomStateCode = MELREVIO.Server.Core.Common.Constants.VC,
                RoomCode = rRepairPlan.RoomCode
              }, "");
              if (!str.Equals(MELREVIO.Server.Core.Common.Constants.SUCCESS))
                return MELREVIO.Server.Common.Constants.ERROR0;
            }
          }
          return MELREVIO.Server.Common.Constants.SUCCESS;
        }
        return MELREVIO.Server.Common.Constants.ERROR0;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }

    /// <summary>
    /// 更新房间维修计划
    /// </summary>
    /// <param name="rRepairPlan">房间维修计划信息</param>
    /// <returns>返回操作结果</returns>
    public string UpdateRRepairPlan_Job(MELREVIO.Server.Models.Room.TRRepairPlan rRepairPlan)
    {
      try
      {
        bool flag = BusinessDataAccessFacade.BusinessFacade.RRepairPlanBusiness.UpdateRRepairPlan(rRepairPlan);
        MELREVIO.Server.Models.Room.TRRoom trRoom = this.SearchRRoom(new MELREVIO.Server.Models.Room.TRRoom()
        {
          RoomCode = rRepairPlan.RoomCode
        }).FirstOrDefault<MELREVIO.Server.Models.Room.TRRoom>();
        if (flag)
        {
          int? nullable = rRepairPlan.State;
          // Only State 2 releases a non-occupied room, to VD or VC as in UpdateRRepairPlan, with
          // cleaner "System". State 3 puts a non-occupied room into OO, and other states change no
          // room. The room update results are ignored, so SUCCESS follows any successful plan
          // write.
          if (nullable.GetValueOrDefault() == 2 && nullable.HasValue)
          {
            if (trRoom != null && !MELREVIO.Server.Core.Common.Constants.OC.Equals(trRoom.RoomStateCode) && !MELREVIO.Server.Core.Common.Constants.OD.Equals(trRoom.RoomStateCode))
            {
              int? isSetDirty = rRepairPlan.IsSetDirty;
              if (isSetDirty.GetValueOrDefault() == 1 && isSetDirty.HasValue)
                this.UpdateRRoom_Job(new MELREVIO.Server.Models.Room.TRRoom()
                {
                  RoomCode = rRepairPlan.RoomCode,
                  RoomStateCode = MELREVIO.Server.Core.Common.Constants.VD
                });
              else
                this.MakeCleanRoom_Job(new MELREVIO.Server.Models.Room.TRRoom()
                {
                  RoomCode = rRepairPlan.RoomCode,
                  RoomStateCode = MELREVIO.Server.Core.Common.Constants.VC
                }, "System");
            }
          }
          else
          {
            nullable = rRepairPlan.State;
            if (nullable.GetValueOrDefault() == 3 && nullable.HasValue && trRoom != null && !MELREVIO.Server.Core.Common.Constants.OC.Equals(trRoom.RoomStateCode) && !MELREVIO.Server.Core.Common.Constants.OD.Equals(trRoom.RoomStateCode))
              this.UpdateRRoom_Job(new MELREVIO.Server.Models.Room.TRRoom()
              {
                RoomCode = rRepairPlan.RoomCode,
                RoomStateCode = MELREVIO.Server.Core.Common.Constants.OO
              });
          }
          return MELREVIO.Server.Common.Constants.SUCCESS;
        }
        return MELREVIO.Server.Common.Constants.ERROR0;
      }
      catch (Exception ex)
      {
        // The full exception is logged, then rethrown with only its message.
        this.log.Error("修改房间维修计划", ex);
        throw new Exception(ex.Message);
      }
    }

    /// <summary>
    /// 添加房间维修计划
    /// </summary>
    /// <param name="rRepairPlan">房间维修计划信息</param>
    /// <returns>返回操作结果</returns>
    public string SaveRRepairPlan(MELREVIO.Server.Models.Room.TRRepairPlan rRepairPlan)
    {
      try
      {
        string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
        rRepairPlan.HotelCode = hotelCode;
        if (BusinessDataAccessFacade.BusinessFacade.RRepairPlanBusiness.SaveRRepairPlan(rRepairPlan))
        {
          // A plan starting today (by date) puts the room into OO at once through
          // UpdateRRoom_code. Plans that start later leave the room untouched here. A null
          // StartTime throws after the plan has been saved.
          DateTime? startTime = rRepairPlan.StartTime;
          DateTime dateTime = startTime.Value.Date;
          if (dateTime.CompareTo(DateTime.Now.Date) == 0)
            this.UpdateRRoom_code(new MELREVIO.Server.Models.Room.TRRoom()
            {
              RoomCode = rRepairPlan.RoomCode,
              RoomStateCode = MELREVIO.Server.Core.Common.Constants.OO
            });
          return MELREVIO.Server.Common.Constants.SUCCESS;
        }
        return MELREVIO.Server.Common.Constants.ERROR0;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// 保存信息 到队列表
    /// </summary>
    /// <param name="hXmlUpdown"></param>
    /// <param name="yt"></param>
    /// <param name="action"></param>
    /// <param name="whereid"></param>
    /// <param name="whereparame1"></param>
    /// <param name="whereparame2"></param>
    /// <param name="islink"></param>
    private void SaveHXmlUpdown(THXmlUpdown hXmlUpdown, BusinessType yt, string action, string whereid, string whereparame1, string whereparame2, string islink)
    {
      // Queues an upload record: Flag and Num start at 0 and Yt holds the enum's integer value.
      // Every type except Room_Change requires both Hotelcode and QlyHotelcode, and throws with a
      // message naming the missing one.
      hXmlUpdown.Flag = new int?(0);
      hXmlUpdown.Num = new int?(0);
      hXmlUpdown.Yt = Convert.ToString((int) yt);
      if (BusinessType.Room_Change != yt)
      {
        if (string.IsNullOrEmpty(hXmlUpdown.Hotelcode) || string.IsNullOrEmpty(hXmlUpdown.QlyHotelcode))
        {
          if (string.IsNullOrEmpty(hXmlUpdown.Hotelcode))
            throw new Exception("千里眼上传时本地宾馆代码不能为空，必填");
          if (string.IsNullOrEmpty(hXmlUpdown.QlyHotelcode))
            throw new Exception("千里眼上传时千里眼宾馆代码不能为空，必填");
        }
        else
        {
          try
          {
            // Full-width commas in whereid become ASCII commas before the business layer builds
            // the body from it.
            whereid = whereid.Replace("，", ",");
            // Envelope: the XML declaration, <upload>, the QlyHotelcode in a CDATA hotelCode
            // element, then <objs>body</objs></upload>. Example with code H1 and body X: <?xml
            // ...?><upload><hotelCode><![CDATA[H1]]></hotelCode><objs>X</objs></upload>.
            string str2 = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><upload>";
            string str3 = "<hotelCode><![CDATA[" + hXmlUpdown.QlyHotelcode + "]]></hotelCode>";
            if (action.Equals("1") && yt == BusinessType.Room_Change)
              str3 = string.Empty;
            string str4 = str2 + str3 + "<objs>";
            string upXml = BusinessDataAccessFacade.BusinessFacade.HXmlUpdownBusiness.SaveHXml(hXmlUpdown, yt, action, whereid, whereparame1, whereparame2, islink);
            // An empty body from SaveHXml means nothing is stored. Otherwise the full XML goes
            // into SXml and the record is saved.
            if (!string.IsNullOrEmpty(upXml))
            {
              string str5 = str4 + upXml + "</objs>" + "</upload>";
              hXmlUpdown.SXml = str5;
              BusinessDataAccessFacade.BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(hXmlUpdown);
            }
          }
          catch (Exception ex)
          {
            // Failures are rethrown with the business type name prefixed. Callers such as
            // UpdateRRoom then abort after their own database write has already happened.
            throw new Exception("千里眼保存数据失败:业务为" + yt.ToString() + ex.Message);
          }
        }
      }
      else
      {
        // Room_Change skips the hotel-code checks, and with action "1" the hotelCode element is
        // left out of the envelope.
        try
        {
          whereid = whereid.Replace("，", ",");
          string str2 = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><upload>";
          string str3 = "<hotelCode><![CDATA[" + hXmlUpdown.QlyHotelcode + "]]></hotelCode>";
          if (action.Equals("1") && yt == BusinessType.Room_Change)
            str3 = string.Empty;
          string str4 = str2 + str3 + "<objs>";
          string upXml = BusinessDataAccessFacade.BusinessFacade.HXmlUpdownBusiness.SaveHXml(hXmlUpdown, yt, action, whereid, whereparame1, whereparame2, islink);
          if (!string.IsNullOrEmpty(upXml))
          {
            string str5 = str4 + upXml + "</objs>" + "</upload>";
            hXmlUpdown.SXml = str5;
            BusinessDataAccessFacade.BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(hXmlUpdown);
          }
        }
        catch (Exception ex)
        {
          throw new Exception("千里眼保存数据失败:业务为" + yt.ToString() + ex.Message);
        }
      }
    }

    /// <summary>
    /// Writes a check-in log entry for an anomaly, taking the IP and creator from the session user,
    /// which must exist. Types YD-XZ and YD-DDSS write nothing, and neither does an anomaly without
    /// NewRoom.
    /// </summary>
    private void SaveBusinessAnomaly(MELREVIO.Server.Models.Room.TRAnomaly ura, string hotelCode)
    {
      MELREVIO.Server.Models.User.TUCheckInLog tuCheckInLog = new MELREVIO.Server.Models.User.TUCheckInLog()
      {
        HotelCode = hotelCode
      };
      THUser thUser = MELREVIO.Server.Service.Common.User.GetUser();
      tuCheckInLog.Ip = thUser.Ip;
      tuCheckInLog.Creater = thUser.Name;
      if (ura.AnomalyTypeCode == "YD-XZ")
        return;
      // BusinessType comes from Logtype using the anomaly's label from YdByChinese. Its first two
      // characters later become Bigbusinesstype, so it must be at least two characters long.
      tuCheckInLog.BusinessType = Logtype.GetBusinesstype("订单异动日志", this.YdByChinese(ura.AnomalyTypeCode));
      string str1 = null;
      if (ura.AnomalyTypeCode.Equals("YD-DDSS"))
        return;
      if (ura.NewRoom != null)
      {
        // The order is found by the room number NewRoom alone, with no hotel filter. First throws
        // when no order has that number.
        MELREVIO.Server.Models.User.TUOrder tuOrder = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new MELREVIO.Server.Models.User.TUOrder()
        {
          RoomNo = ura.NewRoom
        }).First<MELREVIO.Server.Models.User.TUOrder>();
        tuCheckInLog.OrderNo = tuOrder.OrderNo;
        tuCheckInLog.Name = tuOrder.Name;
        tuCheckInLog.RoomNo = ura.NewRoom;
        // The default detail lists the type label, old and new room, and old and new price. YD-BZ
        // adds the old and new standard plus the due check-out time, and YD-LF replaces the detail
        // with the joined rooms.
        string str2 = "订单异动日志(" + this.YdByChinese(ura.AnomalyTypeCode) + "/原房间号:" + ura.OldRoom + "/新房间号：" + ura.NewRoom + "/原房价:" + ura.OldPrice + "/新房房价:" + ura.NewPrice + ")";
        tuCheckInLog.BusinessDetail = str2;
        if (ura.AnomalyTypeCode.Equals("YD-BZ"))
        {
          string str3 = "订单异动日志(" + this.YdByChinese(ura.AnomalyTypeCode) + "/原房间号:" + ura.OldRoom + "/新房间号：" + ura.NewRoom + "/原标准类型:" + ura.OldPricePlan + "/原房价:" + ura.OldPrice + "/新标准类型:" + ura.NewPricePlan + "/新房房价:" + ura.NewPrice + "/预离时间：" + tuOrder.DueCheckOutTime + ")";
          tuCheckInLog.BusinessDetail = str3;
        }
        if (ura.AnomalyTypeCode.Equals("YD-LF"))
        {
          string orderNo = tuOrder.OrderNo;
          // For YD-LF the order's relation code is found, then every order sharing it contributes
          // its RoomNo, each prefixed by a space. Example: orders in rooms 101 and 102 give " 101
          // 102". Each First throws when a relation or order row is missing.
          List<MELREVIO.Server.Models.User.TUOrderRela> list = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(new MELREVIO.Server.Models.User.TUOrderRela()
          {
            RelaCode = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(new MELREVIO.Server.Models.User.TUOrderRela()
            {
              OrderNo = orderNo
            }).First<MELREVIO.Server.Models.User.TUOrderRela>().RelaCode
          });
          foreach (MELREVIO.Server.Models.User.TUOrderRela tuOrderRela in list)
          {
            string str3 = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new MELREVIO.Server.Models.User.TUOrder()
            {
              OrderNo = tuOrderRela.OrderNo
            }).First<MELREVIO.Server.Models.User.TUOrder>().RoomNo;
            str1 = str1 + " " + str3;
          }
          string str4 = "订单异动日志(" + this.YdByChinese(ura.AnomalyTypeCode) + "/房间:/" + str1 + "加入联房";
          tuCheckInLog.BusinessDetail = str4;
        }
        if (ura.AnomalyTypeCode.Equals("YD-LXF"))
        {
          string str3 = "订单异动日志(" + this.YdByChinese(ura.AnomalyTypeCode) + "/房间:/" + str1;
          tuCheckInLog.BusinessDetail = str3;
        }
        // Bigbusinesstype is the first two characters of BusinessType, and the log entry is saved
        // only on this NewRoom path.
        tuCheckInLog.Bigbusinesstype = tuCheckInLog.BusinessType.Substring(0, 2);
        BusinessDataAccessFacade.BusinessFacade.UCheckInLogBusiness.SaveUCheckInLog(tuCheckInLog);
      }
    }

    /// <summary>
    /// Maps an anomaly code to its Chinese label for log text. The eight listed codes have their
    /// own labels, and every other code, null included, gets the default label.
    /// </summary>
    private string YdByChinese(string lx)
    {
      string str = lx;
      string YdZd;
      switch (str)
      {
        case "YD-HF":
          YdZd = "换房";
          break;
        case "YD-FJ":
          YdZd = "更改房价";
          break;
        case "YD-LXF":
          YdZd = "零消费退房";
          break;
        case "YD-KR":
          YdZd = "更改客人信息";
          break;
        case "YD-BZ":
          YdZd = "更改入住标准";
          break;
        case "YD-LF":
          YdZd = "联房";
          break;
        case "YD-TD":
          YdZd = "团队";
          break;
        case "YD-DDSS":
          YdZd = "更改订单所属";
          break;
        default:
          YdZd = "续住";
          break;
      }
      return YdZd;
    }
    /// <summary>
    /// 更新所有房间锁定信息
    /// </summary>
    /// <param name="rRoom">房间信息</param>
    /// <returns>返回操作结果</returns>
    public string UpdateAllRoomLockCol(MELREVIO.Server.Models.Room.TRRoom rRoom)
    {
      // The hotel code is forced to the session's, and the business layer updates the lock column
      // across that hotel's rooms in one call.
      rRoom.HotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
      return BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.UpdateAllRoomLockCol(rRoom) ? MELREVIO.Server.Common.Constants.SUCCESS : MELREVIO.Server.Common.Constants.ERROR0;
    }

    /// <summary>
    /// 获取指定酒店的可选择房间列表（第三方使用）
    /// </summary>
    /// <param name="StartDate">办理时间</param>
    /// <param name="EndDate">离店时间</param>
    /// <param name="RoomType">房型代码</param>
    /// <param name="hotelcode">酒店代码</param>
    /// <returns>返回操作结果</returns>
    public List<MELREVIO.Server.Models.Room.TRRoom> FilterRoom_third(DateTime StartDate, DateTime EndDate, MELREVIO.Server.Models.Room.TRRoomType RoomType, string hotelcode)
    {
      // Same computation as FilterRoom, but with an explicit hotel code, no session use and
      // LS_SearchUOrder for orders. The check-out step always runs, as in booking-ahead mode.
      // RoomType must be non-null for the order and reservation queries.
      string hotelCode = hotelcode;
      MELREVIO.Server.Models.Room.TRRoom condition = new MELREVIO.Server.Models.Room.TRRoom();
      if (RoomType != null && !string.IsNullOrWhiteSpace(RoomType.RoomTypeCode))
        condition.RoomTypeCode = RoomType.RoomTypeCode;
      condition.Publish = new short?((short) 1);
      condition.LockRoom = new short?((short) 1);
      condition.HotelCode = hotelCode;
      // SearchRRoom keeps the given hotel code because it is set. Without a session user it does
      // not look one up.
      List<MELREVIO.Server.Models.Room.TRRoom> allRooms = this.SearchRRoom(condition);
      List<MELREVIO.Server.Models.Room.TRRoom> freeRooms = allRooms.Where<MELREVIO.Server.Models.Room.TRRoom>(x => x.RoomStateCode == MELREVIO.Server.Core.Common.Constants.VC || x.RoomStateCode == MELREVIO.Server.Core.Common.Constants.VD).ToList<MELREVIO.Server.Models.Room.TRRoom>();
      List<MELREVIO.Server.Models.User.TUOrder> orders = MELREVIO.Server.Core.Common.SpringContextHolder<IUOrderService>.GetObject("UserService").LS_SearchUOrder(new MELREVIO.Server.Models.User.TUOrder()
      {
        RoomTypeCode = RoomType.RoomTypeCode,
        Hotelcode = hotelCode
      });
      if (orders.Count > 0)
      {
        // Orders due to check out on or before StartDate's date put their rooms back in the
        // result, provided those rooms are in allRooms.
        List<MELREVIO.Server.Models.User.TUOrder> leavingOrders = orders.Where<MELREVIO.Server.Models.User.TUOrder>(order => StartDate.Date >= order.DueCheckOutTime.Value.Date).ToList<MELREVIO.Server.Models.User.TUOrder>();
        if (leavingOrders.Count > 0)
        {
          foreach (MELREVIO.Server.Models.User.TUOrder leavingOrder in leavingOrders)
          {
            MELREVIO.Server.Models.User.TUOrder current = leavingOrder;
            MELREVIO.Server.Models.Room.TRRoom room = allRooms.FirstOrDefault<MELREVIO.Server.Models.Room.TRRoom>(x => x.RoomCode == current.RoomCode);
            if (room != null)
              freeRooms.Add(room);
          }
        }
      }
      int days = (EndDate - StartDate).Days;
      // Repair plans with State 2 in StartDate..StartDate+days remove their rooms, matched by code
      // and type. days truncates, so a 46-hour stay gives 1.
      List<MELREVIO.Server.Models.Room.TRRepairPlan> repairPlans = BusinessDataAccessFacade.BusinessFacade.RRepairPlanBusiness.SearchArrayHasRRepairPlan(new MELREVIO.Server.Models.Room.TRRepairPlan()
      {
        StartTime = new DateTime?(StartDate),
        EndTime = new DateTime?(StartDate.AddDays(days)),
        State = new int?(2),
        HotelCode = hotelCode
      });
      for (int index = 0; index <= days; ++index)
      {
        if (repairPlans.Count > 0)
        {
          foreach (MELREVIO.Server.Models.Room.TRRepairPlan repairItem in repairPlans)
          {
            MELREVIO.Server.Models.Room.TRRepairPlan plan = repairItem;
            MELREVIO.Server.Models.Room.TRRoom repairRoom = allRooms.FirstOrDefault<MELREVIO.Server.Models.Room.TRRoom>(x => x.RoomCode == plan.RoomCode && x.RoomTypeCode == RoomType.RoomTypeCode);
            if (repairRoom != null && !string.IsNullOrWhiteSpace(repairRoom.RoomCode))
            {
              MELREVIO.Server.Models.Room.TRRoom found = freeRooms.FirstOrDefault<MELREVIO.Server.Models.Room.TRRoom>(x => x.RoomCode == repairRoom.RoomCode);
              if (found != null)
                freeRooms.Remove(found);
            }
          }
        }
      }
      // Nightly reservation check as in FilterRoom: for each of dayCount nights from StartDate's
      // date, rooms assigned to pending reservations of this type are removed.
      int dayCount = (EndDate.Date - StartDate.Date).Days;
      for (int index = 0; index < dayCount; ++index)
      {
        List<MELREVIO.Server.Models.User.TUReserve> reserves = MELREVIO.Server.Core.Common.SpringContextHolder<MELREVIO.Server.Service.User.IUReserveService>.GetObject("UserService").SearchUReserve(new MELREVIO.Server.Models.User.TUReserve()
        {
          InTime1 = new DateTime?(StartDate.Date.AddDays(index)),
          State = "0",
          Hotelcode = hotelCode
        });
        if (reserves.Count > 0)
        {
          foreach (MELREVIO.Server.Models.User.TUReserve tuReserve in reserves)
          {
            IList<Hashtable> reserveRoomList = MELREVIO.Server.Core.Common.SpringContextHolder<MELREVIO.Server.Service.User.IUReserveRoomService>.GetObject("UserService").SearchUReserveRoom(new MELREVIO.Server.Models.User.TUReserveRoom()
            {
              MainOrderNo = tuReserve.OrderNo,
              State = "0",
              RoomtypeCode = RoomType.RoomTypeCode,
              Hotelcode = hotelCode
            });
            if (reserveRoomList.Count > 0)
            {
              foreach (Hashtable hashtable in (IEnumerable<Hashtable>) reserveRoomList)
              {
                if (hashtable["room_code"] != null && !string.IsNullOrWhiteSpace(hashtable["room_code"].ToString()))
                {
                  // A reserved room is resolved by code within the given hotel, then every result
                  // entry with that code is removed.
                  List<MELREVIO.Server.Models.Room.TRRoom> reserveRoom = this.SearchRRoom(new MELREVIO.Server.Models.Room.TRRoom()
                  {
                    RoomCode = hashtable["room_code"].ToString(),
                    HotelCode = hotelCode
                  }).ToList<MELREVIO.Server.Models.Room.TRRoom>();
                  if (reserveRoom.Count > 0)
                  {
                    List<MELREVIO.Server.Models.Room.TRRoom> reserved = freeRooms.Where<MELREVIO.Server.Models.Room.TRRoom>(x => x.RoomCode == reserveRoom[0].RoomCode).ToList<MELREVIO.Server.Models.Room.TRRoom>();
                    if (reserved.Count > 0)
                    {
                      foreach (MELREVIO.Server.Models.Room.TRRoom trRoom in reserved)
                        freeRooms.Remove(trRoom);
                    }
                  }
                }
              }
            }
          }
        }
      }
      // Sorted by RoomNo, the same way as FilterRoom's result.
      freeRooms.Sort((Comparison<MELREVIO.Server.Models.Room.TRRoom>) ((rlist1, rlist2) => rlist1.RoomNo.CompareTo(rlist2.RoomNo)));
      return freeRooms;
    }
  }
}
