/*
 * Checks in one or more rooms and also provides breakfast-voucher query, save, update and delete,
 * all scoped to the current user's hotel. SaveCheckInNew sets a shared relation code and, for
 * group types, saves the team record. It then processes each entry in turn: guest record, room
 * state, reservation steps, order, order relation, logs, companions and breakfast. After the loop
 * it schedules auto-charging, queues the check-in SMS, links the team's main relation, sends
 * notifications and door-lock bindings, runs the third-party step and ends with police reporting.
 * Most failures return a response with IsSuccess false and a message instead of throwing.
 */
using MELREVIO.Server.Business;
using MELREVIO.Server.Common;
using MELREVIO.Server.Common.Utils;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.DataAccess;
using MELREVIO.Server.Models;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Response;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Service.AutoCharging;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Service.Hotel;
using MELREVIO.Server.Service.MsgPush;
using MELREVIO.Server.Service.Sms;
using MELREVIO.Server.Service.User;
using MELREVIO.Server.WebService;
using log4net;
using static MsgPush.Contract.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;

namespace MELREVIO.Server.Service.User.Impl
{
    public partial class UserService : BaseService, IUUserService, IURoomPriceService, IUMemberTypeService, IUOrderService,
     IUPayMethodService, IUCheckInLogService, IUMemberService, IUGuestService, IUTeamService, IUOrderRelaService,
      IUnitMediService, ICheckInService, IUReserveService, IUReserveRoomService, IUMaleModelService, IUProjectRelaService,
       IUMalePayService, IUTogtherService, IUMedRakeBackService, IUHistoryOrderService, IUProtocolPriceService, ISetLinkService,
       IUBreakfastVoucherService,IUGuestsGoodsManagementService
    {
        /// <summary>
        /// The first entry of checkinlist is the master entry: its guest, order and room drive the
        /// validity check, the SMS queue and the third-party and register steps. tuReserve is read
        /// for XFDJ and DJDY, and tuTeam for DJDY and GRXF. On success, OrderNoList holds one order
        /// number per entry, in the order of checkinlist.
        /// </summary>
        public MELREVIO.Server.Models.Response.CheckInResponse SaveCheckInNew(MELREVIO.Server.Common.CheckIntype checkInType, TUReserve tuReserve, TUTeam tuTeam, List<TUReserveRoom> reserveRoomList, List<TUCheckIn> checkinlist)
        {
            MELREVIO.Server.Models.Response.CheckInResponse obj = new MELREVIO.Server.Models.Response.CheckInResponse();
            List<string> orderList = new List<string>();

            // Hotel code and user id come from the current session user, so every lookup and write
            // below is scoped to that hotel.
            var hotelCode = Service.Common.User.GetUser().HotelCode;
            var userId = Service.Common.User.GetUser().UserId;
            List<TUOrder> successOrderList = new List<TUOrder>();
            var sysUser = Service.Common.User.GetUser();
            // First() throws if no hotel record matches the session hotel code, so check-in cannot
            // proceed for an unknown hotel.
            var hotelModel = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = hotelCode }).First();
            string _qlycode = hotelModel.QlyHotelCode;
            var hotelName = hotelModel.Name;
            var shiftModel = new THShift();
            // Searches shifts of this hotel with Whether 0. The first result's No becomes
            // InClassNo, which is stamped on each order and passed to the reservation and
            // breakfast steps; an empty result makes shiftlist[0] throw.
            shiftModel.Hotelcode = hotelCode;
            shiftModel.Whether = 0;
            List<THShift> shiftlist = BusinessFacade.HShiftBusiness.SearchHShift(shiftModel);
            // Power is the relation code shared by the team record, every order relation, the team
            // main relation and the returned RelaCode.
            string Power = string.Empty;
            string InClassNo = shiftlist[0].No;

            // Checkin does most per-room work and shares this service's data access facade.
            Checkin impl = new Checkin(this.BusinessDataAccessFacade);


            // An empty list is rejected before anything is written; a null list would throw here
            // instead.
            if (checkinlist.Count() == 0)
            {
                obj.IsSuccess = false;
                obj.Result = MELREVIO.Server.Common.Constants.RZTNOCOUNT;
                return obj;
            }
            // Only the master guest is checked; any result other than SUCCESS is returned
            // unchanged as the message.
            string rs = impl.GetEffective(checkinlist[0].TuGest);
            if (!MELREVIO.Server.Common.Constants.SUCCESS.Equals(rs))
            {
                obj.IsSuccess = false;
                obj.Result = rs;
                return obj;

            }

            //判断入住类型
            if (checkInType == MELREVIO.Server.Common.CheckIntype.XFDJ || MELREVIO.Server.Common.CheckIntype.DJDY == checkInType)
            {
                Power = tuReserve.OrderNo;


            }
            else
            {
                Power = BusinessFacade.SerialNoBusiness.GetSerialNo(MELREVIO.Server.Core.Common.Constants.DDGX);
            }
            string judemsg = impl.GetSameControl(checkinlist[0].TuGest, hotelCode);

            // Business-type text for this check-in type, written into the business log by
            // SaveCheckIn below.
            string content = impl.Getbusiness(checkInType);
            TUCheckIn master = checkinlist[0];
            // checkinTuorder is the same object as the master entry's TuOrder, so the loop's later
            // changes to it (order number, room code, check-in time) are visible where it is used
            // after the loop.
            TUOrder checkinTuorder = checkinlist[0].TuOrder;
            // Group types need a team name and a public-payment template, and a missing one throws
            // instead of returning a response. The team is looked up by relation code and hotel:
            // it is updated if found, else saved. For example, DJDY reuses the reservation order
            // number as the relation code, so a team already saved under it is updated rather than
            // duplicated.
            if (checkInType == MELREVIO.Server.Common.CheckIntype.DJDY || MELREVIO.Server.Common.CheckIntype.GRXF == checkInType)
            {
                if (string.IsNullOrEmpty(tuTeam.TeamName))
                {
                    throw new Exception("团名不能为空!");
                }
                if (string.IsNullOrEmpty(tuTeam.MaleCode))
                {
                    throw new Exception("公付模板不能为空!");
                }
                tuTeam.InTime = DateTime.Now;
                tuTeam.RelaCode = Power;
                tuTeam.IsGroup = 1;
                tuTeam.State = "2";
                // The team takes market type and channel from the master order only.
                tuTeam.MarketType = checkinTuorder.MarketType;
                tuTeam.Channel = checkinTuorder.Channel;
                tuTeam.Hotelcode = hotelCode;
                List<TUTeam> tuteams = BusinessFacade.UTeamBusiness.SearchUTeam(new TUTeam() { RelaCode = Power, Hotelcode = hotelCode });
                bool flg = false;
                if (tuteams.Count > 0)
                {
                    flg = BusinessFacade.UTeamBusiness.UpdateUTeam(tuTeam);
                }
                else
                {
                    flg = BusinessFacade.UTeamBusiness.SaveUTeam(tuTeam);
                }
                if (!flg)
                {
                    obj.IsSuccess = false;
                    obj.Result = "保存团队数据失败！";
                    return obj;
                }
            }

            // Entries are processed strictly in order; the first failing step returns at once, and
            // entries after it are not touched.
            foreach (TUCheckIn item in checkinlist)
            {
                string sqggs = String.Empty;
                // A sex value of 0 is stored as 2 because the database does not accept 0; null is
                // left as is.
                if (item.TuGest.Sex == 0 && item.TuGest.Sex != null)
                {
                    item.TuGest.Sex = 2;  //性别数据库不允许为0
                }
                // Creates or updates the guest record; any result other than SUCCESS stops the
                // check-in with the message prefixed.
                sqggs = impl.OperationGuest(item.TuGest);

                if (!sqggs.Equals(MELREVIO.Server.Common.Constants.SUCCESS))
                {
                    obj.IsSuccess = false;
                    obj.Result = "操作客人档案出错:" + sqggs;
                    return obj;
                }
                // The hotel code is set before the room-state check, which receives the whole
                // entry.
                item.TuOrder.Hotelcode = hotelCode;

                // An empty string means the room may be checked in; any other text is the error
                // returned to the caller.
                string res = impl.GetRoomStates(item);
                if (!string.IsNullOrEmpty(res))
                {
                    obj.IsSuccess = false;
                    obj.Result = res;
                    return obj;

                }
                string roomRe = string.Empty;

                // A room code is required because the room-state update, order, reservation
                // matching and door-lock lookup all key on it.
                if (string.IsNullOrEmpty(item.TrRoom.RoomCode))
                {
                    obj.IsSuccess = false;
                    obj.Result = item.TrRoom.RoomNo + "!房间代码不能为空";
                    return obj;
                }

                string Status = string.Empty;
                // The new room state comes back through Status and is copied onto the entry only
                // on SUCCESS, before the room-control step reads the entry.
                roomRe = impl.SetRoomSates(item, out Status);

                if (roomRe.Equals(MELREVIO.Server.Common.Constants.SUCCESS))
                {
                    item.TrRoom.RoomStateCode = Status;
                    // Room-control data is written with the hotel name; a failure returns with the
                    // prefixed message.
                    string czrzrk = impl.OperationPrecess(item, hotelName);
                    if (!MELREVIO.Server.Common.Constants.SUCCESS.Equals(czrzrk))
                    {
                        obj.IsSuccess = false;
                        obj.Result = "客控数据操作失败:" + czrzrk;
                        return obj;
                    }
                    // The reservation path, for XFDJ and DJDY: the order number comes from the
                    // reserved room, and the reservation and pre-authorization records are carried
                    // over to the stay.
                    if (checkInType == MELREVIO.Server.Common.CheckIntype.XFDJ || MELREVIO.Server.Common.CheckIntype.DJDY == checkInType)
                    {

                        // The import record is written only when the hotel has a QlyHotelCode and
                        // the reservation's OrderSource and OrderType are both "6"; it runs once
                        // per entry, not once per check-in.
                        if (!string.IsNullOrEmpty(_qlycode) && tuReserve != null &&
                             !string.IsNullOrEmpty(tuReserve.OrderSource) &&
                              !string.IsNullOrEmpty(tuReserve.OrderType))
                        {
                            THXmlUpdown downPara = new THXmlUpdown()
                            {
                                Hotelcode = hotelCode,
                                QlyHotelcode = _qlycode
                            };

                            if (tuReserve.OrderSource.Equals("6") && tuReserve.OrderType.Equals("6"))
                            {
                                SaveHXmlUpdown(downPara,
                                     BussinessTypes.HOTELBOOKDATAIMPORT,
                                     "3",
                                         string.Empty, tuReserve.OrderNo, tuReserve.ThirdOrderNo, string.Empty);
                            }

                        }

                        //定房入住信息插入预管达到保存取消预管管理
                        #region 预管
                        foreach (TUReserveRoom item3 in reserveRoomList)
                        {
                            // Only reserved rows with state "0" for this room code give their
                            // order number and remark; if several match, the last one wins. If
                            // none match, the order keeps whatever number it arrived with, and an
                            // empty one fails the check below.
                            if (item3.RoomCode == item.TrRoom.RoomCode && item3.State == "0")//更新房间所年订单
                            {
                                item.TuOrder.OrderNo = item3.OrderNo;
                                item.TuOrder.Remark = item3.Remark;
                            }
                        }
                        #endregion

                        // The reservation is stamped with the hotel code before the two
                        // reservation steps, and each step must return SUCCESS for the entry to
                        // continue.
                        tuReserve.Hotelcode = hotelCode;
                        string reserveServiceRe = impl.ReserveVationToDespoint(checkInType, tuReserve, item, InClassNo, userId); //影响已到数据

                        if (!reserveServiceRe.Equals(MELREVIO.Server.Common.Constants.SUCCESS))
                        {
                            obj.IsSuccess = false;
                            obj.Result = reserveServiceRe;
                            return obj;

                        }

                        string preAuthorToVoucher = impl.preauthorTovoucher(checkInType, tuReserve, item, InClassNo, userId);

                        if (!preAuthorToVoucher.Equals(MELREVIO.Server.Common.Constants.SUCCESS))
                        {
                            obj.IsSuccess = false;
                            obj.Result = preAuthorToVoucher;
                            return obj;
                        }


                        // The check-in time is the server clock at this moment, so entries
                        // processed later get slightly later times.
                        item.TuOrder.CheckInTime = DateTime.Now;

                    }
                    else
                    {
                        item.TuOrder.CheckInTime = DateTime.Now;

                        // Non-reservation check-ins always get a fresh UDDH order number here,
                        // whatever number the entry arrived with.
                        item.TuOrder.OrderNo = BusinessFacade.SerialNoBusiness.GetSerialNo(MELREVIO.Server.Core.Common.Constants.UDDH);


                    }
                    // Overwritten on every entry, so the response ends up holding the last
                    // processed entry's check-in time.
                    obj.CheckinTime = item.TuOrder.CheckInTime;
                    // An empty order number here can only come from the reservation path, where no
                    // reserved room supplied one.
                    if (string.IsNullOrEmpty(item.TuOrder.OrderNo))
                    {

                        obj.IsSuccess = false;
                        obj.Result = MELREVIO.Server.Common.Constants.GETRESERVEERROR;
                        return obj;
                    }

                    // Copies room, guest, shift and operator data onto the order before it is
                    // written, so the stored order carries them.
                    item.TuOrder.Hotelcode = hotelCode;
                    item.TuOrder.RoomCode = item.TrRoom.RoomCode;
                    item.TuOrder.Name = item.TuGest.Name;
                    item.TuOrder.CredNo = item.TuGest.CertNo;
                    item.TuOrder.RoomCode = item.TrRoom.RoomCode;
                    item.TuOrder.ArchivesNo = item.TuGest.ArchivesNo;
                    item.TuOrder.RoomNo = item.TrRoom.RoomNo;
                    item.TuOrder.RoomTypeCode = item.TrRoom.RoomTypeCode;
                    item.TuOrder.InClassNo = InClassNo;
                    item.TuOrder.InCreater = userId;
                    item.TuOrder.CredTypeCode = item.TuGest.CertType;
                    // Writes the order; the reservation and QlyHotelCode are passed along, and
                    // failure returns the helper's message unchanged.
                    string orderRe = impl.OperationOrder(item.TuOrder, tuReserve, _qlycode);
                    obj.CheckinTime = item.TuOrder.CheckInTime;
                    if (!MELREVIO.Server.Common.Constants.SUCCESS.Equals(orderRe))
                    {

                        obj.IsSuccess = false;
                        obj.Result = orderRe;
                        return obj;
                    }
                    // Each order is linked under the shared relation code; the full list is passed
                    // so the helper can see the other entries of the same check-in.
                    TUOrderRela tuorderrela = new TUOrderRela();
                    tuorderrela.Hotelcode = hotelCode;
                    tuorderrela.RelaCode = Power;
                    //插入关系订单
                    string relaOrderRe = impl.OperatioinRelaorder(tuorderrela, checkInType, _qlycode, item.TuOrder, checkinlist);

                    if (!MELREVIO.Server.Common.Constants.SUCCESS.Equals(relaOrderRe))
                    {
                        obj.IsSuccess = false;
                        obj.Result = "操作订单关系失败" + relaOrderRe;
                        return obj;
                    }


                    // A false result from the business log stops the check-in with a fixed
                    // message.
                    bool isSaveLog = SaveCheckIn(item.TuOrder, item, content, string.Empty, sysUser);
                    if (!isSaveLog)
                    {
                        obj.IsSuccess = false;
                        obj.Result = "插入营业日志失败";
                        return obj;
                    }
                    //保存房价活动日志
                    if (item.TuOrder.IsHandPrice == 2 && item.TuOrder.ActivityCode != null)
                    {
                        string contentA = Logtype.GetBusinesstype("房价活动日志", "入住");
                        bool isSaveLogA = SaveEventRoomLog(item.TuOrder, item, contentA, string.Empty, sysUser);
                        if (!isSaveLogA)
                        {
                            obj.IsSuccess = false;
                            obj.Result = "插入房价活动日志失败";
                            return obj;
                        }
                    }

                    //保存预管房数据
                    if (MELREVIO.Server.Common.CheckIntype.XFDJ.Equals(checkInType) || MELREVIO.Server.Common.CheckIntype.DJDY.Equals(checkInType))
                    {
                        string reserverRoomR = impl.UpdateReserveRoom(item.TrRoom, reserveRoomList, _qlycode);
                        if (!MELREVIO.Server.Common.Constants.SUCCESS.Equals(reserverRoomR))
                        {
                            obj.IsSuccess = false;
                            obj.Result = reserverRoomR;
                            return obj;
                        }
                    }

                    //同住客人
                    if (item.Tutogethers != null && item.Tutogethers.Count > 0)
                    {
                        foreach (TUGuest toget in item.Tutogethers)
                        {
                            if (toget == null)
                                break;
                            string insertguest = impl.OperationGuest(toget);

                            if (!MELREVIO.Server.Common.Constants.SUCCESS.Equals(insertguest))
                            {
                                obj.IsSuccess = false;
                                obj.Result = "操作同来宾客时出错:" + insertguest;
                                return obj;
                            }

                            string orderTogeter = impl.OperationTogetherByOrder(item, toget);

                            if (!MELREVIO.Server.Common.Constants.SUCCESS.Equals(orderTogeter))
                            {
                                obj.IsSuccess = false;
                                obj.Result = "操作同来宾客时出错:" + orderTogeter;
                                return obj;
                            }
                        }
                    }



                }
                else
                {
                    // Any room-state result other than SUCCESS stops the check-in, naming the room
                    // number.
                    obj.IsSuccess = false;
                    obj.Result = item.TrRoom.RoomNo + "!房态更新失败";
                    return obj;
                }
                // Breakfast handling runs per entry, with the master order, operator and shift;
                // its return value is not read here.
                impl.OperaBreakfast(item, checkinTuorder, userId, InClassNo);

                // Both lists grow only for entries that passed every step above. successOrderList
                // feeds the third-party step after the loop.
                orderList.Add(item.TuOrder.OrderNo);
                successOrderList.Add(item.TuOrder);

            }


            try
            {
                // The auto-charging service is resolved by name, and one charging job is added per
                // order using the order numbers set in the loop.
                IAutoChargingService autoChargintObj = SpringContextHolder<IAutoChargingService>.GetObject("AutoChargingService");

                foreach (var roomItem in checkinlist) //自动计费
                {
                    autoChargintObj.CheckInAddJob(roomItem.TuOrder.OrderNo, roomItem.TuOrder.Hotelcode);
                }

            }
            catch (Exception ex)
            {
                // Unlike the earlier steps, this failure throws, with the prefixed message,
                // instead of returning the response.
                obj.IsSuccess = false;
                obj.Result = "插入自动计费任务异常:" + ex.Message;
                throw new Exception(obj.Result);
            }



            // The master room code is set on the master order right before it is handed to the SMS
            // queue with the master guest.
            checkinTuorder.RoomCode = master.TrRoom.RoomCode;
            ICreateQueueServcie queueService = SpringContextHolder<ICreateQueueServcie>.GetObject("CreateSmsQueue");
            queueService.CreateGuestCheckInQueue(checkinTuorder, master.TuGest);


            // Team types link the team's main relation once, after every order relation under
            // Power exists.
            if (MELREVIO.Server.Common.CheckIntype.DJDY.Equals(checkInType) || MELREVIO.Server.Common.CheckIntype.GRXF.Equals(checkInType))
            {
                string teamOrderRela = impl.OperationRelaMain(new TUOrderRela() { Hotelcode = hotelCode, RelaCode = Power }, _qlycode);

                if (!MELREVIO.Server.Common.Constants.SUCCESS.Equals(teamOrderRela))
                {
                    obj.IsSuccess = false;
                    obj.Result = teamOrderRela;
                    return obj;

                }

            }


            // A hotel-level flag read once; it decides whether a check-in notification is pushed
            // for each room.
            bool isTx = SpringContextHolder<ISysConstantService>.GetObject("HotelService").HouseTx();

            // Room codes of every entry whose order remark is not "ZHIZHUJI" are added to the
            // session's room list.
            SessionEx.AddRoomListToSeeion(checkinlist.Where(cc => cc.TuOrder.Remark != "ZHIZHUJI")
                                                    .Select(cc => cc.TrRoom.RoomCode).ToList());

            foreach (var roomItem in checkinlist)
            {
                if (isTx)
                {
                    ChannelManager.Instance.PushNotificationMsg(roomItem.TrRoom.RoomNo + "号房间已入住"
                                                    , MsgType.RoomCheckInNotify, new List<Module>() { Module.Room }
                                                    , userId, hotelCode, "无动作");
                }

                //手机绑定门锁
                if (!string.IsNullOrWhiteSpace(roomItem.TuGest.Mobile)
                    && !string.IsNullOrWhiteSpace(roomItem.TrRoom.RoomNo) && !string.IsNullOrWhiteSpace(_qlycode))
                {
                    bool flag = true;
                    var roomInfo = BusinessFacade.RRoomBusiness.SearchRRoom(
                                new TRRoom() { RoomCode = roomItem.TrRoom.RoomCode, HotelCode = hotelCode }).FirstOrDefault();
                    if (roomInfo != null)
                    {
                        flag = "wulian".Equals(roomInfo.LockParametert);
                        if (flag)
                        {
                            // The remote call runs on a new thread per room, so the check-in does
                            // not wait for it. Its outcome is only logged and never changes the
                            // response.
                            ThreadStart inCheckinTh = new ThreadStart(() =>
                            {

                                try
                                {
                                    MelrevioServiceClient client = new MelrevioServiceClient();
                                    // Times are sent in the form yyyy-MM-dd HH:mm:ss, and "0"
                                    // counts as success. A null due check-out time makes .Value
                                    // throw, which the catch below logs.
                                    string resultCode = client.reservationsRoom(roomItem.TuGest.Mobile, roomItem.TrRoom.RoomNo, _qlycode, roomItem.TuOrder.CheckInTime.Value.ToString("yyyy-MM-dd HH:mm:ss"), roomItem.TuOrder.DueCheckOutTime.Value.ToString("yyyy-MM-dd HH:mm:ss"));
                                    if (!"0".Equals(resultCode))
                                    {
                                        log.Error(string.Format("物联入住失败：ResultCode:{0},PostData:{1},{2},{3},{4},{5}",
                                                        resultCode, roomItem.TuGest.Mobile, roomItem.TrRoom.RoomNo, _qlycode, roomItem.TuOrder.CheckInTime.Value.ToString("yyyy-MM-dd HH:mm:ss"), roomItem.TuOrder.DueCheckOutTime.Value.ToString("yyyy-MM-dd HH:mm:ss")));
                                    }
                                }
                                catch (Exception e1)
                                {
                                    log.Error("物联入住接口调用失败：", e1);
                                }


                            });
                            Thread inCheckinThread = new Thread(inCheckinTh);
                            inCheckinThread.Name = "物联入住";
                            inCheckinThread.Start();
                        }
                    }
                }

                // The TV system is updated for every room, with the team passed along, whether or
                // not a lock was bound.
                impl.OperaTvSystemRoom(roomItem, tuTeam);

            }
            // The check-in is already marked a success here; the third-party outcome goes only
            // into the Third* fields and does not change IsSuccess.
            obj.IsSuccess = true;
            obj.RelaCode = Power;
            obj.OrderNoList = orderList;
            obj.Result = "入住成功";
            // All three branches make the same call with the same arguments, so single-room and
            // multi-room check-ins get the same third-party handling.
            if (checkinlist.Count == 1)
            {

                if (MELREVIO.Server.Common.CheckIntype.XFDJ.Equals(checkInType) || MELREVIO.Server.Common.CheckIntype.DJDY.Equals(checkInType))
                {
                    var res = impl.OptraterThird(successOrderList, tuReserve, checkinlist[0].TuGest);
                    obj.ThirdIsSuceess = res.ThirdIsSuceess;
                    obj.ThridResult = res.ThridResult;
                    obj.ThirdRemark = res.ThirdRemark;

                }
                else
                {
                    var res = impl.OptraterThird(successOrderList, tuReserve, checkinlist[0].TuGest);
                    obj.ThirdIsSuceess = res.ThirdIsSuceess;
                    obj.ThridResult = res.ThridResult;
                    obj.ThirdRemark = res.ThirdRemark;
                }
            }
            else
            {
                var res = impl.OptraterThird(successOrderList, tuReserve, checkinlist[0].TuGest);
                obj.ThirdIsSuceess = res.ThirdIsSuceess;
                obj.ThridResult = res.ThridResult;
                obj.ThirdRemark = res.ThirdRemark;
            }
            // A failed third-party log write is appended to ThridResult and still leaves IsSuccess
            // true.
            string wirte3Re = WriteThirdLog(tuReserve, sysUser, checkinlist[0], obj);
            if (!MELREVIO.Server.Common.Constants.SUCCESS.Equals(wirte3Re))
            {
                obj.ThridResult = obj.ThridResult + wirte3Re;
            }

            // The register step runs for the master entry only, and police reporting runs last,
            // after the response is complete.
            impl.OperaRegisterRoom(checkinlist[0], hotelName);
            ApiPoliceTypeSave(checkinlist);

            return obj;

        }

        /// <summary>
        ///     四川航天警务通
        ///        西安公安接口
        /// </summary>
        /// <param name="checkinlist"></param>
        private void ApiPoliceTypeSave(List<TUCheckIn> checkinlist)
        {
            // The empty instance lets the catch read TypeName even when reading the configuration
            // throws.
            MELREVIO.Server.NewModel.ApiPolice.ApiPoliceType at = new MELREVIO.Server.NewModel.ApiPolice.ApiPoliceType();
            try
            {
                // Nothing is sent unless the configured interface is open and its type name
                // matches one of the two branches.
                at = MELREVIO.Server.Common.Utils.Utils.GetApiPoliceType();
                if (at.IsOpen && at.TypeName == "四川航天金穗接口")
                {
                    // One record per main guest, keyed by order number; it carries guest identity,
                    // room number and planned in/out times.
                    foreach (var item in checkinlist)
                    {
                        //主客人
                        MELREVIO.Server.NewModel.ApiPolice.TGuestInfo tguestinfo = new MELREVIO.Server.NewModel.ApiPolice.TGuestInfo();
                        tguestinfo.Sourceid = item.TuOrder.OrderNo;
                        tguestinfo.Name = item.TuGest.Name;
                        tguestinfo.Sex = item.TuGest.Sex.ToString();
                        tguestinfo.Nation = item.TuGest.Nationality;
                        tguestinfo.Credentials = item.TuGest.CertType;
                        tguestinfo.CredentialsNo = item.TuGest.CertNo;
                        tguestinfo.City = item.TuGest.Regions;
                        tguestinfo.RoomNo = item.TuOrder.RoomNo;
                        tguestinfo.PhotoLen = 0;
                        tguestinfo.RoutTime = item.TuOrder.DueCheckOutTime;
                        tguestinfo.RinTime = item.TuOrder.CheckInTime;
                        tguestinfo.Address = item.TuGest.Address;
                        tguestinfo.Nation = "汉";
                        BusinessFacade.TGuestInfoBusiness.SaveTGuestInfo(tguestinfo);

                        //同住客人
                        int i = 0;
                        foreach (var guest in item.Tutogethers ?? Enumerable.Empty<TUGuest>())
                        {
                            if (guest != null)
                            {
                                MELREVIO.Server.NewModel.ApiPolice.TGuestInfo tguestinfo2 = new MELREVIO.Server.NewModel.ApiPolice.TGuestInfo();
                                tguestinfo2.Sourceid = item.TuOrder.OrderNo + i;
                                tguestinfo2.Name = guest.Name;
                                tguestinfo2.Sex = guest.Sex.ToString();
                                tguestinfo2.Nation = guest.Nationality;
                                tguestinfo2.BirthDay = guest.Birthday;
                                tguestinfo2.Credentials = guest.CertType;
                                tguestinfo2.CredentialsNo = guest.CertNo;
                                tguestinfo2.City = guest.Regions;
                                tguestinfo2.RoomNo = item.TuOrder.RoomNo;
                                tguestinfo2.PhotoLen = 0;
                                tguestinfo2.RoutTime = item.TuOrder.DueCheckOutTime;
                                tguestinfo2.RinTime = item.TuOrder.CheckInTime;
                                tguestinfo2.Address = guest.Address;
                                tguestinfo2.Nation = "汉";
                                BusinessFacade.TGuestInfoBusiness.SaveTGuestInfo(tguestinfo2);
                                i++;
                            }
                        }
                    }
                }
                else if (at.IsOpen && at.TypeName == "西安公安接口")
                {
                    // One record per main guest, keyed by archive number. Sex 1 maps to the first
                    // label, and any other value, including null, maps to the second.
                    foreach (var item in checkinlist)
                    {
                        MELREVIO.Server.NewModel.ApiPolice.JkGuest jkguest = new MELREVIO.Server.NewModel.ApiPolice.JkGuest();
                        jkguest.Guestid = item.TuGest.ArchivesNo;
                        jkguest.Name = item.TuGest.Name;
                        jkguest.Sex = item.TuGest.Sex == 1 ? "男" : "女";
                        jkguest.Idcode = item.TuGest.CertNo;
                        jkguest.Address = item.TuGest.Address;
                        jkguest.Roomid = item.TuOrder.RoomNo;
                        // A photo is copied only when present and non-empty.
                        if (item.TuGest.Photo != null && item.TuGest.Photo.Length > 0)
                        {
                            jkguest.Photo = item.TuGest.Photo;
                        }
                        // A missing check-in time gives an empty string here, because a null
                        // DateTime? formats as empty.
                        jkguest.Ltime = item.TuOrder.CheckInTime.ToString();
                        jkguest.Status = "I";
                        jkguest.Ok = "0";
                        BusinessFacade.JkGuestBusiness.SaveJkGuest(jkguest);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged with the interface name and never rethrown, so a
                // completed check-in is not reported as failed.
                log.Error(at.TypeName + "接口调用失败：", ex);
            }

        }

        /// <summary>
        /// 查询早餐券
        /// </summary>
        /// <param name="BreakfastVoucherModel"></param>
        /// <returns></returns>
        public List<TUBreakfastVoucher> SearchBreakfastVoucher(TUBreakfastVoucher BreakfastVoucherModel)
        {
            try
            {
                // The hotel code always comes from the session user, overriding any value the
                // caller set.
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                BreakfastVoucherModel.HotelCode = hotelCode;
                return BusinessFacade.UBreakfastVoucherBusiness.SearchBreakfastVoucher(BreakfastVoucherModel);
            }
            catch (Exception e)
            {
                // Rethrows as a plain Exception carrying only the message, so callers lose the
                // original exception type and stack.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 查询早餐券分页
        /// </summary>
        /// <param name="BreakfastVoucherModel"></param>
        /// <returns></returns>
        public Page<TUBreakfastVoucher> SearchBreakfastVoucherPage(TUBreakfastVoucher BreakfastVoucherModel, PageUtil page)
        {
            try
            {
                Page<TUBreakfastVoucher> aa = new Page<TUBreakfastVoucher>();
                string hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                BreakfastVoucherModel.HotelCode = hotelCode;
                // Runs the same query twice: once with the page for the rows, and once with a null
                // page, whose row count becomes the total.
                List<TUBreakfastVoucher> ListBreakfastVoucher = BusinessFacade.UBreakfastVoucherBusiness.SearchBreakfastVoucherPage(BreakfastVoucherModel, page);
                if (page != null)
                {
                    // With no page, the total count is never set and pageUtil is returned as null.
                    page.setTotalCount(BusinessFacade.UBreakfastVoucherBusiness.SearchBreakfastVoucherPage(BreakfastVoucherModel, null).Count);
                }
                aa.List = ListBreakfastVoucher;
                aa.pageUtil = page;
                return aa;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 删除早餐券
        /// </summary>
        /// <param name="BreakfastVoucherModel"></param>
        /// <returns></returns>
        public bool DeleteBreakfastVoucher(TUBreakfastVoucher BreakfastVoucherModel)
        {
            try
            {
                // The hotel code is forced to the session user's before the delete, so the delete
                // is scoped to the current hotel.
                BreakfastVoucherModel.HotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                return BusinessFacade.UBreakfastVoucherBusiness.DeleteBreakfastVoucher(BreakfastVoucherModel);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 修改早餐券
        /// </summary>
        /// <param name="BreakfastVoucherModel"></param>
        /// <returns></returns>
        public bool UpdateBreakfastVoucher(TUBreakfastVoucher BreakfastVoucherModel)
        {
            try
            {
                // The hotel code is forced to the session user's before the update, like the other
                // voucher methods.
                BreakfastVoucherModel.HotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                return BusinessFacade.UBreakfastVoucherBusiness.UpdateBreakfastVoucher(BreakfastVoucherModel);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 保存早餐券
        /// </summary>
        /// <param name="BreakfastVoucherModel"></param>
        /// <returns></returns>
        public bool SaveBreakfastVoucher(TUBreakfastVoucher BreakfastVoucherModel)
        {
            try
            {
                THShift shiftModel = new THShift();
                var hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                shiftModel.Hotelcode = hotelCode;
                shiftModel.Whether = 0;
                // The shift number comes from the first shift with Whether 0, the same lookup
                // check-in uses. With no such shift, the index throws and the error is rethrown
                // with its message only.
                List<THShift> shiftlist = BusinessFacade.HShiftBusiness.SearchHShift(shiftModel);
                BreakfastVoucherModel.ShifNo = shiftlist[0].No;
                BreakfastVoucherModel.HotelCode = hotelCode;
                return BusinessFacade.UBreakfastVoucherBusiness.SaveBreakfastVoucher(BreakfastVoucherModel);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

    }
}
