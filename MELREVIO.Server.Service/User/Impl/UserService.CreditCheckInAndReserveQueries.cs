/*
 * Runs a hotel's credit check-in orders against the Alipay-face hotel order API and serves
 * reservation queries. Each credit method first resolves the logged-in or order hotel code to its
 * QlyHotelCode through the hotel search, builds an AliAPI for that code and sends one request. On
 * success it updates the local order through the business facade or passes the room code to
 * SessionEx. Results travel back as strings: Constants.SUCCESS (sometimes with a suffix), a
 * Chinese failure message, or a bare code. The reservation queries mostly force the current user's
 * hotel code onto the filter before delegating to UReserveBusiness.
 */
using MELREVIO.Server.Service.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Business.User;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Service.Hotel;
using System.ServiceModel;
using MELREVIO.Server.Models.Hotel;
using log4net;
using MELREVIO.Server.Models.Response;
using MELREVIO.Server.NewModel;
using MELREVIO.Server.Models.Room;
namespace MELREVIO.Server.Service.User.Impl
{
    public partial class UserService : BaseService, IUUserService, IURoomPriceService, IUMemberTypeService, IUOrderService, IUPayMethodService, IUCheckInLogService, IUMemberService, IUGuestService, IUTeamService, IUOrderRelaService, IUnitMediService, ICheckInService, IUReserveService, IUReserveRoomService, IUMaleModelService, IUProjectRelaService, IUMalePayService, IUTogtherService, IUMedRakeBackService, IUHistoryOrderService, IUProtocolPriceService, ISetLinkService, IUBreakfastVoucherService, IUGuestsGoodsManagementService
    {
         /// <summary>
         /// Writes one check-in log entry for credit or third-party orders and returns SUCCESS or a
         /// failure text. It never throws; any exception becomes part of the returned message.
         /// </summary>
         private string WriteThirdLog(TUReserve odersource, MELREVIO.Server.Models.Hotel.THUser thuse, TUCheckIn checkin, MELREVIO.Server.Models.Response.CheckInResponse check)
         {
             try
             {
                 // A null reservation is replaced with an empty one so the OrderSource checks
                 // below can read it without a null check.
                 if (odersource == null)
                 {
                     odersource = new TUReserve();
                 }
                 // An entry is written only when the order type is "6" or the reservation source
                 // is "4". Any other order returns SUCCESS without writing a log.
                 if ((checkin.TuOrder.OrderType == "6") || (odersource.OrderSource == "4"))
                 {//信用住
                     string CheckInType = string.Empty;//入住类型
                     string LogContent = string.Empty;
                     if (checkin.TuOrder.OrderType == "6")
                     {
                         CheckInType = "Y2-0";
                         if (check.ThirdIsSuceess)
                         {
                             LogContent = "入住日志(信用住订单入住(接口调用)成功:/房间号:" + checkin.TrRoom.RoomNo + "/入住时间：" + checkin.TuOrder.CheckInTime + ")";                             
                         }
                         else
                         {
                             LogContent = "入住日志(信用住订单入住(接口调用)失败:/房间号:" + checkin.TrRoom.RoomNo + "/入住时间：" + checkin.TuOrder.CheckInTime + ")";     
                         }
                     }
                     // This block runs after the order-type block, so when both conditions hold it
                     // overwrites both values. For example, type "6" with source "4" saves type
                     // "Y2-4" and the OTA-style content.
                     if (odersource != null && odersource.OrderSource == "4")
                     {
                         CheckInType = "Y2-4";
                         if (check.ThirdIsSuceess)
                         {
                             LogContent = "入住日志(OTA去哪儿入住:/入住时间：" + System.DateTime.Now + "/房间号:" + checkin.TrRoom.RoomNo + "/金额：" + checkin.TuOrder.Price + ")";     
                         }
                         else
                         {
                             LogContent = "入住日志(OTA去哪儿入住:/接口调用失败,失败原因:"+check.ThridResult+"/入住时间：" + System.DateTime.Now + "/房间号:" + checkin.TrRoom.RoomNo + "/金额：" + checkin.TuOrder.Price + ")";     
                         }
                     }
                     // SaveCheckIn receives the order, the check-in, the chosen type, the content
                     // and the user. A false return becomes a failure string rather than an
                     // exception.
                     bool flag = SaveCheckIn(checkin.
											TuOrder, checkin, CheckInType, LogContent, thuse);
                     if (!flag)
                     {
                         return "插入第三方入住日志失败";
                     }
                 }
                 // Also reached when neither condition matched and nothing was logged.
                 return MELREVIO.Server.Common.Constants.SUCCESS;
             }
             catch (Exception ex)
             {
                 // The exception message is appended so the caller can show why the insert failed.
                 return "插入第三方入住日志失败:" + ex.Message;
             }
         }
        #region 信用住
         //处理信用住入住
         public string HandleCreditCheckIn(TUOrder tuOrder, TUReserve tuReserve, TUGuest client) {
             // The hotel code comes from the logged-in user. First() throws if the hotel search
             // returns no row, before any remote call is made.
             string glyHotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
             string qlyHotelCode = SpringContextHolder<IHotelService>.GetObject("HotelService").SearchHHotel(new THHotel() { HotelCode = glyHotelCode }).First().QlyHotelCode;
             MELREVIO.Server.Common.AliAPI ali = new MELREVIO.Server.Common.AliAPI(qlyHotelCode);
             string result = string.Empty;
             if (tuOrder.CheckInTime == null) {
                 tuOrder.CheckInTime = System.DateTime.Now;
             }
             // For reservations with source "6", the room-status field InState1 is set to "5" and
             // SetOrderByAl is run on the order before the remote call.
             if (tuReserve.OrderSource == "6") {//信用住的房态单独控制
                 tuOrder.InState1 = "5";
                 //权杖信息
                 this.SetOrderByAl(tuOrder);
             }
             // When both the reservation source and the order type are "6", an existing remote
             // order is updated with OptType 3 instead of being created. If the update response is
             // null, result keeps its initial value.
             if (tuReserve.OrderSource == "6" && tuReserve.OrderType == "6") {//更新信用住订单
                 Top.Api.Request.XhotelOrderAlipayfaceUpdateRequest update = new Top.Api.Request.XhotelOrderAlipayfaceUpdateRequest() {
                     Tid = long.Parse(tuOrder.ThirdOrderNo), OptType = 3
                 };
                 // Only the date parts are sent, as yyyy-MM-dd. DueCheckOutTime must have a value
                 // here or .Value throws.
                 update.CheckinDate = tuOrder.CheckInTime.Value.Date.ToString("yyyy-MM-dd"); update.CheckoutDate = tuOrder.DueCheckOutTime.Value.Date.ToString("yyyy-MM-dd");
                 Top.Api.Response.XhotelOrderAlipayfaceUpdateResponse response = ali.UpdateOnlineOrder(update);
                 // On success the room code is handed to SessionEx before returning, so both
                 // remote and session state reflect the check-in.
                 if (response != null) {
                     if (response.IsError) {
                         result = "更新信用住订单入住状态失败：" + response.SubErrCode + "," + response.SubErrMsg;
                         log.Error("更新信用住订单入住状态失败:" + response.SubErrCode + "," + response.SubErrMsg);
                     } else {
                         result = MELREVIO.Server.Common.Constants.SUCCESS;
                         SessionEx.AddRoomListToSeeion(tuOrder.RoomCode);
                     }
                 }
             } else {//创建散客信用住订单
                 // CreateOrder returns null when it resolves no QlyHotelCode, which is reported
                 // here with the empty-hotel-code message.
                 Top.Api.Response.XhotelOrderAlipayfaceCreateResponse resp = CreateOrder(tuOrder, client);
                 if (resp == null) {
                     result = "创建信用住订单失败:酒店代码为空";
                     log.Error("创建信用住订单失败:酒店代码为空");
                     return result;
                 }
                 if (resp.IsError) {
                     result = "创建信用住订单失败:" + resp.SubErrCode + "," + resp.SubErrMsg;
                     log.Error("创建信用住订单失败:" + resp.SubErrCode + "," + resp.SubErrMsg);
                 } else {
                     result = MELREVIO.Server.Common.Constants.SUCCESS + ":" + resp.Remark;//resp.Remark返回的是pos机的打印信息，为了能够在客户端打印信息，这里将其返回给客户端
                     // The local order then gets OrderType "6", the reservation source and the
                     // remote Tid. CreditLimit is GuaranteeAmout divided by 100, matching the ×100
                     // scaling used when sending fees. RoomCreditLimit is Price × Days, for
                     // example 200 × 3 = 600.
                     SessionEx.AddRoomListToSeeion(tuOrder.RoomCode);
                     //更新TU_ORDER的OrderType = 6，订单来源，第三方信用住订单号
                     BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.UpdateUOrder_offline(new TUOrder() {
                         Id = tuOrder.Id, OrderType = "6", OrderSource = tuReserve.OrderSource, ThirdOrderNo = resp.Tid.ToString(), CreditLimit = resp.GuaranteeAmout / 100, RoomCreditLimit = tuOrder.Price * tuOrder.Days
                     }, qlyHotelCode, glyHotelCode);
                 }
             }
             // Callers may receive SUCCESS alone, SUCCESS followed by ":" and the remark, or a
             // failure text.
             return result;
         }
        /// <summary>
        /// Asks the remote API whether the guest qualifies for credit stay for the order's total
        /// fee, using the guest's name and certificate number.
        /// </summary>
        public string CheckQualification(TUOrder tuOrder,TUGuest client)
        {//CPC3881,2017-07-19，为处理信用住房态问题
            string qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = tuOrder.Hotelcode }).First().QlyHotelCode;
            MELREVIO.Server.Common.AliAPI ali = new MELREVIO.Server.Common.AliAPI(qlyHotelCode);
            string result = string.Empty;
            // The fee is price × days × 100 as a nullable float, falling back to 0 when either
            // value is null. For example, 288.5 × 2 × 100 gives 57700, which is then truncated to
            // long in the request.
            float fee = (tuOrder.Price * tuOrder.Days * 100) ?? 0;
            string ht = null;
            List<MELREVIO.Server.Models.Hotel.THHotel> hotellist = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = tuOrder.Hotelcode });
            if (hotellist.Count > 0)
            {
                ht = hotellist.First().QlyHotelCode;
            }
            Top.Api.Request.XhotelOrderAlipayfaceCheckRequest check = new Top.Api.Request.XhotelOrderAlipayfaceCheckRequest()
            {
                TotalFee = (long)fee,
                IdNumber = client.CertNo,//证件号码            
                HotelCode = ht,
                GuestName = client.Name//客人名称
            };
            Top.Api.Response.XhotelOrderAlipayfaceCheckResponse response = ali.CheckQualification(check);            
            if(response!=null)
            {
                if(response.IsError)
                {
                    result = "校验信用住失败：" + response.SubErrCode + "," + response.SubErrMsg;
                    log.Error("校验信用住失败:" + response.SubErrCode + "," + response.SubErrMsg);
                }
                else
                {
                    // A match returns SUCCESS. A non-match with Action 0 or 1 returns that action
                    // as "0" or "1". An error response returns a message. Any other action, or a
                    // null response, leaves result unchanged.
                    if(response.MatchCondition)
                    {
                        result = MELREVIO.Server.Common.Constants.SUCCESS;
                    }
                    else if(!response.MatchCondition && response.Action==0)
                    {
                        result = "0";
                    }
                    else if(!response.MatchCondition && response.Action==1)
                    {
                        result = "1";
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Calls the AliService SOAP client for the given QlyHotelCode and returns its answer. Any
        /// exception, including one from Close, yields the default "0".
        /// </summary>
        public string CheckAliOfflineRegistration(string qlyHotelCode)
        { //是否已办理线下登记接口 CPC3881,2017-07-19，为处理信用住房态问题
            string result = "0";
            try
            {
                MELREVIO.Server.Models.AliXmlService.AliServiceClient client = new MELREVIO.Server.Models.AliXmlService.AliServiceClient();
                result = client.AliOffLine(qlyHotelCode);
                client.Close();
            }
            catch(Exception)
            {
                return result;
            }
            return result;
        }
        /// <summary>
        /// 获取中文渠道
        /// </summary>
        /// <returns></returns>
        private string GetChannelByChinese(string chanel)
        {
            // Maps the Chinese channel names member (会员), unit (单位) and agency (中介) to "1", "2"
            // and "3". Any other value, null included, falls to "4".
            string result = string.Empty;
            switch (chanel)
            {
                case "会员":
                    result = "1";
                    break;
                case "单位":
                    result = "2";
                    break;
                case "中介":
                    result = "3";
                    break;
                default:
                    result = "4";
                    break;
            }
            return result;
        }
        /// <summary>
        /// 信用住续住接口
        /// </summary>
        /// <returns></returns>
        public string CreditCheckInExtend(TUOrder tuOrder, int days)
        {//cpc3881,2017-07-19,为处理信用住房态问题
            string qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = tuOrder.Hotelcode }).First().QlyHotelCode;
            MELREVIO.Server.Common.AliAPI ali = new MELREVIO.Server.Common.AliAPI(qlyHotelCode);
            string result = string.Empty;
            // Builds one JSON object per extended day, starting at the current due check-out date,
            // with the price in hundredths. For example, with days = 2 and Price 300, the entries
            // are for the due day and the next day, each with price 30000.
            string dayPriceJson = "";
            for (int i = 1; i <= days; i++)
            {
                dayPriceJson += "{\"day\":\"" + tuOrder.DueCheckOutTime.Value.AddDays(i - 1).ToString("yyyy-MM-dd") + "\",\"price\":" + (long)(tuOrder.Price.Value * 100d) + "},";
            }
            // Substring removes the trailing comma left by the loop. It needs days ≥ 1; with days
            // = 0, the length would be -1 and Substring throws.
            string da = "[" + dayPriceJson.Substring(0, dayPriceJson.Length - 1) + "]";
            // The new check-out is the old due date plus days. ExtendFee is days × Price × 100, so
            // 2 × 300 gives 60000, matching the sum of the daily entries.
            Top.Api.Request.XhotelOrderAlipayfaceExtendRequest extend = new Top.Api.Request.XhotelOrderAlipayfaceExtendRequest()
            {
                CheckOut = tuOrder.DueCheckOutTime.Value.AddDays(days),
                Tid = long.Parse(tuOrder.ThirdOrderNo),
                ExtendFee = (long)(days * tuOrder.Price * 100d),//续住总金额，X100
                ExtendDailyPriceInfo = da//续住每天价格详情
            };
            Top.Api.Response.XhotelOrderAlipayfaceExtendResponse response = ali.ExtendOnlineOrder(extend);//发起信用住续住接口请求
            if (response!=null)
            {
                if (response.IsError)
                {
					result = "信用住订单续住失败" + response.SubErrCode + "," + response.SubErrMsg;
					log.Error("信用住订单续住失败:" + response.SubErrCode + "," + response.SubErrMsg);
					log.Error("----" + da + "----" + (long)(days * tuOrder.Price * 100d) + "----");
                }
                else
                {//更新TU_ORDER中房间限额：掉用BusinessFacade.UOrderBusiness中的更新方法
                    // After a successful extension, the local room credit limit grows by Price ×
                    // days, treating a missing limit as 0. For example, 600 + 300 × 2 = 900.
                    BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.UpdateUOrder(new TUOrder() { Id = tuOrder.Id, RoomCreditLimit = (tuOrder.RoomCreditLimit ?? 0) + tuOrder.Price * days });
                    result = MELREVIO.Server.Common.Constants.SUCCESS;
                }
            }
            return result;
        }
        /// <summary>
        /// Cancels a remote credit order by its Tid using the same update request as check-in, but
        /// with OptType 8.
        /// </summary>
        public string CreditCheckInCancel(long tid)
        {//取消信用住接口 CPC3881,2017-07-19为处理信用住房态问题
            string glyHotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
            string qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = glyHotelCode }).First().QlyHotelCode;
            MELREVIO.Server.Common.AliAPI ali = new MELREVIO.Server.Common.AliAPI(qlyHotelCode);
            string result = string.Empty;
            Top.Api.Request.XhotelOrderAlipayfaceUpdateRequest cancel = new Top.Api.Request.XhotelOrderAlipayfaceUpdateRequest() { Tid = tid, OptType = 8 };
            Top.Api.Response.XhotelOrderAlipayfaceUpdateResponse response = ali.UpdateOnlineOrder(cancel);
            if (response!=null)
            {
                if (response.IsError)
                {
                    result = "取消信用住订单失败：" + response.SubErrCode + "," + response.SubErrMsg;
                    log.Error("取消信用住订单失败:" + response.SubErrCode + "," + response.SubErrMsg);
                }
                else
                {
                    // The local order is found by its stored third-party number. Only the first
                    // match's room code is passed to SessionEx, and success is reported even when
                    // no local order matches.
                    List<TUOrder> list = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder()
                    {
                        ThirdOrderNo = tid.ToString()
                    });

                    if (list.Count > 0)
                    {
                        SessionEx.AddRoomListToSeeion(list.First().RoomCode);
                    }
                    result = MELREVIO.Server.Common.Constants.SUCCESS;
                }
            }
            return result;
        }
        /*****************信用住结束***************************/
        #endregion
        public Top.Api.Response.XhotelOrderAlipayfaceCreateResponse CreateOrder(TUOrder order,TUGuest client)
        {//创建散客信用住订单接口CPC3881,2017-07-19,为处理信用住房态问题
            // Builds and sends a create request for a one-room walk-in credit order. It returns
            // the raw response, or null when no QlyHotelCode is found.
            string qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = order.Hotelcode }).First().QlyHotelCode;
            MELREVIO.Server.Common.AliAPI ali = new MELREVIO.Server.Common.AliAPI(qlyHotelCode);
            Top.Api.Response.XhotelOrderAlipayfaceCreateResponse resp = null;
            string hotelCode = null;
            try
            {
                List<MELREVIO.Server.Models.Hotel.THHotel> hotellist = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = order.Hotelcode });
                if (hotellist.Count > 0)
                {
                    hotelCode = hotellist.First().QlyHotelCode;
                }
                // A whitespace or missing code stops the method before any remote call. The caller
                // treats this null as "hotel code empty".
                if (string.IsNullOrWhiteSpace(hotelCode))
                {
                    return null;
                }
                Top.Api.Request.XhotelOrderAlipayfaceCreateRequest req = new Top.Api.Request.XhotelOrderAlipayfaceCreateRequest();
                // The total fee is price × days scaled by 100 and truncated to long. For example,
                // 199.99 × 1 × 100 becomes 19999.
                req.TotalFee = (long)(order.Price * order.Days * 100);
                req.CheckIn = order.CheckInTime;
                req.CheckOut = order.DueCheckOutTime;
                req.HotelCode = hotelCode;
                // The outside order id is the QlyHotelCode followed by the local order number, so
                // the same order number in different hotels gives different ids.
                req.OutOrderId = hotelCode + order.OrderNo;
                req.RoomQuantity = 1;//房间数(始终为1数量的散客)
                req.RoomtypeName = order.RoomTypeCode;//房型名称
                Top.Api.Request.XhotelOrderAlipayfaceCreateRequest.GuestDomain gest = new Top.Api.Request.XhotelOrderAlipayfaceCreateRequest.GuestDomain()//客人信息
                {
                    IsMain = true,//是否为主客
                    IdType = 0,//证件类型
                    IdNumber = client.CertNo,//证件号码
                    Name = client.Name,//客人名称
                    Phone = client.Mobile,//客人联系电话
                    EncryptType = 0//客人信息加密类型
                };
                List<Top.Api.Request.XhotelOrderAlipayfaceCreateRequest.GuestDomain> clientList = new List<Top.Api.Request.XhotelOrderAlipayfaceCreateRequest.GuestDomain>();
                clientList.Add(gest);
                req.Guests_ = clientList;
                resp = ali.CreateOnlineOrder(req);
                if(resp!=null)
                {
                    // Every response is written at error level, including successful ones, so the
                    // remote error fields can be seen in the log.
                    log.Error("------" + hotelCode + "|" + resp.IsError + "|" + resp.ErrCode + "|" + resp.ErrMsg + "------");
                }
                else
                {
                    log.Error("------" + hotelCode + "|创建信用住订单时，XhotelOrderAlipayfaceCreateRequest为null------");
				}
            }
            catch(Exception e)
            {
                log.Error(e.Message);
            }
            // Exceptions are only logged. The caller receives whatever resp held when the
            // exception occurred, which is null if the remote call never returned.
            return resp;
        }

        #region 预定查询
        public List<TUReserve> SearchUReserve(TUReserve uReserve)
        {
            try
            { 
                // The user's hotel code is filled in only when the caller left it null. An
                // explicit code from the caller is kept.
                if (uReserve.Hotelcode == null)
                {
                    string glyHotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                    uReserve.Hotelcode = glyHotelCode;
                }
                return BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReserve(uReserve);
            }
            catch (Exception e)
            {
                // Any failure is rethrown as a plain Exception carrying only the original message.
                throw new Exception(e.Message);
            }
        }

        public Page<TUReserve> SearchUReservePage(TUReserve uReserve, PageUtil pageUtil)
        {
            try
            {
                Page<TUReserve> page = new Page<TUReserve>();
                string glyHotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                // Unlike SearchUReserve, this always overwrites the hotel code with the logged-in
                // user's.
                uReserve.Hotelcode = glyHotelCode;

                List<TUReserve> list = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReservePage(uReserve, pageUtil);
                if (pageUtil != null)
                {
                    // The total count comes from running the same query again with a null paging
                    // object and counting every row. It is set only when paging was requested.
                    pageUtil.setTotalCount(BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReservePage(uReserve, null).Count);
                }
                page.List = list;
                page.pageUtil = pageUtil;
                return page;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
		#endregion

        #region 查询当日预定房间数量
        public IList<Hashtable> QueryUReserve(TUReserve uReserve)
        {
            try
            {
                // The caller's hotel code is always replaced with the logged-in user's before the
                // query.
                string glyHotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                uReserve.Hotelcode = glyHotelCode;
                return BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.QueryUReserve(uReserve);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        public IList<Hashtable> SelectDestineRoomAmount(TUReserve uReserve)
        {
            try
            {
                Hashtable hash=new Hashtable();
                string glyHotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                hash.Add("HotelCode", glyHotelCode);
                hash.Add("State", uReserve.State);
                // The business query receives a Hashtable keyed by parameter name. RoomState is
                // fixed at "0", while State and the two creation-time bounds come from the
                // caller's reservation object.
                hash.Add("RoomState", "0");
                hash.Add("CreateTime1", uReserve.CreateTime1);
                hash.Add("CreateTime2", uReserve.CreateTime2);
                return BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SelectDestineRoomAmount(hash);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        #endregion
    }
}
