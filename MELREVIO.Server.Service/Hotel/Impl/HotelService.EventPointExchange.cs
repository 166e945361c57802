/*
 * Implements the point-for-room exchange feature. It saves exchange log entries, deducts the
 * member's points, and books a one-room reservation with a matching pre-authorization account
 * entry. It also runs paged searches of those logs and maintains exchange events with their target
 * hotels and exchange rules. Every method scopes its data to the hotel of the user returned by
 * User.GetUser(). SaveTHEventMainByEventPoint first calls THEventMainAndTargetSave, which inserts
 * or updates the event header and targets and reports through a ref flag whether it was an edit.
 * It then saves or updates the first exchange rule. When the hotel has a non-empty QlyHotelCode,
 * changes are queued through SaveHXmlUpdown, with "1" for additions and "3" for modifications;
 * failures in that queueing are logged and do not stop the save.
 */
using MELREVIO.Server.Common;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.DataAccess;
using MELREVIO.Server.Models.Hotel;
using static MELREVIO.Server.Models.Hotel.Bussinesstype;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.NewModel.Hotel;
using MELREVIO.Server.Service.Hotel;
using MELREVIO.Server.Service.User;
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web.Script.Serialization;
using Constants = MELREVIO.Server.Common.Constants;

namespace MELREVIO.Server.Service.Hotel.Impl
{
    public partial class HotelService : BaseService, IBankAccountService, IDeptService, IEmplService, IUserService, IUserHotelService, IPermissionService, IRoleService, IRolePermService, IUserRoleService, IHotelService, IHLinkService, IUpdateLogService, ISysConstantService, IThStandardService, IHAccounts, IHBusinessService, IHBusinessRemarkService, IHSettlementService, IHShiftService, IHModuleConstService, IHCheckinAnalysisByGuestService, IHUnitAccountService, IHXmlUpdownService, IGetServerTime, ISysHzService, IHBillNoMaintenanceService, IHBillRelatedService, IHPrintHistoryService, IHMessageService, IHInvoiceRecordsService, IHEventMainService, IHEventPointExchRoomLogService, IHGuestcontrolService, IHCheckinAnalysisByRoomtypeService, IHCheckinAnalysisbyStandandServive, IHAccountBookService
    {
        #region 积分换房记录
        /// <summary>
        /// 保存积分换房记录，同时保存店名和经办人，并生成预订与预授权信息
        /// </summary>
        /// <returns>是否保存成功</returns>
        /// <param name="THEventPointExchRoomLog">THEventPointExchRoomLog对象</param>
        #region
        public bool SaveTHEventPointExchRoomLog(THEventPointExchRoomLog THEventPointExchRoomLog)
        {

            // ret becomes true only when the reservation service returns Constants.SUCCESS. Any
            // exception is rethrown instead of producing a false result.
            bool ret = false;
            try
            {
                //获取店名和经办人信息
                THUser user = MELREVIO.Server.Service.Common.User.GetUser();
                // The user's HHotels list is expected to contain an entry for their own hotel
                // code, because the display name is read from that entry.
                string userHotelCode = user.HotelCode;
                string hotelName = user.HHotels.Find(x => x.HotelCode == userHotelCode).Name;
                // First() requires a hotel record for this code. Its QlyHotelCode is passed to
                // UpdateUMember along with the hotel code.
                string qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = userHotelCode }).First().QlyHotelCode;
                // Hotel code, hotel name and operator are overwritten from the logged-in user,
                // whatever the client sent, before the log is saved.
                THEventPointExchRoomLog.HotelCode = userHotelCode;
                THEventPointExchRoomLog.HotelName = hotelName;
                THEventPointExchRoomLog.Operator = user.Name;

                //保存积分换房记录
                BusinessDataAccessFacade.BusinessFacade.HEventPointExchRoomLogBusiness.SaveTHEventPointExchRoomLog(THEventPointExchRoomLog);

                //更新会员积分和兑换信息
                TUMember umember = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(new TUMember() { AccNo = THEventPointExchRoomLog.AccNo }).FirstOrDefault();
                // The guest archive is found through the member's ArchivesNo. Its CertNo, not the
                // member's own, becomes the reservation's credential number.
                TUGuest group = BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.SearchUGuest(new TUGuest { ArchivesNo = umember.ArchivesNo }).FirstOrDefault();
                // Points move from the balance to the exchange total. For example, RemainPoint
                // 500, TotalExchange 100 and UsePoints 200 give RemainPoint 300 and TotalExchange
                // 300.
                umember.RemainPoint = umember.RemainPoint - THEventPointExchRoomLog.UsePoints;//积分更新
                umember.TotalExchange = umember.TotalExchange + THEventPointExchRoomLog.UsePoints;//兑换更新
                BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.UpdateUMember(umember, qlyHotelCode, userHotelCode);

                // The reservation service is resolved from the Spring container by the object name
                // "UserService".
                IUReserveService iUReserveService = SpringContextHolder<IUReserveService>.GetObject("UserService");

                TUReserve reserve = new TUReserve();
                List<TUReserveRoom> listreserveRoom = new List<TUReserveRoom>();
                TUReserveRoom reserveRoom = new TUReserveRoom();
                // One serial number from Constants.YD links three records: it is the reservation's
                // OrderNo, the room line's MainOrderNo and the pre-authorization entry's No.
                reserve.OrderNo = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo(Constants.YD);

                reserve.Name = THEventPointExchRoomLog.VipName;//姓名
                reserve.CredNo = group.CertNo;//证件号（注意为群体的证件号）
                reserve.Mobile = umember.Tel;//预订人电话
                reserve.MenberNo = umember.AccNo;//会员卡号
                reserve.InTime = THEventPointExchRoomLog.InTime;//入住时间
                reserve.Daynum = (int?)THEventPointExchRoomLog.DayNum;//天数
                reserve.State = "0";//预订状态
                reserve.CreateTime = DateTime.Now;//创建时间
                reserve.Creater = user.Name;//创建人
                reserve.Hotelcode = userHotelCode;//门店编号
                reserve.Isgroup = 0;//是否群体
                reserve.StandardType = THEventPointExchRoomLog.CheckInType.ToString();//入住类型
                // The member type, matched on type code and hotel, supplies the check-in standard.
                // Its TypeCode is also used below to price the room, so it must resolve here.
                TUMemberType memberType = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType { TypeCode = umember.MemberType, HotelCode = userHotelCode }, null).FirstOrDefault();
                THStandard tHStandard = BusinessDataAccessFacade.BusinessFacade.HStandardBusiness.SearchHStandard(new THStandard { StandardCode = memberType.CheckinStandard }).FirstOrDefault();
                // outdate is the check-in date plus DayNum days, rendered as a short date string
                // in the current culture. For example, check-in on day D with DayNum 2 gives day
                // D+2. It is later joined to a time string and parsed back, so formatting and
                // parsing both depend on the same culture.
                string outdate = THEventPointExchRoomLog.InTime.Value.AddDays(Convert.ToDouble(THEventPointExchRoomLog.DayNum)).ToShortDateString();

                // When the member type's standard code does not resolve, the member type with
                // SystemDefault "0" supplies the standard and the market type is "散客" (walk-in).
                // Otherwise the member's own standard is used and the market type is "会员"
                // (member).
                if (tHStandard == null)
                {
                    #region 当前会员入住标准为空时bugid：8744
                    TUMemberType memberType1 = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType { SystemDefault = "0" }, null).FirstOrDefault();
                    THStandard tHStandard1 = BusinessDataAccessFacade.BusinessFacade.HStandardBusiness.SearchHStandard(new THStandard { StandardCode = memberType1.CheckinStandard }).FirstOrDefault();
                    reserve.Standard = tHStandard1.StandardCode;//入住标准编号
                    DateTime? dt = tHStandard1.OutTime;
                    reserve.MarketType = "散客";
                    if (dt != null)
                    {
                        // Only the time of day is taken from the standard's OutTime. For example,
                        // an OutTime of 14:00 and outdate D+2 give a departure on D+2 at 14:00.
                        string outhous = dt.Value.ToShortTimeString();
                        reserve.OutTime = DateTime.Parse(outdate + " " + outhous);//离店时间
                    }
                    else
                    {
                        // A standard without an OutTime falls back to a noon departure.
                        reserve.OutTime = DateTime.Parse(outdate + " " + "12:00");//离店时间
                    }
                    #endregion
                }
                else
                {
                    // Same departure logic as the fallback branch, but using the member's own
                    // standard.
                    reserve.Standard = tHStandard.StandardCode;//入住标准编号
                    DateTime? dt = tHStandard.OutTime;
                    reserve.MarketType = "会员";
                    if (dt != null)
                    {
                        string outhous = dt.Value.ToShortTimeString();
                        reserve.OutTime = DateTime.Parse(outdate + " " + outhous);//离店时间
                    }
                    else
                    {
                        reserve.OutTime = DateTime.Parse(outdate + " " + "12:00");//离店时间
                    }

                }

                reserve.Remark = "积分换房活动【" + THEventPointExchRoomLog.EventName + "】";//备注
                // The reservation is held until 23:59 on the check-in day, regardless of the time
                // part of InTime.
                reserve.KeepTime = THEventPointExchRoomLog.InTime.Value.Date.AddHours(23).AddMinutes(59);//保留时间默认当天23.59
                reserve.OrderSource = "0";//预定来源藏提
                reserve.OrderType = "8";//预定方式(积分换房)
                // The price always uses the member's own type code, even when the standard came
                // from the default member type above. GetRoomPrice returns 0 when no price is
                // found.
                reserveRoom.Price = GetRoomPrice(THEventPointExchRoomLog.RoomTypeCode,memberType.TypeCode);//房价格
                reserveRoom.RoomtypeCode = THEventPointExchRoomLog.RoomTypeCode;//房型ID
                reserveRoom.Amount = 1;//预订数量
                // UnitAccNo takes whichever standard code was chosen in the branch above.
                reserveRoom.UnitAccNo = reserve.Standard;//入住标准编号
                reserveRoom.Remark = reserve.Remark;//备注
                reserveRoom.CreateTime = DateTime.Now;//创建时间
                reserveRoom.Hotelcode = userHotelCode;//门店编号
                reserveRoom.State = "0";//预订状态
                reserveRoom.IsHandPrice = 1;//手输价格
                reserveRoom.MainOrderNo = reserve.OrderNo;//总单编号
                // The reservation always carries exactly one room line with Amount 1.
                listreserveRoom.Add(reserveRoom);

                //保存时要生成预授权信息
                string classno = BusinessDataAccessFacade.BusinessFacade.HShiftBusiness.SearchHShift(new THShift { Hotelcode = userHotelCode, Whether = 0 }, null).FirstOrDefault().No;
                // The pre-authorization entry is keyed by the reservation's OrderNo and charged
                // the room price. It gets its own "YJ" serial, and no room is assigned to it yet.
                THAccounts hAccounts = new THAccounts
                {
                    HotelCode = userHotelCode,
                    No = reserve.OrderNo,
                    RoomNo = null,
                    BusinessType = "YW-JS-YJ-YSQ",
                    BusinessDetail = "积分换房预授权",
                    Money = reserveRoom.Price,
                    SerialNo = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo("YJ"),
                    Num = 1,
                    ClassNo = classno,
                    Creater = user.UserId,
                    PaymentMethod = "ZFFS-YSQ",
                    RoomCode = null
                };
                // The account entry is saved before the reservation call. If the reservation
                // service returns anything other than SUCCESS, this entry, the saved log and the
                // point deduction remain, and the method returns false.
                BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SaveHAccounts(hAccounts);

                // Only the new room line is passed. The third argument is an empty list.
                string iResult = iUReserveService.UpdateorAddUReserve_new(reserve, listreserveRoom, new List<TUReserveRoom>());
                if (iResult == Constants.SUCCESS)
                {
                    ret = true;
                }
            }
            catch (Exception ex)
            {
                // The exception is rethrown as a plain Exception carrying only the message, so
                // callers do not see the original type or stack trace.
                throw new Exception(ex.Message);
            }
            return ret;
        }

        /// <summary>
        /// 根据会员类型和房型获取入住价格
        /// </summary>
        /// <param name="roomtypecode">房型ID</param>
        /// <param name="mebertype">会员类型</param>
        /// <returns></returns>
        private float? GetRoomPrice(string roomtypecode,string mebertype)
        {
          // Price lookup starts at 0 and is attempted only when the member type code matches at
          // least one member type. The discount_price of the first room-price row for this member
          // type and room type wins. If there is no such row, the room type's MembersPrice is
          // used. For example, with no price row and a MembersPrice of 288, the result is 288.
          float? money=0;
          List<TUMemberType> lstmemebertype=BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType{TypeCode=mebertype}, null);
           if(lstmemebertype.Count>0)
           {
                IList<Hashtable> listURoomPrice = BusinessDataAccessFacade.BusinessFacade.URoomPriceBusiness.QueryURoomPrice(new MELREVIO.Server.Models.User.TURoomPrice { TypeCode = mebertype, RoomtypeCode = roomtypecode });
                if (listURoomPrice.Any())
                {
                    // The value is read from the "discount_price" key of the query's hashtable row
                    // and converted to float.
                    money = Convert.ToSingle(listURoomPrice[0]["discount_price"]);
                }
                else
                {
                    // This fallback ignores the member type and uses only the room type's member
                    // price.
                    List<TRRoomType> lst =BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.SearchRRoomType(new TRRoomType { RoomTypeCode = roomtypecode });
                    if (lst.Any())
                    {
                        money = lst[0].MembersPrice;
                    }
                }
           }
           
          return money;
        }

        /// <summary>
        /// 根据参数查找所有的
        /// </summary>
        /// <param name="thEventPointExchRoomLog"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        public Page<THEventPointExchRoomLog> SearchTHEventPointExchRoomLog(THEventPointExchRoomLog thEventPointExchRoomLog, PageUtil pageUtil)
        {
            try
            {
                // With a pageUtil, the list holds one page. The total is then found by running the
                // same search without paging and counting the rows.
                Page<THEventPointExchRoomLog> page = new Page<THEventPointExchRoomLog>();
                page.List = BusinessDataAccessFacade.BusinessFacade.HEventPointExchRoomLogBusiness.SearchTHEventPointExchRoomLog(thEventPointExchRoomLog, pageUtil);

                if (pageUtil != null)
                {
                    // The full result set is loaded only to count it, and that count is stored in
                    // pageUtil.
                    pageUtil.setTotalCount(BusinessDataAccessFacade.BusinessFacade.HEventPointExchRoomLogBusiness.SearchTHEventPointExchRoomLog(thEventPointExchRoomLog, null).Count);
                }
                // When pageUtil is null, the page carries the search result with a null pageUtil.
                page.pageUtil = pageUtil;
                return page;
            }
            catch (Exception ex)
            {

                // Rethrown with the message only, as in the save method.
                throw new Exception(ex.Message);
            }
        }
        #endregion


        #region 活动类型-积分换房
        /// <summary>
        /// 根据活动类型查询满足条件的记录
        /// </summary>
        /// <param name="tHEventMain"></param>
        /// <returns></returns>

        public List<THEventMain> SearchTHEventMainByEventPoint(THEventMain thEventMain)
        {
            // The caller's HotelCode is overwritten with the current user's hotel, so only this
            // hotel's exchange events are returned.
            thEventMain.HotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
            return BusinessDataAccessFacade.BusinessFacade.HEventMainBusiness.SearchTHEventMainByEventPoint(thEventMain);
        }
        /// <summary>
        /// 根据活动方上调价的活动制订价格
        /// </summary>
        /// <param name="tHEventMain"></param>
        /// <returns></returns>
        public List<THEventMain> SelectTHEventMainByEventRoom(THEventMain thEventMain)
        {
            // Same hotel scoping as above, for the event room-price query.
            thEventMain.HotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
            return BusinessDataAccessFacade.BusinessFacade.HEventMainBusiness.SelectTHEventMainByEventRoom(thEventMain);
        }

        /// <summary>
        /// 根据活动编号删除信息
        /// </summary>
        /// <param name="thEventMain"></param>
        /// <returns></returns>
        public bool DeleteTHEventMainByEventPoint(THEventMain thEventMain)
        {
            // The result reflects only the header delete. Target and rule deletions run afterwards
            // whatever that result is.
            bool ret = false;
            ret = BusinessDataAccessFacade.BusinessFacade.HEventMainBusiness.DeleteTHEventMain(thEventMain);

            // Only the targets the caller attached to the object are deleted. Stored targets are
            // not looked up.
            if (thEventMain.THEventTarget != null)
            {
                foreach (THEventTarget target in thEventMain.THEventTarget)
                {
                    BusinessDataAccessFacade.BusinessFacade.HEventTargetBusiness.DeleteTHEventTarget(target);
                }
            }

            // Only the first exchange rule in the list is deleted.
            if (thEventMain.THEventPointExchRoom != null && thEventMain.THEventPointExchRoom.Any())
            {
                BusinessDataAccessFacade.BusinessFacade.HEventPointExchRoomBusiness.DeleteTHEventPointExchRoom(thEventMain.THEventPointExchRoom[0]);
            }
              
            return ret;
        }

        /// <summary>
        /// 保存一个新的活动信息，同时生成目标门店
        /// </summary>
        /// <param name="thEventMain"></param>
        /// <returns></returns>
        public bool SaveTHEventMainByEventPoint(THEventMain thEventMain)
        {
            bool ret = false;
            bool isedit = false;
            // Hotel code and upstream code are resolved once and shared with
            // THEventMainAndTargetSave.
            THUser user = MELREVIO.Server.Service.Common.User.GetUser();

            string hotelCode = user.HotelCode;
            string qlyCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).First().QlyHotelCode;

            // This call must come first. For a new event it generates the EventCode that is copied
            // onto the rule below, and it sets isedit.
            THEventMainAndTargetSave(thEventMain, user, qlyCode, ref isedit);

            // An edit updates the first exchange rule as the caller sent it. It is queued upstream
            // as a modification keyed by the rule's Id.
            if (isedit)
            {
                ret = BusinessDataAccessFacade.BusinessFacade.HEventPointExchRoomBusiness.UpdateTHEventPointExchRoom(thEventMain.THEventPointExchRoom[0]);
                try
                {
                    //通知管理中心修改
                    if (!string.IsNullOrEmpty(qlyCode))
                    {
                        var xmlupdown = new THXmlUpdown { Hotelcode = hotelCode, QlyHotelcode = qlyCode };
                        // Queued as "3", a modification; a failure here is only logged, and ret
                        // keeps the update result.
                        SaveHXmlUpdown(xmlupdown, BusinessType.YXHFFAB, "3", thEventMain.THEventPointExchRoom[0].Id.ToString(), string.Empty, string.Empty, string.Empty);
                    }
                }
                catch (Exception ex)
                {
                    log.Error(ex.Message, ex);
                }
            }
            else
            {
                // A new rule gets its own "EVRULE" serial and the event code and hotel code
                // assigned above. THEventPointExchRoom must hold at least one item.
                thEventMain.THEventPointExchRoom[0].EventRuleCode = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo("EVRULE");
                thEventMain.THEventPointExchRoom[0].EventCode = thEventMain.EventCode;
                thEventMain.THEventPointExchRoom[0].HotelCode = user.HotelCode;
                ret = BusinessDataAccessFacade.BusinessFacade.HEventPointExchRoomBusiness.SaveTHEventPointExchRoom(thEventMain.THEventPointExchRoom[0]);

                try
                {
                    //通知管理中心新增
                    if (!string.IsNullOrEmpty(qlyCode))
                    {
                        var xmlupdown = new THXmlUpdown { Hotelcode = hotelCode, QlyHotelcode = qlyCode };
                        // Queued as "1", an addition, keyed by the rule's Id read after the save.
                        SaveHXmlUpdown(xmlupdown, BusinessType.YXHFFAB, "1", thEventMain.THEventPointExchRoom[0].Id.ToString(), string.Empty, string.Empty, string.Empty);
                    }
                }
                catch (Exception ex)
                {
                    log.Error(ex.Message, ex);
                }
            }
            // The return value is the rule save or update result. Header and target saves do not
            // affect it.
            return ret;
        }

        /// <summary>
        /// Inserts or updates the event header and its target hotels. An event counts as existing
        /// only when EventCode is non-null and a matching event is found for the current hotel;
        /// isedit reports which path ran. The return value is the event's code, which is newly
        /// generated on insert.
        /// </summary>
        private string THEventMainAndTargetSave(THEventMain thEventMain, THUser user, string qlyCode, ref bool isedit)
        {

            string hotelCode = user.HotelCode;              // 当前登录的酒店Code 
            DateTime now = DateTime.Now;
            string userId = user.UserId;

            // Last-modified fields and the hotel code are stamped on both the insert and the
            // update path.
            thEventMain.LastModPerson = userId;
            thEventMain.LastModTime = now;
            thEventMain.HotelCode = hotelCode;


            THEventMain thEventMainOld = null;

            // A null EventCode always leads to the insert path.
            if (thEventMain.EventCode != null)
            {
                thEventMainOld = BusinessDataAccessFacade.BusinessFacade.HEventMainBusiness.SearchTHEventMainByEventPoint(new THEventMain { HotelCode = hotelCode, EventCode = thEventMain.EventCode }).FirstOrDefault();
            }

            if (thEventMainOld != null)
            {
                isedit = true;
                BusinessDataAccessFacade.BusinessFacade.HEventMainBusiness.UpdateTHEventMain(thEventMain);
                #region 更新时删除之前存在的数据

                // Stored targets whose Id is absent from the incoming list are deleted. For
                // example, stored Ids 1, 2, 3 and incoming Ids 2 plus one with a null Id delete 1
                // and 3, update 2 and insert the new one. If the incoming list is null, each
                // stored item matches itself and nothing is deleted.
                var lists = new List<THEventTarget>();
                foreach (var item in thEventMainOld.THEventTarget)
                {
                    var thEventMainNew = thEventMain.THEventTarget == null ? item : thEventMain.THEventTarget.FirstOrDefault(x => x.Id == item.Id);
                    if (thEventMainNew == null)
                    {
                        lists.Add(item);
                    }
                }
                foreach (var item in lists)
                {
                    BusinessDataAccessFacade.BusinessFacade.HEventTargetBusiness.DeleteTHEventTarget(item);
                }
                #endregion
                if (thEventMain.THEventTarget != null)
                {
                    foreach (THEventTarget thEventTarget in thEventMain.THEventTarget)
                    {

                        // A target with a null Id is inserted with this hotel and event code. One
                        // with an Id is updated as sent.
                        if (thEventTarget.Id == null)
                        {
                            thEventTarget.HotelCode = hotelCode;
                            thEventTarget.EventCode = thEventMain.EventCode;
                            BusinessDataAccessFacade.BusinessFacade.HEventTargetBusiness.SaveTHEventTarget(thEventTarget);
                        }
                        else
                        {
                            BusinessDataAccessFacade.BusinessFacade.HEventTargetBusiness.UpdateTHEventTarget(thEventTarget);
                        }
                    }
                }

                // Upstream notification happens only for EventType "1". The header goes under
                // YXHFASZZB keyed by the event's Id, and the targets are sent together in one
                // YXHFASEventTarget entry.
                if (thEventMain.EventType == "1")
                {
                    #region 通知管理中心修改
                    try
                    {
                        if (!string.IsNullOrEmpty(qlyCode))
                        {
                            var xmlupdown = new THXmlUpdown { Hotelcode = hotelCode, QlyHotelcode = qlyCode };
                            SaveHXmlUpdown(xmlupdown, BusinessType.YXHFASZZB, "3", thEventMain.Id.ToString(), string.Empty, string.Empty, string.Empty);

                            #region 通知目标门店
                            // Targets are re-read after the inserts and updates, so the
                            // notification reflects what is stored.
                            var list = BusinessDataAccessFacade.BusinessFacade.HEventTargetBusiness.SearchTHEventTarget(new THEventTarget { EventCode = thEventMain.EventCode, HotelCode = hotelCode });

                            // No target entry is queued when the event has no stored targets.
                            if (list.Count > 0)
                            {
                                var xmlup = new THXmlUpdown { Hotelcode = hotelCode, QlyHotelcode = qlyCode, Thevnets = list };
                                BusinessDataAccessFacade.BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(xmlup, BusinessType.YXHFASEventTarget, "3", string.Empty, string.Empty, string.Empty, string.Empty);
                            }
                            #endregion
                        }
                    }
                    catch (Exception ex)
                    {
                        // Notification failures are logged and swallowed, so the header and target
                        // changes stay saved.
                        log.Error(ex.Message, ex);
                    }
                    #endregion
                }
            }
            else
            {
                // The insert path also stamps creation time and creator.
                isedit = false;
                thEventMain.CreateTime = now;
                thEventMain.Creater = userId;
                // The new code is assigned before the header and targets are saved, so every
                // inserted target carries it.
                thEventMain.EventCode = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo("EVENT");
                BusinessDataAccessFacade.BusinessFacade.HEventMainBusiness.SaveTHEventMain(thEventMain);
                if (thEventMain.THEventTarget != null)
                {
                    foreach (THEventTarget thEventTarget in thEventMain.THEventTarget)
                    {
                        // On the insert path, incoming targets that already have an Id are
                        // skipped.
                        if (thEventTarget.Id == null)
                        {
                            thEventTarget.HotelCode = hotelCode;
                            thEventTarget.EventCode = thEventMain.EventCode;
                            BusinessDataAccessFacade.BusinessFacade.HEventTargetBusiness.SaveTHEventTarget(thEventTarget);
                        }
                    }
                }

                if (thEventMain.EventType == "1")
                {
                    #region 通知管理中心新增
                    try
                    {
                        if (!string.IsNullOrEmpty(qlyCode))
                        {
                            var xmlupdown = new THXmlUpdown { Hotelcode = hotelCode, QlyHotelcode = qlyCode };
                            // Both the header and the first exchange rule are queued as additions.
                            // The rule is keyed by its Id as it stands at this point in the call.
                            SaveHXmlUpdown(xmlupdown, BusinessType.YXHFASZZB, "1", thEventMain.Id.ToString(), string.Empty, string.Empty, string.Empty);


                            var xmlupdwon1 = new THXmlUpdown { Hotelcode = hotelCode, QlyHotelcode = qlyCode };
                            SaveHXmlUpdown(xmlupdwon1, BusinessType.YXHFFAB, "1", thEventMain.THEventPointExchRoom[0].Id.ToString(), string.Empty, string.Empty, string.Empty);


                            #region 通知目标门店
                            // Same target re-read and single batched notification as on the update
                            // path, with operation "1".
                            var list = BusinessDataAccessFacade.BusinessFacade.HEventTargetBusiness.SearchTHEventTarget(new THEventTarget { EventCode = thEventMain.EventCode, HotelCode = hotelCode });
                            if (list.Count > 0)
                            {
                                var xmlup = new THXmlUpdown { Hotelcode = hotelCode, QlyHotelcode = qlyCode, Thevnets = list };
                                BusinessDataAccessFacade.BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(xmlup, BusinessType.YXHFASEventTarget, "1", string.Empty, string.Empty, string.Empty, string.Empty);
                            }
                            #endregion
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex.Message, ex);
                    }
                    #endregion
                }
            }
            // The code is either the one passed in or the one generated above.
            return thEventMain.EventCode;
        }




        #region 分页
        /// <summary>
        /// 积分换房分页查询
        /// </summary>
        /// <param name="tHEventMain"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        public IList<THEventMain> SearchTHEventMainpPage(THEventMain thEventMain, ref PageUtil pageUtil)
        {
            // The user's hotel replaces any HotelCode filter. The generic paged query runs the
            // SelectTHEventMainByEventPoint mapping and updates pageUtil through the ref
            // parameter.
            THUser user = MELREVIO.Server.Service.Common.User.GetUser();
            thEventMain.HotelCode = user.HotelCode;
            return BusinessDataAccessFacade.BusinessFacade.CommonMBusiness.QueryObjectPage(thEventMain, THEventMainMap.SelectTHEventMainByEventPoint, ref pageUtil);
        }



        /// <summary>
        /// 活动房价制订分页查询
        /// </summary>
        /// <param name="tHEventMain"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        public IList<THEventMain> SearchTHEventMainByRoomPricePage(THEventMain thEventMain, ref PageUtil pageUtil)
        {
            // Same paging path, using the SelectTHEventMainByEventRoom mapping for event room
            // pricing.
            THUser user = MELREVIO.Server.Service.Common.User.GetUser();
            thEventMain.HotelCode = user.HotelCode;
            return BusinessDataAccessFacade.BusinessFacade.CommonMBusiness.QueryObjectPage(thEventMain, THEventMainMap.SelectTHEventMainByEventRoom, ref pageUtil);
        }
        #endregion
        #endregion
        #endregion
    }
}
