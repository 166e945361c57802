/*
 * Checks in one or more rooms for a hotel and returns a CheckInResponse that reports success or
 * the first error met. The flow first loads the hotel and its open shift, then validates the first
 * guest. It then picks a relation code that ties all orders of this call together. For group-type
 * check-ins it saves the team, and then runs each room through guest, room-state, order, relation
 * and log steps on a shared Checkin helper. After the loop it schedules auto charging and queues
 * an SMS for the first room, pushes notifications and starts background lock calls. Finally it
 * reports the third-party result and writes the third-party log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELREVIO.Server.Common;
using MELREVIO.Server.Models.Response;
using MELREVIO.Server.Models.User;
using System.Threading;
using MELREVIO.Server.Core.Common;
using System.Reflection;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Service.Common;
using System.ServiceModel;
using MELREVIO.Server.WebService;
using MELREVIO.Server.Service.AutoCharging;
using MELREVIO.Server.Service.Sms;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Service.MsgPush;
using static MsgPush.Contract.Enums;
using System.ServiceModel.Web;
using MELREVIO.Server.Service.Hotel;
using System.Net.Mail;
using System.Net.Mime;
using System.Linq.Expressions;
using System.ServiceModel.Channels;
using MELREVIO.Server.Models.Member;
using MELREVIO.Server.Service.Member.Impl;
using MELREVIO.Server.Service.Member;
using MELREVIO.Server.Service.Hotel.Impl;
using MELREVIO.Server.NewCommon;
using Constants = MELREVIO.Server.Common.Constants;
using Module = MsgPush.Contract.Enums.Module;

namespace MELREVIO.Server.Service.User.Impl
{
	public partial class UserService : BaseService, IUUserService, IURoomPriceService,IUMemberTypeService,IUOrderService,IUPayMethodService,
		IUCheckInLogService, IUMemberService, IUGuestService, IUTeamService, IUOrderRelaService, IUnitMediService, ICheckInService,
		IUReserveService,IUReserveRoomService,IUMaleModelService, IUProjectRelaService,IUMalePayService,  IUTogtherService,
		IUMedRakeBackService, IUHistoryOrderService, IUProtocolPriceService, ISetLinkService, IUBreakfastVoucherService, IUGuestsGoodsManagementService
	{
        public CheckInResponse SaveCheckInNew_Third(CheckIntype checkInType, TUReserve tuReserve, TUTeam tuTeam, List<TUReserveRoom> reserveRoomList, List<TUCheckIn> checkinlist, string hotelcode)
        {
            CheckInResponse response = new CheckInResponse();
            List<string> OrderNoList = new List<string>();
            string hotelCode = hotelcode;
            // Written into each order's InCreater and used as the sender of pushed messages; it is
            // a different value from inClassNo, which holds the shift number.
            string Inclassno = "自助机";
            List<TUOrder> listorder = new List<TUOrder>();
            THUser systemuser = null;
            // First() throws when no hotel matches the code, so an unknown hotel code raises an
            // exception instead of returning a failed response.
            var thhotel0 = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).First();
            // An empty QlyHotelCode turns off the PMS queue step, relation/order calls receive it
            // as is, and lock calls on background threads are skipped.
            string _qlycode = thhotel0.QlyHotelCode;
            string hotelname = thhotel0.Name;
            var sh = new THShift() { Hotelcode = hotelCode, Whether = 0, };
            // Whether = 0 selects the shifts searched for; the first result supplies the shift
            // number stamped on every order, and an empty list makes shifts[0] throw.
            var shifts = BusinessDataAccessFacade.BusinessFacade.HShiftBusiness.SearchHShift(sh);

            string relaCode = string.Empty;//订单关系
            string inClassNo = shifts[0].No;//更新房态的班次

            Checkin checkin = new Checkin(BusinessDataAccessFacade);
            // The hotel and shift lookups above already ran, so an empty list is only rejected
            // after those queries.
            if (checkinlist.Count() == 0)
            {
                response.IsSuccess = false;
                response.Result = Constants.RZTNOCOUNT;
                return response;
            }
            // Only the first guest is checked here; the other guests are checked one by one by
            // OperationGuest inside the loop.
            string effective = checkin.GetEffective(checkinlist[0].TuGest);
            if (!Constants.SUCCESS.Equals(effective))
            {
                response.IsSuccess = false;
                response.Result = effective;
                return response;
            }
            // Reservation-based types reuse the reservation order number as the relation code, so
            // team, relation rows and response all share it; other types get a new DDGX serial
            // number.
            if (checkInType == CheckIntype.ReserveToPoint
               || CheckIntype.CheckingThr == checkInType)//预订转店 ||第三方通知预订
            {
                relaCode = tuReserve.OrderNo;//订单关系  订单号
            }
            else
            {
                relaCode = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo(Core.Common.Constants.DDGX);
            }
            checkin.GetSameControl(checkinlist[0].TuGest, hotelCode);
            // The business type derived from the check-in type is passed to SaveCheckIn for every
            // room's business log.
            string busines = checkin.Getbusiness(checkInType);

            var firstCheckIn = checkinlist[0];

            // Holds the first check-in's order; its MarketType and Channel fill the team, and it
            // is later handed to the breakfast and SMS steps.
            var successQueuemodel = checkinlist[0].TuOrder;

            // These two types need a team; a missing name or payment template throws instead of
            // returning a failed response.
            if (checkInType == CheckIntype.CheckingThr || CheckIntype.FastCheckingIn == checkInType)//第三方或快速入住创建团队信息
            {
                if (string.IsNullOrEmpty(tuTeam.TeamName))
                {
                    throw new Exception("团名不能为空!");
                }
                if (string.IsNullOrEmpty(tuTeam.MaleCode))
                {
                    throw new Exception("公付模板不能为空!");
                }
                else
                {
                    tuTeam.InTime = DateTime.Now;
                    tuTeam.RelaCode = relaCode;
                    tuTeam.IsGroup = 1;
                    tuTeam.State = "2";//3、离店时 2、入住 1、预定
                    tuTeam.MarketType = successQueuemodel.MarketType;
                    tuTeam.Channel = successQueuemodel.Channel;
                    tuTeam.Hotelcode = hotelCode;

                    // The team is looked up by relation code and hotel: an existing row is
                    // updated, otherwise a new one is saved, so a repeated call with the same
                    // reservation does not add a second team.
                    var exissUTeam = BusinessDataAccessFacade.BusinessFacade.UTeamBusiness.SearchUTeam(new TUTeam { RelaCode = relaCode, Hotelcode = hotelCode });
                    bool issct = false;
                    if (exissUTeam.Count() > 0)
                    {
                        issct = BusinessDataAccessFacade.BusinessFacade.UTeamBusiness.UpdateUTeam(tuTeam);
                    }
                    else
                    {
                        issct = BusinessDataAccessFacade.BusinessFacade.UTeamBusiness.SaveUTeam(tuTeam);
                    }
                    if (!issct)
                    {
                        response.IsSuccess = false;
                        response.Result = "保存团队数据失败！";
                        return response;
                    }
                }
            }

            // Every step in this loop returns at the first failure; nothing in this method undoes
            // what earlier rooms, or earlier steps for this room, already wrote.
            foreach (TUCheckIn item in checkinlist)
            {
                string _eff = string.Empty;
                // A guest with Sex 0 is stored with Sex 2 before the archive is written.
                if (item.TuGest.Sex == 0)//  入住界面客人扫描默认自动处理   第三方默认男
                {
                    item.TuGest.Sex = 2;
                }
                _eff = checkin.OperationGuest(item.TuGest);
                if (!_eff.Equals(Constants.SUCCESS))
                {
                    response.IsSuccess = false;
                    response.Result = "操作客人档案出错:" + _eff;
                    return response;
                }
                item.TuOrder.Hotelcode = hotelCode;
                // GetRoomStates returns an empty string when the room may be used; any other text
                // is returned as the error.
                string err = checkin.GetRoomStates(item);
                if (!string.IsNullOrEmpty(err))
                {
                    response.IsSuccess = false;
                    response.Result = err;
                    return response;
                }
                string _error = string.Empty;
                if (string.IsNullOrEmpty(item.TrRoom.RoomCode))
                {
                    response.IsSuccess = false;
                    response.Result = item.TrRoom.RoomNo + "!房间代码不能为空";
                    return response;
                }
                string RoomStateCode = string.Empty;
                // SetRoomSates reports the new room state code through the out parameter, which is
                // copied onto the room only when it returns SUCCESS.
                _error = checkin.SetRoomSates(item, out RoomStateCode);
                if (_error.Equals(Constants.SUCCESS))
                {
                    item.TrRoom.RoomStateCode = RoomStateCode;

                    string _eerr = checkin.OperationPrecess(item, hotelname);
                    if (!Constants.SUCCESS.Equals(_eerr))
                    {
                        response.IsSuccess = false;
                        response.Result = "客控数据操作失败:" + _eerr;
                        return response;
                    }

                    if (checkInType == CheckIntype.ReserveToPoint
                        || CheckIntype.CheckingThr == checkInType)//预定转店、Pms预约离散
                    {
                        #region   Pms预约离散
                        // The PMS queue entry is written only when the hotel has a QlyHotelCode
                        // and the reservation has both a source and a type; it is inserted only
                        // when both equal "6".
                        if (!string.IsNullOrEmpty(_qlycode) && tuReserve != null && !string.IsNullOrEmpty(tuReserve.OrderSource)
                            && (!string.IsNullOrEmpty(tuReserve.OrderType)))
                        {
                            THXmlUpdown modeldown = new THXmlUpdown
                            {
                                Hotelcode = hotelCode,
                                QlyHotelcode = _qlycode
                            };
                            if (tuReserve.OrderSource.Equals("6") && tuReserve.OrderType.Equals("6"))//PMS 预约订单 入住插入离散队列
                            {
                                SaveHXmlUpdown(modeldown, Models.Hotel.Bussinesstype.BusinessType.CheckIn, "3", string.Empty, tuReserve.OrderNo, tuReserve.ThirdOrderNo,string.Empty);
                            }
                        }

                        #endregion

                        // Takes the order number and remark from the reserve room with the same
                        // room code; if several match, the last one wins; if none match, the order
                        // keeps whatever OrderNo it came with and the empty check below catches a
                        // missing one.
                        foreach (var reserveRoom in reserveRoomList)
                        {
                            if (reserveRoom.RoomCode == item.TrRoom.RoomCode)
                            {
                                item.TuOrder.OrderNo = reserveRoom.OrderNo;
                                item.TuOrder.Remark = reserveRoom.Remark;
                            }
                        }

                        tuReserve.Hotelcode = hotelCode;
                        // Moves the reservation into the in-house state for this room and then
                        // turns the pre-authorisation into a voucher, in that order, both with the
                        // shift number and the creator label.
                        string _res = checkin.ReserveVationToDespoint(checkInType, tuReserve, item, inClassNo, Inclassno);
                        if (!_res.Equals(Constants.SUCCESS))
                        {
                            response.IsSuccess = false;
                            response.Result = _res;
                            return response;
                        }

                        string _inmessage = checkin.preauthorTovoucher(checkInType, tuReserve, item, inClassNo, Inclassno);
                        if (!_inmessage.Equals(Constants.SUCCESS))
                        {
                            response.IsSuccess = false;
                            response.Result = _inmessage;
                            return response;
                        }

                        item.TuOrder.CheckInTime = DateTime.Now;
                    }
                    else
                    {
                        item.TuOrder.CheckInTime = DateTime.Now;
                        // Walk-in style check-ins get a fresh UDDH serial as the order number.
                        item.TuOrder.OrderNo = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo(Core.Common.Constants.UDDH);
                    }

                    // The response time is overwritten on every pass, so with three rooms it ends
                    // up holding the third room's check-in time.
                    response.CheckinTime = item.TuOrder.CheckInTime;

                    if (string.IsNullOrEmpty(item.TuOrder.OrderNo))
                    {
                        response.IsSuccess = false;
                        response.Result = Constants.GETRESERVEERROR;
                        return response;
                    }
                    // Room and guest data are copied onto the order before OperationOrder so the
                    // saved order carries the room, guest identity and shift.
                    item.TuOrder.Hotelcode = hotelCode;
                    item.TuOrder.RoomCode = item.TrRoom.RoomCode;
                    item.TuOrder.Name = item.TuGest.Name;
                    item.TuOrder.CredNo = item.TuGest.CertNo;
                    item.TuOrder.RoomCode = item.TrRoom.RoomCode;
                    item.TuOrder.ArchivesNo = item.TuGest.ArchivesNo;
                    item.TuOrder.RoomNo = item.TrRoom.RoomNo;
                    item.TuOrder.RoomTypeCode = item.TrRoom.RoomTypeCode;
                    item.TuOrder.InClassNo = inClassNo;
                    item.TuOrder.InCreater = Inclassno;
                    item.TuOrder.CredTypeCode = item.TuGest.CertType;
                    string _err = checkin.OperationOrder(item.TuOrder, tuReserve, _qlycode);
                    response.CheckinTime = item.TuOrder.CheckInTime;
                    if (!Constants.SUCCESS.Equals(_err))
                    {
                        response.IsSuccess = false;
                        response.Result = _err;
                        return response;
                    }

                    var model = new TUOrderRela();
                    model.Hotelcode = hotelCode;
                    model.RelaCode = relaCode;
                    // Each order is linked to the shared relation code; the full check-in list is
                    // passed in as well.
                    string str = checkin.OperatioinRelaorder(model, checkInType, _qlycode, item.TuOrder, checkinlist);
                    if (!Constants.SUCCESS.Equals(str))
                    {
                        response.IsSuccess = false;
                        response.Result = "操作订单关系失败" + str;
                        return response;
                    }
                    // systemuser is null here and is passed the same way to the activity and
                    // third-party log calls.
                    bool issuuce = SaveCheckIn(item.TuOrder, item, busines,string.Empty,systemuser);

                    if (!issuuce)
                    {
                        response.IsSuccess = false;
                        response.Result = "插入营业日志失败";
                        return response;
                    }
                    // An activity price log is written only for orders with IsHandPrice 2 that
                    // carry an activity code.
                    if (item.TuOrder.IsHandPrice == 2 && item.TuOrder.ActivityCode != null)
                    {
                        string roompricebusinessstr = Logtype.GetBusinesstype("房价活动日志", "入住");
                        bool isaction = SaveEventRoomLog(item.TuOrder, item, roompricebusinessstr, string.Empty,systemuser);
                        if (!isaction)
                        {
                            response.IsSuccess = false;
                            response.Result = "插入房价活动日志失败";
                            return response;
                        }
                    }

                    if (CheckIntype.ReserveToPoint.Equals(checkInType) || CheckIntype.CheckingThr.Equals(checkInType))//预定转店、第三方预定离散
                    {
                        #region
                        #region   更新预定房状态
                        // For reservation-based types the matching reserve room row is marked as
                        // used once its order exists.
                        string _roommessage = checkin.UpdateReserveRoom(item.TrRoom, reserveRoomList, _qlycode);
                        if (!Constants.SUCCESS.Equals(_roommessage))
                        {
                            response.IsSuccess = false;
                            response.Result = _roommessage;
                            return response;
                        }
                        #endregion
                        #endregion
                    }
                    #region  操作同住客人

                    if (item.Tutogethers != null && item.Tutogethers.Count > 0)
                    {
                        foreach (TUGuest teg in item.Tutogethers)
                        {
                            // A null entry ends the companion loop, so companions listed after it
                            // are not saved.
                            if (teg == null)
                                break;

                            string messaage = checkin.OperationGuest(teg);
                            if (!Constants.SUCCESS.Equals(messaage))
                            {
                                response.IsSuccess = false;
                                response.Result = "操作同来宾客时出错:" + messaage;
                                return response;
                            }
                            // Each companion is first saved as a guest archive and then linked to
                            // this room's order.
                            string together = checkin.OperationTogetherByOrder(item, teg);
                            if (!Constants.SUCCESS.Equals(together))
                            {
                                response.IsSuccess = false;
                                response.Result = "操作同来宾客时出错:" + together;
                                return response;
                            }
                        }
                    }
                    #endregion
                }
                else
                {
                    response.IsSuccess = false;
                    response.Result = item.TrRoom.RoomNo + "!房态更新失败";
                    return response;
                }
                // Breakfast vouchers are handled with the first order as the shared model; the
                // result of this call is not checked.
                checkin.OperaBreakfast(item, successQueuemodel, Inclassno, inClassNo);

                // Only rooms that reached this point are collected, so the lists hold one entry
                // per room checked in.
                OrderNoList.Add(item.TuOrder.OrderNo);
                listorder.Add(item.TuOrder);
            }

            #region//插入自动计费
            // Auto-charging jobs are added only after every room succeeded; a failure here throws
            // with the message instead of returning the response.
            try
            {
                IAutoChargingService icheckInserver = SpringContextHolder<IAutoChargingService>.GetObject("AutoChargingService");
                foreach (TUCheckIn item in checkinlist)
                {
                    icheckInserver.CheckInAddJob(item.TuOrder.OrderNo, item.TuOrder.Hotelcode);
                }
            }
            catch (Exception ex)
            {
                response.IsSuccess = false;
                response.Result = "插入自动计费任务异常:" + ex.Message;
                throw new Exception(response.Result);
            }
            #endregion

            #region 插入短信操作。
            // A single check-in SMS is queued for the whole call, built from the first room and
            // first guest.
            successQueuemodel.RoomCode = firstCheckIn.TrRoom.RoomCode;
            ICreateQueueServcie smsserver = SpringContextHolder<ICreateQueueServcie>.GetObject("CreateSmsQueue");
            smsserver.CreateGuestCheckInQueue(successQueuemodel, firstCheckIn.TuGest);

            #endregion

            #region 操作团队主订单
            // For fast and third-party check-ins the main order of the relation group is set once
            // all orders exist.
            if (CheckIntype.FastCheckingIn.Equals(checkInType) || CheckIntype.CheckingThr.Equals(checkInType))//快速入住或第三方预约离散 创建团队
            {
                string messssage = checkin.OperationRelaMain(new TUOrderRela { Hotelcode = hotelCode, RelaCode = relaCode }, _qlycode);
                if (!Constants.SUCCESS.Equals(messssage))
                {
                    response.IsSuccess = false;
                    response.Result = messssage;
                    return response;
                }
            }
            #endregion

            #region  判断是否是大屏房态
            // The returned flag decides whether a room-occupied push is sent to the house module
            // for each room.
            var issuct = SpringContextHolder<ISysConstantService>.GetObject("HotelService").HouseTx();

            //记录选房
            SessionEx.AddRoomListToSeeion(checkinlist.Where(cc=>cc.TuOrder.Remark!= "ZHIZHUJI").Select(cc => cc.TrRoom.RoomCode).ToList());

            // Runs once per room after all rooms are saved, so failures in these pushes and lock
            // calls do not change the response.
            foreach (var roomItem in checkinlist)
            {
                ThreadStart MethodAction = null;

                if (issuct)
                {
                    ChannelManager.Instance.PushNotificationMsg(roomItem.TrRoom.RoomNo + "号房间已入住", MsgType.states, new List<Module> { Module.house }, Inclassno, hotelCode, "无动作");
                }
                //推送入住成功房间号到ws
                if (!string.IsNullOrWhiteSpace(roomItem.TuGest.Mobile) && !string.IsNullOrWhiteSpace(roomItem.TrRoom.RoomNo) && !string.IsNullOrWhiteSpace(_qlycode))
                {
                    bool isonlockuserent = true;
                    var hotelmodel = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom { RoomCode = roomItem.TrRoom.RoomCode, HotelCode = hotelCode }).FirstOrDefault();
                    if (hotelmodel != null)
                    {
                        isonlockuserent = "wulian".Equals(hotelmodel.LockParametert);
                        if (isonlockuserent)
                        {

                            if (MethodAction == null)
                            {
                                // The lambda captures roomItem, _qlycode and the times; it runs on
                                // its own named thread, and the method returns without waiting for
                                // it.
                                MethodAction = new ThreadStart(() =>
                                {
                                    try
                                    {
                                        MelrevioServiceClient CommService = new MelrevioServiceClient();
                                        // Both times are sent as "yyyy-MM-dd HH:mm:ss"; a result
                                        // of "0" counts as success, any other code is logged with
                                        // the data posted. A null DueCheckOutTime throws in Value
                                        // and is caught by the catch below.
                                        string result = CommService.reservationsRoom(roomItem.TuGest.Mobile, roomItem.TrRoom.RoomNo, _qlycode, roomItem.TuOrder.CheckInTime.Value.ToString("yyyy-MM-dd HH:mm:ss"),
                                            roomItem.TuOrder.DueCheckOutTime.Value.ToString("yyyy-MM-dd HH:mm:ss"));
                                        if (!"0".Equals(result))
                                        {
                                            log.Error(string.Format("物联入住失败：ResultCode:{0},PostData:{1},{2},{3},{4},{5}", result, roomItem.TuGest.Mobile, roomItem.TrRoom.RoomNo, _qlycode,
                    roomItem.TuOrder.CheckInTime.Value.ToString("yyyy-MM-dd HH:mm:ss"), roomItem.TuOrder.DueCheckOutTime.Value.ToString("yyyy-MM-dd HH:mm:ss")));
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        log.Error("物联入住接口调用失败：", ex);
                                    }
                                });
                            }

                            Thread checkInThread = new Thread(MethodAction);
                            checkInThread.Name= "物联入住";
                            checkInThread.Start();
                        }
                    }
                }

                //推送入住成功房间客人到tv_ws
                checkin.OperaTvSystemRoom(roomItem, tuTeam);
            }

            #endregion


            // Success is set before the third-party steps below, which only fill the Third fields
            // and append to ThridResult; they never reset IsSuccess.
            response.IsSuccess = true;
            response.RelaCode = relaCode;
            response.OrderNoList = OrderNoList;
            response.Result = "入住成功";

            #region 操作执直机
            // The third-party operation receives every order of this call, the reservation and the
            // first guest, and its three result fields are copied onto the response.
            if (checkinlist.Count == 1 && (CheckIntype.ReserveToPoint.Equals(checkInType) || CheckIntype.CheckingThr.Equals(checkInType)))//预转离散第三方需要操作执直机
            {
                CheckInResponse _response = checkin.OptraterThird(listorder, tuReserve, checkinlist[0].TuGest);
                response.ThirdIsSuceess = _response.ThirdIsSuceess;
                response.ThridResult = _response.ThridResult;
                response.ThirdRemark = _response.ThirdRemark;
            }
            else
            {
                CheckInResponse _response = checkin.OptraterThird(listorder, tuReserve, checkinlist[0].TuGest);
                response.ThirdIsSuceess = _response.ThirdIsSuceess;
                response.ThridResult = _response.ThridResult;
                response.ThirdRemark = _response.ThirdRemark;
            }
            #endregion

            #region 写入第三方日志

            // The log is written after the response is filled so it can include the outcome; a
            // non-SUCCESS text is appended to ThridResult rather than failing the call.
            string _third = WriteThirdLog(tuReserve, systemuser, checkinlist[0], response);

            if (!Constants.SUCCESS.Equals(_third))
            {
                response.ThridResult += _third;
            }
            #endregion

            // Room registration uses only the first check-in, while the police-type save receives
            // the whole list.
            checkin.OperaRegisterRoom(checkinlist[0], hotelname);
            ApiPoliceTypeSave(checkinlist);

            return response;
        }
   }
}
