/*
 * Receives reservation and member calls from an external booking channel as XML strings and
 * answers with a serialized Context whose result is "0" on success, or "1" plus the exception text
 * on any failure. Each public entry point deserializes the request and checks required fields. It
 * also checks the authorisation key with IsThirdSource and maps the channel's hotel code to the
 * internal one through the hotel table. It then reads or writes reservations, rooms, members and
 * hotel account entries through the business layer. ThirdNewReserve replaces any stored
 * reservation with the same order number, writes its rooms and deposit entries, records sync rows
 * through SaveHXmlUpdown and pushes a notification, while GetPch hands out a per-hotel daily
 * sequence from a serial record and advances it on every call.
 */
#region Headers

using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Core.Common;

#endregion

namespace MELREVIO.Server.Service.Common
{
    /// <summary>
    /// 第三方公共服务 
    /// </summary>
    public partial class ThirdpartyService : BaseService, IThirdpartyService
    {
        #region 其他相关接口
        /// <summary>
        /// 新的预订的缴纳预订金入口
        /// </summary>
        /// <param name="reserve"></param>
        /// <param name="reserveRooms"></param>
        /// <param name="hotelcode"></param>
        /// <param name="qlyhotelcode"></param>
        private void ThirdNewReserve(TUReserve reserve, List<TUReserveRoom> reserveRooms, string hotelcode, string qlyhotelcode)
        {
            // Any exception below, including the one raised when saving fails, is rethrown as a
            // new Exception holding only the original message, so callers get the text but not the
            // original exception type or stack trace.
            try
            {
                // Business objects are fetched by name from the container on each call rather than
                // kept in fields.
                var reservebiz = SpringContextHolder<MELREVIO.Server.Business.User.Impl.UReserveBusiness>.GetObject("UReserveBusiness");
                var reserveroombiz = SpringContextHolder<MELREVIO.Server.Business.User.Impl.UReserveRoomBusiness>.GetObject("UReserveRoomBusiness");
                var accountbiz = SpringContextHolder<MELREVIO.Server.Business.Hotel.Impl.HAccountsBusiness>.GetObject("HAccountsBusiness");
                var SfPayInforFlowBusiness = SpringContextHolder<MELREVIO.Server.Business.Hotel.IHShiftBusiness>.GetObject("HShiftBusiness");

                // When a reservation with this hotel and order number already exists, it is
                // deleted along with its room rows and pre-authorisation deposit entries, so a
                // resent order replaces the stored one instead of being added beside it.
                var LastUReserve = reservebiz.SearchUReserve(new TUReserve() { Hotelcode = hotelcode, OrderNo = reserve.OrderNo });
                if (LastUReserve.Count > 0)
                {
                    reservebiz.DeleteUReserve(LastUReserve[0]); 
                 
                    // Room rows are matched on reserve.Hotelcode, while the reservation lookup and
                    // the account deletion use the hotelcode argument.
                    reserveroombiz.DeleteUReserveRoom(new TUReserveRoom() { Hotelcode = reserve.Hotelcode, MainOrderNo = reserve.OrderNo });
                    accountbiz.DeleteHAccounts(new MELREVIO.Server.Models.Hotel.THAccounts() { HotelCode = hotelcode, No = reserve.OrderNo, BusinessType = "YW-JS-DJ-YSQ" });
                }
                // Everything after this depends on the reservation being saved first; reserve.Id
                // is read after this call for the sync record.
                if (reservebiz.SaveUReserve(reserve))
                {
                    // One sync descriptor is shared by the reservation record and every room
                    // record written below, each with operation flag "1"; payBookGold uses "3"
                    // when it updates a reservation.
                    var Xmlspsd = new MELREVIO.Server.Models.Hotel.THXmlUpdown() { Hotelcode = hotelcode, QlyHotelcode = qlyhotelcode };

                    SaveHXmlUpdown(Xmlspsd, MELREVIO.Server.Models.Hotel.Bussinesstype.BusinessType.会员预订, "1", reserve.Id.ToString(), string.Empty, string.Empty, string.Empty);
                    string OrderSourceName = string.Empty;
                    // Only sources "1" and "7" get a label; for any other source OrderSourceName
                    // stays empty, so the account detail and the notification begin directly with
                    // the fixed text.
                    if (reserve.OrderSource == "1")
                    {
                        OrderSourceName = "微信";
                    }
                    
                    if (reserve.OrderSource == "7")
                    {
                        OrderSourceName = "官网";
                    }
                    // Each room is saved and then gets its own sync record keyed by its Id; with
                    // an empty list the reservation is stored with no rooms.
                    foreach (TUReserveRoom item in reserveRooms)
                    {
                        reserveroombiz.SaveUReserveRoom(item); 
 

                        SaveHXmlUpdown(Xmlspsd, MELREVIO.Server.Models.Hotel.Bussinesstype.BusinessType.会员预订房间, "1", item.Id.ToString(), string.Empty, string.Empty, string.Empty);
                    }

              

                    // A deposit entry is written only for orders in state "0". Order type "1"
                    // books CreditLimit, and type "9" below books Gift_flash_limit, both under the
                    // same business type and pre-authorisation payment method. The two types
                    // exclude each other, so at most one entry is created here.
                    if (reserve.State == "0" && reserve.OrderType == "1")
                    {
                        var HAccounts = new MELREVIO.Server.Models.Hotel.THAccounts();
                        HAccounts.HotelCode = hotelcode;
                        HAccounts.No = reserve.OrderNo;
                        HAccounts.ConsumeTime = reserve.CreateTime;
                        HAccounts.BusinessType = "YW-JS-DJ-YSQ";
                        HAccounts.BusinessDetail = OrderSourceName+"直连预订金";
                        // The amount passes through string and float conversions and is rounded to
                        // two decimals, e.g. a CreditLimit of 88.456 becomes 88.46.
                        HAccounts.Money = Convert.ToSingle(Math.Round((double)Convert.ToSingle(reserve.CreditLimit.ToString()),2));
                        HAccounts.Num = 1;
                        // The class number comes from the first shift of this hotel with Whether
                        // equal to 0; if there is none, FirstOrDefault yields null, reading No
                        // throws, and the outer catch rethrows it.
                        string NewClassNo = SfPayInforFlowBusiness.SearchHShift(new MELREVIO.Server.Models.Hotel.THShift() { Whether = 0, Hotelcode = hotelcode }).FirstOrDefault().No;
                        HAccounts.ClassNo = NewClassNo;
                        HAccounts.Creater = "System";
                        HAccounts.CreateTime = DateTime.Now;
                        HAccounts.PaymentMethod = "ZFFS-YSQ";
                        accountbiz.SaveHAccounts(HAccounts);
                    }

                    if (reserve.State == "0" && reserve.OrderType == "9")
                    {
                        var HAccounts = new MELREVIO.Server.Models.Hotel.THAccounts();
                        HAccounts.HotelCode = hotelcode;
                        HAccounts.No = reserve.OrderNo;
                        HAccounts.ConsumeTime = reserve.CreateTime;
                        HAccounts.BusinessType = "YW-JS-DJ-YSQ";
                        HAccounts.BusinessDetail = OrderSourceName+"直连立减金额转预订金";
                        // Same two-decimal rounding as the type "1" entry, applied here to the
                        // instant-discount amount in Gift_flash_limit.
                        HAccounts.Money = Convert.ToSingle(Math.Round((double)Convert.ToSingle(reserve.Gift_flash_limit.ToString()),2));
                        HAccounts.Num = 1;
                        string NewClassNo = SfPayInforFlowBusiness.SearchHShift(new MELREVIO.Server.Models.Hotel.THShift() { Whether = 0, Hotelcode = hotelcode }).FirstOrDefault().No;
                        HAccounts.ClassNo = NewClassNo;
                        HAccounts.Creater = "System";
                        HAccounts.CreateTime = DateTime.Now;
                        HAccounts.PaymentMethod = "ZFFS-YSQ";
                        accountbiz.SaveHAccounts(HAccounts);
                    }

                    // 客房预订提醒
                    MsgPush.ChannelManager.Instance.PushNotificationMsg(OrderSourceName+"未确认新预订，请及时确认，预订单号：" + reserve.ThirdOrderNo+",预定人:"+reserve.Name,
                                                      global::MsgPush.Contract.Enums.MsgType.Notification,
                                                      new List<global::MsgPush.Contract.Enums.Module>(){global::MsgPush.Contract.Enums.Module.Thirdparty},
                                                      "System",
                                                      reserve.Hotelcode,
                                                      "无动作");
                    // A failed audit log write is only logged; the reservation, rooms and account
                    // entries stay saved and no exception is raised.
                    if (!SaveZhongHuiOrderAuditingLogs(reserve))
                    {
                        log.Error("写入预订日志失败");
                    }
                }
                else
                {
                    // Reached when SaveUReserve returns false; any deletion of an earlier copy of
                    // the order above has already been carried out by then.
                    throw new Exception("---保存众荟预订订单失败,订单号:---" + reserve.OrderNo);
                }
            }
            catch (Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }

        /// <summary>
        /// 获取批次号
        /// </summary>
        /// <param name="hotelCode"></param>
        /// <returns></returns>
        private string GetPch(string hotelCode)
        {
            string pch = string.Empty;
            // Reads the hotel's serial record for Constants.YDPCH and uses the first match;
            // without one, the SerialFactor access below throws.
            var SerialNoBusiness = SpringContextHolder<MELREVIO.Server.Business.Hotel.ISerialNoBusiness>.GetObject("SerialNoBusiness");
            var serialTemp = new MELREVIO.Server.Models.Hotel.THSerial { SerialCode = Constants.YDPCH, Id = null, HotelCode = hotelCode };
            var serialPch = SerialNoBusiness.SearchSerial(serialTemp).FirstOrDefault();
            // SerialFactor is expected to begin with an eight-digit yyyyMMdd date followed by a
            // sequence, e.g. a date plus "001" gives an 11-digit number. Characters 6 to 10 form
            // the batch number: the last two date digits plus three sequence digits.
            string factorText = serialPch.SerialFactor.ToString();
            string factorTail = factorText.Substring(6, 5);
            DateTime dt2 = DateTime.Now;
            string dt = dt2.ToString("yyyyMMdd");
            string dt3 = factorText.Substring(0, 8);
            // On the same day the stored tail is returned as it is. On a new day the factor is
            // reset to today's date plus "001" and saved, and its tail becomes the batch number,
            // e.g. day digits DD give "DD001".
            if (dt == dt3)
            {
                pch = factorTail;
            }
            else
            {
                serialPch.SerialFactor = Convert.ToInt64(dt + "001");
                SerialNoBusiness.UpdateSerial(serialPch);
                pch = serialPch.SerialFactor.ToString().Substring(6, 5);
            }
            // After either branch the factor is advanced by one and saved again, so the next call
            // on the same day returns the next number, e.g. "DD001" and then "DD002".
            serialPch.SerialFactor = serialPch.SerialFactor == null ? null : serialPch.SerialFactor + 1;
            SerialNoBusiness.UpdateSerial(serialPch);
            return pch;
        }
        #endregion


        #region 艺龙


        /// <summary>
        /// 获取房态接口
        /// </summary>
        /// <param name="message">xml</param>
        /// <returns>房态appxml</returns>
        public string getRoomStatus(string message)
        {
            // The success and failure paths serialize the same Context object, so the caller
            // always receives XML and tells the outcomes apart by result.
            string responseMessage = string.Empty;
            var response = new MELREVIO.Server.NewModel.WeiWang.Base.Context();
            try
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(MELREVIO.Server.NewModel.WeiWang.Base.request));
                var reader = new System.IO.StringReader(message);
                // A request without a queryRoomStatus element leaves it null; the first field
                // check then throws, and the caller gets result "1".
                var retobj = (MELREVIO.Server.NewModel.WeiWang.Base.request)serializer.Deserialize(reader);


                if (string.IsNullOrEmpty(retobj.queryRoomStatus.chainCode))
                {
                    throw new Exception("连锁代码不能为空:必填！");
                }
                if (string.IsNullOrEmpty(retobj.queryRoomStatus.hotelCode))
                {
                    throw new Exception("酒店代码不能为空:必填！");
                }
                if (string.IsNullOrEmpty(retobj.queryRoomStatus.key))
                {
                    throw new Exception("授权码不能为空:必填！");
                }

                // The key is checked against known third-party sources only after chain code,
                // hotel code and key are all present.
                if (!IsThirdSource(retobj.queryRoomStatus.key))
                {
                    throw new Exception("授权码不正确:请联系供应商！");
                }               
                // The service is fetched under the name "UserService" and used through its room
                // reservation interface.
                var type = SpringContextHolder<MELREVIO.Server.Service.User.IUReserveRoomService>.GetObject("UserService");

                // Missing query values get defaults: a fixed member type code, check-in at the
                // current time and check-out one day later.
                if (string.IsNullOrEmpty(retobj.queryRoomStatus.memberTypeCode))
                {
                    retobj.queryRoomStatus.memberTypeCode = "UHYLX150114000001";
                }
                if (string.IsNullOrEmpty(retobj.queryRoomStatus.inDate))
                {
                    // Default dates are written with DateTime.ToString and read back with
                    // DateTime.Parse below, so both steps use the server's current culture.
                    retobj.queryRoomStatus.inDate = DateTime.Now.ToString();
                }
                if (string.IsNullOrEmpty(retobj.queryRoomStatus.outDate))
                {
                    retobj.queryRoomStatus.outDate = DateTime.Now.AddDays(1).ToString();
                }
                 
                // Maps the channel's hotel code to the internal one; First throws when no hotel
                // matches, which becomes a failure response.
                var hhotelcode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new MELREVIO.Server.Models.Hotel.THHotel() { QlyHotelCode = retobj.queryRoomStatus.hotelCode }).First().HotelCode;
                response.result = "0";
                response.resMessage = "成功";
                response.Body = new MELREVIO.Server.NewModel.WeiWang.Base.Body();
                response.Body.queryRoomStatusResp = new MELREVIO.Server.NewModel.WeiWang.Response.queryRoomStatusResp();
                // The end date passed is the check-out date minus one day, so the range covers the
                // nights stayed: arriving on day D and leaving on D+2 queries D and D+1. The room
                // type code is not checked here and is passed on as given.
                response.Body.queryRoomStatusResp.forwardRoomStateList = type.GetForwardRoomStateData_ww(DateTime.Parse(retobj.queryRoomStatus.inDate),
                                                                                                      DateTime.Parse(retobj.queryRoomStatus.outDate).AddDays(-1),
                                                                                                      new MELREVIO.Server.Models.Room.TRRoomType() { HotelCode = hhotelcode, RoomTypeCode = retobj.queryRoomStatus.roomTypeCode },
                                                                                                      new MELREVIO.Server.Models.User.TUMemberType() { HotelCode = hhotelcode, TypeCode = retobj.queryRoomStatus.memberTypeCode });

                responseMessage = SerialZe(typeof(MELREVIO.Server.NewModel.WeiWang.Base.Context), response);
            }
            catch (Exception ex)
            {
                // Any exception, from XML parsing errors to the validation messages above, is
                // reported as result "1" with its message after a failure prefix.
                response.result = "1";
                response.resMessage = "操作失败:" + ex.Message;
                responseMessage = SerialZe(typeof(MELREVIO.Server.NewModel.WeiWang.Base.Context), response);

            }
            return responseMessage;
        }


        /// <summary>
        /// 缴纳预订金接口
        /// </summary>
        /// <param name="message">xml，包含授权码，操作员，酒店代码，订单号，订单金额 等</param>
        /// <returns>预订详细信息xml</returns>
        public string payBookGold(string message)
        {
            // The authorisation key is replaced by asterisks before the request is logged; a null
            // message is logged as empty and then fails when the StringReader is created.
            string loggedMessage = message == null ? null : System.Text.RegularExpressions.Regex.Replace(message, "<key>[^<]*</key>", "<key>***</key>");
            log.Info("缴纳银行卡定金:" + loggedMessage);
            string responseMessage = string.Empty;
            var response = new MELREVIO.Server.NewModel.WeiWang.Base.Context();
            try
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(MELREVIO.Server.NewModel.WeiWang.Base.request));
                var reader = new System.IO.StringReader(message);
                var retobj = (MELREVIO.Server.NewModel.WeiWang.Base.request)serializer.Deserialize(reader);
                #region 验证
                // The order number, hotel code, amount and key are all required, and the key must
                // also pass IsThirdSource, before anything is read or written.
                if (string.IsNullOrEmpty(retobj.payBookGold.orderId))
                {
                    throw new Exception("订单号不能为空: 必填！");
                }
                if (string.IsNullOrEmpty(retobj.payBookGold.hotelCode))
                {
                    throw new Exception("酒店代码不能为空: 必填！");
                }
                if (string.IsNullOrEmpty(retobj.payBookGold.money))
                {
                    throw new Exception("金额不能为空: 必填！");
                }
                if (string.IsNullOrEmpty(retobj.payBookGold.key))
                {
                    throw new Exception("授权码不能为空: 必填！");
                }

                if (!IsThirdSource(retobj.payBookGold.key))
                {
                    throw new Exception("授权代码不对:请重输！");
                }
                #endregion 验证
                var ureserve = new TUReserve();
                string roomState = string.Empty;
                string roomTypeName = string.Empty;
                string orderCount = string.Empty;
                // First throws when the channel hotel code is unknown, so the "hotel not found"
                // branch below is reached only if the matching hotel has an empty internal code.
                string HotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new MELREVIO.Server.Models.Hotel.THHotel() { QlyHotelCode = retobj.payBookGold.hotelCode }).First().HotelCode;
                if (!string.IsNullOrEmpty(HotelCode))
                {

                    #region 预订金保存
                    // Only the first reservation with this hotel and order number is used; its
                    // order type is set to "1" and saved before the amounts are applied.
                    var list = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReserve(new TUReserve { Hotelcode = HotelCode, OrderNo = retobj.payBookGold.orderId });
                    if (list.Count > 0)
                    {
                        ureserve = list.First();
                        ureserve.OrderType = "1";
                        BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.UpdateUReserve(ureserve);
                        var Xmlspsd = new MELREVIO.Server.Models.Hotel.THXmlUpdown() { Hotelcode = HotelCode, QlyHotelcode = retobj.payBookGold.hotelCode };

                        // Records a sync row with flag "3" for the updated reservation, where
                        // ThirdNewReserve uses "1" for new ones.
                        SaveHXmlUpdown(Xmlspsd, MELREVIO.Server.Models.Hotel.Bussinesstype.BusinessType.会员预订, "3", ureserve.Id.ToString(), string.Empty, string.Empty, string.Empty);
                        // Money and reduceMoney go through Convert.ToSingle: a missing reduceMoney
                        // becomes 0, and a non-numeric value throws.
                        ureserve.CreditLimit = Convert.ToSingle(retobj.payBookGold.money); //房费使用信用额度
                        ureserve.Gift_flash_limit = Convert.ToSingle(retobj.payBookGold.reduceMoney);
                        var roomreslist = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.SearchUReserveRoom(new MELREVIO.Server.Models.User.TUReserveRoom { Hotelcode = ureserve.Hotelcode, MainOrderNo = ureserve.OrderNo });
                        // The response reports the number of room rows and the room type of the
                        // first row only; with no room rows, reading the first row throws.
                        orderCount = roomreslist.Count().ToString();
                        roomState = roomreslist[0]["roomtype_code"].ToString();
                        roomTypeName = BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.SearchRRoomType(new MELREVIO.Server.Models.Room.TRRoomType { HotelCode = ureserve.Hotelcode, RoomTypeCode = roomState }).First().RoomTypeTitle;
                        #region 预订生成 (保存预订金第二步)

                        // This second update stores the new CreditLimit and Gift_flash_limit. It
                        // runs before the duplicate-payment check, so those values are kept even
                        // when that check rejects the request.
                        BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.UpdateUReserve(ureserve);

                        // The bank-card deposit entry carries the full CreditLimit, and its detail
                        // text starts with the channel name that GetThirdChinese returns for the
                        // key.
                        var accounts = new MELREVIO.Server.Models.Hotel.THAccounts();
                        accounts.HotelCode = HotelCode;
                        accounts.No = ureserve.OrderNo;
                        accounts.ConsumeTime = ureserve.CreateTime;
                        accounts.BusinessType = "YW-JS-DJ-YHK";
                        accounts.BusinessDetail = GetThirdChinese(retobj.payBookGold.key) + "直连预订金";
                        accounts.Money = ureserve.CreditLimit;
                        accounts.Num = 1;
                        string SiftClassNO = BusinessDataAccessFacade.BusinessFacade.HShiftBusiness.SearchHShift(new MELREVIO.Server.Models.Hotel.THShift() { Whether = 0, Hotelcode = HotelCode }).FirstOrDefault().No;
                        accounts.ClassNo = SiftClassNO;
                        accounts.Creater = "System";
                        accounts.CreateTime = DateTime.Now;
                        accounts.PaymentMethod = "ZFFS-YHK";
                        // Payment is accepted once per order: an existing bank-card deposit entry
                        // for this order and hotel makes the request fail as a duplicate.
                        var Count = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new MELREVIO.Server.Models.Hotel.THAccounts { No = accounts.No, HotelCode = HotelCode, BusinessType = accounts.BusinessType }).Count();
                        if (Count <= 0)
                        {
                            BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SaveHAccounts(accounts);
                            // A non-zero reduction adds a second, pre-authorisation entry for
                            // Gift_flash_limit, labelled with the guest's name, e.g. money 300 and
                            // reduceMoney 20 give entries of 300 and 20.
                            if (Convert.ToSingle(retobj.payBookGold.reduceMoney) != 0)
                            {
                                var accNumGold = new MELREVIO.Server.Models.Hotel.THAccounts();
                                accNumGold.HotelCode = HotelCode;
                                accNumGold.No = ureserve.OrderNo;
                                accNumGold.ConsumeTime = ureserve.CreateTime;
                                accNumGold.BusinessType = "YW-JS-DJ-YSQ";
                                accNumGold.BusinessDetail = ureserve.Name + "直连立减金额转预订金";
                                accNumGold.Money = ureserve.Gift_flash_limit;
                                accNumGold.Num = 1;
                                accNumGold.ClassNo = SiftClassNO;
                                accNumGold.Creater = "System";
                                accNumGold.CreateTime = DateTime.Now;
                                accNumGold.PaymentMethod = "ZFFS-YSQ";
                                BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SaveHAccounts(accNumGold);
                            }
                        }
                        else
                        {
                            throw new Exception("该订单已经缴纳预订金,不能重复缴纳");
                        }
                        #endregion 预订生成 (保存预订金第二步)
                    }
                    else
                    {
                        throw new Exception("该酒店没有该订单:" + retobj.payBookGold.orderId + "请重输！");
                    }
                    #endregion
                }
                else
                {
                    throw new Exception("酒店代码系统不存在:请重输！");
                }

                // The response echoes the channel's hotel code and takes the rest from the updated
                // reservation; a missing date is formatted as the default DateTime value.
                response.result = "0";
                response.resMessage = "成功";
                response.Body = new MELREVIO.Server.NewModel.WeiWang.Base.Body();
                response.Body.payBookGoldResp = new MELREVIO.Server.NewModel.WeiWang.Response.payBookGoldResp();
                response.Body.payBookGoldResp.memberCode = ureserve.MenberNo;
                response.Body.payBookGoldResp.hotelCode = retobj.payBookGold.hotelCode;
                response.Body.payBookGoldResp.orderNumber = ureserve.OrderNo;
                response.Body.payBookGoldResp.roomTyperCode = roomState;
                response.Body.payBookGoldResp.roomTypeName = roomTypeName;
                response.Body.payBookGoldResp.beginDate = ureserve.InTime.GetValueOrDefault().ToString("yyyy-MM-dd HH:mm:ss");
                response.Body.payBookGoldResp.endDate = ureserve.OutTime.GetValueOrDefault().ToString("yyyy-MM-dd HH:mm:ss");
                response.Body.payBookGoldResp.keepDate = ureserve.KeepTime.GetValueOrDefault().ToString("yyyy-MM-dd HH:mm:ss");
                response.Body.payBookGoldResp.orderCount = orderCount;
                response.Body.payBookGoldResp.roomCreditLimit = ureserve.RoomCreditLimit.ToString();
                response.Body.payBookGoldResp.orderSource = ureserve.OrderSource;
                response.Body.payBookGoldResp.orderType = ureserve.OrderType;
                response.Body.payBookGoldResp.orderState = ureserve.State;
                response.Body.payBookGoldResp.orderTime = ureserve.CreateTime.GetValueOrDefault().ToString("yyyy-MM-dd HH:mm:ss");

                responseMessage = SerialZe(typeof(MELREVIO.Server.NewModel.WeiWang.Base.Context), response);
            }
            catch (Exception ex)
            {
                response.result = "1";
                response.resMessage = "操作失败:" + ex.Message;
                responseMessage = SerialZe(typeof(MELREVIO.Server.NewModel.WeiWang.Base.Context), response);
            }

            return responseMessage;

        }

  
        /// <summary>
        /// 查询会员接口
        /// </summary>
        /// <param name="message">xml，包含酒店代码、会员卡号、授权密钥</param>
        /// <returns></returns>
        public string checkMember(string message)
        {
            string responseMessage = string.Empty;
            var response = new MELREVIO.Server.NewModel.WeiWang.Base.Context();
            try
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(MELREVIO.Server.NewModel.WeiWang.Base.request));
                var reader = new System.IO.StringReader(message);
                var retobj = (MELREVIO.Server.NewModel.WeiWang.Base.request)serializer.Deserialize(reader);

                // A flag of "1" skips the mobile and password requirements and the later password
                // and member-state checks, so the lookup then runs on the mobile value alone.
                if (retobj.queryMember.flag != "1")
                {
                    if (string.IsNullOrEmpty(retobj.queryMember.mobile))
                    {
                        throw new Exception("手机号不能为空:必填！");
                    }
                }

                if (retobj.queryMember.flag != "1")
                {
                    if (string.IsNullOrEmpty(retobj.queryMember.password))
                    {
                        throw new Exception("密码不能为空:必填！");
                    }
                }
                if (string.IsNullOrEmpty(retobj.queryMember.key))
                {
                    throw new Exception("授权码不能为空:必填！");
                }

                if (!IsThirdSource(retobj.queryMember.key))
                {
                    throw new Exception("授权码不正确:请联系供应商！");
                }

                // The mobile value is matched against the member's card number, not against the
                // phone field.
                var list = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(new MELREVIO.Server.Models.User.TUMember { CardNo = retobj.queryMember.mobile });
                if (list.Count > 0)  //主表
                {
                    var umember = list.First();
                    if (retobj.queryMember.flag != "1")
                    {
                        // Both passwords are trimmed before comparison, so surrounding spaces are
                        // ignored. State 2 and state 3 are rejected only after the password has
                        // matched.
                        if (umember.Password.Trim() != retobj.queryMember.password.Trim())
                        {
                            throw new Exception("密码不正确,请重输！");
                        }
                        if (umember.MemberState == 2)//挂失不能登录,注销3
                        {
                            throw new Exception("该会员已挂失,不能登录！");
                        }
                        if (umember.MemberState == 3)//挂失不能登录,注销3
                        {
                            throw new Exception("该会员已注销,不能登录！");
                        }
                    }
                    #region 客人子表单
                    // Name, ID number and sex come from the first guest record with the member's
                    // archive number; if there is none, First throws.
                    var guest = BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.SearchUGuest(new MELREVIO.Server.Models.User.TUGuest()
                        {
                            ArchivesNo = umember.ArchivesNo
                        }).First();
                    umember.Name = guest.Name;
                    #endregion
                    response.result = "0";
                    response.resMessage = "成功";
                    response.Body = new MELREVIO.Server.NewModel.WeiWang.Base.Body();
                    response.Body.memberinfoResp = new MELREVIO.Server.NewModel.WeiWang.Response.memberinfoResp();
                    // The member's internal hotel code is mapped back to the channel's hotel code
                    // for the reply.
                    response.Body.memberinfoResp.hotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new MELREVIO.Server.Models.Hotel.THHotel() { HotelCode = umember.HotelCode }).First().QlyHotelCode;
                    response.Body.memberinfoResp.name = umember.Name;
                    response.Body.memberinfoResp.money = umember.ConsumeMoney.ToString();
                    response.Body.memberinfoResp.idNumber = guest.CertNo;
                    response.Body.memberinfoResp.cardNumber = umember.CardNo;
                    response.Body.memberinfoResp.mobile = umember.Tel;
                    response.Body.memberinfoResp.integral = umember.RemainPoint.ToString();
                    response.Body.memberinfoResp.memberTypeCode = umember.MemberType;
                    // The member type name comes from the first type record with this hotel and
                    // type code; an unknown type makes First throw and fails the request.
                    response.Body.memberinfoResp.memberTypeName = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new MELREVIO.Server.Models.User.TUMemberType { HotelCode = umember.HotelCode, TypeCode = umember.MemberType }, (string)null).First().TypeName;
                    response.Body.memberinfoResp.memberCode = umember.AccNo.Trim();
                    response.Body.memberinfoResp.openid = umember.OpenId;
                    // The password is always returned empty, whatever is stored.
                    response.Body.memberinfoResp.password = string.Empty;
                    response.Body.memberinfoResp.sex = guest.Sex.ToString();
                  
                }
                else
                {
                    throw new Exception("系统中没有该会员！");
                }

                responseMessage = SerialZe(typeof(MELREVIO.Server.NewModel.WeiWang.Base.Context), response);
            }
            catch (Exception ex)
            {
                response.result = "1";
                response.resMessage = "操作失败:" + ex.Message;
                responseMessage = SerialZe(typeof(MELREVIO.Server.NewModel.WeiWang.Base.Context), response);
            }
            return responseMessage;
        }
        #endregion
    }
}
