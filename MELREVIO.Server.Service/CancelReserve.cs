/*
 * Runs an endless background loop that, every twelve minutes, checks each hotel's auto-cancel
 * setting and cancels overdue room reservations. Cancel walks all hotels and stores the parsed
 * setting in the shared field _ydtime, which AupdateReserve then reads when filtering reservations
 * by keep time. Qualifying reservations go to CanCelDestine together with their still-booked
 * rooms, converted from Hashtable rows. CanCelDestine marks the reservation and those rooms
 * cancelled, notifies the ZhongHui channel for some order sources and pushes a room-state refresh
 * per room.
 */
using MELREVIO.Server.Core.Common;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Service.Hotel;
using MELREVIO.Server.Service.User;
using MELREVIO.Server.Models.User;
using System.Threading;
using MELREVIO.Server.NewModel.ZhongHui;
using MELREVIO.Server.Service.MsgPush;

namespace MELREVIO.Server.Service
{
    /// <summary>
    /// 预订 默认时间过段后自动取消
    /// </summary>
    public class CancelReserve
    {
        public static readonly CancelReserve intanscle = new CancelReserve();
        log4net.ILog log = log4net.LogManager.GetLogger(typeof(CancelReserve));
        /// <summary>
        /// Last parsed value of a hotel's auto-cancel setting. Cancel writes it for each hotel and
        /// AupdateReserve reads it as a minute offset, so the two must run in that order on the
        /// same instance.
        /// </summary>
        private int _ydtime = 0;
        public CancelReserve GetCancelReserve()
        {
            return intanscle;
        }

        /// <summary>
        /// Never returns, so the calling thread is occupied for good. Each pass reads every hotel
        /// and then sleeps 1000*60*12 ms, which is 12 minutes. An exception ends the pass early,
        /// and the loop still waits the same interval before retrying.
        /// </summary>
        public void Cancel()
        {
            while (true)
            {
                try
                {
                    ISysConstantService iSyscs = SpringContextHolder<ISysConstantService>.GetObject("HotelService");
                    IHotelService iHotelService = SpringContextHolder<IHotelService>.GetObject("HotelService");
                    List<THHotel> hotelList = iHotelService.SearchHHotel_qly(new THHotel());
                    foreach (THHotel item in hotelList)
                    {
                        //预订自动取消
                        var ydConstant = iSyscs.SearchHSysConstants(new THSysConstant { Name = "客房预订自动取消", HotelCode = item.HotelCode }).FirstOrDefault();
                        // Hotels without the setting, or whose FirstValue is not an integer, are
                        // skipped; TryParse leaves _ydtime at 0 on failure.
                        if (ydConstant == null || !int.TryParse(ydConstant.FirstValue, out _ydtime))
                        {
                            continue;
                        }
                        // Only a value of exactly 1 enables cancellation, and that same 1 is then
                        // used as the minute grace period after KeepTime.
                        if (_ydtime == 1)
                        {
                            AupdateReserve(item.HotelCode);
                        }
                    }
                    Thread.Sleep(1000 * 60 * 12);
                }
                catch (Exception)
                {

                    Thread.Sleep(1000 * 60 * 12);
                }
                
                
            }
        }

        private void AupdateReserve(string hotelcode)
        {
            IUReserveService iUReserveService = SpringContextHolder<IUReserveService>.GetObject("UserService");
            IUReserveRoomService iReserveRoomService = SpringContextHolder<IUReserveRoomService>.GetObject("UserService");
            IHAccounts iHAccounts = SpringContextHolder<IHAccounts>.GetObject("HotelService");
            var allReserve = iUReserveService.SearchUReserve(new TUReserve
            {
                KeepTime = DateTime.Now.AddDays(1),
                State = "0",
                Hotelcode = hotelcode
            });

            // Deferred query, evaluated in the foreach below using _ydtime at that moment.
            // Example: with KeepTime 18:00 and _ydtime 1, the reservation qualifies from 18:01
            // onward.
            var baocunReserve = from item in allReserve
                                where item.KeepTime.Value.AddMinutes(_ydtime) <= System.DateTime.Now
                                select item;

            // Reservations with OrderSource "4" are never auto-cancelled.
            var allthdwReserve = from p in baocunReserve
                                 where p.OrderSource != "4"
                                 select p;

            // Checks the unfiltered search result; when it has rows but none pass the filters, the
            // loop below simply runs zero times.
            if (allReserve.Count() == 0)
            {
                return;
            }
            foreach (var item_reserve in allthdwReserve)
            {
                List<THAccounts> accountList = iHAccounts.SearchHAccounts(new THAccounts()
                {
                    No = item_reserve.OrderNo,
                    HotelCode = hotelcode
                });
                var u_UReserveRoom = iReserveRoomService.SearchUReserveRoom(new TUReserveRoom
                {
                    MainOrderNo = item_reserve.OrderNo,
                    Hotelcode = hotelcode
                });
                // Room rows are split by their state column: "0" still booked, "2" checked in, "3"
                // checked out. Only the booked ones are cancelled.
                List<Hashtable> u_yuding = u_UReserveRoom.Where(p => p["state"].ToString() == "0").ToList();
                List<Hashtable> u_yiruzhu = u_UReserveRoom.Where(p => p["state"].ToString() == "2").ToList();
                List<Hashtable> u_yituifang = u_UReserveRoom.Where(p => p["state"].ToString() == "3").ToList();

                // A reservation is cancelled only when its order type is neither "6" nor "7", it
                // has no account entries under its order number, no room is checked in or out, and
                // it is still in state "0".
                if (item_reserve.OrderType != "6" && accountList.Count <= 0 && u_yiruzhu.Count == 0
                    && u_yituifang.Count == 0 && item_reserve.OrderType != "7" && item_reserve.State.Equals("0"))
                {
                    CanCelDestine(item_reserve, GetHashtableToReserveRoom(u_yuding));
                }
            }
        }

        /// <summary>
        /// 取消预订(需要把记录更改成为已经取消)
        /// </summary>
        /// <returns></returns>
        private void CanCelDestine(TUReserve u_reserve, List<TUReserveRoom> u_roomlist)
        {
            try
            {
                IUReserveService iUReserveService = SpringContextHolder<IUReserveService>.GetObject("UserService");
                IUReserveRoomService iReserveRoomService = SpringContextHolder<IUReserveRoomService>.GetObject("UserService");
                // The reservation is marked "1" (cancelled) before saving. If the save does not
                // return Constants.SUCCESS, no room is touched and no message is sent.
                u_reserve.State = "1";
                if (iUReserveService.UpdateorAddUReserve(u_reserve).Equals(Constants.SUCCESS))
                {
                    if (u_reserve.OrderSource == "2" || u_reserve.OrderSource == "3")
                    {
                        //酒店预订中描单推送
                        ICheckInService iService = SpringContextHolder<ICheckInService>.GetObject("UserService");
                        List<TUOrder> Norderlist = new List<TUOrder>();
                        // Sources "2" and "3" are reported to the ZhongHui channel as a cancel
                        // with code "14", passing an empty order list.
                        iService.ZhongHuiOrderAuditing(Norderlist, u_reserve, u_roomlist, "14", Orderstatus.Cancel);
                    }
                    // Rooms are updated one by one. An exception part way through is caught below,
                    // leaving earlier rooms already cancelled and later ones unchanged.
                    foreach (var item_room in u_roomlist)
                    {
                        item_room.State = "1";
                        string result = iReserveRoomService.UpdateUReserveRoom(item_room);
                        // A room-state refresh is pushed only for rooms whose update succeeded.
                        if (result.Equals(Constants.SUCCESS))
                        {
                            //发送
                            ChannelManager.Instance.PushBusinessMsg("自动取消预订", global::MsgPush.Contract.Enums.MsgType.ReloadHotelRoomState, item_room.RoomCode, "刷新房态", item_room.Hotelcode);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the caller's loop goes on with the next
                // reservation.
                log.Error("自动取消预订出错"+ex.Message, ex);
            }
        }
        //List<Hashtable>转化为List<TUReserveRoom>
        private List<TUReserveRoom> GetHashtableToReserveRoom(IList<Hashtable> U_LIST)
        {
            // Builds a fresh TUReserveRoom per row. Text columns that are null become empty
            // strings, while numeric and date columns go through Convert, which turns a null into
            // 0 or DateTime.MinValue.
            List<TUReserveRoom> reserveroom = new List<TUReserveRoom>();
            foreach (var item in U_LIST)
            {
                TUReserveRoom u_reserve = new TUReserveRoom();
                u_reserve.Hotelcode = item["hotelcode"] == null ? "" : item["hotelcode"].ToString();
                u_reserve.MainOrderNo = item["main_order_no"] == null ? "" : item["main_order_no"].ToString();
                u_reserve.State = item["state"] == null ? "" : item["state"].ToString();
                u_reserve.CreateTime = Convert.ToDateTime(item["create_time"]);
                u_reserve.OrderNo = item["order_no"] == null ? "" : item["order_no"].ToString();
                u_reserve.RoomtypeCode = item["roomtype_code"] == null ? "" : item["roomtype_code"].ToString();
                u_reserve.RoomCode = item["room_code"] == null ? "" : item["room_code"].ToString();
                u_reserve.Amount = Convert.ToInt32(item["amount"]);
                u_reserve.UnitAccNo = item["unit_acc_no"] == null ? "" : item["unit_acc_no"].ToString();
                u_reserve.Price = Convert.ToSingle(item["price"]);
                u_reserve.Remark = item["remark"] == null ? "" : item["remark"].ToString();
                u_reserve.IsHandPrice = Convert.ToInt32(item["is_handprice"]);
                u_reserve.BreakFast = Convert.ToInt32(item["breakfast"]);
                reserveroom.Add(u_reserve);
            }
            return reserveroom;
        }
    }
}
