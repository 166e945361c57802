/*
 * Builds and saves check-in log records for reservations, check-ins, room-price events and order
 * changes, and packages upload XML for the external hotel feed. Each log method fills a
 * TUCheckInLog with the order, guest, room, time and hotel code. The operator comes from
 * Common.User.GetUser() or a passed THUser, with fixed creator text as the fallback. Each method
 * then composes a detail string, takes Bigbusinesstype from the first two characters of
 * BusinessType, and saves the record. SaveHXmlUpdown wraps fragments returned by
 * HXmlUpdownBusiness.SaveHXml into an upload document. The public methods report the server
 * version and its update notes, queue an in-standard upload, and update an order's standard before
 * rescheduling its auto-charging job.
 */
#region Using Directives

using MELREVIO.Server.Models.Hotel;
using static MELREVIO.Server.Models.Hotel.Bussinesstype;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.NewModel.Hotel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using MELREVIO.Server.Business.User;
using MELREVIO.Server.Service.User;
using MELREVIO.Server.Common;
using MELREVIO.Server.Common.Utils;
using MELREVIO.Server.Service.Common;

using MELREVIO.Server.DataAccess.User;
using MELREVIO.Server.DataAccess.Hotel;
using MELREVIO.Server.DataAccess;
using MELREVIO.Server.Business.Hotel;
using MELREVIO.Server.Business;
using MELREVIO.Server.DataAccess.Room;
using MELREVIO.Server.Core;
using MELREVIO.Server.Business.Room;
using System.Security.Cryptography.X509Certificates;


#endregion Using Directives

namespace MELREVIO.Server.Service.User.Impl
{
    [ServiceBehavior(IncludeExceptionDetailInFaults = true,
            ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public partial class UserService : BaseService, IUUserService, IURoomPriceService, IUMemberTypeService,
        IUOrderService, IUPayMethodService, IUCheckInLogService, IUMemberService, IUGuestService, IUTeamService,
        IUOrderRelaService, IUnitMediService, ICheckInService, IUReserveService, IUReserveRoomService, IUMaleModelService, IUProjectRelaService,
        IUMalePayService, IUTogtherService, IUMedRakeBackService, IUHistoryOrderService, IUProtocolPriceService,
        ISetLinkService, IUBreakfastVoucherService, IUGuestsGoodsManagementService
    {
        /// <summary>
        /// 保存预订日志
        /// </summary>
        /// <param name="uReserve">日志信息</param>
        /// <returns>是否保存成功</returns>
        private bool SaveReserveLog(TUReserve uReserve)
        {
            // flag is false only when SaveUCheckInLog returns false; any exception is rethrown by
            // the catch, so it never shows up as false.
            bool flag = false;
            try
            {
                TUCheckInLog checkInLog = new TUCheckInLog();
                checkInLog.OrderNo = uReserve.OrderNo;
                THUser user = new THUser();
                string hotelCode = uReserve.Hotelcode;

                // With a logged-in user, their hotel code fills in when the reservation has none,
                // and their name and IP become creator and Ip. Without one, fixed creator text and
                // the loopback address are used.
                if (Common.User.GetUser() != null)
                {
                    if (string.IsNullOrWhiteSpace(hotelCode))
                    {
                        hotelCode = Common.User.GetUser().HotelCode;
                    }
                    user = Common.User.GetUser();
                    checkInLog.Creater = user.Name;
                    checkInLog.Ip = user.Ip;
                }
                else
                {
                    checkInLog.Creater = "system";
                    checkInLog.Ip = "127.0.0.1";
                }
                checkInLog.CreateTime = DateTime.Now;
                checkInLog.Name = uReserve.Name;
                string businesstype = string.Empty;
                checkInLog.HotelCode = hotelCode;

                // Reservation states "0", "1" and "2" each pick a log type under the reservation
                // category. Any other state leaves businesstype empty, and Substring(0, 2) further
                // down then throws, which reaches the caller through the catch.
                switch (uReserve.State)
                {
                    case "0": businesstype = Logtype.GetBusinesstype("预订日志", "预订");
                        break;
                    case "1": businesstype = Logtype.GetBusinesstype("预订日志", "取消预订");
                        break;
                    case "2": businesstype = Logtype.GetBusinesstype("预订日志", "修改预订");
                        break;
                }
                // Only "1" and "2" get their own labels; every other StandardType value, null
                // included, falls to the third label.
                string ruzhufangshi = uReserve.StandardType == "1" ? "全天房" : uReserve.StandardType == "2" ? "钟点房" : "特殊房";

                checkInLog.BusinessType = businesstype;
                string standardname = string.Empty;
                // The standard name comes from a different table for each standard type:
                // standards, hour rooms or special rooms. First() throws when nothing matches the
                // code and hotel. Types other than "1"–"3" leave the name empty.
                switch (uReserve.StandardType)
                {
                    case "1": standardname = BusinessFacade.HStandardBusiness.SearchHStandard(new THStandard { StandardCode = uReserve.Standard, HotelCode = hotelCode }).First().StandardName;;
                        break;
                    case "2": standardname = BusinessFacade.RHourRoomBusiness.SearchRHourRoom(new TRHourRoom { HotelCode = hotelCode, ZCode = uReserve.Standard }).First().ZName;
                        break;
                    case "3": standardname = BusinessFacade.RSpecialRoomBusiness.SearchRSpecialRoom(new TRSpecialRoom { HotelCode = hotelCode, PlanCode = uReserve.Standard }).First().Planname;
                        break;
                }
                // Arrival time, market type, channel and day count are concatenated as they are,
                // so null values become empty text in the detail.
                checkInLog.BusinessDetail = "预订日志（" + Logtype.GetBusinesstypeByChinesse(businesstype) + ":" + checkInLog.OrderNo +
                            "/" + uReserve.InTime + "抵店/预定类型：" + uReserve.MarketType + "/入住方式:" + ruzhufangshi +
                            "/预定渠道：" + uReserve.Channel + "/入住标准:" + standardname + "/预订天数:" + uReserve.Daynum + ")";
                // BusinessType must be at least two characters long; its leading two characters
                // serve as the broad category.
                checkInLog.Bigbusinesstype = checkInLog.BusinessType.Substring(0, 2);
                flag = BusinessFacade.UCheckInLogBusiness.SaveUCheckInLog(checkInLog);
            }
            catch (Exception ex)
            {
                // Only the message of the original exception is kept; its type and stack trace are
                // not carried into the new exception.
                throw new Exception("预订时保存日志出错:" + ex.Message.ToString());
            }
            return flag;
        }

        /// <summary>
        /// 保存入住日志
        /// </summary>
        /// <param name="tuorder">订单</param>
        /// <param name="tucheckin">入住</param>
        /// <param name="businesstype">入住类型</param>
        /// <param name="businessdatail">日志详细</param>
        /// <param name="user">操作人</param>
        /// <returns>返回保存是否成功</returns>
        private bool SaveCheckIn(TUOrder tuorder, TUCheckIn tucheckin, string businesstype, string businessdatail, THUser user)
        {
            // Every failure, from a missing guest to a failed lookup or save, ends in the catch
            // and returns false, so callers cannot tell these cases apart.
            try
            {
                TUCheckInLog checkInLog = new TUCheckInLog();
                checkInLog.OrderNo = tuorder.OrderNo;
                checkInLog.Price = tuorder.Price;
                checkInLog.CreateTime = DateTime.Now;
                // tucheckin.TuGest and tucheckin.TrRoom must be set; if either is null, the method
                // returns false through the catch.
                checkInLog.Name = tucheckin.TuGest.Name;
                checkInLog.RoomNo = tucheckin.TrRoom.RoomNo;

                // The logged-in user's hotel takes precedence over the order's own Hotelcode.
                if (Common.User.GetUser() != null)
                {
                    checkInLog.HotelCode = Common.User.GetUser().HotelCode;
                }
                else
                {
                    checkInLog.HotelCode = tuorder.Hotelcode;
                }

                // The operator here is the user passed in, not the session user. A null user
                // leaves Ip unset and records the self-service creator text.
                if (user != null)
                {
                    checkInLog.Ip = user.Ip;
                    checkInLog.Creater = user.Name;
                }
                else
                {
                    checkInLog.Creater = "自助机入住";
                }
                checkInLog.BusinessType = businesstype;
                checkInLog.Bigbusinesstype = businesstype.Substring(0, 2);
                // A detail supplied by the caller is stored verbatim, and the lookups below are
                // skipped.
                if (string.IsNullOrEmpty(businessdatail))
                {
                    string standardname = string.Empty;
                    // The standard type is matched against integers 1–3, unlike the string codes
                    // used for reservations; any other value leaves standardname empty.
                    switch (tuorder.StandardType)
                    {
                        case 1: standardname = BusinessFacade.HStandardBusiness.SearchHStandard(new THStandard { StandardCode = tuorder.Standard, HotelCode = checkInLog.HotelCode }).First().StandardName;;
                            break;
                        case 2: standardname = BusinessFacade.RHourRoomBusiness.SearchRHourRoom(new TRHourRoom {HotelCode = checkInLog.HotelCode, ZCode = tuorder.Standard }).First().ZName;
                            break;
                        case 3: standardname = BusinessFacade.RSpecialRoomBusiness.SearchRSpecialRoom(new TRSpecialRoom { HotelCode = checkInLog.HotelCode, PlanCode = tuorder.Standard }).First().Planname;
                            break;
                    }
                    // Each later source overwrites customername, so the medi code beats a member,
                    // which beats a protocol unit. For example, an order with both UnitAccNo and
                    // MediCode logs the medi name.
                    string customername = string.Empty;
                    if (!string.IsNullOrEmpty(tuorder.UnitAccNo))
                    {
                        customername = BusinessFacade.UProtocolUnitBusiness.SearchUProtocolUnit(new TUProtocolUnit { ArchivesNo = tuorder.UnitAccNo }).First().Name;
                    }
                    if (!string.IsNullOrEmpty(tuorder.MemberAccNo))
                    {
                        // Single() requires exactly one member for the account number and exactly
                        // one guest for its archive number; zero or several matches make the
                        // method return false.
                        TUMember member = BusinessFacade.UMemberBusiness.SearchUMember(new TUMember { AccNo = tuorder.MemberAccNo }).Single();
                        customername = BusinessFacade.UGuestBusiness.SearchUGuest(new TUGuest { ArchivesNo = member.ArchivesNo }).Single().Name;
                    }
                    if (!string.IsNullOrEmpty(tuorder.MediCode))
                    {
                        customername = BusinessFacade.UMediBusiness.SearchUMedi(new TUMedi { MediCode = tuorder.MediCode, HotelCode = tuorder.Hotelcode }).First().MediName;
                    }
                    checkInLog.BusinessDetail = "入住日志（" + Logtype.GetBusinesstypeByChinesse(businesstype) + ":" + "/房间号:" + tucheckin.TrRoom.RoomNo +
                                "/房价：" + tuorder.Price.ToString() + "/入住时间:" + tuorder.CheckInTime + "/预离日期:" + tuorder.DueCheckOutTime +
                                "/天数：" + tuorder.Days + "/客户：" + customername + "/入住渠道：" + tuorder.Channel + "/入住标准:" + standardname + ")";
                }
                else
                {
                    checkInLog.BusinessDetail = businessdatail;
                }

                return BusinessFacade.UCheckInLogBusiness.SaveUCheckInLog(checkInLog);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 保存参与活动房间的日志
        /// </summary>
        /// <param name="tuorder">订单</param>
        /// <param name="tucheckin">入住</param>
        /// <param name="businesstype">入住类型</param>
        /// <param name="businessdatail">日志详细</param>
        /// <param name="user">操作人</param>
        /// <returns>返回保存是否成功</returns>
        private bool SaveEventRoomLog(TUOrder tuorder, TUCheckIn tucheckin, string businesstype, string businessdatail, THUser user)
        {
            // Follows the same fill, fallback and catch-all-returns-false pattern as SaveCheckIn,
            // but its default detail describes the price event instead.
            try
            {
                TUCheckInLog checkInLog = new TUCheckInLog();
                checkInLog.OrderNo = tuorder.OrderNo;
                checkInLog.Price = tuorder.Price;
                checkInLog.CreateTime = DateTime.Now;
                checkInLog.Name = tucheckin.TuGest.Name;
                checkInLog.RoomNo = tucheckin.TrRoom.RoomNo;

                if (Common.User.GetUser() != null)
                {
                    checkInLog.HotelCode = Common.User.GetUser().HotelCode;
                }
                else
                {
                    checkInLog.HotelCode = tuorder.Hotelcode;
                }

                if (user != null)
                {
                    checkInLog.Ip = user.Ip;
                    checkInLog.Creater = user.Name;
                }
                else
                {
                    checkInLog.Creater = "自助机入住";
                }
                checkInLog.BusinessType = businesstype;
                checkInLog.Bigbusinesstype = businesstype.Substring(0, 2);
                if (string.IsNullOrEmpty(businessdatail))
                {
                    // The event is found by the order's ActivityCode. If none exists, thEventMain
                    // is null, and the next line's NullReferenceException makes the method return
                    // false.
                    THEventMain thEventMain = BusinessFacade.HEventMainBusiness.SelectTHEventMainByEventRoom(new THEventMain { EventCode = tuorder.ActivityCode }).FirstOrDefault();
                    // This takes the pricing mode of the event's entry for the order's room type.
                    // A missing entry or a null EventPattern throws, which also ends in false.
                    int modes = thEventMain.THEventRoomPrice.Where(x => x.RoomTypeCode == tuorder.RoomTypeCode).FirstOrDefault().EventPattern.Value;
                    string eventPattern = "";
                    //1. 一口价; 2. 折扣率; 3. 上浮固定值; 4. 下浮固定值
                    switch (modes)
                    {
                        case 1:
                            eventPattern = "一口价";
                            break;
                        case 2:
                            eventPattern = "折扣率";
                            break;
                        case 3:
                            eventPattern = "上浮固定值";
                            break;
                        case 4:
                            eventPattern = "下浮固定值";
                            break;
                        // Modes other than 1–4 produce an empty pattern label in the detail
                        // instead of an error.
                        default:
                            eventPattern = "";
                            break;
                    }
                    // Despite its name, customername holds the room type title, looked up by the
                    // order's room type and hotel.
                    string customername = BusinessFacade.RRoomTypeBusiness.SearchRRoomType(new TRRoomType { RoomTypeCode = tuorder.RoomTypeCode, HotelCode = tuorder.Hotelcode }).First().RoomTypeTitle;
                    checkInLog.BusinessDetail = "房价活动日志（" + Logtype.GetBusinesstypeByChinesse(businesstype) + ":" + "/房间号:" + tucheckin.TrRoom.RoomNo +
                                "/房价：" + tuorder.Price.ToString() + "/房型:" + customername + "/活动名称:" + thEventMain.EventName
                                + "/活动方式：" + eventPattern + ")";
                }
                else
                {
                    checkInLog.BusinessDetail = businessdatail;
                }

                return BusinessFacade.UCheckInLogBusiness.SaveUCheckInLog(checkInLog);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 订单异动保存日志
        /// </summary>
        /// <param name="oldorder">原订单</param>
        /// <param name="neworder">新订单</param>
        /// <returns></returns>
        private bool SaveOrderYdLog(TUOrder oldorder, TUOrder neworder)
        {
            // Unlike the check-in logs, failures here are rethrown with a prefixed message rather
            // than returned as false.
            try
            {
                TUCheckInLog inlog = new TUCheckInLog();

                // Order number, price, guest name and room are taken from the new order.
                inlog.OrderNo = neworder.OrderNo;
                inlog.Price = neworder.Price;
                inlog.CreateTime = DateTime.Now;
                inlog.Name = neworder.Name;
                inlog.RoomNo = neworder.RoomNo;

                // Without a session user, the creator is the self-service text, the hotel code
                // comes from the old order, and Ip stays unset.
                var user = Common.User.GetUser();

                string creater = string.Empty;

                if (user != null)
                {
                    inlog.HotelCode = user.HotelCode;
                    inlog.Ip = user.Ip;
                    creater = user.Name;
                }
                else
                {
                    creater = "自助机入住";
                    inlog.HotelCode = oldorder.Hotelcode;
                }

                // The DAO result is cast through object to a list of hashtables whose rows are
                // read by the "group_mark" key. A result of any other type throws
                // InvalidCastException.
                var list = (List<Hashtable>)(object)BusinessDataAccessFacade.DataAccessFacade.UOrderDao.SearchAllOrderRela(oldorder);

                // This default type and detail, a change of the order's customer, stays in place
                // only when none of the checks below match.
                string type = "更改订单所属";
                inlog.BusinessDetail = "订单异动日志/" + type + "/房间号:" + oldorder.RoomNo + "/客户由" + oldorder.MarketType + "更改为" + neworder.MarketType;
                inlog.Creater = creater;

                // The checks run in sequence, and each match overwrites both type and detail, so
                // the last matching change wins. For example, a room change plus a price change is
                // logged only as a price change. The price, extension and name checks sit outside
                // this null guard.
                if (list != null && oldorder != null && neworder != null)
                {
                    if (list.Where(p => p["group_mark"] != null && p["group_mark"].ToString() == "1" //联房
                        ).Count() > 0)
                    {
                        type = "联房";
                        inlog.BusinessDetail = "订单异动日志/" + type + "/房间号/" + oldorder.RoomNo;
                    }

                    if (list.Where(p => p["group_mark"] != null && p["group_mark"].ToString() == "2" //团队
                        ).Count() > 0)
                    {
                        type = "团队";
                        inlog.BusinessDetail = "订单异动日志/" + type + "/房间号/" + oldorder.RoomNo;
                    }

                    // A room change counts only when the new RoomNo is non-null and differs from
                    // the old one.
                    if (oldorder.RoomNo != neworder.RoomNo && neworder.RoomNo != null)//换房
                    {
                        type = "换房";
                        inlog.BusinessDetail = "订单异动日志/" + type + "/房间号" + neworder.RoomNo + "//由" + oldorder.RoomNo + "换" + neworder.RoomNo;
                    }
                    // A standard change is logged only when the new StandardType is set and
                    // differs from the old one.
                    if (oldorder.StandardType != neworder.StandardType && neworder.StandardType != null) //入住类型变更
                    {
                        type = "更改入住标准";
                        inlog.BusinessDetail = "订单异动日志/" + type + "/房间号" + oldorder.RoomNo + "/由" + oldorder.StandardType + "换" + neworder.StandardType;
                    }
                    // Any difference in Remark counts as a change, including null to empty text.
                    if (oldorder.Remark != neworder.Remark)//订单备注的变更
                    {
                        type = "更改订单备注";
                        inlog.BusinessDetail = "订单异动日志/" + type + "/房间号" + oldorder.RoomNo + "/订单备注" + oldorder.Remark + "更改成" + neworder.Remark;
                    }
                }
                // A price change is logged only when the new price is non-null and differs from
                // the old one.
                if (oldorder.Price != neworder.Price && neworder.Price != null) //价格的变更
                {
                    type = "更改房价";
                    inlog.BusinessDetail = "订单异动日志/" + type + "/房间号" + oldorder.RoomNo + "/由" + oldorder.Price + "元改为" + neworder.Price + "元";
                }
                // Comparing nullable values yields false when either side is null, so an extension
                // is logged only when both due dates exist and the new one is later.
                if (oldorder.DueCheckOutTime < neworder.DueCheckOutTime)
                {
                    if (neworder.DueCheckOutTime != null)
                    {
                        type = "续住";
                        // The extension is the difference in Days. For example, old Days 2 and new
                        // Days 5 give 3; a null Days converts to 0.
                        int xd = Convert.ToInt32(neworder.Days) - Convert.ToInt32(oldorder.Days);
                        inlog.BusinessDetail = "订单异动日志/" + type + "/房间号" + oldorder.RoomNo + "/续住天数" + xd + "/原预离时间" + oldorder.DueCheckOutTime + "/新预离时间" + neworder.DueCheckOutTime + "/新房价" + neworder.Price + "/原房价" + oldorder.Price;
                    }
                }
                //客户信息变更
                if (oldorder.Name != neworder.Name)
                {
                    type = "更改客人信息";
                    inlog.BusinessDetail = "订单异动日志/" + type + "/房间号" + neworder.RoomNo + "/原有信息：姓名:"
                        + oldorder.Name + "地址:" + oldorder.Address + "证件类型:" + oldorder.CredTypeCode + "证件号:" + oldorder.CredNo + "/改变的信息:姓名:"
                        + neworder.Name + "/改变的地址:" + neworder.Address + "/改变的证件号：" + neworder.CredNo + "/改变的证件类型："
                        + neworder.CredTypeCode;
                }

                // The chosen type text is resolved to a business type code under the order-change
                // category, then its first two characters give the broad category.
                inlog.BusinessType = Logtype.GetBusinesstype("订单异动日志", type);
                inlog.Bigbusinesstype = inlog.BusinessType.Substring(0, 2);

                // The record is saved through the data access facade directly, not through
                // BusinessFacade as in the other log methods.
                return BusinessDataAccessFacade.DataAccessFacade.UCheckInLogDao.SaveUCheckInLog(inlog);
            }
            catch (Exception e)
            {
                throw new Exception("保存异动日志的时候出错" + e.Message);
            }
        }

        /// <summary>
        /// Builds an upload record for business type yt: the XML header, an optional hotelCode
        /// element, and an objs element around fragments from SaveHXml. The record is stored only
        /// when fragments come back. Every failure is rethrown with yt in the message.
        /// </summary>
        private void SaveHXmlUpdown(THXmlUpdown hXmlUpdown, BusinessType yt, string action, string whereid, string whereparame1, string whereparame2, string islink)
        {
            try
            {
                // The record starts with Flag and Num at zero, and Yt is stored as the enum's
                // numeric value in text.
                hXmlUpdown.Flag = 0;
                hXmlUpdown.Num = 0;
                hXmlUpdown.Yt = Convert.ToString((int)yt);

                // Every type except ROOM_ROUND needs both the local and the feed hotel codes; when
                // both are missing, the local code is reported first.
                if (yt != BusinessType.ROOM_ROUND)
                {
                    if (string.IsNullOrEmpty(hXmlUpdown.Hotelcode) || string.IsNullOrEmpty(hXmlUpdown.QlyHotelcode))
                    {
                        if (string.IsNullOrEmpty(hXmlUpdown.Hotelcode))
                        {
                            throw new Exception("千里眼上传时本地宾馆代码不能为空，必填");
                        }
                        if (string.IsNullOrEmpty(hXmlUpdown.QlyHotelcode))
                        {
                            throw new Exception("千里眼上传时千里眼宾馆代码不能为空，必填");
                        }
                    }
                    else
                    {
                        // Full-width commas in whereid become ASCII commas before it is passed to
                        // SaveHXml. A null whereid throws here, and the error comes back through
                        // the catch.
                        whereid = whereid.Replace("，", ",");
                        string hotelcode = string.Empty;
                        string xml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><upload>";
                        hotelcode = "<hotelCode><![CDATA[" + hXmlUpdown.QlyHotelcode + "]]></hotelCode>";
                        if (action.Equals("1") && yt.Equals(BusinessType.ROOM_ROUND))
                        {
                            hotelcode = string.Empty;
                        }
                        xml += hotelcode;
                        xml += "<objs>";

                        // An empty result from SaveHXml means no objects to upload, so no record
                        // is saved and the method returns without error.
                        string objs = BusinessFacade.HXmlUpdownBusiness.SaveHXml(hXmlUpdown, yt, action, whereid, whereparame1, whereparame2, islink);

                        if (!string.IsNullOrEmpty(objs))
                        {
                            xml += objs;
                            xml += "</objs></upload>";
                            hXmlUpdown.SXml = xml;
                            var isSuccess = BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(hXmlUpdown);
                        }
                    }
                }
                else
                {
                    // ROOM_ROUND skips the hotel code checks and always passes an empty islink to
                    // SaveHXml.
                    whereid = whereid.Replace("，", ",");
                    string hotelcode = string.Empty;
                    string xml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><upload>";
                    hotelcode = "<hotelCode><![CDATA[" + hXmlUpdown.QlyHotelcode + "]]></hotelCode>";
                    // For ROOM_ROUND with action "1", the hotelCode element is left out of the
                    // upload.
                    if (action.Equals("1") && yt.Equals(BusinessType.ROOM_ROUND))
                    {
                        hotelcode = string.Empty;
                    }
                    xml += hotelcode;
                    xml += "<objs>";

                    string objs = BusinessFacade.HXmlUpdownBusiness.SaveHXml(hXmlUpdown, yt, action, whereid, whereparame1, whereparame2, string.Empty);

                    if (!string.IsNullOrEmpty(objs))
                    {
                        xml += objs;
                        xml += "</objs></upload>";
                        hXmlUpdown.SXml = xml;
                        var isSuccess = BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(hXmlUpdown);
                    }
                }
            }
            catch (Exception ex)
            {
                // The message combines the business type name with the inner message; the original
                // exception object is not attached.
                throw new Exception("千里眼保存数据失败:业务为" + yt.ToString() + ex.Message);
            }
        }

        #region "客户端管理接口"

        /// <summary>
        /// 服务端版本号
        /// </summary>
        /// <returns></returns>
        public String ServerVesion()
        {
            try
            {
                // Returns the current server version in string form.
                return MELREVIO.Server.Common.Utils.Utils.CurrentVersion.ToString();
            }
            catch (Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }

        /// <summary>
        /// 当前版本更新说明
        /// </summary>
        /// <returns></returns>
        public String UpdateDescrip()
        {
            try
            {
                // Looks up update logs for the current version and returns the first one's
                // description, or an empty string when that version has no log.
                if (BusinessFacade.HUpdateLogBusiness.SearchHUpdateLog(new THUpdateLog { SVersionNo = MELREVIO.Server.Common.Utils.Utils.CurrentVersion.ToString() }).Count > 0)
                {
                    return BusinessFacade.HUpdateLogBusiness.SearchHUpdateLog(new THUpdateLog { SVersionNo = MELREVIO.Server.Common.Utils.Utils.CurrentVersion.ToString() }).First().VerSionDesCrip;
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception ex)
            {
                throw new System.Exception(ex.Message);
            }

        }


        #endregion

        public string SetOrderByAl(TUOrder uOrder)
        {
            try
            {
                // A logged-in user is required here, and their hotel must exist, because First()
                // throws on an empty result.
                String hotelcode = Common.User.GetUser().HotelCode;
                String qlycode = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelcode }).First().QlyHotelCode;

                // Only hotels with a feed code queue an upload; all others skip it and still
                // return SUCCESS.
                if (!string.IsNullOrEmpty(qlycode))
                {
                    // This queues an in-standard change with action "3". The order's third-party
                    // number is passed as the first where parameter and InState1 as the second.
                    SaveHXmlUpdown(new THXmlUpdown{Hotelcode=hotelcode,QlyHotelcode=qlycode},BusinessType.ORDER_IN_STANDARD,"3",string.Empty,uOrder.ThirdOrderNo,uOrder.InState1,string.Empty);//更改入住标准
                }

                return Constants.SUCCESS;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        public bool ChangeInStandard(TUOrder uOrder)
        {
            // A logged-in user is required; the order is forced onto that user's hotel before it
            // is updated.
            var hotelCode = Common.User.GetUser().HotelCode;
            uOrder.Hotelcode = hotelCode;
            // The auto-charging job is touched only when UpdateUOrder reports SUCCESS; any other
            // message returns false without rescheduling.
            string message = UpdateUOrder(uOrder);
            if (message == Constants.SUCCESS)
            {
                // The charging service is fetched from the container by name. The job for this
                // order number is deleted before AlterJob is called with the updated order.
                var job = Core.Common.SpringContextHolder<AutoCharging.IAutoChargingService>.GetObject("AutoChargingService");
                job.DelJob(uOrder.OrderNo);
                job.AlterJob(uOrder);
                return true;
            }
            return false;
        }
    }
}
