/*
 * Handles the order part of the partial UserService: it deletes, updates, saves and upserts
 * customer orders (TUOrder), and it queries orders and order-relation rows as Hashtable lists or
 * pages. Each method first puts a hotel code on the filter object, mostly the logged-in user's
 * from Common.User.GetUser(), and then hands the work to a BusinessDataAccessFacade.BusinessFacade
 * business object. After a successful write, if the hotel row has a non-empty QlyHotelCode, each
 * affected order id is recorded through SaveHXmlUpdown. Paged queries run the same business query
 * twice: once with pageUtil to get the rows, and once with null to count the total. Any failure is
 * rethrown as a plain Exception that carries only the original message.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Threading;

using System.ServiceModel;
using log4net;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Common;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Service.Hotel;
using MELREVIO.Server.Core.Common;
using Constants = MELREVIO.Server.Common.Constants;

namespace MELREVIO.Server.Service.User.Impl
{
    public partial class UserService : BaseService,
        IUUserService,
        IURoomPriceService,
        IUMemberTypeService,
        IUOrderService,
        IUPayMethodService,
        IUCheckInLogService,
        IUMemberService,
        IUGuestService,
        IUTeamService,
        IUOrderRelaService,
        IUnitMediService,
        ICheckInService,
        IUReserveService,
        IUReserveRoomService,
        IUMaleModelService,
        IUProjectRelaService,
        IUMalePayService,
        IUTogtherService, IUMedRakeBackService, IUHistoryOrderService,
        IUProtocolPriceService,
        ISetLinkService,
        IUBreakfastVoucherService,
        IUGuestsGoodsManagementService
    {
        #region 客户订单信息

        #region 删除客户订单信息
        /// <summary>
        /// Overwrites the caller's hotel code with the session user's. Returns Constants.ERROR2 if
        /// the search finds any matching row. Otherwise it looks up the hotel, queues the platform
        /// records and deletes. It returns SUCCESS or ERROR0, depending on the boolean from the
        /// business delete.
        /// </summary>
        public String DeleteUOrder(TUOrder uOrder)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                uOrder.Hotelcode = hotelCode;

                // The whole uOrder is the search filter, with its hotel code already replaced. So
                // every other field the caller set narrows the match, and any hit stops the
                // delete.
                List<TUOrder> tuOrders = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(uOrder);

                if (tuOrders.Count > 0)
                {
                    return Constants.ERROR2;//您无权删除的
                }

                // First() throws InvalidOperationException when no hotel row has this code. The
                // catch below rethrows that as a plain Exception, so the delete never runs.
                string qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).First().QlyHotelCode;

                // An empty QlyHotelCode means no platform records are written for this hotel; the
                // delete still goes ahead.
                if (!string.IsNullOrEmpty(qlyHotelCode))//云平台系列只平台处理
                {
                    THXmlUpdown tHXmlUpdown = new THXmlUpdown { Hotelcode = hotelCode, QlyHotelcode = qlyHotelCode };
                    foreach (TUOrder uOrderTemp in tuOrders)
                    {
                        // Writes one record per found row under BusinessType.UOrderTable with
                        // operation code "2", keyed by the row id as a string. This is the only
                        // method here that uses "2"; the update paths use "3".
                        this.SaveHXmlUpdown(tHXmlUpdown, Models.Hotel.Bussinesstype.BusinessType.UOrderTable, "2", uOrderTemp.Id.ToString(), string.Empty, string.Empty, string.Empty);
                    }
                }

                // The business delete receives the platform code as well as the hotel code, even
                // when the platform code is empty.
                bool flag = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.DeleteUOrder(uOrder, qlyHotelCode, hotelCode);

                if (flag)
				{
					return Constants.SUCCESS;
				}
				else
				{
					return Constants.ERROR0;
				}
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region 修改客户订单信息
        /// <summary>
        /// Stamps the session hotel code and updates the order. Only when the update reports
        /// success does it queue a "3" record for each order row that shares the order number.
        /// Failure returns ERROR0 and queues nothing.
        /// </summary>
        public String UpdateUOrder(TUOrder uOrder)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                uOrder.Hotelcode = hotelCode;

                string qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).First().QlyHotelCode;
                bool flag = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.UpdateUOrder(uOrder);

                if (flag)
                {
                    qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).First().QlyHotelCode;
                    THXmlUpdown tHXmlUpdown = new THXmlUpdown { Hotelcode = hotelCode, QlyHotelcode = qlyHotelCode };

                    if (!string.IsNullOrEmpty(qlyHotelCode))//云平台系列只平台处理
                    {
                        // This lookup filters on OrderNo alone. Every row with that number, not
                        // just the updated one, gets its own "3" record.
                        List<TUOrder> tuOrders = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder { OrderNo = uOrder.OrderNo });
                        if (tuOrders.Count() > 0)
                        {
                            foreach (TUOrder uOrderTemp in tuOrders)
                            {
                                this.SaveHXmlUpdown(tHXmlUpdown, Models.Hotel.Bussinesstype.BusinessType.UOrderTable, "3", uOrderTemp.Id.ToString(), string.Empty, string.Empty, string.Empty);
                            }
                        }
                    }

                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region 修改客户订单信息由于java平台 处理
        /// <summary>
        /// Follows the same steps as UpdateUOrder, but the hotel code comes from the parameter
        /// instead of the session user, so it needs no logged-in user. The only other difference is
        /// that it passes null, not string.Empty, as the last SaveHXmlUpdown argument.
        /// </summary>
        public String UpdateUOrderJob(TUOrder uOrder, string HotelCode)
        {
            try
            {
                uOrder.Hotelcode = HotelCode;
                string qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = HotelCode }).First().QlyHotelCode;
                bool flag = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.UpdateUOrder(uOrder);

                if (flag)
                {
                    qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = HotelCode }).First().QlyHotelCode;
                    THXmlUpdown tHXmlUpdown = new THXmlUpdown { Hotelcode = HotelCode, QlyHotelcode = qlyHotelCode };

                    if (!string.IsNullOrEmpty(qlyHotelCode))//云平台系列只平台处理
                    {
                        List<TUOrder> tuOrders = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder { OrderNo = uOrder.OrderNo });
                        if (tuOrders.Count() > 0)
                        {
                            foreach (TUOrder uOrderTemp in tuOrders)
                            {
                                // The last argument is null here, while UpdateUOrder passes
                                // string.Empty in the same position.
                                this.SaveHXmlUpdown(tHXmlUpdown, Models.Hotel.Bussinesstype.BusinessType.UOrderTable, "3", uOrderTemp.Id.ToString(), string.Empty, string.Empty, null);
                            }
                        }
                    }

                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region 保存客户订单信息
        /// <summary>
        /// Inserts an order only if no existing row matches the filter. The filter is uOrder itself
        /// with the session hotel code, so a duplicate of any set fields returns ERROR2 before
        /// anything is saved.
        /// </summary>
        public String SaveUOrder(TUOrder uOrder)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                uOrder.Hotelcode = hotelCode;

                List<TUOrder> tuOrders = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(uOrder);

                if (tuOrders.Count > 0)
                {
                    return Constants.ERROR2;//您无权删除的
                }

                bool flag = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SaveUOrder(uOrder);

                if (flag)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region  update or insert 客户订单信息
        /// <summary>
        /// Upserts an order. A non-null Id leads to the update path, which compares the new order
        /// with the stored row; a null Id leads to an insert. After a successful write it may log
        /// the room-state change, queue "3" records for the platform and add the room code to the
        /// session cache. The hotel code comes from the session user only when obj has none, and
        /// stays empty if no user is logged in.
        /// </summary>
        public string UpdateorAddUOrder(TUOrder obj)
        {
            try
            {
                string hotelCode = string.Empty;
                if (Common.User.GetUser() != null)
                {
                    hotelCode = Common.User.GetUser().HotelCode;
                }
                if (string.IsNullOrEmpty(obj.Hotelcode))
                {
                    obj.Hotelcode = hotelCode;
                }
                bool flag = false;

                // A probe carrying only Id, OrderNo and Hotelcode is used so the search matches
                // the stored row without filtering on the changed fields in obj.
                TUOrder tuOrder = new TUOrder();//只用于记录oldUorder
                tuOrder.Id = obj.Id;
                tuOrder.OrderNo = obj.OrderNo;
                tuOrder.Hotelcode = obj.Hotelcode;
                // Stays a fresh, empty TUOrder on the insert path and when no stored row is found.
                // That is why the later room-state comparison treats a new order as having an
                // empty previous state.
                TUOrder updateOldUorder = new TUOrder();
                List<TUOrder> oldUorderList = null;//用于记录历史退房时间和日志记录
                if (obj.Id != null)
                {
                    oldUorderList = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(tuOrder);
                    if (oldUorderList != null && oldUorderList.Count > 0)
                    {

                        // If the search returns more than one row, the last one wins, because each
                        // pass of the loop overwrites updateOldUorder.
                        foreach (var orderTemp in oldUorderList)
                        {
                            updateOldUorder = orderTemp;
                        }
                        flag = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.UpdateUOrder(obj);
                    }
                    else
                    {
                        oldUorderList = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(tuOrder);

                        if (oldUorderList.Count > 0)
                        {
                            return Constants.ERROR2;//您无权修改
                        }
                        flag = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.UpdateUOrder(obj);
                    }
                    if (oldUorderList != null && oldUorderList.Count > 0)
                    {
                        // The left side is the first row, while updateOldUorder holds the last. If
                        // either DueCheckOutTime is null, .Value throws InvalidOperationException,
                        // which ends up as a plain Exception from the catch.
                        if (oldUorderList[0].DueCheckOutTime.Value != obj.DueCheckOutTime.Value) //表示离店时间发生变化
                        {
                            bool isRemoteLockFlag = true;
                            // The room is looked up by obj.RoomCode and the local hotelCode, which
                            // is the session user's code rather than obj.Hotelcode.
                            TRRoom room = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom { RoomCode = obj.RoomCode, HotelCode = hotelCode }).FirstOrDefault();
                            if (room != null)
                            {
                                // The remote extension runs only when the room's LockParametert
                                // exactly equals the literal "wulian". A missing room skips it as
                                // well.
                                isRemoteLockFlag = ("wulian".Equals(room.LockParametert));
                                if (isRemoteLockFlag)//表示是物联锁
                                {
                                    #region 物联续住接口调用
                                    // The extension runs on a separate named thread, so the
                                    // response does not wait for the remote call. The guest is
                                    // found by ArchivesNo and identified to WulianService by
                                    // mobile number, with the new checkout time formatted as
                                    // yyyy-MM-dd HH:mm:ss. Only failures of the remote call itself
                                    // are caught and logged.
                                    ThreadStart work = new ThreadStart(delegate()
                                    {
                                        TUGuest guest = BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.SearchUGuest(new TUGuest()
                                        {
                                            ArchivesNo = obj.ArchivesNo
                                        }).FirstOrDefault();

                                        if (guest != null)
                                        {
                                            try
                                            {
                                                //调用物联云
                                                WulianService.ExtendCheckInTime(guest.Mobile, obj.RoomNo, "",
                                                                                  obj.DueCheckOutTime.Value.ToString(
                                                                                      "yyyy-MM-dd HH:mm:ss"));
                                            }
                                            catch (Exception e)
                                            {
                                                log.Error("物联续住接口调用失败：", e);
                                            }
                                        }
                                    });
                                    Thread startWork = new Thread(work)
                                    {
                                        Name = "物联续住"
                                    };
                                    startWork.Start();
                                    #endregion
                                }
                            }
                        }
                    }

                    //更新报警
                    ApiPoliceTypeComm apiPoliceTypeComm = Core.Common.SpringContextHolder<MELREVIO.Server.Service.Common.ApiPoliceTypeComm>.GetObject("ApiPoliceTypeComm");
                    // Runs on every path with a non-null Id, before flag is checked. So it also
                    // runs when the update itself reports failure.
                    apiPoliceTypeComm.ApiPoliceTypeUpdate(obj, obj.DueCheckOutTime);


                } else {

                    // Insert path: any stored row matching Id, OrderNo and hotel code blocks the
                    // save with ERROR2.
                    oldUorderList = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(tuOrder);

                    if (oldUorderList.Count > 0) {
                        return Constants.ERROR2;//您无权修改
                    }
                    flag = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SaveUOrder(obj);
                }
                if (flag) {
                    // Replaces a null previous state with an empty string on the old object, then
                    // requires it to equal the new state; a null new state never matches. A log is
                    // written when both states are empty or both equal some value other than "0"
                    // or "1". For example, "" to "" logs, "2" to "2" logs, "0" to "0" does not,
                    // and "0" to "1" fails the outer test and does not log.
                    if ((updateOldUorder.RoomManageState = updateOldUorder.RoomManageState == null ? string.Empty : updateOldUorder.RoomManageState).Equals(obj.RoomManageState)) {
                        if (string.IsNullOrEmpty(updateOldUorder.RoomManageState)) {
                            SaveOrderYdLog(updateOldUorder, obj);
                        } else if (updateOldUorder.RoomManageState.Equals("0") && obj.RoomManageState.Equals("0")) {
                            //0变为0 不记录
                        } else if (updateOldUorder.RoomManageState.Equals("1") && obj.RoomManageState.Equals("1")) {

                        } else {
                            SaveOrderYdLog(updateOldUorder, obj);
                        }

                    }
                }
                if (flag)
                {
                    // The hotel lookup here uses obj.Hotelcode, which may be the caller's own code
                    // rather than the session one.
                    string qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = obj.Hotelcode }).First().QlyHotelCode;
                    THXmlUpdown tHXmlUpdown = new THXmlUpdown { Hotelcode = obj.Hotelcode, QlyHotelcode = qlyHotelCode };

                    if (!string.IsNullOrEmpty(qlyHotelCode))//云平台系列只平台处理
                    {
                        // Each update records obj.Id with operation "3". ThirdOrderNo is passed
                        // along except when both OrderSource and OrderType are "6", or when
                        // OrderSource is null; in those cases an empty string takes its place.
                        if (obj.Id != null)
                        {

                            if (obj.OrderSource != null)
                            {
                                if ("6".Equals(obj.OrderSource) && "6".Equals(obj.OrderType))
                                {
                                    //民宿客房推送后返回订单号，该订单号不需要推送，每月对账会修改该字段。
                                    this.SaveHXmlUpdown(tHXmlUpdown, Models.Hotel.Bussinesstype.BusinessType.UOrderTable, "3", obj.Id.ToString(), string.Empty, string.Empty, string.Empty);
                                }
                                else
                                {
                                    this.SaveHXmlUpdown(tHXmlUpdown, Models.Hotel.Bussinesstype.BusinessType.UOrderTable, "3", obj.Id.ToString(), obj.ThirdOrderNo, string.Empty, string.Empty);
                                }
                            }
                            else
                            {
                                this.SaveHXmlUpdown(tHXmlUpdown, Models.Hotel.Bussinesstype.BusinessType.UOrderTable, "3", obj.Id.ToString(), string.Empty, string.Empty, string.Empty);
                            }
                        }
                        else
                        {
                            // When Id is null, the same choice between ThirdOrderNo and an empty
                            // string is made for each row that a search by obj.Id returns.
                            List<TUOrder> tuOrders = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder { Id = obj.Id });
                            foreach (TUOrder uOrder in tuOrders)
                            {
                                if (uOrder.OrderSource != null)
                                {
                                    if ("6".Equals(uOrder.OrderSource) && "6".Equals(uOrder.OrderType))
                                    {
                                        //民宿客房推送后返回订单号，该订单号不需要推送，每月对账会修改该字段。
                                        this.SaveHXmlUpdown(tHXmlUpdown, Models.Hotel.Bussinesstype.BusinessType.UOrderTable, "3", uOrder.Id.ToString(), string.Empty, string.Empty, string.Empty);
                                    }
                                    else
                                    {
                                        this.SaveHXmlUpdown(tHXmlUpdown, Models.Hotel.Bussinesstype.BusinessType.UOrderTable, "3", uOrder.Id.ToString(), uOrder.ThirdOrderNo, string.Empty, string.Empty);
                                    }
                                }
                                else
                                {
                                    this.SaveHXmlUpdown(tHXmlUpdown, Models.Hotel.Bussinesstype.BusinessType.UOrderTable, "3", uOrder.Id.ToString(), string.Empty, string.Empty, string.Empty);
                                }
                            }
                        }

                    }
                    //记录房间状态更新准入缓存
                    if (oldUorderList.Count > 0)
                    {
                        // Adds the room code of the first previously stored row to the session
                        // room list. That happens only when the earlier search found a row.
                        SessionEx.AddRoomListToSeeion(oldUorderList.First().RoomCode);
                    }


                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region 查询订单信息
        /// <summary>
        /// Replaces the filter's hotel code with the session user's and returns the business
        /// layer's Hashtable rows as they are.
        /// </summary>
        public IList<Hashtable> SearchOrderByOrderRela(TUOrder uOrder)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                uOrder.Hotelcode = hotelCode;
                IList<Hashtable> il = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchOrderByOrderRela(uOrder);

                return il;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Same pattern as SearchOrderByOrderRela: forces the session hotel code, then passes the
        /// rows straight through.
        /// </summary>
        public IList<Hashtable> SearchOrderInfo(TUOrder uOrder) {
            try {
                string hotelCode = Common.User.GetUser().HotelCode;
                uOrder.Hotelcode = hotelCode;
                IList<Hashtable> il = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchOrderInfo(uOrder);

                return il;
            } catch (Exception ex) {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Forces the session hotel code onto the relation filter before the relation-code search.
        /// </summary>
        public IList<Hashtable> SearchOrderByRelaCode(TUOrderRela uOrderRela)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                uOrderRela.Hotelcode = hotelCode;
                IList<Hashtable> il = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SearchOrderByRelaCode(uOrderRela);

                return il;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Unlike the neighbouring searches, this keeps a caller-supplied hotel code and uses the
        /// session one only when it is null or empty.
        /// </summary>
        public IList<Hashtable> SearchUAccountOtherDeatil(TUOrderRela uOrderRela) {
            try {
                if (string.IsNullOrEmpty(uOrderRela.Hotelcode)) {
                    uOrderRela.Hotelcode = Common.User.GetUser().HotelCode;
                }

                IList<Hashtable> il = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SearchUAccountOtherDeatil(uOrderRela);

                return il;
            } catch (Exception ex) {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Forces the session hotel code, then searches by relation code.
        /// </summary>
        public IList<Hashtable> SearchUHistoryRelaCode(TUOrderRela uOrderRela)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                uOrderRela.Hotelcode = hotelCode;
                IList<Hashtable> il = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SearchUHistoryRelaCode(uOrderRela);

                return il;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #region 订单业务关联表 分页查询
        /// <summary>
        /// Keeps the caller's hotel code unless it is null, so an empty string is passed on as is.
        /// SearchUAccountOtherDeatil, by contrast, replaces an empty code.
        /// </summary>
        public List<TUOrderRela> SearchUOrderRela(TUOrderRela uOrderRela)  {
            try {
                string hotelCode = uOrderRela.Hotelcode;
                if (uOrderRela.Hotelcode == null)
                {
                    hotelCode = Common.User.GetUser().HotelCode;
                }
                uOrderRela.Hotelcode = hotelCode;

                List<TUOrderRela> ilm = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(uOrderRela);

                return ilm;
            }
            catch (Exception ex) {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region 订单业务关联表 分页查询 多条件查询

        /// <summary>
        /// Uses the same null-only hotel-code fallback as SearchUOrderRela. With a pageUtil it runs
        /// the query a second time with null paging and stores that row count as the total. A null
        /// pageUtil returns all rows and leaves the page's pageUtil null.
        /// </summary>
        public Models.Utils.Page<Hashtable> QueryCheckinFeat(TUOrderRela uOrderRela, Models.Utils.PageUtil pageUtil)
        {
            try
            {
                Models.Utils.Page<Hashtable> page = new Models.Utils.Page<Hashtable>();
                string hotelCode = uOrderRela.Hotelcode;
                if (uOrderRela.Hotelcode == null)
                {
                    hotelCode = Common.User.GetUser().HotelCode;
                }
                uOrderRela.Hotelcode = hotelCode;

                IList<Hashtable> ilt = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.QueryCheckinFeat(uOrderRela, pageUtil);
                if (pageUtil != null)
                {
                    pageUtil.setTotalCount(BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.QueryCheckinFeat(uOrderRela, null).Count);
                }
                page.List = ilt;
                page.pageUtil = pageUtil;
                return page;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        

        /// <summary>
        /// Always uses the session hotel code. Each row gets "togethers" and "tele" keys added.
        /// They are filled only for an unpaged call (pageUtil null); paged rows get empty strings,
        /// which avoids extra lookups per row on a page.
        /// </summary>
        public Models.Utils.Page<Hashtable> QueryUOrderRela(TUOrderRela uOrderRela, Models.Utils.PageUtil pageUtil)
        {
            try
            {
                Models.Utils.Page<Hashtable> page = new Models.Utils.Page<Hashtable>();
                string hotelCode = Common.User.GetUser().HotelCode;
                uOrderRela.Hotelcode = hotelCode;

                IList<Hashtable> ilt = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.QueryUOrderRela(uOrderRela, pageUtil);

              
                foreach (Hashtable h in ilt) {
                    string togethers = "";//同住人
                    string tele = "";//电话

                    if (pageUtil == null) {
                        // h["order_no"] is used as the CheckInNo filter. A null value there makes
                        // ToString() throw, and the catch then ends the whole query.
                        List<TUTogether> tugethers = BusinessDataAccessFacade.BusinessFacade.UTogetherBusiness.SearchUTogether(new TUTogether { CheckInNo = h["order_no"].ToString() });
                        if (tugethers != null && tugethers.Count > 0) {
                            // Appends "(name:idnumber)" for each co-resident in list order. Two
                            // entries n1/i1 and n2/i2 give "(n1:i1)(n2:i2)".
                            togethers = tugethers.Aggregate(togethers, (current, toitem) => current + "(" + toitem.Name + ":" + toitem.IdNumber + ")");
                        }

                        if (h["archives_no"] != null) {
                            List<TUGuest> tuguests = BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.SearchUGuest(new TUGuest { ArchivesNo = h["archives_no"].ToString() });
                            if (tuguests != null && tuguests.Count > 0) {
                                // Only the first matching guest's mobile is used. Rows with no
                                // archives_no or no matching guest keep the empty string.
                                tele = tuguests[0].Mobile;
                            }
                        }
                    }
                    // Hashtable.Add throws ArgumentException if the row already has this key, so
                    // the business query must not return "togethers" or "tele" columns.
                    h.Add("togethers", togethers);
                    h.Add("tele", tele);
                    }
                if (pageUtil != null)
                {
                    pageUtil.setTotalCount(BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.QueryUOrderRela(uOrderRela, null).Count);
                }

                page.List = ilt;
                page.pageUtil = pageUtil;
                return page;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 分页查询结果添加已结算账目
        /// </summary>
        /// <param name="uOrderRela"></param>
        /// <param name="pageUtil"></param>
        /// <param name="accountTime"></param>
        /// <returns></returns>
        public Models.Utils.Page<Hashtable> QueryUOrderRelaAcc(TUOrderRela uOrderRela, Models.Utils.PageUtil pageUtil, DateTime? accountTime)
        {
            try
            {
                Models.Utils.Page<Hashtable> page = new Models.Utils.Page<Hashtable>();
                string hotelCode = Common.User.GetUser().HotelCode;
                uOrderRela.Hotelcode = hotelCode;

                IList<Hashtable> ilt = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.QueryUOrderRela(uOrderRela, pageUtil);
                //已结算查询并添加
                IHAccounts accountsService = SpringContextHolder<IHAccounts>.GetObject("HotelService");
                // Adds settled-account amounts to each row of the page. Rows without rela_code are
                // skipped. The accounts service is fetched by the name "HotelService" through
                // SpringContextHolder.
                foreach (Hashtable item in ilt)
                {
                    if (item["rela_code"] == null)
                        continue;
                    // Counts how many rows on the current page share this rela_code. The count
                    // covers only this page, not the full result set.
                    int isSame = ilt.Count(itemno => item["rela_code"].Equals(itemno["rela_code"]));
                    THAccounts accounts = new THAccounts();
                    // A rela_code that appears once is queried by RelaCode; a shared one is
                    // queried by order number, so each order gets its own totals. For example,
                    // page rows A and B with code R1 and row C with code R2 mean A and B are
                    // queried by their order_no and C by R2.
                    if (1.Equals(isSame))
                    {
                        accounts.RelaCode = item["rela_code"].ToString();
                    }
                    else
                    {
                        accounts.No = item["order_no"].ToString();
                    }
                    if (accountTime != null)
                    {
                        // When accountTime is given, it is used as the ConsumeTime filter;
                        // otherwise no time filter is set.
                        accounts.ConsumeTime = accountTime;
                    }
                    IList<Hashtable> jss = accountsService.SelectHAccountsYuee(accounts);
                    if (jss == null)
                        continue;
                    // The result keys are copied onto the row, and the result's "deposit" is
                    // stored as "existDeposit". If several Hashtables come back, the last one's
                    // values overwrite the earlier ones.
                    foreach (var hashtable in jss)
                    {
                        item["ff"] = hashtable["ff"];
                        item["sp"] = hashtable["sp"];
                        item["cy"] = hashtable["cy"];
                        item["ysq"] = hashtable["ysq"];
                        item["hydb"] = hashtable["hydb"];
                        item["xj"] = hashtable["xj"];
                        item["yhk"] = hashtable["yhk"];
                        item["hyk"] = hashtable["hyk"];
                        item["qtsk"] = hashtable["qtsk"];
                        item["existDeposit"] = hashtable["deposit"];
                        item["grc"] = hashtable["grc"];
                        item["groupc"] = hashtable["groupc"];
                        item["third"] = hashtable["third"];
                    }
                }
                // The total count comes from re-running the unpaged relation query, not from the
                // account lookups.
                if (pageUtil != null)
                {
                    pageUtil.setTotalCount(BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.QueryUOrderRela(uOrderRela, null).Count);
                }
                page.List = ilt;
                page.pageUtil = pageUtil;
                return page;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        


        #endregion

        #endregion

    }
}
