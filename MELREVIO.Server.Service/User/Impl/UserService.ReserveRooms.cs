/*
 * Manages hotel reservation headers and their reserved-room rows. It changes a reservation's
 * state, accepts web-submitted reservations and rooms, looks up bookable rooms, and creates,
 * updates or deletes room rows. Most methods take the hotel code from the current user through
 * Common.User.GetUser(), hand the entity to the business facade, and turn its boolean result into
 * the SUCCESS or ERROR0 strings. Any exception is rethrown as a new Exception that carries only
 * the message. After a successful write, some methods add room codes to the session room list, and
 * when the hotel has a QlyHotelCode they queue sync records through SaveHXmlUpdown.
 * UpdateCancelReserve does its sync and logging on a background thread that locks on
 * StaticLock.Locker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Hotel;
using System.Linq;
using MELREVIO.Server.Models.Utils;
using System.Threading;

namespace MELREVIO.Server.Service.User.Impl
{
    public partial class UserService : BaseService, IUUserService, IURoomPriceService, IUMemberTypeService,
        IUOrderService, IUPayMethodService, IUCheckInLogService,
        IUMemberService, IUGuestService, IUTeamService, IUOrderRelaService, IUnitMediService, ICheckInService, IUReserveService,
        IUReserveRoomService, IUMaleModelService, IUProjectRelaService, IUMalePayService, IUTogtherService, IUMedRakeBackService,
        IUHistoryOrderService, IUProtocolPriceService, ISetLinkService, IUBreakfastVoucherService, IUGuestsGoodsManagementService
    {
        /// <summary>
        /// Sets the reservation and all its room rows to the state given in type, and returns a
        /// message string. The checks run in a fixed order: unknown order number first, then room
        /// rows in state "2" or "3", then, for type "1" only, any remaining deposit. The first
        /// check that fails returns its message and nothing is written.
        /// </summary>
        public string UpdateCancelReserve(string orderno, string type)
        {
            string res = "";
            IList<TUReserve> list = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReserve(new TUReserve() { OrderNo = orderno });
            // Room rows are loaded by MainOrderNo before anything is updated, so the same list
            // later supplies the pre-update room codes for the session and for the background
            // sync.
            IList<TUReserveRoom> reserveroomlist = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.QueryUReserveRoomRetunObject(new TUReserveRoom() { MainOrderNo = orderno });
            // One row in state "2" or "3" is enough to block the change, whatever state the other
            // rows are in.
            var reserveroom = (from x in reserveroomlist
                               where x.State == "2" || x.State == "3"
                               select x).FirstOrDefault();
            if (list.Count <= 0)
            {
                res = "未找到此订单号";
                return res;
            }
            if (reserveroom != null)
            {
                res = "有入住或离店房间不能取消！";
                return res;
            }
            // When several reservations share the order number, only the first is changed and
            // synced.
            var reserve = list.FirstOrDefault();
            if (type == "1")
            {
                var acclist = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts() { No = reserve.OrderNo });
                // The deposit check sums Money over every account whose No is the order number.
                // For example, accounts of 100 and -100 sum to 0, so the change is allowed; a
                // single account of 50 blocks it.
                if ((from x in acclist select x.Money).Sum() > 0)
                {
                    res = "有预订金不能取消！";
                    return res;
                }
            }
            // The new state is copied from type unchanged, so the caller's value is what gets
            // stored on the header and, below, on every room row.
            reserve.State = type;
            if (type == "0")
            {
                // For type "0" only, an expired KeepTime is pushed to the last second of today.
                // For example, at 15:00 a KeepTime of 12:00 becomes today's 23:59:59, while a
                // KeepTime of 18:00 is kept.
                if (DateTime.Now > reserve.KeepTime)
                {
                    reserve.KeepTime = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
                }
            }
            BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.UpdateUReserve(reserve);
            // A single update call covers the order's room rows, built from MainOrderNo, an empty
            // RoomCode and the new State rather than from each loaded row.
            BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.UpdateUReserveRoom(new TUReserveRoom() { MainOrderNo = reserve.OrderNo, RoomCode = "", State = type });
            // Room codes come from the list read before the update, so every room the order held
            // is put into the session list.
            foreach (var item in reserveroomlist)
            {
                if (!string.IsNullOrEmpty(item.RoomCode))
                {
                    Common.SessionEx.AddRoomListToSeeion(item.RoomCode);
                }
            }
            // The result is set before the background thread starts, so the caller gets SUCCESS
            // whether or not the sync and log work later succeeds.
            res = MELREVIO.Server.Common.Constants.SUCCESS;
            // The sync records and the reservation log are written off the request thread. Because
            // IsBackground is true, the thread does not keep the process alive if it shuts down.
            new Thread(() =>
            {
                OtherOperation(reserveroomlist, reserve);
            })
            { Name = "预定恢复取消线程", IsBackground = true }.Start();


            return res;
        }

        //取消预定其他操作
        private void OtherOperation(IList<TUReserveRoom> reserveroomlist, TUReserve reserve)
        {
            // Holding the shared static lock serializes this work with any other code that locks
            // on the same object.
            lock (Common.StaticLock.Locker)
            {
                // First() throws when no hotel has the reservation's code. This lookup sits
                // outside the try block below.
                string qlyCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = reserve.Hotelcode }).First().QlyHotelCode;
                // Sync records are queued only for hotels with a non-empty QlyHotelCode; otherwise
                // only the log is written.
                if (!string.IsNullOrEmpty(qlyCode))
                {
                    THXmlUpdown hxml = new THXmlUpdown() { Hotelcode = reserve.Hotelcode, QlyHotelcode = qlyCode };
                    // One record with operation "3" is queued for the reservation id, followed by
                    // one per room row carrying the row id and the main order number.
                    SaveHXmlUpdown(hxml, Models.Hotel.Bussinesstype.BusinessType.hoteluserservice_cancelreserveroom, "3", reserve.Id.ToString());
                    foreach (var item in reserveroomlist)
                    {
                        SaveHXmlUpdown(hxml, Models.Hotel.Bussinesstype.BusinessType.hoteluserservice_reserve, "3", item.Id.ToString(), string.Empty, item.MainOrderNo);
                    }
                }
                // Only the log write is guarded, so a logging failure is recorded and does not
                // surface anywhere else.
                try
                {
                    SaveReserveLog(reserve);
                }
                catch (Exception ex)
                {
                    log.Error("取消预定出错!" + ex);
                }
            }
        }
        /// <summary>
        /// 接收预订（web下网上酒店订单提交）
        /// </summary>
        public string UpdateorAddUReserve_wd(TUReserve obj)
        {
            // Here obj.Hotelcode holds the QlyHotelCode, not the local hotel code. It is mapped to
            // the local code for the existence check, but obj is saved or updated with its
            // Hotelcode unchanged.
            try
            {
                // First() throws when no hotel has that QlyHotelCode, and the catch rethrows it
                // with only its message.
                string hotelcode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { QlyHotelCode = obj.Hotelcode }).First().HotelCode;
                bool res = false;
                TUReserve reserve = new TUReserve();
                // A reservation that already exists for the hotel and order number goes through
                // UpdateUReserve_wd; otherwise a new one is saved.
                var list = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReserve(new TUReserve() { Hotelcode = hotelcode, OrderNo = obj.OrderNo });
                if (list.Count != 0)
                {

                    res = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.UpdateUReserve_wd(obj);
                }
                else
                {

                    BusinessDataAccessFacade.BusinessFacade.ISerialNoBusiness.GetSerialNo(MELREVIO.Server.Core.Common.Constants.YDPCH);
                    res = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SaveUReserve(obj);

                }
                // The reservation log is written only after a successful save or update.
                if (res)
                {
                    SaveReserveLog(obj);
                    return MELREVIO.Server.Common.Constants.SUCCESS;
                }
                else
                {
                    return MELREVIO.Server.Common.Constants.ERROR0;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }



        /// <summary>
        /// 按日期，客房类型，楼号查询房间是否可预订
        /// </summary>
        /// <returns>返回是否可预订</returns>
        public IList<Hashtable> SelectDestineRoom(TUReserve uReserve)
        {
            try
            {
                string hotelCode;
                // Without a logged-in user, the caller's Hotelcode is left as it is; with one, it
                // is overwritten by the user's hotel.
                if (MELREVIO.Server.Service.Common.User.GetUser() != null)
                {
                    hotelCode = Common.User.GetUser().HotelCode;
                    uReserve.Hotelcode = hotelCode;
                }
                // An empty string is passed as the second argument to the business query.
                return BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.SelectDestineRoom(uReserve, "");
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 预订排房
        /// </summary>
        /// <returns>返回是否可预订</returns>
        public Page<Hashtable> SelectDestineRoomInfo(Hashtable hasTable, PageUtil pageUtil)
        {
            try
            {
                string hotelCode;
                // GetUser() is dereferenced without a null check, so this query needs a logged-in
                // user.
                hotelCode = Common.User.GetUser().HotelCode;
                // Hashtable.Add throws ArgumentException when the key "Hotelcode" is already
                // present, so callers must not put that key in hasTable.
                hasTable.Add("Hotelcode", hotelCode);
                Page<Hashtable> page = new Page<Hashtable>();
                IList<Hashtable> resultDT = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.SelectDestineRoomInfo(hasTable, pageUtil);
                page.List = resultDT;
                // The same pageUtil instance given to the query is returned inside the page.
                page.pageUtil = pageUtil;
                return page;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }


        /// <summary>
        /// 查询UReserveRoom
        /// </summary>
        /// <param name="uReserveRoom">条件</param>
        /// <returns>返回IList(Hashtable)集合</returns>
        public IList<Hashtable> SearchUReserveRoom(TUReserveRoom uReserveRoom)
        {
            try
            {
                string hotelCode;
                // Only a null Hotelcode is filled from the user, so an empty string is passed
                // through as a criterion.
                if (uReserveRoom.Hotelcode == null)
                {
                    hotelCode = Common.User.GetUser().HotelCode;
                    uReserveRoom.Hotelcode = hotelCode;
                }
                return BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.SearchUReserveRoom(uReserveRoom);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 查询UReserveRoom
        /// </summary>
        /// <param name="uReserveRoom">条件</param>
        /// <returns>返回IList(Hashtable)集合</returns>
        public IList<Hashtable> QueryUReserveRoom(TUReserveRoom uReserveRoom)
        {
            try
            {
                // The user's hotel code always replaces whatever Hotelcode the caller set.
                string hotelCode = Common.User.GetUser().HotelCode;
                uReserveRoom.Hotelcode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.QueryUReserveRoom(uReserveRoom);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }


        /// <summary>
        /// 保存UReserveRoom
        /// </summary>
        /// <param name="uReserveRoom">实体对象</param>
        /// <returns>返回状态</returns>
        public string SaveUReserveRoom(TUReserveRoom uReserveRoom)
        {
            try
            {
                // The user's hotel always replaces the caller's Hotelcode, so a row cannot be
                // saved for another hotel through this method.
                string hotelCode = Common.User.GetUser().HotelCode;
                uReserveRoom.Hotelcode = hotelCode;
                bool res = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.SaveUReserveRoom(uReserveRoom);
                if (res)
                {
                    // A check-in log entry is written only after the room row has been saved.
                    TUCheckInLog ucheckInLog = new TUCheckInLog();
                    ucheckInLog.OrderNo = uReserveRoom.OrderNo;
                    ucheckInLog.Price = uReserveRoom.Price;
                    Models.Hotel.THUser hUser = Common.User.GetUser();
                    ucheckInLog.Creater = hUser.Name;
                    ucheckInLog.CreateTime = DateTime.Now;
                    // For example, OrderNo "A1", Amount 2 and Price 300 produce the detail text
                    // "预订日志（预订排房:A1/2/300)".
                    ucheckInLog.BusinessDetail = "预订日志（预订排房:" + ucheckInLog.OrderNo + "/" + uReserveRoom.Amount + "/" + uReserveRoom.Price + ")";
                    ucheckInLog.Ip = hUser.Ip;
                    ucheckInLog.BusinessType = MELREVIO.Server.Common.Logtype.GetBusinesstype("预订日志", "预订排房");
                    // The first two characters of the business type become the larger category, so
                    // Substring throws if GetBusinesstype returns fewer than two characters.
                    ucheckInLog.Bigbusinesstype = ucheckInLog.BusinessType.Substring(0, 2);
                    BusinessDataAccessFacade.BusinessFacade.UCheckInLogBusiness.SaveUCheckInLog(ucheckInLog);

                    return MELREVIO.Server.Common.Constants.SUCCESS;
                }
                else
                {
                    return MELREVIO.Server.Common.Constants.ERROR0;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }


        /// <summary>
        /// 修改UReserveRoom
        /// </summary>
        /// <param name="uReserveRoom">实体对象</param>
        /// <returns>返回状态</returns>
        public string UpdateUReserveRoom(TUReserveRoom uReserveRoom)
        {
            try
            {
                string hotelCode;
                // As in the search, only a null Hotelcode is filled from the current user.
                if (uReserveRoom.Hotelcode == null)
                {
                    hotelCode = Common.User.GetUser().HotelCode;
                    uReserveRoom.Hotelcode = hotelCode;
                }
                bool res = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.UpdateUReserveRoom(uReserveRoom);
                if (res)
                {
                    return MELREVIO.Server.Common.Constants.SUCCESS;
                }
                else
                {
                    return MELREVIO.Server.Common.Constants.ERROR0;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }


        /// <summary>
        /// 删除UReserveRoom
        /// </summary>
        /// <param name="uReserveRoom">实体对象</param>
        /// <returns>返回状态</returns>
        public string DeleteUReserveRoom(TUReserveRoom uReserveRoom)
        {
            try
            {
                // GetUser() is dereferenced before the caller's code is checked, so a logged-in
                // user is needed even when a non-blank Hotelcode is supplied.
                string hotelCode = Common.User.GetUser().HotelCode;
                // A non-blank Hotelcode from the caller takes precedence over the user's hotel.
                if (!string.IsNullOrWhiteSpace(uReserveRoom.Hotelcode))
                {
                    hotelCode = uReserveRoom.Hotelcode;
                }
                uReserveRoom.Hotelcode = hotelCode;
                // The hotel must exist, or First() throws. Its QlyHotelCode, which may be empty,
                // is passed to the delete together with the local code.
                string qlyCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = hotelCode }).First().QlyHotelCode;
                bool res = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.DeleteUReserveRoom(uReserveRoom, qlyCode, hotelCode);
                if (res)
                {
                    return MELREVIO.Server.Common.Constants.SUCCESS;
                }
                else
                {
                    return MELREVIO.Server.Common.Constants.ERROR0;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        //修改或添加预定流水信息
        /// <summary>
        /// 修改或添加预定流水信息
        /// </summary>
        /// <param name="obj">主订单实体类对象</param>
        /// <returns>添加成功则返回Success,已存在则Error2，否则Error0</returns>
        public string UpdateorAddUReserveRoom(TUReserveRoom obj)
        {
            try
            {
                // The user's hotel fills a blank Hotelcode. A non-blank one is kept and is also
                // used for the QlyHotelCode lookup after the write.
                string hotelcode = Common.User.GetUser().HotelCode;
                if (string.IsNullOrWhiteSpace(obj.Hotelcode))
                {
                    obj.Hotelcode = hotelcode;
                }
                else
                {
                    hotelcode = obj.Hotelcode;
                }
                bool res = false;
                TUReserveRoom reserveroom = new TUReserveRoom();
                IList<Hashtable> list = null;
                string editor = null;
                // list2 holds the existing rows that match both OrderNo and Id. It decides whether
                // this is an update of a known row and also supplies that row's previous
                // room_code.
                IList<Hashtable> list2 = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.SearchUReserveRoom(new TUReserveRoom() { OrderNo = obj.OrderNo, Id = obj.Id });
                if (list2.Count > 0)
                {
                    // The stored room type of the row with this Id is read before the write, so it
                    // can later be compared with obj.RoomtypeCode to detect a room type change. On
                    // inserts it stays null.
                    editor = (BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.SearchUReserveRoom(new TUReserveRoom() { Id = obj.Id })).First()["roomtype_code"].ToString();
                }
                // A non-null Id takes the update path, and a null Id inserts a new row.
                if (obj.Id != null)
                {
                    list = list2;
                    if (list != null && list.Count > 0)
                    {
                        res = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.UpdateUReserveRoom(obj);
                    }
                    else
                    {
                        // When no row matches OrderNo and Id, the whole entity is used as the
                        // search criteria. Any match returns ERROR2 before writing; otherwise the
                        // update still runs.
                        list = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.SearchUReserveRoom(obj);
                        if (list.Count > 0)
                        {
                            return MELREVIO.Server.Common.Constants.ERROR2;
                        }
                        res = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.UpdateUReserveRoom(obj);
                    }
                }
                else
                {
                    // Only inserted rows get their CreateTime set here.
                    obj.CreateTime = DateTime.Now;
                    res = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.SaveUReserveRoom(obj);
                }

                if (res)
                {
                    // The main reservation is found by MainOrderNo and dereferenced directly, so
                    // it must exist and have an InTime, or the call throws.
                    TUReserve reserve = (BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReserve(new TUReserve() { OrderNo = obj.MainOrderNo })).FirstOrDefault();
                    // Room codes go to the session list only when the reservation arrives today.
                    // For example, moving a row from room 101 to 102 on arrival day adds both 101
                    // and 102.
                    if (reserve.InTime.Value.Date == DateTime.Now.Date)
                    {
                        if (list2.Count > 0 && (list2.FirstOrDefault())["room_code"] != null)
                        {
                            Common.SessionEx.AddRoomListToSeeion(((list2.FirstOrDefault())["room_code"].ToString()));
                        }
                        if (!string.IsNullOrEmpty(obj.RoomCode))
                        {
                            Common.SessionEx.AddRoomListToSeeion(obj.RoomCode);
                        }
                    }

                    string qlyCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = hotelcode }).First().QlyHotelCode;
                    if (!string.IsNullOrEmpty(qlyCode))
                    {
                        THXmlUpdown hxml = new THXmlUpdown() { Hotelcode = hotelcode, QlyHotelcode = qlyCode };
                        string optype = "1";
                        // Operation "3" is used when an existing row matched by OrderNo and Id was
                        // updated. Otherwise the operation is "1", and list is reloaded with obj
                        // as criteria so that the loop runs over the rows matching the saved
                        // entity.
                        if (obj.Id != null && list != null && list.Count > 0)
                        {
                            optype = "3";
                        }
                        else
                        {
                            list = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.SearchUReserveRoom(obj);
                        }
                        foreach (var item in list)
                        {
                            //原订单是预约单则取消房间按预约单处理否则按预定处理
                            TUReserve res1 = (BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReserve(new TUReserve() { OrderNo = obj.MainOrderNo })).First();
                            // Order sources "2", "3" and "4" produce no sync record at all.
                            if (!"4".Equals(res1.OrderSource) && !"2".Equals(res1.OrderSource) && !"3".Equals(res1.OrderSource))
                            {
                                if (!string.IsNullOrEmpty(res1.OrderSource))//原单存在修改房间来源
                                {
                                    // For source "6", a room-change record keyed by the main order
                                    // number and the new room type is queued only when the room
                                    // type differs from the one read before the write. It is
                                    // queued once per row in list.
                                    if (res1.OrderSource.Equals("6"))
                                    {
                                        if (!string.Equals(editor, obj.RoomtypeCode))//根据客房类型判断是否修改
                                        {
                                            SaveHXmlUpdown(hxml, Models.Hotel.Bussinesstype.BusinessType.RoomChangedID_drr, "3", obj.MainOrderNo, obj.RoomtypeCode);
                                        }
                                    }
                                    else
                                    {
                                        // Whichever branch runs, the record carries the row id,
                                        // the current optype and the main order number.
                                        if (optype.Equals("1"))
                                        {
                                            SaveHXmlUpdown(hxml, Models.Hotel.Bussinesstype.BusinessType.hoteluserservice_reserve, optype, item["id"].ToString(), string.Empty, obj.MainOrderNo);
                                        }
                                        else
                                        {
                                            SaveHXmlUpdown(hxml, Models.Hotel.Bussinesstype.BusinessType.hoteluserservice_reserve, optype, item["id"].ToString(), string.Empty, obj.MainOrderNo);
                                        }
                                    }

                                }
                                else//原单不存在记入单务
                                {
                                    // With no order source, an insert sends the row id without the
                                    // main order number, while an update includes it.
                                    if (optype.Equals("1"))
                                    {
                                        SaveHXmlUpdown(hxml, Models.Hotel.Bussinesstype.BusinessType.hoteluserservice_reserve, optype, item["id"].ToString());
                                    }
                                    else
                                    {
                                        SaveHXmlUpdown(hxml, Models.Hotel.Bussinesstype.BusinessType.hoteluserservice_reserve, optype, item["id"].ToString(), string.Empty, obj.MainOrderNo);
                                    }
                                }
                            }
                        }
                    }
                    return MELREVIO.Server.Common.Constants.SUCCESS;
                }
                else
                {
                    return MELREVIO.Server.Common.Constants.ERROR0;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        //修改或添加预定流水信息
        /// <summary>
        /// 修改或添加预定流水信息(web)
        /// </summary>
        /// <param name="obj">主订单实体类对象</param>
        /// <returns>添加成功则返回Success,否则Error0</returns>
        public string UpdateorAddUReserveRoom_wd(TUReserveRoom obj)
        {
            try
            {
                // obj.Hotelcode carries the QlyHotelCode. It is mapped to the local code for the
                // existence check, while obj itself is written unchanged.
                string hotelcode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { QlyHotelCode = obj.Hotelcode }).First().HotelCode;
                bool res = false;
                TUReserveRoom reserveroom = new TUReserveRoom();
                // Existence is checked by order number and local hotel only, without Id. A match
                // updates, and no match saves a new row.
                var list = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.SearchUReserveRoom(new TUReserveRoom() { OrderNo = obj.OrderNo, Hotelcode = hotelcode });
                if (list.Count > 0)
                {
                    res = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.UpdateUReserveRoom(obj);
                }
                else
                {
                    res = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.SaveUReserveRoom(obj);
                }

                if (res)
                {
                    // The main reservation is reached through the order relation's RelaCode. Both
                    // the relation and the reservation are dereferenced directly, so each must
                    // exist, or the call throws.
                    TUOrderRela rela = (BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(new TUOrderRela() { OrderNo = obj.OrderNo })).FirstOrDefault();
                    TUReserve uReserve = (BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReserve(new TUReserve() { OrderNo = rela.RelaCode })).FirstOrDefault();
                    // As in the non-web method, the room code goes to the session list only for
                    // reservations arriving today, and here only the new RoomCode is added.
                    if (uReserve.InTime.Value.Date == DateTime.Now.Date)
                    {
                        if (!string.IsNullOrEmpty(obj.RoomCode))
                        {
                            Common.SessionEx.AddRoomListToSeeion(obj.RoomCode);
                        }
                    }
                    return MELREVIO.Server.Common.Constants.SUCCESS;
                }
                else
                {
                    return MELREVIO.Server.Common.Constants.ERROR0;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
    }
}
