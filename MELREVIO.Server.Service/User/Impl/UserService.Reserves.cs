/*
 * Handles the reservation-order part of UserService: paged queries that attach deposit totals and
 * reserved rooms, and create, update, delete and upsert operations for reservation records. Reads
 * and writes go through BusinessDataAccessFacade; other services are fetched by name from
 * SpringContextHolder. After a successful write the methods usually call SaveReserveLog, then look
 * up the hotel's QlyHotelCode. When that code is non-empty they queue sync records through
 * SaveHXmlUpdown, with the business type chosen by OrderSource. New orders draw a batch number
 * from the YDPCH serial row. Every method catches exceptions and rethrows them as a plain
 * Exception that carries only the message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Common;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Models.Hotel;
using static MELREVIO.Server.Models.Hotel.Bussinesstype;
using System.Reflection;
using MELREVIO.Server.Service.Hotel;
using System.ServiceModel;
using MELREVIO.Server.Models.Member;
using System.Collections;
using Constants = MELREVIO.Server.Common.Constants;
namespace MELREVIO.Server.Service.User.Impl
{
    public partial class UserService : BaseService, IUUserService, IURoomPriceService, IUMemberTypeService, IUOrderService, IUPayMethodService, IUCheckInLogService, IUMemberService, IUGuestService, IUTeamService, IUOrderRelaService, IUnitMediService, ICheckInService, IUReserveService, IUReserveRoomService, IUMaleModelService, IUProjectRelaService, IUMalePayService, IUTogtherService, IUMedRakeBackService, IUHistoryOrderService, IUProtocolPriceService, ISetLinkService, IUBreakfastVoucherService, IUGuestsGoodsManagementService
    {
        /// <summary>
        /// 查询预订单分页 全
        /// </summary>
        /// <param name="TUReserve">预订单对象</param> 
        /// <param name="PageUtil">分页工具</param> 
        /// <returns>预订单集合</returns>
        public MELREVIO.Server.Models.Utils.Page<Hashtable> QueryUReservePage(MELREVIO.Server.Models.User.TUReserve uReserve, PageUtil pageUtil, out List<Hashtable> u_roomlist)
        {
            // Runs one paged reservation query and then two batch lookups for all order numbers on
            // the page, one for accounts and one for rooms. It then walks the page rows, adding a
            // deposit total to each row and collecting its rooms into u_roomlist.
            MELREVIO.Server.Models.Utils.Page<Hashtable> page = new MELREVIO.Server.Models.Utils.Page<Hashtable>();
            // u_roomlist is assigned before any query, so callers get an empty list rather than
            // null when the page has no rows.
            u_roomlist = new List<Hashtable>();
            try
            {
                IList<Hashtable> list;
                string hotelCode = Common.User.GetUser().HotelCode;
                // An explicit Hotelcode on the filter wins and is also used for the room lookup;
                // only a blank one is filled from the logged-in user.
                if (string.IsNullOrWhiteSpace(uReserve.Hotelcode))
                {
                    uReserve.Hotelcode = hotelCode;
                }
                else
                {
                    hotelCode = uReserve.Hotelcode;
                }
                IHAccounts hService = SpringContextHolder<IHAccounts>.GetObject("HotelService");
                IUReserveRoomService urService = SpringContextHolder<IUReserveRoomService>.GetObject("UserService");
                list = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.QueryUReservePage(uReserve, pageUtil);
                // This guard matters because the Substring below would throw on an empty string
                // when the page holds no rows.
                if (list.Count > 0)
                {
                    var orderNoStr = string.Empty;
                    // Builds a comma-joined order-number list so accounts and rooms come back in
                    // one query each instead of one per row; for orders A1 and A2 it produces
                    // "A1,A2," and the next line trims it to "A1,A2".
                    list.ToList().ForEach(p => orderNoStr = orderNoStr + p["order_no"].ToString() + ",");
                    orderNoStr = orderNoStr.Substring(0, orderNoStr.Count() - 1);
                    List<THAccounts> accountsList = hService.SearchHAccounts(new THAccounts() { WhereInNo = orderNoStr, BusinessTypeLike = "YW-JS-DJ" });
                    // Room rows are later matched to their reservation through the main_order_no
                    // column.
                    IList<Hashtable> collection_ww = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.SelectDestineRoom(new TUReserve { Hotelcode = hotelCode }, orderNoStr);
                    for (var i = 0; i < list.Count; i++)
                    {
                        var orderno = list[i]["order_no"].ToString();
                        // The batch result holds accounts for every order on the page, so each row
                        // keeps only the entries whose No equals its own order_no.
                        List<THAccounts> acclist = accountsList.ToList().Where(p => p.No == orderno).ToList();
                        var reservation = 0F;
                        acclist.ForEach(p => reservation = (float)(reservation + p.Money));
                        // Sums Money and rounds to two decimals, e.g. entries of 120.333 and 30
                        // give 150.33. Hashtable.Add throws if the row already has a "reservation"
                        // key.
                        list[i].Add("reservation", Convert.ToSingle(Math.Round(Convert.ToSingle(reservation),2)));//预定金
                        orderno = list[i]["order_no"].ToString();
                        // Matching rooms are appended in page-row order, so u_roomlist groups
                        // rooms by reservation in the same order as page.List.
                        List<Hashtable> collection = collection_ww.ToList().Where(p => orderno.Equals(p["main_order_no"])).ToList();
                        foreach (Hashtable value in collection)
                        {
                            u_roomlist.Add(value);
                        }
                    }
                }
                page.List = list;
                page.pageUtil = pageUtil;
                return page;
            }
            catch (Exception e)
            {
                // Only the message survives here; the original exception type and stack trace are
                // not kept.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 查询预订单分页
        /// </summary>
        /// <param name="TUReserve">预订单对象</param> 
        /// <param name="PageUtil">分页工具</param> 
        /// <returns>预订单集合</returns>
        public MELREVIO.Server.Models.Utils.Page<Hashtable> QueryUReservePage_ww(MELREVIO.Server.Models.User.TUReserve uReserve, PageUtil pageUtil, out List<Hashtable> u_roomlist)
        {
            // Gives the same output shape as QueryUReservePage, but makes two service calls per
            // page row instead of two batch queries. The deposit key is "resevation", and it sums
            // AccountsReceivable, not Money, with no rounding.
            MELREVIO.Server.Models.Utils.Page<Hashtable> page = new MELREVIO.Server.Models.Utils.Page<Hashtable>();
            u_roomlist = new List<Hashtable>();
            try
            {
                // Net effect of the next steps: a non-blank uReserve.Hotelcode is used as given.
                // Otherwise the logged-in user's code is used and written back to the filter.
                // Without a user, the blank value stays.
                string hotelCode = uReserve.Hotelcode;

                if (Common.User.GetUser() != null)
                    hotelCode = Common.User.GetUser().HotelCode;
                if (string.IsNullOrWhiteSpace(uReserve.Hotelcode))
                {
                    uReserve.Hotelcode = hotelCode;
                }
                else
                {
                    hotelCode = uReserve.Hotelcode;
                } 
                IHAccounts hService = SpringContextHolder<IHAccounts>.GetObject("HotelService");
                IUReserveRoomService urService = SpringContextHolder<IUReserveRoomService>.GetObject("UserService");
                // This _ww query returns only the page rows; the total count is set separately
                // below.
                IList<Hashtable> collection = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.QueryUReservePage_ww(uReserve, pageUtil);
                for (var i = 0; i < collection.Count; i++)
                {
                    // One account query per row, filtered by that row's order number and the same
                    // business-type pattern as the batch version.
                    List<THAccounts> accountsList = hService.SearchHAccounts(new THAccounts() { No = collection[i]["order_no"].ToString(), BusinessTypeLike = "YW-JS-DJ" });
                    var reservation = 0F;
                    accountsList.ForEach(p => reservation = (float)(reservation + p.AccountsReceivable));
                    collection[i].Add("resevation", reservation);
                    // Rooms come from SelectDestineRoom on the IUReserveRoomService instance
                    // fetched from the container, called once per reservation.
                    IList<Hashtable> collection_ww = urService.SelectDestineRoom(new TUReserve { OrderNo = collection[i]["order_no"].ToString(), Hotelcode = hotelCode });
                    foreach (Hashtable value in collection_ww)
                    {
                        u_roomlist.Add(value);
                    }
                }
                // The total is the row count of a second run of the non-paged query with a null
                // PageUtil. A filter that matches 230 reservations gives a total of 230, whatever
                // the page size is.
                if (pageUtil != null)
                {
                    pageUtil.setTotalCount(BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.QueryUReservePage(uReserve, null).Count);
                }
                page.List = collection;
                page.pageUtil = pageUtil;
                return page;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 查询预订单和预定房分页(分页不单单是查询预订单数据量大时有延迟暂时不给予分页查询)
        /// </summary>
        /// <param name="TUReserve">预订单对象</param> 
        /// <param name="PageUtil">分页工具</param> 
        /// <returns>预订单集合</returns>
        public MELREVIO.Server.Models.Utils.Page<Hashtable> QueryUReserveAndRoom(MELREVIO.Server.Models.User.TUReserve uReserve, PageUtil pageUtil, string roomState)
        {
            // Turns the filter object into a Hashtable, runs one combined reservation-and-room
            // query, and drops some rows when the arrival date is not today. It returns no
            // separate room list.
            MELREVIO.Server.Models.Utils.Page<Hashtable> page = new MELREVIO.Server.Models.Utils.Page<Hashtable>();
            try
            {
                // Here the hotel code always comes from the logged-in user, and any Hotelcode on
                // the filter is overwritten below.
                string hotelCode = Common.User.GetUser().HotelCode;                          
                Hashtable hash = new Hashtable();
                // Copies every public property of the filter into the Hashtable by its property
                // name, null values included, so the query reads the same keys the TUReserve
                // properties use.
                PropertyInfo[] info = uReserve.GetType().GetProperties();
                foreach (PropertyInfo infoD in info)
                {
                    hash.Add(infoD.Name, infoD.GetValue(uReserve, null));
                }
                hash.Add("RoomState", roomState);
                // The indexer replaces the value copied from the Hotelcode property. Calling Add
                // with that key would throw, because the key already exists.
                hash["Hotelcode"] = hotelCode;
                IList<Hashtable> collection = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.QueryUReserveAndRoom(hash, pageUtil);
                // InTime must have a value; a null InTime throws at .Value and surfaces through
                // the catch as a plain Exception.
                if (uReserve.InTime.Value.Date != DateTime.Now.Date)//不是当天就，将跟客户渠道的数据过滤掉
                {
                    // Removes rows whose order_source is "2", and rows whose order_source is "3"
                    // and order_type is not null. Both checks use object.Equals against strings,
                    // so a stored value must be the string "2" or "3" to match. The matches are
                    // copied into resolist first, so removing them from collection does not change
                    // the sequence being enumerated.
                    List<Hashtable> resolist = collection.ToList().Where(p =>  p["order_source"].Equals("2") || (p["order_source"].Equals("3") && p["order_type"] != null)).ToList();//去除router订单数据并且ordertype不为null 过滤掉拱客户渠道预离当天入住数据
                    foreach (Hashtable value in resolist)
                    {
                        collection.Remove(value);
                    }
                }
                page.List = collection;
                page.pageUtil = pageUtil;
                return page;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 预订单新增
        /// </summary>
        /// <param name="uReserve">预订单</param>
        /// <returns></returns>
        public string SaveUReserve(MELREVIO.Server.Models.User.TUReserve uReserve)
        {
            // Forces the logged-in user's hotel code onto the new reservation before saving,
            // whatever the caller passed.
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                uReserve.Hotelcode = hotelCode;
                // A missing OrderSource is stored as "0"; null and empty are both treated as
                // missing.
                if (string.IsNullOrEmpty(uReserve.OrderSource))
                {
                    uReserve.OrderSource = "0";
                }
                // The log entry is written only after the save reports success; a failed save
                // returns ERROR0 with no log.
                bool isSuccess = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SaveUReserve(uReserve);
                if (isSuccess)
                {
                    SaveReserveLog(uReserve);
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 预订单修改
        /// </summary>
        /// <param name="uReserve">预订单</param>
        /// <returns></returns>
        public string UpdateUReserve(MELREVIO.Server.Models.User.TUReserve uReserve)
        {
            // Updates the reservation, logs it, and queues sync records when the hotel has a
            // QlyHotelCode.
            try
            {
                // Only a null Hotelcode is filled from the user, so an empty string is passed
                // through unchanged.
                if (uReserve.Hotelcode == null)
                {
                    string hotelCode = Common.User.GetUser().HotelCode;
                    uReserve.Hotelcode = hotelCode;
                }
                bool isSuccess = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.UpdateUReserve(uReserve);
                if (isSuccess)
                {
                    SaveReserveLog(uReserve);
                    // First() throws when no hotel matches the code, so an update that has already
                    // succeeded can still end in an exception here.
                    string qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = uReserve.Hotelcode }).First().QlyHotelCode;
                    if (!string.IsNullOrEmpty(qlyHotelCode))
                    {
                        THXmlUpdown hXmlUpdownCon = new THXmlUpdown
                        {
                            Hotelcode = uReserve.Hotelcode,
                            QlyHotelcode = qlyHotelCode
                        };
                        if (uReserve.OrderSource != null)
                        {
                            // With OrderSource "6", a State of "0" sends status "1" and any other
                            // State sends "4", keyed by ThirdOrderNo.
                            if(uReserve.OrderSource.Equals("6"))
                            {
                                //途家
                                string status = uReserve.State.Equals("0") ? "1" : "4";
                                SaveHXmlUpdown(hXmlUpdownCon, BusinessType.houstorder_tj, ExchangeStatus.update, string.Empty, uReserve.ThirdOrderNo, status, string.Empty);
                            }

                            // This check is separate from the "6" branch, so a source of "6" also
                            // queues a houstorder_ques update; sources "2", "3" and "4" queue
                            // nothing.
                            if (!"4".Equals(uReserve.OrderSource) && !"2".Equals(uReserve.OrderSource) && !"3".Equals(uReserve.OrderSource))
                            {
                                SaveHXmlUpdown(hXmlUpdownCon, BusinessType.houstorder_ques, ExchangeStatus.update, uReserve.Id.ToString(), string.Empty, string.Empty, string.Empty);
                            }
                        }
                        else
                        {
                            // A reservation with no OrderSource always gets a houstorder_ques
                            // update keyed by its Id.
                            SaveHXmlUpdown(hXmlUpdownCon, BusinessType.houstorder_ques, ExchangeStatus.update, uReserve.Id.ToString(), string.Empty, string.Empty, string.Empty);
                        }




                    }
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 预订单删除
        /// </summary>
        /// <param name="orderNO">订单号</param>
        /// <returns></returns>
        public string DeleteUReserve(MELREVIO.Server.Models.User.TUReserve uReserve)
        {
            // Deletes a reservation, queuing sync records first when the hotel has a QlyHotelCode.
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                uReserve.Hotelcode = hotelCode;
                var reserve = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReserve(uReserve);
                // If the search with this filter finds any reservation, the method logs and
                // returns ERROR2 without deleting. The delete below runs only when that search
                // came back empty.
                if (reserve.Count > 0)
                {
                    SaveReserveLog(uReserve);
                    return Constants.ERROR2;
                }
                string qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).First().QlyHotelCode;
                if (!string.IsNullOrEmpty(qlyHotelCode))
                {
                    if (uReserve.OrderSource != null)
                    {
                        // A Tujia-style record is queued only when both OrderSource and OrderType
                        // are "6"; other non-null sources queue nothing.
                        if (uReserve.OrderSource.Equals("6") && "6".Equals(uReserve.OrderType))
                        {
                            //途家
                            SaveHXmlUpdown(new THXmlUpdown
                            {
                                Hotelcode = hotelCode,
                                QlyHotelcode = qlyHotelCode
                            }, BusinessType.houstorder_tj_delete, ExchangeStatus.update, string.Empty, uReserve.OrderNo,
                                uReserve.ThirdOrderNo, string.Empty);
                        }
                    }
                    else
                    {
                        //发送删除请求到指令表中
                        foreach (var item in reserve)
                        {
                            THXmlUpdown hXmlUpdownCon = new THXmlUpdown
                                                            {
                                                                Hotelcode = hotelCode,
                                                                QlyHotelcode = qlyHotelCode
                                                            };
                            SaveHXmlUpdown(hXmlUpdownCon, BusinessType.houstorder_ques, ExchangeStatus.delete,
                                item.Id.ToString(), string.Empty, string.Empty, string.Empty);
                        }
                    }
                }
                // The delete runs after the queueing above, so sync records are stored even when
                // the delete then reports failure.
                bool isSuccess = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.DeleteUReserve(uReserve);
                return isSuccess ? Constants.SUCCESS : Constants.ERROR0;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 预订单新增或者修改
        /// </summary>
        /// <param name="uReserve">预订单</param>
        /// <returns>订单号</returns>
        public string UpdateorAddUReserve(TUReserve obj)
        {
            try
            {
                // An upsert: an Id means an update, and a missing Id means a lookup by order
                // number, then either an update or an insert with a new batch number. After a
                // successful write it logs and queues sync records.
                string hotelCode = obj.Hotelcode;
                if (string.IsNullOrWhiteSpace(hotelCode))
                {
                    hotelCode = Common.User.GetUser().HotelCode;
                    obj.Hotelcode = hotelCode;
                }
                bool isSuccess = false;
                TUReserve uReserve = new TUReserve();
                var reserves = new List<TUReserve>();
                // An Id found by Id lookup is updated directly. If the Id is not found, the whole
                // object is used as a search filter, and any match returns ERROR2 instead of
                // updating.
                if (obj.Id != null)//是修改
                {
                    reserves = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReserve(new TUReserve { Id = obj.Id });
                    if (reserves != null && reserves.Count > 0)
                    {
                        isSuccess = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.UpdateUReserve(obj);
                    }
                    else//分配资源修改预订单
                    {
                        reserves = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReserve(obj);
                        if (reserves.Count > 0)
                        {
                            return Constants.ERROR2;
                        }
                        else
                        {
                            isSuccess = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.UpdateUReserve(obj);
                        }
                    }
                }
                else
                {
                    // Without an Id, an existing OrderNo turns the call into an update; reserves
                    // then holds the found rows, and they decide the sync branch later.
                    reserves = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReserve(new TUReserve { OrderNo = obj.OrderNo });
                    if (reserves.Count > 0 && reserves != null)//订单号存在则直接修改预订单表
                    {
                        isSuccess = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.UpdateUReserve(obj);
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(obj.OrderSource))
                        {
                            obj.OrderSource = "0";
                        }
                        // Setting reserves to null marks the insert path; the sync step below
                        // tests for null to tell a new order from an existing one.
                        reserves = null;
                        //生成预定批次号
                        THSerial con = new THSerial();
                        // The YDPCH serial row holds a number made of the yyyyMMdd date followed
                        // by a three-digit counter. Substring(6, 5) takes the last two date digits
                        // plus the counter. For a value ending in "15007", the batch number is
                        // "15007".
                        con.SerialCode = MELREVIO.Server.Core.Common.Constants.YDPCH;
                        con.Id = null;
                        con.HotelCode = hotelCode;
                        THSerial serialNo = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.SearchSerial(con).FirstOrDefault();
                        var bachno = serialNo.SerialFactor.ToString();//批次号
                        var serialFactor = bachno.Substring(6, 5);//截取流水部分
                        var currtime = DateTime.Now.ToString("yyyyMMdd");//当天时间 
                        var bachno_time = bachno.Substring(0, 8);
                        // If the stored date prefix is not today, the counter restarts at 001 and
                        // the row is saved first. A reset on day 15 gives batch number "15001".
                        if (currtime == bachno_time)//如果订单号和当天时间相等
                        {
                            obj.BatchNo = serialFactor;
                        }
                        else
                        {
                            serialNo.SerialFactor = Convert.ToInt64(currtime + "001");//用当前时间替换订单号并初始化流水号
                            BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.UpdateSerial(serialNo);
                            obj.BatchNo = (serialNo.SerialFactor).ToString().Substring(6, 5); //初始化流水号
                        }
                        isSuccess = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SaveUReserve(obj);
                        // The counter is incremented and saved after the insert whether it
                        // succeeded or not, so a value ending in 007 becomes 008 for the next new
                        // order.
                        serialNo.SerialFactor = serialNo.SerialFactor + 1;
                        BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.UpdateSerial(serialNo);

                    }
                }

                if (isSuccess)
                {
                    // State "3" records are still saved and synced; only the reservation log is
                    // skipped.
                    if (!obj.State.Equals("3"))//不为3时记录预定日志(3是预留房)
                    {
                        SaveReserveLog(obj);
                    }
                    string qlyHotelCode =
                        BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(
                            new THHotel {HotelCode = hotelCode}).First().QlyHotelCode;
                    if (!string.IsNullOrEmpty(qlyHotelCode))
                    {
                        THXmlUpdown hXmlUpdownCon = new THXmlUpdown
                        {
                            Hotelcode = hotelCode,
                            QlyHotelcode = qlyHotelCode
                        };
                        // Covers updates found by Id and updates found by OrderNo. Only those with
                        // an Id reach the queueing below.
                        if (reserves != null)//订单已经存在不是新增（非新增订单走修改流程）
                        {
                            if (obj.Id != null)
                            {
                                //消息同步单
                                if (obj.OrderSource != null)
                                {
                                    // Source "6" queues only the houstorder_tj record here, with
                                    // status "1" for State "0" and "4" otherwise. Unlike
                                    // UpdateUReserve, it does not also queue houstorder_ques.
                                    if (obj.OrderSource.Equals("6"))
                                    {
                                        //途家
                                        string status = obj.State.Equals("0")?"1":"4";
                                        SaveHXmlUpdown(hXmlUpdownCon, BusinessType.houstorder_tj, ExchangeStatus.update,
                                                       string.Empty, obj.ThirdOrderNo, status, string.Empty
                                            );
                                    }
                                    else
                                    {
                                        // Sources "2" and "3" queue nothing; every other non-null
                                        // source queues a houstorder_ques update.
                                        if (!(obj.OrderSource.Equals("2") || obj.OrderSource.Equals("3")))
                                        {
                                            foreach (var item in reserves)
                                            {
                                                SaveHXmlUpdown(hXmlUpdownCon, BusinessType.houstorder_ques,
                                                               ExchangeStatus.update,
                                                               item.Id.ToString(), string.Empty, string.Empty, string.Empty);
                                                // The break limits queueing to the first matched
                                                // record, even when the search returned several.
                                                break;
                                            }
                                        
                                        }
                                    }
                                }
                                else
                                {
                                    foreach (var item in reserves)
                                    {
                                        SaveHXmlUpdown(hXmlUpdownCon, BusinessType.houstorder_ques, ExchangeStatus.update,
                                                       item.Id.ToString(), string.Empty, string.Empty, string.Empty);
                                        break;
                                    }
                                } 
                            }
                        }
                        else
                        {
                            // For the insert path, this runs only if obj.Id is set after the save.
                            // The record is then reread by Id, and an add is queued for the first
                            // match.
                            if (obj.Id != null)
                            {
                                reserves = SearchUReserve(new TUReserve() { Id = obj.Id });
                                foreach (var item in reserves)
                                {
                                    SaveHXmlUpdown(hXmlUpdownCon, BusinessType.houstorder_ques, ExchangeStatus.add,
                                                   item.Id.ToString(), string.Empty, string.Empty, string.Empty);
                                    break;
                                }
                            }
                        }
                    }
                    return Constants.SUCCESS ;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Does the same upsert as UpdateorAddUReserve, then adds, updates or deletes the order's
        /// reserved rooms and queues a guest SMS on success. Rooms are processed even when the
        /// reservation write itself reports failure, but not when the Id-based lookup returns
        /// ERROR2 early.
        /// </summary>
        public string UpdateorAddUReserve_new(TUReserve obj, List<TUReserveRoom> uReserveRoomAddorUpdate, List<TUReserveRoom> uReserveRoomDelete)
        {
            try
            {
                // The user's hotel code is the fallback; a non-blank obj.Hotelcode is kept and
                // used for the serial, hotel and sync lookups.
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                if (string.IsNullOrWhiteSpace(obj.Hotelcode))
                {
                    obj.Hotelcode = hotelCode;
                }
                else
                {
                    hotelCode = obj.Hotelcode;
                }
                bool isSuccess = false;
                var reserves = new List<TUReserve>();
                if (obj.Id != null)//是修改
                {
                    reserves = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReserve(new TUReserve { Id = obj.Id });
                    if (reserves != null && reserves.Count > 0)
                    {
                        isSuccess = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.UpdateUReserve(obj);
                    }
                    else//分配资源修改预订单
                    {
                        reserves = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReserve(obj);
                        if (reserves.Count > 0)
                        {
                            return Constants.ERROR2;
                        }
                        else
                        {
                            isSuccess = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.UpdateUReserve(obj);
                        }
                    }
                }
                else
                {
                    // OrderSource is defaulted before the OrderNo lookup, so an update found by
                    // OrderNo also stores "0" for a missing source.
                    if (string.IsNullOrEmpty(obj.OrderSource))
                    {
                        obj.OrderSource = "0";
                    }
                    reserves = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReserve(new TUReserve { OrderNo = obj.OrderNo });
                    if (reserves.Count > 0 && reserves != null)//订单号存在则直接修改预订单表
                    {
                        isSuccess = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.UpdateUReserve(obj);
                    }
                    else
                    {
                        //订单号不存在则需要生成订单号插入预订单表
                        //生成预定批次号
                        reserves = null;
                        THSerial con = new THSerial();
                        con.SerialCode = MELREVIO.Server.Core.Common.Constants.YDPCH;
                        con.Id = null;
                        con.HotelCode = hotelCode;
                        THSerial serialNo = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.SearchSerial(con).FirstOrDefault();
                        var bachno = serialNo.SerialFactor.ToString();//批次号
                        var serialFactor = bachno.ToString().Substring(6, 5);//截取流水部分
                        var currtime = DateTime.Now.ToString("yyyyMMdd");//当天时间 
                        var bachno_time = bachno.Substring(0, 8);
                        if (currtime == bachno_time)//如果订单号和当天时间相等
                        {
                            obj.BatchNo = serialFactor;
                        }
                        else
                        {
                            serialNo.SerialFactor = Convert.ToInt64(currtime + "001");//用当前时间替换订单号并初始化流水号
                            BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.UpdateSerial(serialNo);
                            obj.BatchNo = (serialNo.SerialFactor).ToString().Substring(6, 5); //初始化流水号
                        }
                        isSuccess = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SaveUReserve(obj);
                        serialNo.SerialFactor = serialNo.SerialFactor + 1;
                        BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.UpdateSerial(serialNo);
                    }
                }
                // Rooms with a State other than "0" or null are skipped entirely, neither added
                // nor updated.
                foreach (var item in uReserveRoomAddorUpdate)
                {
                    if (item.State == "0" || item.State == null)
                    {
                        if (item.Id == null)
                        {
                            // New rooms get their own order number from the YDPF serial, and every
                            // processed room is linked to the reservation through MainOrderNo.
                            item.OrderNo = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo("YDPF");
                        }
                        item.MainOrderNo = obj.OrderNo;
                        UpdateorAddUReserveRoom(item);
                    }
                }
                if (uReserveRoomDelete.Count > 0)
                {
                    foreach (var item in uReserveRoomDelete)
                    {
                        //如果预定时间包含今天清除房态表中的数据
                        if (obj.InTime.Value.Date <= DateTime.Now.Date)
                        {
                            if ((obj).OutTime.Value.Date >= DateTime.Now.Date && !string.IsNullOrEmpty(item.RoomCode))
                                Common.SessionEx.AddRoomListToSeeion(item.RoomCode);
                        }
                        // The reservation's hotel code is copied onto each room before deletion; a
                        // blank one leaves the room's own value unchanged.
                        if (!string.IsNullOrWhiteSpace(obj.Hotelcode))
                        {
                            item.Hotelcode = obj.Hotelcode;
                        }
                        DeleteUReserveRoom(item);
                    }
                }
                // The log, sync records and SMS depend only on the reservation write; room add and
                // delete results do not affect the returned status.
                if (isSuccess)
                {
                    if (!obj.State.Equals("3"))//不为3时记录预定日志(3是预留房)
                    {
                        SaveReserveLog(obj);
                    }
                    string qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).First().QlyHotelCode;
                    if (!string.IsNullOrEmpty(qlyHotelCode))
                    {
                        THXmlUpdown hXmlUpdownCon = new THXmlUpdown
                        {
                            Hotelcode = hotelCode,
                            QlyHotelcode = qlyHotelCode
                        };
                        if (reserves != null)//订单已经存在不是新增（非新增订单走修改流程）
                        {
                            if (obj.Id != null)
                            {
                                //消息同步单
                                if (obj.OrderSource != null)
                                {
                                    // This version queues no houstorder_tj record; sources "2",
                                    // "3", "4" and "6" queue nothing, and any other source queues
                                    // a houstorder_ques update for the first match.
                                    if (!obj.OrderSource.Equals("6") && !("4".Equals(obj.OrderSource)) && !(obj.OrderSource.Equals("2") || obj.OrderSource.Equals("3")))
                                    {
                                        foreach (var item in reserves)
                                        {
                                            SaveHXmlUpdown(hXmlUpdownCon, BusinessType.houstorder_ques,
                                                ExchangeStatus.update,
                                                item.Id.ToString(), string.Empty, string.Empty, string.Empty);
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    foreach (var item in reserves)
                                    {
                                        SaveHXmlUpdown(hXmlUpdownCon, BusinessType.houstorder_ques, ExchangeStatus.update,
                                                       item.Id.ToString(), string.Empty, string.Empty, string.Empty);
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (obj.Id != null)
                            {
                                reserves = SearchUReserve(new TUReserve() { Id = obj.Id });
                                foreach (var item in reserves)
                                {
                                    SaveHXmlUpdown(hXmlUpdownCon, BusinessType.houstorder_ques, ExchangeStatus.add,
                                                   item.Id.ToString(), string.Empty, string.Empty, string.Empty);
                                    break;
                                }
                            }
                        }
                    }
                    // The guest SMS is queued only on the success path, after any sync records,
                    // using the CreateSmsQueue service from the container.
                    MELREVIO.Server.Service.Sms.ICreateQueueServcie createMsg = SpringContextHolder<MELREVIO.Server.Service.Sms.ICreateQueueServcie>.GetObject("CreateSmsQueue");
                    //插入短信队列
                    createMsg.CreateGuestDesQueue(obj);
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
    }
}
