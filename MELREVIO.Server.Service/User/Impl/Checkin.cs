/*
 * Runs the individual steps of a hotel check-in: checking guest data, saving guest history,
 * companion, order and order-relation records, checking and changing room state, moving
 * reservation deposits into check-in accounts, issuing breakfast vouchers, and notifying outside
 * systems such as room control, a registration pad and a TV system. Every step is a separate
 * public or internal method that a caller runs in turn, and all of them reach storage through the
 * injected BusinessDataAccessFacade or services fetched from SpringContextHolder. Later steps rely
 * on values earlier ones fill in. OperationOrder rejects an order with no ArchivesNo, and
 * OperationGuest writes that number onto the guest object, so the caller must run the guest step
 * and copy the number across first. Most steps turn any failure into a new Exception whose message
 * starts with a Chinese description of the step. OperaRegisterRoom and OperaTvSystemRoom only log
 * failures, so a failed notification never stops a check-in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELREVIO.Server.Common;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Business;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Models.User;
using log4net;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Response;
using MELREVIO.Server.NewModel.ZhongHui;
using MELREVIO.Server.Service.Hotel;
using System.IO;
using System.Data;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Service.Room;
using Constants = MELREVIO.Server.Common.Constants;


using MELREVIO.Server.NewModel.RegisterApi;
using MELREVIO.Server.NewModel.TvSystemApi;
namespace MELREVIO.Server.Service.User.Impl
{
    /// <summary>
    /// Holds no per-check-in data apart from _ysq, so everything a step needs is passed in its
    /// arguments or read back from storage.
    /// </summary>
    public class Checkin : BaseService
    {
        /// <summary>
        /// Used only by UpdateReserveRoom, OperaRegisterRoom and OperaTvSystemRoom; the trace lines
        /// in UpdateReserveRoom are written at error level too.
        /// </summary>
        private readonly ILog log = LogManager.GetLogger(typeof(Checkin));
        /// <summary>
        /// Set once in the constructor; every record search and save in this class goes through its
        /// BusinessFacade property.
        /// </summary>
        public BusinessDataAccessFacade _bases;
        /// <summary>
        /// Written by ReserveVationToDespoint with the pre-authorization total when the reservation
        /// comes from source "2", "3" or "4". It keeps its value between calls on the same
        /// instance.
        /// </summary>
        public float _ysq;
       
        public Checkin(BusinessDataAccessFacade bases)
        {
            this._bases = bases;
        }
        /// <summary>
        /// 获取客户类型
        /// </summary>
        /// <param name="checkInType"></param>
        /// <returns></returns>
        public string Getbusiness(CheckIntype checkInType)
        {
            // Any type not matched below returns an empty string. The three groups of types do not
            // overlap, so the separate if statements need no else and their order does not matter.
            // For example, Team_first gives "Y2-1" and Team gives "Y2-0".
            string bussiness = String.Empty;
        //散客 2  团队 1   其中首单为独立结算
        if (CheckIntype.Ind.Equals(checkInType) || CheckIntype.XFDJ.Equals(checkInType))
            {
                bussiness = "Y2-2";
            }
            if (CheckIntype.Team.Equals(checkInType))
            {
                bussiness = "Y2-0";
            }
            if (CheckIntype.Team_first.Equals(checkInType) || CheckIntype.IndUniteFirst.Equals(checkInType) || CheckIntype.GRXF.Equals(checkInType) || CheckIntype.DJDY.Equals(checkInType))
            {
                bussiness = "Y2-1";

            }
            return bussiness;
        }
        /// <summary>
        /// 客人数据校验   名字、身份证号和性别不能为空
        /// </summary>
        /// <param name="TuGest"></param>
        /// <returns></returns>
        
        public string GetEffective(TUGuest TuGest)
        {
            string returnstr = Constants.SUCCESS;
            // Stops at the first failure: a guest with both name and certificate number blank gets
            // the name message, not the certificate one.
            if (string.IsNullOrWhiteSpace(TuGest.Name))
                return Constants.GUESTNAMENOTNULL;
            if (string.IsNullOrWhiteSpace(TuGest.CertNo))
                return Constants.GUESTCERTIDNOTNULL;
            // Sex is tested through its string form, so a value that prints as blank or whitespace
            // fails the check.
            if (string.IsNullOrWhiteSpace((TuGest.Sex).ToString()))
                return "性别不能为空";
            
            // Callers must compare the result with Constants.SUCCESS, because failures come back
            // as message strings and not as exceptions.
            return returnstr;

        }
        /// <summary>
        /// 判断是否有重入同行人的情况，同行晚离只能住一间房
        /// </summary>
        /// <param name="tugest">入住客人</param>
        /// <param name="hotelcode">宾馆代码</param>
        public string GetSameControl(TUGuest tugest, string hotelcode)
        {
            // Returns an empty string when the guest may check in, not Constants.SUCCESS, so
            // callers test for an empty result and rely on the exception for refusal.
            try
            {
                ISysConstantService _sysservice = SpringContextHolder<ISysConstantService>.GetObject("HotelService");
                // First() throws when the hotel has no C_XZRZ constant, and that surfaces as the
                // message of the rethrown exception.
                string constvalue = _sysservice.SearchHSysConstants(new THSysConstant(){Code = "C_XZRZ",HotelCode = hotelcode}).First().FirstValue;
                // The one-room-per-certificate rule applies only when the constant's first value
                // is exactly "1"; any other value skips the order search.
                if (constvalue == "1")
                {
                    // Any stored order of this hotel with the same name and certificate number
                    // blocks the check-in, and the message reports the certificate number and room
                    // of the first match.
                    List<TUOrder> tuOrders = _bases.BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder() { Name = tugest.Name, CredNo = tugest.CertNo,Hotelcode = hotelcode });
                    if (tuOrders.Count()>0)
                        throw new Exception("同一证件只能住一间房:" + tuOrders.First().CredNo+"|已住"+tuOrders.First().RoomNo);
                }
            }
            catch (Exception ex)
            {
                // Rebuilds the exception from its message alone, so callers get a plain Exception
                // without the original type or stack.
                throw new Exception(ex.Message);
            }
            return string.Empty;
        }
        /// <summary>
        /// 操作订单关系  订单号  退房结退  上移操作
        /// </summary>
        /// <param name="tuOrderRelas"></param>
        /// <param name="u_cheitype"></param>
        /// <param name="u_qlycode"></param>
        /// <param name="tuorder"></param>
        /// <param name="checkinlist">入住单集合</param>
        /// <returns></returns>
        public string OperatioinRelaorder(TUOrderRela tuOrderRelas, CheckIntype u_cheitype, string u_qlycode, TUOrder tuorder, List<TUCheckIn> checkinlist)
        {
            try
            {
                // Builds the new relation row for this order. GroupMark starts as null (single
                // order), becomes "1" when two or more check-ins are made together, and "2" for
                // Team_first or IndUniteFirst, which overrides the earlier value.
                TUOrderRela tuorderrela = new TUOrderRela();
                tuorderrela.GroupMark = null;
                if (checkinlist.Count >= 2)
                {
                    tuorderrela.GroupMark = "1";
                }
                if (CheckIntype.Team_first.Equals(u_cheitype) || CheckIntype.IndUniteFirst.Equals(u_cheitype))
                {
                    tuorderrela.GroupMark = "2";

                }

                //如果是首单，则查询首单是否有，如果有，则更新首单关系;并添加入住单号
                if (CheckIntype.Ind.Equals(u_cheitype))
                {
                    //查询订单关系表
                    List<TUOrderRela> tuorderrelalist = _bases.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(tuOrderRelas);
                    if (tuorderrelalist.Count > 0)
                    {
                        // Only the first stored relation's mark decides the outcome. If it is null
                        // or "1", the new row gets "1" and every stored row still at null is
                        // raised to "1", so the whole group shares one mark. If it is "2", the
                        // mark chosen above stays.
                        if (tuorderrelalist.First().GroupMark == null || tuorderrelalist.First().GroupMark == "1")
                        {
                            tuorderrela.GroupMark = "1";
                            foreach (TUOrderRela tuorderele in tuorderrelalist)
                            {
                                if (tuorderele.GroupMark == null)
                                {
                                    bool isupdate = _bases.BusinessFacade.UOrderRelaBusiness.UpdateUOrderRela(new TUOrderRela() { Id = tuorderele.Id, GroupMark = "1" }, u_qlycode,tuorderrela.Hotelcode);
                                    // Stops on the first failed update. Rows updated before it
                                    // keep their new mark, and the new relation is not saved.
                                    if (!isupdate)
                                        throw new Exception("更新订单关系表失败");
                                }
                            }
                        }

                    }
                    else {
                        tuorderrela.GroupMark = null;
                    }
                }

                // Key fields come from the search template and the order. InvoicState "1" and
                // InState "3" are fixed for every relation saved here.
                tuorderrela.RelaCode = tuOrderRelas.RelaCode;
                tuorderrela.OrderNo = tuorder.OrderNo;
                tuorderrela.InvoicState = "1";
                tuorderrela.InState = "3";
                tuorderrela.CreateTime = System.DateTime.Now;
                tuorderrela.Hotelcode = tuOrderRelas.Hotelcode;
                _bases.BusinessFacade.UOrderRelaBusiness.SaveUOrderRela(tuorderrela, u_qlycode, tuorderrela.Hotelcode);
                return Constants.SUCCESS;
            }
            catch (Exception ex)
            {
                // Any failure, including a failed group-mark update, reaches the caller with this
                // prefix.
                throw new Exception("操作订单关系失败:" + ex.Message);
            }

        }
        /// <summary>
        /// 操作客史(先查询客史，如果查询出来为0则新增，如果不为0，则更新)
        /// 如果身份证为空，产生一个身份证
        /// </summary>
        /// <param name="TuGest"></param>
        /// <returns></returns>
        public string OperationGuest(TUGuest TuGest)
        {
            try
            {
                // Repeats the name and certificate checks from GetEffective but throws, so this
                // method can be called without that check.
                if (string.IsNullOrWhiteSpace(TuGest.Name))
                    throw new System.Exception(Constants.GUESTNAMENOTNULL);
                if (string.IsNullOrWhiteSpace(TuGest.CertNo))
                    throw new System.Exception(Constants.GUESTCERTIDNOTNULL);
                bool returnresutl = false;
                // A guest-history record is matched on both name and certificate number. The same
                // certificate under a different name counts as a new guest.
                List<TUGuest> tuguestlist = _bases.BusinessFacade.UGuestBusiness.SearchUGuest(new TUGuest() { Name = TuGest.Name, CertNo = TuGest.CertNo });
                if (!tuguestlist.Any())
                {
                    if (tuguestlist.Count <= 0)
                    {
                        // A new guest gets a fresh archive number from the UGUEST serial sequence.
                        // It is written onto the passed object, so the caller can copy it to the
                        // order afterwards.
                        TuGest.ArchivesNo = _bases.BusinessFacade.SerialNoBusiness.GetSerialNo(Core.Common.Constants.UGUEST);
                        TuGest.CreateTime = DateTime.Now;
                        // Without a logged-in user the creator is recorded as the self-service
                        // kiosk text; otherwise the current user's name is used.
                        if (Common.User.GetUser() == null) {
                            TuGest.Creater = "自助机入住";                        
                        }
                        else{
                            TuGest.Creater = Common.User.GetUser().Name;
                        }
                        // The saved record's id is the key for the photo blob, so the photo can
                        // only be stored after the guest row exists.
                        long flag = _bases.BusinessFacade.UGuestBusiness.SaveUGuest(TuGest);
                        IHotelService _StaffService = SpringContextHolder<IHotelService>.GetObject("HotelService");
                        returnresutl = _StaffService.SaveBlobFile("t_u_guest",flag,"宾客相片",TuGest.Photo);
                        // The reported result comes from the saved id through longtobool,
                        // replacing the photo-save result on the line before.
                        returnresutl = MELREVIO.Server.Core.Common.Utils.Utils.longtobool(flag); 
                    }
                }
                else
                {
                    // Taking ArchivesNo, Id and CreateTime from the stored record makes the update
                    // target that row and keeps its first creation time, while the other incoming
                    // fields overwrite it.
                    TuGest.ArchivesNo=tuguestlist[0].ArchivesNo;//入住的客人没有档案号 需要把客史里面的档案号带出来
                    TuGest.ArchivesNo = TuGest.ArchivesNo;
                    TuGest.Id = tuguestlist[0].Id;
                    TuGest.CreateTime = tuguestlist[0].CreateTime;
                    returnresutl = _bases.BusinessFacade.UGuestBusiness.UpdateUGuest(TuGest);//客史照片为空时 修改后的照片应该会被保存
                    long id=long.Parse(tuguestlist.First().Id.ToString());
                    //判断是否客史已经有照片了，如果有照片，就不在去进入系统照片
                    int count = _bases.BusinessFacade.HObjBlobBusiness.SearchHObjBlob(new THObjBlob(){ObjectId = id,TableName = "t_u_guest"}).Count();
                    if (count <= 0)//小于0表示进来的客户没有照片，那么久给保存照片
                    {
                        IHotelService _StaffService = SpringContextHolder<IHotelService>.GetObject("HotelService");
                        returnresutl = _StaffService.SaveBlobFile("t_u_guest", id, "宾客相片", TuGest.Photo);
                        // When a photo is saved, the result again comes from the id, replacing
                        // both the update result and the photo-save result.
                        returnresutl = MELREVIO.Server.Core.Common.Utils.Utils.longtobool(id); 
                    }
                }
                // With an existing photo the result is the UpdateUGuest outcome, so a failed
                // update returns Constants.INSERTGUESTF instead of throwing.
                return returnresutl ? Constants.SUCCESS : Constants.INSERTGUESTF;
            }
            catch (Exception ex)
            {
                 throw new Exception("操作客史失败:" + ex.Message);
            }
         
        }
        /// <summary>
        /// 操作同行人信息
        /// </summary>
        /// <param name="checkin">当前入住单（因为要带出房间信息订单信息）</param>
        /// <param name="tuTogether">带出客人档案号</param>
        /// <returns></returns>
        public string OperationTogetherByOrder(TUCheckIn checkin, TUGuest tuTogether)
        {
            try
            {
                // A companion is unique per order number and archive number. If a row for that
                // pair already exists nothing is saved, so repeated calls for the same guest and
                // order create no duplicates.
                List<TUTogether> findtogethers = _bases.BusinessFacade.UTogetherBusiness.SearchUTogetherNew(new TUTogetherNew() { OrderNo = checkin.TuOrder.OrderNo, ArchivesNo = tuTogether.ArchivesNo }).ToList<TUTogether>();
                // The room number and hotel code come from the current check-in, not the
                // companion, so the check-in's TuOrder and TrRoom must be set. A null one throws
                // and is reported with the companion failure prefix.
                var instogether = new TUTogetherNew();
                instogether.ArchivesNo = tuTogether.ArchivesNo;
                instogether.OrderNo = checkin.TuOrder.OrderNo;
                instogether.RoomNo = checkin.TrRoom.RoomNo;
                instogether.Remark = tuTogether.Remark;
                instogether.HotelCode = checkin.TuOrder.Hotelcode;
                instogether.CreateTime = System.DateTime.Now;
                if (!findtogethers.Any())
                {

                    bool isSaveSuc = _bases.BusinessFacade.UTogetherBusiness.SaveUTogether(instogether);
                    if (!isSaveSuc)
                        throw new System.Exception("保存同来宾客失败");
                }
                return Constants.SUCCESS;
            }
            catch (Exception ex)
            {
                throw new Exception("操作同来宾客失败:" + ex.Message);
            }
        }
        /// <summary>
        /// 操作订单(在生成新订单的同时，需要带入预订单，在生成入住单号之前，需要检验存在不存在的必填信息
        /// )
        /// </summary>
        /// <param name="tuOrder"></param>
        /// <returns></returns>
        public string OperationOrder(TUOrder tuOrder, TUReserve tuReserve, string u_qlycode)
        {
            try
            {
                string returnstr = string.Empty;
                string flag_leixing = string.Empty;
                // 字段校验是否为空
                if (string.IsNullOrEmpty(tuOrder.Hotelcode))
                {
                    throw new System.Exception("宾馆代码不能为空");
                }
                else if (string.IsNullOrEmpty(tuOrder.Name))
                {
                    // The name and certificate messages start with the room number so a multi-room
                    // check-in shows which room failed.
                    throw new System.Exception(tuOrder.RoomNo + "号房姓名不能为空");
                }
                else if (string.IsNullOrEmpty(tuOrder.CredNo))
                {
                    throw new System.Exception(tuOrder.RoomNo + "号房证件号不能为空");
                }
                else if (string.IsNullOrEmpty(tuOrder.RoomNo))
                {
                    throw new System.Exception("房间号不能为空");
                }
                else if (string.IsNullOrEmpty(tuOrder.RoomCode))
                {
                    throw new System.Exception("房间代码不能为空");
                }
                else if (string.IsNullOrEmpty(tuOrder.ArchivesNo))
                {
                    throw new System.Exception("姓名客人账号不能为空");
                }
                else if (tuOrder.CheckInTime == null)
                {
                    throw new System.Exception("入住时间不能为空");
                }
                else if (tuOrder.DueCheckOutTime == null)
                {
                    throw new System.Exception("预离时间时间不能为空");
                }
                else if (tuOrder.CredTypeCode == null)
                {
                    throw new System.Exception("证件类型代码不能为空");
                }
                else if (tuOrder.Standard == null)
                {
                    throw new System.Exception("入住标准代码不能为空");
                }
                else if (tuOrder.StandardType == null)
                {
                    throw new System.Exception("入住标准类型不能为空");
                }
                else if (tuOrder.Days == null)
                {
                    throw new System.Exception("入住天数不能为空");
                }
                else if (tuOrder.RoomTypeCode == null)
                {
                    throw new System.Exception("入住房型代码不能为空");
                }
                else
                {

                    // OrderType is held aside and cleared before saving, so a walk-in order is
                    // stored with a null type. The in-memory order gets its type back after the
                    // save.
                    flag_leixing = tuOrder.OrderType;
                    tuOrder.OrderType = null;
                    if(tuReserve!=null)//当如果订单有预订过来的话
                    {
                        // For credit-stay reservations (type "6") whose arrival date was
                        // yesterday, the check-in time is pinned to 23:59:59 of that arrival day.
                        // For example, a reservation arriving at 20:00 yesterday and checked in at
                        // 02:00 today is recorded as checked in at 23:59:59 yesterday.
                        if (tuReserve.OrderType == "6")//如果是信用住,则需要判断下如果是当天的信用住转入住,则需要把入住时间改成23点59分59秒
                        {
                            if (DateTime.Now.AddDays(-1).Date == tuReserve.InTime.Value.Date)
                            {
                                tuOrder.CheckInTime = tuReserve.InTime.Value.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
                            }
                        
                        }
                        // Third-party order number, source, type and limits are copied from the
                        // reservation. flag_leixing is updated, so after the save the in-memory
                        // order carries the reservation's type instead of its own.
                        tuOrder.ThirdOrderNo = tuReserve.ThirdOrderNo;
                        tuOrder.OrderSource = tuReserve.OrderSource;
                        tuOrder.OrderType = tuReserve.OrderType;
                        tuOrder.CreditLimit = tuReserve.CreditLimit;
                        tuOrder.RoomCreditLimit = tuReserve.RoomCreditLimit;
                        tuOrder.Gift_flash_limit = tuReserve.Gift_flash_limit;
                        flag_leixing = tuOrder.OrderType;
                    }
                    else//如果自己产生入离时间
                    {
                        // Without a reservation the check-in time passed in is replaced by the
                        // current time, even though the validation above required it to be set.
                        tuOrder.CheckInTime = DateTime.Now;
                    }

                    _bases.BusinessFacade.UOrderBusiness.SaveUOrder(tuOrder, u_qlycode, tuOrder.Hotelcode);
                    // Puts back either the caller's original type or the reservation's type,
                    // depending on the branch above.
                    tuOrder.OrderType = flag_leixing; 
                    returnstr = Constants.SUCCESS;
                }
                return returnstr;
            }
            catch (Exception ex)
            {
                throw new Exception("操作订单失败:" + ex.Message);
            }
        }
        /// <summary>
        /// 添加主单关系
        /// </summary>
        /// <param name="mainrela"></param>
        /// <param name="u_qlycode"></param>
        /// <returns></returns>
        public string OperationRelaMain(TUOrderRela mainrela, string u_qlycode)
        {
            try
            {
                //village沙盘用到主单关系列，保存团队主单关系
                List<TUOrderRela> list = _bases.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(new TUOrderRela() { Hotelcode = mainrela.Hotelcode, RelaCode = mainrela.RelaCode, OrderNo = mainrela.RelaCode, MainMark = "1" });
                if (list.Count <= 0)
                {
                    // Main relation rows always use GroupMark "2" and the same fixed invoice and
                    // state values as OperatioinRelaorder.
                    TUOrderRela tuOrderRela = new TUOrderRela { RelaCode = mainrela.RelaCode, GroupMark = "2", OrderNo = mainrela.RelaCode, InvoicState = "1", InState = "3", CreateTime = System.DateTime.Now, Hotelcode = mainrela.Hotelcode, MainMark = "1" };

                    bool isSaveSuc = _bases.BusinessFacade.UOrderRelaBusiness.SaveUOrderRela(tuOrderRela, u_qlycode, mainrela.Hotelcode);
                    if (!isSaveSuc)
                        throw new System.Exception("添加团队主单关系记录失败");
                }
                return Constants.SUCCESS;
            }
            catch (Exception ex)
            {

                // A failed save throws inside the try and so arrives with this text twice, once as
                // the prefix and once as the message.
                throw new Exception("添加团队主单关系记录失败:" + ex.Message);
            }
        }
        /// <summary>
        /// 查询房间状态是否为空脏房可开房
        /// </summary>
        /// <returns></returns>
        public string GetRoomStates(TUCheckIn checkin)
        {
            try
            {
                // This value only gets room numbers just before an exception is thrown, so a
                // successful call always returns an empty string.
                string errorroomnos = string.Empty;
                List<TRRoom> findroomlist = _bases.BusinessFacade.RRoomBusiness.SearchRRoom
                    (new TRRoom() { RoomCode = checkin.TrRoom.RoomCode, HotelCode = checkin.TuOrder.Hotelcode });
                // If no room matches the code and hotel, every check is skipped and the room is
                // treated as available.
                if (findroomlist.Count > 0)
                {
                    // The checks run in order: Constants.OC or Constants.OD first, then
                    // Constants.OO, then the lock flag. Each throws with "roomNo|" followed by its
                    // own constant text, so the first matching condition decides the message.
                    if (findroomlist[0].RoomStateCode.Equals(Constants.OC) || findroomlist[0].RoomStateCode.Equals(Constants.OD))
                    {
                        errorroomnos += findroomlist[0].RoomNo + "|";
                        throw new System.Exception(errorroomnos + Constants.RZTSOCOD);
                    }
                    else if (findroomlist[0].RoomStateCode.Equals(Constants.OO))
                    {
                        errorroomnos += findroomlist[0].RoomNo + "|";
                        throw new System.Exception(errorroomnos + Constants.OOTIP);

                    }
                    else if (findroomlist[0].LockRoom == 1)
                    {
                        errorroomnos += findroomlist[0].RoomNo + "|";
                        throw new System.Exception(errorroomnos + Constants.OSTIP);

                    }
                    else
                    {
                        //只有预订的房子报的错，跳出异常 目前无论单人开房还是多人开房都不会从这里判断。所以直接放出来写
                        string pricecontrolmessage = string.Empty;//报价控制提示
                        ////房间单个报价控制
                        if (checkin.TuOrder.StandardType != 1)
                        {
                            if (checkin.TuOrder.StandardType == 2)//钟点房
                            {
                                //查询当前酒店下有没有这个时租的价格，没有则提示
                                List<TRHourRoomPrice> prices = _bases.BusinessFacade.RHourRoomPriceBusiness.SearchRHourRoomPrice(new TRHourRoomPrice() { ZCode = checkin.TuOrder.Standard, RoomCode = findroomlist[0].RoomTypeCode, HotelCode = checkin.TuOrder.Hotelcode });
                                if (prices.Count <= 0)
                                {
                                    pricecontrolmessage += findroomlist[0].RoomNo + "|";//所有没有价格的房间号
                                }
                            }
                            if (checkin.TuOrder.StandardType == 3)//特殊房(暂时默认都是价格)
                            {
                                // The same check for type 3, using the special-room price plan
                                // keyed by PlanCode.
                                List<TRSpecialRoomPrice> prices = _bases.BusinessFacade.RSpecialRoomPriceBusiness.SearchRSpecialRoomPrice(new TRSpecialRoomPrice() { PlanCode = checkin.TuOrder.Standard, RoomCode = findroomlist[0].RoomTypeCode, HotelCode = checkin.TuOrder.Hotelcode });
                                if (prices.Count <= 0)
                                {
                                    pricecontrolmessage += findroomlist[0].RoomNo + "|";//所有没有价格的房间号
                                }
                            }
                        }
                        // The exception text does not include the collected room number; it only
                        // says the standard has no price for the room type.
                        if (!String.IsNullOrWhiteSpace(pricecontrolmessage))
                            throw new System.Exception("当前入住标准未设置对应房型的价格，请到后台设置");

                    }

                }
                return errorroomnos;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 更新房间状态
        /// 变更为： 无行李房变成入住房 有行李的脏房变成 入住房 无行李脏房变成入住房
        /// </summary>
        /// <param name="TrRoom"></param>
        public string SetRoomSates(TUCheckIn checkin, out string newroomstatecode)
        {
            // The out parameter is assigned before the try because C# requires it on every return
            // path; callers get an empty string when the room state is left unchanged.
            newroomstatecode = string.Empty;
            try
            {
                string returnstr = string.Empty;
                IRRoomService _IRRoomService = SpringContextHolder<IRRoomService>.GetObject("RoomService");
                //查当前房间
                TRRoom currentroom = _bases.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom() { RoomCode = checkin.TrRoom.RoomCode, HotelCode = checkin.TuOrder.Hotelcode })
                    .FirstOrDefault();
                // Only Constants.VC and Constants.VD rooms are changed. A room in any other state
                // keeps its state and the method returns an empty string.
                if (currentroom.RoomStateCode == Constants.VC) //如果房间状态是无行李房
                {
                    // The state is changed on the loaded room and saved through MakeCleanRoom with
                    // "System" as the operator.
                    currentroom.RoomStateCode = Constants.OC;
                    returnstr = _IRRoomService.MakeCleanRoom(currentroom, "System");
                }
                else if (currentroom.RoomStateCode == Constants.VD)//无行李脏房
                {
                    // This branch updates a new TRRoom built from the code, not the loaded one, so
                    // currentroom still holds Constants.VD afterwards.
                    returnstr = _IRRoomService.UpdateRRoom_code(new TRRoom() { RoomCode = checkin.TrRoom.RoomCode, RoomStateCode = Constants.OD ,HotelCode = checkin.TuOrder.Hotelcode });
                }
                // Reports the state held by currentroom: Constants.OC after the first branch, and
                // the unchanged loaded state in the other cases.
                newroomstatecode = currentroom.RoomStateCode;
                return returnstr;
            }
            catch (Exception ex)
            {
                throw new Exception("更新房间状态失败:" + ex.Message);
            }
        }
        /// <summary>
        /// 预订金转入住的时候如果有押金先放到总台押金账中
        /// </summary>
        /// <param name="type"></param>
        /// <param name="tuReserve"></param>
        /// <param name="checkin"></param>
        /// <param name="classno"></param>
        /// <param name="creater"></param>
        /// <returns></returns>
        public string ReserveVationToDespoint(CheckIntype type, TUReserve tuReserve, TUCheckIn checkin, string classno, string creater)
        {
            try
            {
                // Loads every account row of the reservation whose business type matches
                // "YW-JS-DJ", then splits it by exact type into cash, bank-card and
                // pre-authorization lists. Rows of other matching types are ignored.
                List<THAccounts> tHAccountsList = _bases.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts() { HotelCode = tuReserve.Hotelcode, No = tuReserve.OrderNo, BusinessTypeLike = "YW-JS-DJ" });
                //现金部分
                List<THAccounts> cashAccountsList = tHAccountsList.Where(p => p.BusinessType == "YW-JS-DJ-XJ").ToList();
                //银行卡
                List<THAccounts> bankAccountsList = tHAccountsList.Where(p => p.BusinessType == "YW-JS-DJ-YHK").ToList();
                //预授权
                List<THAccounts> preauthorAccountsList = tHAccountsList.Where(p => p.BusinessType == "YW-JS-DJ-YSQ").ToList();

                
                float cashAmount = 0;
                float bankAmount = 0;
                float ysqAmount = 0;
                // Totals each list as float, counting a row with no Money as zero. For example,
                // cash rows of 100, null and 50.5 give a cash total of 150.5.
                cashAccountsList.ForEach(x => cashAmount += x.Money.HasValue ? (float)x.Money : 0);
                bankAccountsList.ForEach(x => bankAmount += x.Money.HasValue ? (float)x.Money : 0);
                preauthorAccountsList.ForEach(x => ysqAmount += x.Money.HasValue ? (float)x.Money : 0);
               

                float reservevationamount = cashAmount + bankAmount + ysqAmount;
                // Nothing is written unless the three totals together are positive. Each kind is
                // then moved only if its own total is positive, so a negative or zero kind is left
                // on the reservation.
                if (reservevationamount > 0)
                {
                   
                    if (cashAmount>0)
                    {
                        //原预订单结清结余
                        THAccounts calcash2 = new THAccounts()
                        {
                            HotelCode = tuReserve.Hotelcode,
                            No = checkin.TuOrder.OrderNo,
                            RoomNo = _bases.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom() { HotelCode = tuReserve.Hotelcode, RoomCode = checkin.TrRoom.RoomCode }).FirstOrDefault().RoomNo,
                            BusinessType = "YW-JS-YJ-XJ",
                            BusinessDetail = "现金订金转入现金押金",
                            Money = Convert.ToSingle(Math.Round(Convert.ToSingle(cashAmount), 2)),
                            SerialNo = _bases.BusinessFacade.SerialNoBusiness.GetSerialNo("YJ"),
                            Num = 1,
                            ClassNo = classno,
                            Creater = creater,
                            PaymentMethod = "ZFFS-XJ",
                            RoomCode = checkin.TrRoom.RoomCode
                        };
                        THAccounts calcash2_minus = new THAccounts()
                        {
                            HotelCode = tuReserve.Hotelcode,
                            No = tuReserve.OrderNo,
                            RoomNo = _bases.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom() { HotelCode = tuReserve.Hotelcode, RoomCode = checkin.TrRoom.RoomCode }).FirstOrDefault().RoomNo,
                            BusinessType = "YW-JS-DJ-XJ",
                            BusinessDetail = "现金订金转出现金押金",
                            Money = 0 - Convert.ToSingle(Math.Round(Convert.ToSingle(cashAmount), 2)),
                            SerialNo = _bases.BusinessFacade.SerialNoBusiness.GetSerialNo("YJ"),
                            Num = 1,
                            ClassNo = classno,
                            Creater = creater,
                            PaymentMethod = "ZFFS-XJ",
                            RoomCode = checkin.TrRoom.RoomCode
                        };
                        // For IndUniteFirst the room is cleared on both rows and the positive row
                        // is moved to the reservation number, so both halves of the pair are
                        // written to the reservation with no room attached.
                        if (CheckIntype.IndUniteFirst.Equals(type))
                        { 
                            calcash2.RoomCode = null;
                            calcash2.RoomNo = null;
                            calcash2.No = tuReserve.OrderNo;
                            calcash2_minus.RoomNo = null;
                            calcash2_minus.RoomCode = null;
                        }
                        // The positive row is saved before its offset. Neither save's result is
                        // checked; a failure only shows up if the save throws.
                        _bases.BusinessFacade.HAccountsBusiness.SaveHAccounts(calcash2);//入账
                        _bases.BusinessFacade.HAccountsBusiness.SaveHAccounts(calcash2_minus);//平账
                    }
                    if (bankAmount > 0)
                    {
                        //原预订单结清结余
                        THAccounts calc2 = new THAccounts()
                        {
                            HotelCode = tuReserve.Hotelcode,
                            No = checkin.TuOrder.OrderNo,
                            RoomNo = _bases.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom() { HotelCode = tuReserve.Hotelcode, RoomCode = checkin.TrRoom.RoomCode }).FirstOrDefault().RoomNo,

                            BusinessType = "YW-JS-YJ-YHK",
                            BusinessDetail = "银行卡订金转入银行卡押金",
                            Money = Convert.ToSingle(Math.Round(Convert.ToSingle(bankAmount), 2)),
                            SerialNo = _bases.BusinessFacade.SerialNoBusiness.GetSerialNo("YJ"),
                            Num = 1,
                            ClassNo = classno,
                            Creater = creater,
                            PaymentMethod = "ZFFS-YHK",
                            RoomCode = checkin.TrRoom.RoomCode
                        };
                        THAccounts calc2_minus = new THAccounts()
                        {
                            HotelCode = tuReserve.Hotelcode,
                            No = tuReserve.OrderNo,
                            RoomNo = _bases.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom() { HotelCode = tuReserve.Hotelcode, RoomCode = checkin.TrRoom.RoomCode }).FirstOrDefault().RoomNo,
                            BusinessType = "YW-JS-DJ-YHK",
                            BusinessDetail = "银行卡订金转出银行卡押金",
                            Money = 0 - Convert.ToSingle(Math.Round(Convert.ToSingle(bankAmount), 2)),
                            SerialNo = _bases.BusinessFacade.SerialNoBusiness.GetSerialNo("YJ"),
                            Num = 1,
                            ClassNo = classno,
                            Creater = creater,
                            PaymentMethod = "ZFFS-YHK",
                            RoomCode = checkin.TrRoom.RoomCode
                        };
                        if (CheckIntype.IndUniteFirst.Equals(type))
                        {
                            calc2.RoomCode = null;
                            calc2.RoomNo = null;
                            calc2.No = tuReserve.OrderNo;
                            calc2_minus.RoomNo = null;
                            calc2_minus.RoomCode = null;
                        }
                        _bases.BusinessFacade.HAccountsBusiness.SaveHAccounts(calc2);
                        _bases.BusinessFacade.HAccountsBusiness.SaveHAccounts(calc2_minus);
                    }
                    if (ysqAmount > 0)
                    {

                        // Sources "2", "3" and "4" turn the pre-authorization into a charge on an
                        // outside party's account. All other sources take the voucher or deposit
                        // path below.
                        if (tuReserve.OrderSource == "4" || tuReserve.OrderSource == "2" || tuReserve.OrderSource == "3")
                        {
                            _ysq = ysqAmount;
                            string ysq_yj = string.Empty;
                            string ysq_zh = string.Empty;
                            string ysq_yj2 = string.Empty;
                            string ysq_huankuan = string.Empty;

                            // Only the text of the descriptions depends on the source; amounts and
                            // account types are the same for all three.
                            switch (tuReserve.OrderSource)
                            {
                                case "4":
                                    ysq_yj = "去哪儿直连预订金转入去哪儿直连挂账";
                                    ysq_yj2 = "去哪儿直连预订金转出去哪儿直连挂账";
                                    ysq_zh = "去哪儿直连挂账";
                                    ysq_huankuan = "去哪儿直连挂账";//暂时没有第三方代表业务，就用预授权代表
                                    break;
                                case "2":
                                    ysq_yj = "携程直连预订金转入携程直连挂账";
                                    ysq_yj2 = "携程直连预订金转出携程直连挂账";
                                    ysq_zh = "携程直连挂账";
                                    ysq_huankuan = "携程直连挂账";//暂时没有第三方代表业务，就用预授权代表
                                    break;
                                case "3":
                                    ysq_yj = "艺龙直连预订金转入艺龙直连挂账";
                                    ysq_yj2 = "艺龙直连预订金转出艺龙直连挂账";
                                    ysq_zh = "艺龙直连挂账";
                                    ysq_huankuan = "艺龙直连挂账";//暂时没有第三方代表业务，就用预授权代表
                                    break;
                            }
                            //一、产生 预授权入账单，成为新挂账，并产生第三方单位 账
                            
                            if (tuReserve.OrderType != "7")
                            {
                                // The outside party's account code comes from GetMedi, using the
                                // source, type and hotel. It is stamped on both the charge row and
                                // the unit-account row.
                                TUMedi tumedi = OTA.Instance.GetMedi(tuReserve.OrderSource, tuReserve.OrderType,tuReserve.Hotelcode);
                                THAccounts calc18 = new THAccounts()
                                {
                                    HotelCode = tuReserve.Hotelcode,
                                    No = checkin.TuOrder.OrderNo,
                                    RoomNo = _bases.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom() { HotelCode = tuReserve.Hotelcode, RoomCode = checkin.TrRoom.RoomCode }).FirstOrDefault().RoomNo,
                                    BusinessType = Constants.YYXM3,
                                    BusinessDetail = ysq_yj,
                                    Money = Convert.ToSingle(Math.Round(Convert.ToSingle(ysqAmount), 2)),
                                    Num = 1,
                                    ClassNo = classno,
                                    Creater = creater,
                                    PaymentMethod = Constants.ZFFS4,
                                    RoomCode = checkin.TrRoom.RoomCode,
                                    CustomAccNo = tumedi.MediCode,

                                };
                                // Unit-account row for the outside party, saved unsettled
                                // (IsSettle 0) with CustomType 3, and linked back to the charge
                                // row through Third.
                                THUnitAccount calc19 = new THUnitAccount()
                                {
                                    HotelCode = tuReserve.Hotelcode,
                                    CustomAcc = tumedi.MediCode,
                                    CustomType = 3,
                                    BusinessType = Constants.YYXM3,
                                    BusinessDetail = ysq_zh,
                                    OrderNo = checkin.TuOrder.OrderNo,
                                    Time = System.DateTime.Now,
                                    Money = Convert.ToSingle(Math.Round(Convert.ToSingle(ysqAmount), 2)),
                                    Creater = creater,
                                    ClassNo = classno,
                                    IsSettle = 0,
                                    Remark=ysq_huankuan,//账款备注信息 
                                    
                                };
                                THAccounts calc18_minus = new THAccounts()
                                {
                                    HotelCode = tuReserve.Hotelcode,
                                    No = tuReserve.OrderNo,
                                    RoomNo = _bases.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom() { HotelCode = tuReserve.Hotelcode, RoomCode = checkin.TrRoom.RoomCode }).FirstOrDefault().RoomNo,
                                    BusinessType = "YW-JS-DJ-YSQ",
                                    BusinessDetail = ysq_yj2,
                                    Money = 0 - Convert.ToSingle(Math.Round(Convert.ToSingle(ysqAmount), 2)),
                                    SerialNo = _bases.BusinessFacade.SerialNoBusiness.GetSerialNo("YJ"),
                                    Num = 1,
                                    ClassNo = classno,
                                    Creater = creater,
                                    PaymentMethod = "ZFFS-YSQ",
                                    RoomCode = checkin.TrRoom.RoomCode
                                };
                                if (CheckIntype.IndUniteFirst.Equals(type))
                                {
                                    calc18.RoomCode = null;
                                    calc18.RoomNo = null;
                                    calc18.No = tuReserve.OrderNo;
                                    calc18_minus.RoomNo = null;
                                    calc18_minus.RoomCode = null;
                                }
                                // Order matters here. The reservation offset is saved first, then
                                // the charge row through SaveHAccounts_id to get its id, and only
                                // then can the unit-account row store that id in Third.
                                _bases.BusinessFacade.HAccountsBusiness.SaveHAccounts(calc18_minus);

                                long third = _bases.BusinessFacade.HAccountsBusiness.SaveHAccounts_id(calc18);//入账

                                calc19.Third = third.ToString();//对应的去哪儿的账款流水
                                _bases.BusinessFacade.HUnitAccountBusiness.SaveHUnitAccount(calc19);

                                
                            }
                            
                        }
                        else
                        {
                            // Reloads the stored reservation so the flash limit comes from
                            // storage, not from the caller's object, then treats a missing limit
                            // as zero.
                            List<TUReserve> tureserves = _bases.BusinessFacade.UReserveBusiness.SearchUReserve(new TUReserve() { Hotelcode = tuReserve.Hotelcode, OrderNo = tuReserve.OrderNo });
                            if (tureserves.Count > 0)
                            { 
                                tuReserve.Gift_flash_limit = tureserves.First().Gift_flash_limit;
                            }
                            tuReserve.Gift_flash_limit = string.IsNullOrEmpty(tuReserve.Gift_flash_limit.ToString()) ? 0:tuReserve.Gift_flash_limit;
                            //如果不是现付的预授权转入住得时候，需要把当天闪住备注到流水里面
                            if (tuReserve.OrderType == "9" || (tuReserve.OrderType == "1" &&(float) tuReserve.Gift_flash_limit != 0) ||(tuReserve.OrderType == "7" && (float) tuReserve.Gift_flash_limit != 0))
                            {
                                //微网 立减 转入代金券
                            
                                //二、产生 消费账产生 代金券付款方式账款记录 代金券类型多就多张明细
                                THAccounts calc20 = new THAccounts()
                                {
                                    HotelCode = tuReserve.Hotelcode,
                                    No = checkin.TuOrder.OrderNo,
                                    RoomNo = _bases.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom() { HotelCode = tuReserve.Hotelcode, RoomCode = checkin.TrRoom.RoomCode }).FirstOrDefault().RoomNo,
                                    BusinessType = "YW-JS-DJJ",
                                    BusinessDetail = "微网立减房价转入代金券",
                                    Money = Convert.ToSingle(Math.Round(Convert.ToSingle(ysqAmount), 2)),
                                    Num = 1,
                                    ClassNo = classno,
                                    Creater = creater,
                                    PaymentMethod = "ZFFS-DJQ",
                                    RoomCode = checkin.TrRoom.RoomCode,
                                };
                                THAccounts calc20_minus = new THAccounts()
                                {
                                    HotelCode = tuReserve.Hotelcode,
                                    No = tuReserve.OrderNo,
                                    RoomNo = _bases.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom() { HotelCode = tuReserve.Hotelcode, RoomCode = checkin.TrRoom.RoomCode }).FirstOrDefault().RoomNo,
                                    BusinessType = "YW-JS-DJ-YSQ",
                                    BusinessDetail = "直连立减金额转出代金券",
                                    Money = 0 - Convert.ToSingle(Math.Round(Convert.ToSingle(ysqAmount), 2)),
                                    SerialNo = _bases.BusinessFacade.SerialNoBusiness.GetSerialNo("YJ"),
                                    Num = 1,
                                    ClassNo = classno,
                                    Creater = creater,
                                    PaymentMethod = "ZFFS-YSQ",
                                    RoomCode = checkin.TrRoom.RoomCode
                                };
                                // Unlike the other pairs, IndUniteFirst here only moves the
                                // voucher row to the reservation number and keeps its room fields.
                                if (CheckIntype.IndUniteFirst.Equals(type))
                                {
                                    calc20.No = tuReserve.OrderNo;
                                
                                }
                                _bases.BusinessFacade.HAccountsBusiness.SaveHAccounts(calc20);
                                _bases.BusinessFacade.HAccountsBusiness.SaveHAccounts(calc20_minus);
                            }
                            else
                            { 
                                //微网 预授权 转入方式账，为什么这个方式账很重要，因为退房发票这里需要的特么是方式账数据
                            
                                THAccounts calc9 = new THAccounts()
                                {
                                    HotelCode = tuReserve.Hotelcode,
                                    No = checkin.TuOrder.OrderNo,
                                    RoomNo = _bases.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom() { HotelCode = tuReserve.Hotelcode, RoomCode = checkin.TrRoom.RoomCode }).FirstOrDefault().RoomNo,
                                    BusinessType = "YW-JS-YJ-YSQ",
                                    BusinessDetail = "预授权订金转入预授权押金",
                                    Money = Convert.ToSingle(Math.Round(Convert.ToSingle(ysqAmount), 2)),
                                    SerialNo = _bases.BusinessFacade.SerialNoBusiness.GetSerialNo("YJ"),
                                    Num = 1,
                                    ClassNo = classno,
                                    Creater = creater,
                                    PaymentMethod = "ZFFS-YSQ",
                                    RoomCode = checkin.TrRoom.RoomCode,
                                };
                                THAccounts calc9_minus = new THAccounts()
                                {
                                    HotelCode = tuReserve.Hotelcode,
                                    No = tuReserve.OrderNo,
                                    RoomNo = _bases.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom() { HotelCode = tuReserve.Hotelcode, RoomCode = checkin.TrRoom.RoomCode }).FirstOrDefault().RoomNo,
                                    BusinessType = "YW-JS-DJ-YSQ",
                                    BusinessDetail = "预授权订金转出预授权押金",
                                    Money = 0 - Convert.ToSingle(Math.Round(Convert.ToSingle(ysqAmount), 2)),
                                    SerialNo = _bases.BusinessFacade.SerialNoBusiness.GetSerialNo("YJ"),
                                    Num = 1,
                                    ClassNo = classno,
                                    Creater = creater,
                                    PaymentMethod = "ZFFS-YSQ",
                                    RoomCode = checkin.TrRoom.RoomCode
                                };
                                if (CheckIntype.IndUniteFirst.Equals(type))
                                {
                                    calc9.RoomCode = null;
                                    calc9.RoomNo = null;
                                    calc9.No = tuReserve.OrderNo;
                                    calc9_minus.RoomNo = null;
                                    calc9_minus.RoomCode = null;
                                }
                                _bases.BusinessFacade.HAccountsBusiness.SaveHAccounts(calc9);
                                _bases.BusinessFacade.HAccountsBusiness.SaveHAccounts(calc9_minus);
                            }
                        }
                    } 


                }
                return Constants.SUCCESS;
            }
            catch (Exception ex)
            {
                // The inner exception is kept here, so callers can still reach the original error
                // through InnerException.
                throw new Exception("预订金转入住的时候出错:" + ex.Message, ex);
            }
        }
       
        /// <summary>
        /// 积分换房订单转入住的时候如果有押金先放到总台押金账中
        /// </summary>
        /// <param name="checkInType"></param>
        /// <param name="tuReserve"></param>
        /// <param name="checkin"></param>
        /// <param name="classno"></param>
        /// <param name="creater"></param>
        /// <returns></returns>
        internal string preauthorTovoucher(CheckIntype checkInType, TUReserve tuReserve, TUCheckIn checkin, string classno, string creater)
        {
            try
            {
                 // Sums the reservation's pre-authorization deposit rows, treating a row with no
                 // Money as zero. The amount is used without rounding, unlike in
                 // ReserveVationToDespoint.
                 List<THAccounts> tHAccountsList = _bases.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts() { HotelCode = tuReserve.Hotelcode, No = tuReserve.OrderNo, BusinessTypeLike = "YW-JS-YJ-YSQ" });

                float preauthorAmount = 0;
                tHAccountsList.ForEach(x => preauthorAmount += x.Money.HasValue ? (float)x.Money : 0);

                if (preauthorAmount > 0)
                {
                    //如果是积分换房转入住的话
                    if (tuReserve.OrderType == "8")
                    {
                        //原钟点房订单预授权结清结余转入代金券
                        THAccounts calc21 = new THAccounts()
                        {
                            HotelCode = tuReserve.Hotelcode,
                            No = checkin.TuOrder.OrderNo,
                            RoomNo = _bases.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom() { HotelCode = tuReserve.Hotelcode, RoomCode = checkin.TrRoom.RoomCode }).FirstOrDefault().RoomNo,
                            BusinessType = Constants.YYXM2,
                            BusinessDetail = "积分换房预授权转入代金券",
                            Money = preauthorAmount,
                            Num = 1,
                            ClassNo = classno,
                            Creater = creater,
                            PaymentMethod = "ZFFS-DJQ",
                            RoomCode = checkin.TrRoom.RoomCode
                        };
                        THAccounts calc21_minus = new THAccounts()
                        {
                            HotelCode = tuReserve.Hotelcode,
                            No = tuReserve.OrderNo,
                            RoomNo = _bases.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom() { HotelCode = tuReserve.Hotelcode, RoomCode = checkin.TrRoom.RoomCode }).FirstOrDefault().RoomNo,
                            BusinessType = "YW-JS-YJ-YSQ",
                            BusinessDetail = "积分换房预授权转出代金券",
                            Money = 0 - preauthorAmount,
                            SerialNo = _bases.BusinessFacade.SerialNoBusiness.GetSerialNo("YJ"),
                            Num = 1,
                            ClassNo = classno,
                            Creater = creater,
                            PaymentMethod = "ZFFS-YSQ",
                            RoomCode = checkin.TrRoom.RoomCode
                        };
                        // The offset is saved first. The id returned by SaveHAccounts_id for the
                        // voucher row is not used.
                        _bases.BusinessFacade.HAccountsBusiness.SaveHAccounts(calc21_minus);

                        _bases.BusinessFacade.HAccountsBusiness.SaveHAccounts_id(calc21);//入账
                       
                    }
                    

                }
                return Constants.SUCCESS;
            }
            catch (Exception ex)
            {
                // The message prefix is the same as in ReserveVationToDespoint, and the inner
                // exception is not kept.
                throw new Exception("预订金转入住的时候出错:" + ex.Message);
            }
        }
         
        /// <summary>
        /// 更新订单排房信息
        /// </summary>
        /// <param name="TrRoom"></param>
        public string UpdateReserveRoom(TRRoom TrRoom, List<TUReserveRoom> reserveRoomList, string u_qlycode)
        {
            try
            {
                TRRoom room = TrRoom;
                // Reading the first element before any check means an empty list throws here and
                // is reported as a failed reservation room update.
                log.Error("预订入住更新排房状态：房间代码:" + TrRoom.RoomCode + ",排房订单号:" + reserveRoomList[0].OrderNo + "更新前状态:" + reserveRoomList[0].State);
                // Only the reserved rows for the room being checked in count; if none match,
                // nothing is updated and Constants.SUCCESS is returned.
                List<TUReserveRoom> rt = reserveRoomList.Where(x => x.RoomCode == room.RoomCode).ToList();
                if (rt.Any())
                {

                    //如果预订单已经过期变成  
                    IList<Hashtable> tburlist = _bases.BusinessFacade.UReserveRoomBusiness.SearchUReserveRoom(new TUReserveRoom() { RoomCode = rt[0].RoomCode, OrderNo = rt[0].OrderNo, Hotelcode = rt[0].Hotelcode });
                    if (tburlist.Count > 0)
                    {
                        // Marks the reserved room with State "2". A failed update returns a
                        // message string instead of throwing, so callers must check for
                        // Constants.SUCCESS.
                        bool isupdate = _bases.BusinessFacade.UReserveRoomBusiness.UpdateUReserveRoom(new TUReserveRoom() { RoomCode = rt[0].RoomCode, OrderNo = rt[0].OrderNo, Hotelcode = rt[0].Hotelcode, State = "2" }, u_qlycode, rt[0].Hotelcode);
                        if (!isupdate)
                            return "更新预订排房信息失败:" + Constants.UPDATERESERVEERROR;
                    }
                }
                log.Error("预订入住更新排房状态：房间代码:" + TrRoom.RoomCode + ",排房订单号:" + reserveRoomList[0].OrderNo);
                return Constants.SUCCESS;
            }
            catch (Exception e)
            {
                throw new System.Exception("更新预订排房信息失败:" + e.Message);
            }
        }
        /// <summary>
        /// 查询酒店宾客建议表
        /// </summary>
        /// <param name="checkin"></param>
        /// <param name="hotelname"></param>
        /// <returns></returns>
        public string OperationPrecess(TUCheckIn checkin, string hotelname)
        {
            try
            {
                // 两个变量：控制到底是站在客人的角度还是员工的角度：Isopen,Processtype
                // Isopen : open  Close
                // 当Isopen是open的时候才执行操作
                // Processtype:为特定值时站在客人的角度操控设备
                if (File.Exists(Environment.CurrentDirectory +  @"\Passengercontrol.Config"))
                {
                     // Room control runs only when Passengercontrol.Config is in the current
                     // directory; without it the method does nothing and returns
                     // Constants.SUCCESS.
                     string Isopen = MELREVIO.Server.Common.Utils.Utils.Isopen();
                     string processtype = MELREVIO.Server.Common.Utils.Utils.Processtype();
                     string ipaddress = MELREVIO.Server.Common.Utils.Utils.Ipaddress(); 
                     // Formatting and parsing again drops fractions of a second, so times are
                     // passed to room control to whole seconds. The departure falls back to now
                     // when the order has no due check-out time.
                     DateTime depdate = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                     if(checkin.TuOrder.DueCheckOutTime!=null)
                       depdate =  DateTime.Parse(checkin.TuOrder.DueCheckOutTime.Value.ToString("yyyy-MM-dd HH:mm:ss"));
                     //根据房间 id 查出房间 门锁号
                     string roomno = _bases.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom() { RoomCode = checkin.TrRoom.RoomCode ,HotelCode = checkin.TuOrder.Hotelcode})
                         .First().LockParameterv;
                     AddressBook addressbook = new AddressBook() 
                     {
                       roomid = checkin.TrRoom.Id,
                       roomno =  roomno,
                       certno = checkin.TuGest.CertNo,
                       depdate = depdate,
                       
                       guestname =  checkin.TuGest.Name,
                       arrdate = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                       mobile = checkin.TuGest.Mobile,
                       state = checkin.TrRoom.RoomStateCode,
                       sex = checkin.TuGest.Sex.ToString(),
                       HotelCode = checkin.TuOrder.Hotelcode,
                       HotelName = hotelname, 
                       Checkindate = checkin.TuOrder.CheckInTime,
                       Checkoutdate = checkin.TuOrder.DueCheckOutTime
                     };
                   Passengercontrol passengercontrol = new Passengercontrol();
                   // Only the state override depends on the process type; ExePassegeControl is
                   // called on every run that reaches this point.
                   if (processtype.Equals("AlraDex"))
                    addressbook.state = "OpenRoom";
                    passengercontrol.ExePassegeControl(addressbook, Isopen, processtype, ipaddress);
                }
                return Constants.SUCCESS;
            }
            catch (Exception ex)
            {

                throw new Exception("客控操作失败:"+ex.Message);
            } 
        }
        /// <summary>
        /// 第三方针对券，信用住，积分换房开房接口
        /// </summary>
        /// <param name="tuoders"></param>
        /// <param name="tureserver">只有预订过来的才会带</param>
        /// <param name="guest">有效身份证</param>
        public CheckInResponse OptraterThird(List<TUOrder> tuoders, TUReserve tureserver,TUGuest guest)
        {
            CheckInResponse response = new CheckInResponse();
            try
            {
                // An empty order list throws when the first order is read below and is reported as
                // a third-party check-in failure.
                ICheckInService _ICheckInService = SpringContextHolder<ICheckInService>.GetObject("UserService");
              
                //如果是信用住
                if (tuoders[0].OrderType == "6")
                {
                    // A credit stay without a reservation is handled with an empty TUReserve, so
                    // HandleCreditCheckIn always gets an object.
                    TUReserve tuReservefix = new TUReserve();
                    if (tureserver != null)
                        tuReservefix = tureserver;
                    string res = _ICheckInService.HandleCreditCheckIn(tuoders[0],tuReservefix,guest);
                    string returnresult = res;
                    // Replies longer than two characters are read as "status:remark": the part
                    // before the first ':' is compared with Constants.SUCCESS, and the remark is
                    // what follows the first three characters. A reply like "AB:text" gives status
                    // "AB" and remark "text".
                    if (returnresult.Length > 2)
                    {
                        string[] temps = res.Split(':');
                        returnresult = temps[0].ToString();
                    }
                    if (Constants.SUCCESS.Equals(returnresult))
                    {
                        response.ThirdIsSuceess = true;
                        response.ThirdRemark = res;
                        if (res.Length > 2) {
                            response.ThirdRemark = res.Substring(3, res.Length - 3);
                        }
                        response.ThridResult = "信用住入住成功";
                      
                    }
                    else
                    {
                        response.ThirdIsSuceess = false;
                        response.ThridResult = "信用住入住失败";
                    }
                }
                // Runs even after the credit-stay block, so a reservation with one of these
                // sources overwrites the response fields already set.
                if (tureserver != null)
                {
                    //如果是去哪儿
                    if (tureserver.OrderSource == "4")
                    {
                        string res = _ICheckInService.QunarCheckIn(tuoders, tureserver, guest);
                        if (Constants.SUCCESS.Equals(res))
                        {
                            response.ThirdIsSuceess = true;
                            response.ThirdRemark = "去哪儿入住成功";
                            response.ThridResult = "去哪儿入住成功";
                        }
                        else
                        {
                            response.ThirdIsSuceess = false;
                            response.ThridResult = "去哪儿入住失败";
                        }
                        
                    }
                    //如果是艺龙、携程
                    else if (tureserver.OrderSource == "2" || tureserver.OrderSource == "3")
                    {
                        // Sources "2" and "3" are checked against the literal "Success". On
                        // failure the response fields are set but an exception follows, so the
                        // caller never sees that response.
                        string OrderSource = tureserver.OrderSource == "3" ? "艺龙" : "携程";
                        if (tureserver.OrderType == "7")//如果是闪住的话
                        {
                            // Type "7" uses the flash check-in call with argument "2"; all other
                            // types confirm the order through ZhongHuiOrderAuditing with "14" and
                            // Orderstatus.Confirmed_Remarks.
                            string res = _ICheckInService.ZhongHuiOrderFlashCheckin(tuoders, tureserver, null, "2");
                            if (res == "Success")
                            {
                                response.ThirdIsSuceess = true;
                                response.ThirdRemark = "携程闪住入住成功";
                                response.ThridResult = "携程闪住入住成功";
                            }
                            else
                            {
                                response.ThirdIsSuceess = false;
                                response.ThridResult = "携程闪住入住失败";
                                throw new Exception(res);
                            }
                        }
                        else
                        {
                            string res = _ICheckInService.ZhongHuiOrderAuditing(tuoders, tureserver, null, "14",Orderstatus.Confirmed_Remarks);
                            if (res == "Success")
                            {
                                response.ThirdIsSuceess = true;
                                response.ThirdRemark = OrderSource + "入住成功";
                                response.ThridResult = OrderSource + "入住成功";
                            }
                            else
                            {
                                response.ThirdIsSuceess = false;
                                response.ThridResult = OrderSource + "入住失败";
                                throw new Exception(res);
                            }
                        }
                       
                    
                    
                    
                    }
                
                }
               
                
                // With no credit stay and no matching source, the response is returned with its
                // default fields.
                return response;

            }
            catch (Exception ex)
            {
                throw new Exception("第三方入住失败" + ex.Message);
            } 
        }
        /// <summary>
        /// 操作发放早餐
        /// </summary>
        /// <returns></returns>
        public string OperaBreakfast(TUCheckIn checkin, TUOrder firstorder,string creater,string shiftno)
        {
            try
            {
                // Vouchers are issued only when Breakfast is a number above zero. A non-numeric
                // value makes Convert.ToInt32 throw, which is reported as a voucher failure.
                if (!string.IsNullOrEmpty(checkin.TuOrder.Breakfast) && Convert.ToInt32(checkin.TuOrder.Breakfast) > 0)
                {
                    int index = 0;
                    // Issues one voucher per day of the first order's Days, not the current
                    // check-in's, so every room in a group gets the first order's stay length.
                    while (index < firstorder.Days)
                    { 
                        TUBreakfastVoucher tuBreakfast = new TUBreakfastVoucher();
                        tuBreakfast.ShifNo = shiftno;
                        // The standard's name is looked up again on every loop pass, and First()
                        // throws if the first order's standard does not exist in the hotel.
                        var standr = _bases.BusinessFacade.HStandardBusiness.SearchHStandard(new THStandard()
                        { HotelCode = firstorder.Hotelcode,StandardCode = firstorder.Standard }).First().StandardName;
                        tuBreakfast.HotelCode = checkin.TuOrder.Hotelcode;
                        tuBreakfast.StandardName = standr;
                        // Each voucher takes its own "ZCQ" serial number, and Num is the breakfast
                        // count per voucher, not a total.
                        tuBreakfast.BreakfastNo = _bases.BusinessFacade.SerialNoBusiness.GetSerialNo("ZCQ");
                        tuBreakfast.State = "发放";
                        tuBreakfast.Num = string.IsNullOrEmpty(checkin.TuOrder.Breakfast) ? 0 : Convert.ToInt32(checkin.TuOrder.Breakfast);
                        tuBreakfast.OrderNo = checkin.TuOrder.OrderNo;
                        tuBreakfast.RoomNo = checkin.TrRoom.RoomNo;
                        tuBreakfast.CreateTime = checkin.TuOrder.CheckInTime;
                        // Valid dates count back from the due check-out date. With Days 3 and a
                        // check-out on day D the vouchers are dated D, D-1 and D-2.
                        tuBreakfast.Valid_date = checkin.TuOrder.DueCheckOutTime.Value.Date.AddDays(-index);

                        tuBreakfast.Creater = creater;
                        bool isnew = _bases.BusinessFacade.UBreakfastVoucherBusiness.SaveBreakfastVoucher(tuBreakfast);
                        // A failure stops the loop, but vouchers saved in earlier passes stay
                        // stored.
                        if (!isnew)
                            throw new Exception("发放早餐券失败");
                        index++;
                    }
                }
                return Constants.SUCCESS;
            }
            catch (Exception ex)
            {
                throw new Exception("发放早餐券失败:" + ex.Message);
            } 
        }
        /// <summary>
        /// 第三方房入住登记
        /// </summary>
        /// <param name="checkin"></param>
        /// <param name="hotelname"></param>
        public void OperaRegisterRoom(TUCheckIn checkin, string hotelname)
        {
            try
            {
                // Sends the room, guest, price and check-in time to the registration pad. A
                // missing check-in time is sent as the default DateTime in the same format.
                Registerbypad registerbystatus = new Registerbypad();
                registerbystatus.ExeRegister(new CheckInfo()
                {
                    sn = checkin.TrRoom.RoomNo,
                    checkType = true,
                    customerName = checkin.TuGest.Name,
                    type = checkin.TrRoom.RoomTypeCode,
                    floor = checkin.TrRoom.Floor,
                    hotelName = hotelname,
                    idCard = checkin.TuGest.CertNo,
                    price = Convert.ToDouble(checkin.TuOrder.Price),
                    phone = checkin.TuGest.Mobile,
                    checkTime = checkin.TuOrder.CheckInTime.GetValueOrDefault().ToString("yyyy-MM-dd HH:mm:ss"),
                });
            }
            catch (Exception ex)
            {
                 // Failures are only logged, so a failed registration never stops the check-in
                 // that called it.
                 log.Error("第三方房入住登记失败:" + ex.Message);
            }
        }
        /// <summary>
        /// 第三方软件电视系统开房
        /// </summary>
        /// <param name="checkin"></param>
        /// <param name="team"></param>
        public void OperaTvSystemRoom(TUCheckIn checkin, TUTeam team)
        {
            try
            {
                TvSystem tvSystem = new TvSystem(); 
                OpenRoom openRoom = new OpenRoom();
                // freeRoom is "0" when the price is missing or zero and "1" for any other price;
                // for example a price of 0 gives "0" and a price of 88 gives "1".
                openRoom.freeRoom = "1";
                if (checkin.TuOrder.Price == null)
                {
                    openRoom.freeRoom = "0";
                }
                if (checkin.TuOrder.Price != null&&checkin.TuOrder.Price==0)
                { 
                    openRoom.freeRoom="0";
                }
                openRoom.roomId = checkin.TrRoom.RoomNo;
                openRoom.userName = checkin.TuGest.Name;
                openRoom.userSex = checkin.TuGest.Sex.ToString();
                // The team name is sent only for team check-ins; otherwise the field keeps its
                // default.
                if (team != null)
                {
                    openRoom.teamName = team.Name;
                }
                openRoom.openRoomTime = checkin.TuOrder.CheckInTime.GetValueOrDefault().ToString("yyyy-MM-dd HH:mm:ss");
                // Days is sent as text, and a missing value gives an empty string.
                openRoom.days = checkin.TuOrder.Days.ToString();
                tvSystem.openRoom(openRoom);
            }
            catch (Exception ex)
            {
                // As with the registration pad, TV system failures are only logged and never reach
                // the caller.
                log.Error("第三方软件电视系统开房失败:" + ex.Message);
            }
        }
    }
}
