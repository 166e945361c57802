/*
 * Builds the data for the room-assignment page of a reservation: a customer label plus a list of
 * standard entries chosen by the reservation's standard type. It also returns unit performance
 * totals through the business facade. The Quhuhu methods forward check-in, check-out, room change
 * and extended stay to QuhuhuCalling, but only when the room's InterfaceCode is "LockQuhuhu". The
 * ZhongHui methods build request lists from orders or reservation rooms and send them in one call.
 * They then record a check-in log per order and, when the hotel has a QlyHotelCode, an XML upload
 * record. In both ZhongHui methods the hotel first comes from the reservation and is replaced by
 * the logged-in user's hotel whenever User.GetUser() returns a user.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Service.User;
using MELREVIO.Server.Core.Common;
using System.Collections;
using MELREVIO.Server.NewModel.Hotel;
using MELREVIO.Server.Models.Room;
using System.Linq;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Common;
using MELREVIO.Server.Service.Hotel;
using MELREVIO.Server.Service.Room;
using System.Web.UI;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Business;
using System.Web.Script.Serialization;
using MELREVIO.Server.NewModel.ZhongHui;
using MELREVIO.Server.DataAccess;
using log4net;
using Constants = MELREVIO.Server.Common.Constants;



namespace MELREVIO.Server.Service.User.Impl
{
    public partial class UserService : BaseService, IUUserService, IURoomPriceService, IUMemberTypeService, IUOrderService, IUPayMethodService,
          IUCheckInLogService, IUMemberService, IUGuestService, IUTeamService, IUOrderRelaService, IUnitMediService, ICheckInService,
          IUReserveService, IUReserveRoomService, IUMaleModelService, IUProjectRelaService, IUMalePayService, IUTogtherService,
          IUMedRakeBackService, IUHistoryOrderService, IUProtocolPriceService, ISetLinkService, IUBreakfastVoucherService, IUGuestsGoodsManagementService
    {
        /// <summary>
        /// 获取分配房间页面新建资料
        /// </summary>
        /// <param name="rerserve"></param>
        /// <returns></returns>
        public SelectReserveRoom GetRerserveRoomInfo(TUReserve rerserve)
        {
            // StandRoomlist starts as an empty list, so the result always carries a non-null list,
            // even when StandardType matches none of the branches below.
            SelectReserveRoom reserveRoom = new SelectReserveRoom();
            reserveRoom.StandRoomlist = new List<Hashtable>();
            // The customer kind comes from the first non-blank field, checked in the order
            // MenberNo, UnitAccNo, MediCode, giving CustomerType "1", "2" or "3". If all three are
            // blank, the customer type, code and name stay unset.
            if (!string.IsNullOrWhiteSpace(rerserve.MenberNo))
            {
                reserveRoom.CustomerType = "1";
                reserveRoom.CustomerCode = rerserve.MenberNo;
                // Both services are resolved from the container under the name "UserService", and
                // this class implements both interfaces.
                IUMemberService service = SpringContextHolder<IUMemberService>.GetObject("UserService");
                IUMemberTypeService service2 = SpringContextHolder<IUMemberTypeService>.GetObject("UserService");
                // Only members with MemberState 1 are matched and the first row is used. If none
                // match, CustomerType and CustomerCode are already set but CustormerName stays
                // unset.
                Hashtable memHash = service.QueryUMember(new TUMember() { AccNo = rerserve.MenberNo , MemberState = 1}).FirstOrDefault();
                if (memHash != null)
                {
                // First() throws if no member type has the member's type code, so a member row
                // pointing to a missing type aborts the whole method.
                TUMemberType memType = service2.SearchUMemberType(new TUMemberType() { TypeCode = memHash["member_type"].ToString() }).First();
                string typeName = string.Empty;
                // With name "A", type name "T" and card "9" the label becomes "A(T9)". With a
                // blank type name it becomes "A(9)".
                if (!string.IsNullOrWhiteSpace(memType.TypeName))
                {
                    typeName = "(" + memType.TypeName + memHash["card_no"] + ")";
                }
                else
                {
                    typeName = "(" + memHash["card_no"] + ")";
                }
                reserveRoom.CustormerName = memHash["name"] + typeName;
                }
            }//会员
            else if (!string.IsNullOrWhiteSpace(rerserve.UnitAccNo))
            {
                IUnitMediService service = SpringContextHolder<IUnitMediService>.GetObject("UserService");
                reserveRoom.CustomerType = "2";
                reserveRoom.CustomerCode = rerserve.UnitAccNo;
                // First() throws when no protocol unit has this archive number.
                reserveRoom.CustormerName = service.SearchUProtocolUnit(new TUProtocolUnit() { ArchivesNo = rerserve.UnitAccNo }).First().Name;
            }//单位
            else if (!string.IsNullOrWhiteSpace(rerserve.MediCode))
            {
                IUnitMediService service = SpringContextHolder<IUnitMediService>.GetObject("UserService");
                reserveRoom.CustomerType = "3";
                reserveRoom.CustomerCode = rerserve.MediCode;
                // As with units, First() throws when no agent matches MediCode.
                reserveRoom.CustormerName = service.SearchUMedi(new TUMedi() { MediCode = rerserve.MediCode }).First().MediName;
            }//中介
            // StandardType "1" reads standards, "3" special rooms and "2" hour rooms. Each branch
            // writes the same four hashtable keys so the page can treat the rows alike. Any other
            // value leaves StandRoomlist empty.
            if (rerserve.StandardType.Equals("1"))
            {//标准房
                IThStandardService service = SpringContextHolder<IThStandardService>.GetObject("HotelService");
                // Every standard whose code matches rerserve.Standard becomes one row, so several
                // matches give several rows.
                List<THStandard> standards = service.SearchHStandard(new THStandard() { StandardCode = rerserve.Standard });
                reserveRoom.StandRoomlist.Clear();
                foreach (THStandard standard  in standards)
                {
                    Hashtable standHash = new Hashtable();
                    standHash.Add("standard_code", standard.StandardCode);
                    standHash.Add("standard_name", standard.StandardName);
                    standHash.Add("out_time", standard.OutTime);
                    // The method key tags each row with the kind of standard it came from, using
                    // the matching Constants value.
                    standHash.Add("method", Constants.RZBZLX1);
                    reserveRoom.StandRoomlist.Add(standHash);
                }
                
            }
            else if (rerserve.StandardType.Equals("3"))
            {//特殊房
                IRSpecialRoomService service = SpringContextHolder<IRSpecialRoomService>.GetObject("RoomService");
                List<TRSpecialRoom> standards = service.SearchRSpecialRoom(new TRSpecialRoom() { PlanCode = rerserve.Standard });
                foreach (TRSpecialRoom standard in standards)
                {
                    Hashtable standHash = new Hashtable();
                    standHash.Add("standard_code", standard.PlanCode);
                    standHash.Add("standard_name", standard.Planname);
                    standHash.Add("out_time", standard.OutTime);
                    // Special rooms are keyed by PlanCode and display Planname.
                    standHash.Add("method", Constants.RZBZLX3);
                    reserveRoom.StandRoomlist.Add(standHash);
                }
                
            }
            else if (rerserve.StandardType.Equals("2"))
            {//钟点房
                IRRoomHourService service = SpringContextHolder<IRRoomHourService>.GetObject("RoomService");
                List<TRHourRoom> standards = service.SearchRHourRoom(new TRHourRoom() { ZCode = rerserve.Standard });
                foreach (TRHourRoom standard in standards)
                {
                    Hashtable standHash = new Hashtable();
                    standHash.Add("standard_code", standard.ZCode);
                    standHash.Add("standard_name", standard.ZName);
                    // For hour rooms the EndTime value fills the out_time key that the other
                    // branches fill from OutTime.
                    standHash.Add("out_time", standard.EndTime);
                    standHash.Add("method", Constants.RZBZLX2);
                    reserveRoom.StandRoomlist.Add(standHash);
                }
                
            }
            return reserveRoom;
        }
        /// <summary>
        /// 计算单位、客户的业绩,以入住日期为业绩
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        public IList<UnitPerformanceTotal> SelectUnitPerformanceTotal(TUProtocolUnit rip)
        {
            // Delegates directly to the protocol unit business layer, which computes totals by
            // check-in date.
            return BusinessDataAccessFacade.BusinessFacade.UProtocolUnitBusiness.SelectUnitPerformanceTotal(rip);
        }
        /// <summary>
        /// 趣虎虎验证入住
        /// </summary>
        /// <param name="hotelId"></param>
        /// <param name="roomId"></param>
        /// <param name="orderNo"></param>
        /// <param name="telNo"></param>
        /// <returns></returns>
        public string QuhuhuCheckIn(string hotelId, string roomId, string orderNo, string telNo)
        {
            // SUCCESS is the default result, so a room that is not found, or whose lock is not
            // "LockQuhuhu", reports success without any lock call.
            string flag = Constants.SUCCESS;
            QuhuhuCalling calling = new QuhuhuCalling();
            // The room is found by RoomNo alone, and only the first match's InterfaceCode decides
            // whether the lock call happens.
            List<TRRoom> rooms = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom() { RoomNo = roomId });
            if (rooms.Count > 0 && rooms.First().InterfaceCode == "LockQuhuhu")
            {
                // When the lock call is made, its return value replaces SUCCESS as the method's
                // result.
                flag = calling.QuhuhuCheckIn(hotelId, roomId, orderNo, telNo);
            }
           
            return  flag;
        }
        /// <summary>
        /// 趣虎虎退房
        /// </summary>
        /// <param name="hotelId"></param>
        /// <param name="roomId"></param>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public string QuhuhuCheckOut(string hotelId, string roomId, string orderNo)
        {
            string flag = Constants.SUCCESS;
            QuhuhuCalling calling = new QuhuhuCalling();
            // Same gate as check-in: the first room matching the number must carry the
            // "LockQuhuhu" interface code.
            List<TRRoom> rooms = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom() { RoomNo = roomId });
            if (rooms.Count > 0 && rooms.First().InterfaceCode == "LockQuhuhu")
            {
                flag = calling.QuhuhuCheckOut(hotelId, roomId, orderNo);
            }
            return flag;
        }
        /// <summary>
        /// 趣虎虎换房
        /// </summary>
        /// <param name="hotelId"></param>
        /// <param name="newRoomId"></param>
        /// <param name="roomId"></param>
        /// <param name="orderNo"></param>
        /// <param name="orderContent"></param>
        /// <returns></returns>
        public string QuhuhuChangeRoom(string hotelId, string newRoomId, string roomId, string orderNo, string orderContent)
        {
            string flag = Constants.SUCCESS;
            QuhuhuCalling calling = new QuhuhuCalling();
            List<TRRoom> rooms = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom() { RoomNo = roomId });
            // Only the old room's interface code is checked; newRoomId is passed through without a
            // lookup.
            if (rooms.Count > 0 && rooms.First().InterfaceCode == "LockQuhuhu")
            {
                flag = calling.QuhuhuChangeRoom(hotelId, newRoomId, roomId, orderNo, orderContent);
            }
            return flag;
        }
        /// <summary>
        /// 趣护护延期退房
        /// </summary>
        /// <param name="hotelId"></param>
        /// <param name="roomId"></param>
        /// <param name="checkOutTime"></param>
        /// <param name="orderNo"></param>
        /// <param name="orderContent"></param>
        /// <returns></returns>
        public string QuhuhuExtendCheckOutTime(string hotelId, string roomId, string checkOutTime, string orderNo, string orderContent)
        {
            string flag = Constants.SUCCESS;
            QuhuhuCalling calling = new QuhuhuCalling();
            List<TRRoom> rooms = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom() { RoomNo = roomId });
            if (rooms.Count > 0 && rooms.First().InterfaceCode == "LockQuhuhu")
            {
                // checkOutTime is forwarded unchanged as a string, with no parsing or validation
                // here.
                flag = calling.QuhuhuExtendCheckOutTime(hotelId, roomId, checkOutTime, orderNo, orderContent);
            }
            
            return flag;
        }
        /// <summary>
        /// 众荟订单审核
        /// </summary>
        /// <param name="tuoders"></param>
        /// <param name="tureserve"></param>
        /// <param name="tureserverooms"></param>
        /// <param name="residType"></param>
        /// <param name="orderstatus"></param>
        /// <returns></returns>
        public string ZhongHuiOrderAuditing(List<TUOrder> tuoders, TUReserve tureserve, List<TUReserveRoom> tureserverooms, string residType, Orderstatus orderstatus)
        {
            // This default message is always replaced by the result of the ZhongHui call further
            // down.
            string result = "审核操作失败！";

            string hotelCode = string.Empty;
            THHotel hotel = null;

            // A reservation supplies the hotel first; First() throws when no hotel has its code.
            if (tureserve != null)
            {
                hotelCode = tureserve.Hotelcode;
                hotel = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = hotelCode }).First();
            }
            // A logged-in user overrides the reservation's hotel. Find returns null if the user's
            // HHotels list lacks the user's own hotel code, and the later hotel fields would then
            // fail.
            if (MELREVIO.Server.Service.Common.User.GetUser() != null)
            {
                hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                hotel = MELREVIO.Server.Service.Common.User.GetUser().HHotels.Find(x=>x.HotelCode== hotelCode);
            }

            string standResult = string.Empty;
            List<OrderExamine> orderExamineList = new List<OrderExamine>();

            // residValue holds this system's order number, which is written into the XML upload
            // record at the end.
            string residValue = string.Empty;
            if (tureserve != null)
            {
                residValue = tureserve.OrderNo;
            }
            // For CheckedOut and NoShow, one entry is built per TUOrder from the order's own data.
            // The local order number is found by the first order's ThirdOrderNo, so tuoders must
            // be non-empty and a matching reservation must exist, otherwise First() throws.
            if (orderstatus == Orderstatus.CheckedOut || orderstatus == Orderstatus.NoShow)
            {
                residValue = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReserve(new TUReserve() { Hotelcode = hotelCode, ThirdOrderNo = tuoders[0].ThirdOrderNo }).First().OrderNo;
                foreach (TUOrder uorder in tuoders)
                {
                    OrderExamine orderExamine = new OrderExamine();
                    orderExamine.Subname = uorder.Name;
                    // Here Givenname is the full order name, while the reservation branch below
                    // drops the first character.
                    string[] name = { uorder.Name };
                    orderExamine.Givenname = name;
                    orderExamine.Version = "1.0";
                    orderExamine.Hotelcode = hotel.Zhhotelcode;
                    orderExamine.HotelName = hotel.Name;
                    orderExamine.Roomno = uorder.RoomNo;
                    // Convert.ToDateTime throws on a value it cannot parse and returns
                    // DateTime.MinValue for null.
                    orderExamine.Starttime = Convert.ToDateTime(uorder.CheckInTime);
                    orderExamine.Endtime = Convert.ToDateTime(uorder.DueCheckOutTime);
                    orderExamine.Roomtypecode = uorder.RoomTypeCode;
                    orderExamine.Resid_type = residType;
                    orderExamine.ZHResid_value = uorder.ThirdOrderNo;  //众荟支持的订单编号
                    orderExamine.Orderid = residValue; //本系统的订单编号
                    orderExamine.Resstatus = orderstatus.ToString();
                    orderExamineList.Add(orderExamine);
                }
            }
            else
            {
                // All other statuses are built from the reservation rooms. The source label is
                // chosen by OrderSource "3" versus any other value and is used only in the deposit
                // description below.
                string orderSource = tureserve.OrderSource == "3" ? "艺龙" : "携程";
                foreach (TUReserveRoom tureserveroom in tureserverooms)
                {
                    OrderExamine orderExamine = new OrderExamine();
                    orderExamine.Subname = tureserve.Name;
                    // Givenname is the reservation name without its first character, so "AB" gives
                    // "B". The name must have at least one character for Substring(1).
                    string[] name = { tureserve.Name.Substring(1) };
                    orderExamine.Givenname = name;
                    orderExamine.Version = "1.0";
                    orderExamine.Hotelcode = hotel.Zhhotelcode;
                    orderExamine.HotelName = hotel.Name;
                    string root = string.Empty;
                    // The room number is resolved from the room code within this hotel and stays
                    // empty when the code is blank or no room matches.
                    if (!string.IsNullOrEmpty(tureserveroom.RoomCode))
                    {
                        TRRoom room = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom() { RoomCode = tureserveroom.RoomCode, HotelCode = hotelCode }).FirstOrDefault();
                        if (room != null) 
                        {
                            root = room.RoomNo;
                        }
                        
                    }
                    orderExamine.Roomno = root;
                    orderExamine.Starttime = Convert.ToDateTime(tureserve.InTime);
                    orderExamine.Endtime = Convert.ToDateTime(tureserve.OutTime);
                    orderExamine.Roomtypecode = tureserveroom.RoomtypeCode;
                    orderExamine.Resid_type = residType;
                    orderExamine.ZHResid_value = tureserve.ThirdOrderNo;  //众荟支持的订单编号
                    orderExamine.Orderid = tureserve.OrderNo; //本系统的订单编号
                    orderExamine.Resstatus = orderstatus.ToString();
                    orderExamineList.Add(orderExamine);

                }
                // A deposit account line is written only when confirming a reservation whose
                // OrderType is "1", whose State is "4" and whose CreditLimit is above zero. It is
                // written once per call, not once per room.
                if (orderstatus == Orderstatus.Confirmed && tureserve.OrderType == "1" && tureserve.State == "4" && tureserve.CreditLimit > 0 && tureserve.CreditLimit!=null)
                {
                    THAccounts tha = new THAccounts();
                    tha.HotelCode = tureserve.Hotelcode;
                    tha.No = tureserve.OrderNo;
                    tha.ConsumeTime = tureserve.CreateTime;
                    tha.BusinessType = "YW-JS-DJ-YSQ";
                    tha.BusinessDetail = orderSource + "直连预订金";
                    tha.Money = tureserve.CreditLimit;
                    tha.Num = 1;
                    // The shift number comes from the first shift of the hotel with Whether 0. If
                    // there is none, FirstOrDefault() returns null and reading No throws.
                    string classno = BusinessDataAccessFacade.BusinessFacade.HShiftBusiness.SearchHShift(new THShift() { Whether = 0, Hotelcode = tureserve.Hotelcode }, null).FirstOrDefault().No;
                    tha.ClassNo = classno;
                    tha.Creater = "System";
                    tha.CreateTime = DateTime.Now;
                    tha.PaymentMethod = "ZFFS-YSQ";
                    BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SaveHAccounts(tha);

                }
                // The local reservation state is updated before the request is sent. Any non-empty
                // text it returns makes the final result an error, even if ZhongHui reports
                // success.
                standResult = UpdateTuReserveState(tureserve, orderstatus, tureserverooms);
            }

            // The whole list goes out in one call, whichever branch built it.
            result = ZhonghuiOrderByException.OrdersExceptionMore(orderstatus, orderExamineList);

            // Any response containing "Success" is reduced to exactly "Success"; anything else is
            // logged and kept as the message.
            if (result.IndexOf("Success") >= 0)
            {
                result = "Success";
            }
            else {
                log.Error("众荟订单审核失败:" + result);
            }
            // One check-in log is saved per TUOrder with the final result. An empty order list
            // saves none.
            foreach (TUOrder tuo in tuoders)
            {
                SaveZhongHuiOrderAuditingLogs(tuo, tureserve, orderstatus, result);
            }
            THXmlUpdown bean = new THXmlUpdown();
            bean.Hotelcode = hotel.HotelCode;
           // The hotel is read again by code to get QlyHotelCode. The upload record is saved
           // whenever that code is present, and BusinessType.Success is passed whatever the audit
           // result was.
           string qlyHotelcode =  BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = bean.Hotelcode }).First().QlyHotelCode;
            if (!String.IsNullOrEmpty(qlyHotelcode)) {
                bean.QlyHotelcode = qlyHotelcode;
                SaveHXmlUpdown(bean, Bussinesstype.BusinessType.Success, "1", string.Empty, residValue, orderstatus.ToString(), string.Empty);
            }
            // Example: a reply of "Success" with an empty state-update result returns "Success".
            // Any other combination returns Constants.ERROR0 followed by the result text.
            if (result == "Success" && standResult == string.Empty)
            {
                return result;
            }
            else
            {
                return Constants.ERROR0 + result;
            }
        }
        /// <summary>
        /// 众荟闪住
        /// </summary>
        /// <param name="tuorders"></param>
        /// <param name="reserve"></param>
        /// <param name="tureserverooms"></param>
        /// <param name="states"></param>
        /// <returns></returns>
        public string ZhongHuiOrderFlashCheckin(List<TUOrder> tuorders, TUReserve reserve, List<TUReserveRoom> tureserverooms,string states) 
        {
            // All work runs inside a try block, and any failure is rethrown as a new Exception
            // that keeps only the message text.
            string result = string.Empty;
            try
            {
                string hotelCode = string.Empty;
                THHotel hotel = null;
                // The hotel selection is the same as in the audit method: the reservation's hotel
                // first, then the logged-in user's hotel when one exists.
                if (reserve != null)
                {
                    hotelCode = reserve.Hotelcode;
                    hotel = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = hotelCode }).First();
                }
                //推送当前登录酒店的传入模式预订单
                if (MELREVIO.Server.Service.Common.User.GetUser() != null)
                {
                    hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                    hotel = MELREVIO.Server.Service.Common.User.GetUser().HHotels.Find(x => x.HotelCode == hotelCode);
                }
                List<OrderCheckInNoticeRQ> checkinnotcies = new List<OrderCheckInNoticeRQ>();
                // When states is "4", one notice is built per reservation room and the reservation
                // is switched to InHouse locally. Otherwise one notice is built per TUOrder, using
                // the order's room and third-party numbers.
                if (states == "4")
                {
                    foreach (TUReserveRoom room in tureserverooms)
                    {
                        OrderCheckInNoticeRQ checkinnotcie = new OrderCheckInNoticeRQ();
                        checkinnotcie.HtlConfirmNo = reserve.OrderNo;
                        string droot = string.Empty;
                        if (!string.IsNullOrEmpty(room.RoomCode))
                        {
                            TRRoom droom = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom() { RoomCode = room.RoomCode, HotelCode = hotelCode }).FirstOrDefault();
                            if (droom != null)
                            {
                                droot = droom.RoomNo;
                            }

                        }
                        checkinnotcie.Roomno = droot;
                        checkinnotcie.Orderid = reserve.ThirdOrderNo;
                        checkinnotcie.ZhhotelId = hotel.Zhhotelcode;
                        checkinnotcies.Add(checkinnotcie);
                    }
                    // Unlike the audit method, the text returned by UpdateTuReserveState is not
                    // checked here.
                    UpdateTuReserveState(reserve, Orderstatus.InHouse, tureserverooms);
                }
                else
                {
                    foreach (TUOrder tuorder in tuorders)
                    {
                        OrderCheckInNoticeRQ checkinnotcie = new OrderCheckInNoticeRQ();
                        checkinnotcie.HtlConfirmNo = reserve.OrderNo;
                        checkinnotcie.Roomno = tuorder.RoomNo;
                        checkinnotcie.Orderid = tuorder.ThirdOrderNo;
                        checkinnotcie.ZhhotelId = hotel.Zhhotelcode;
                        checkinnotcies.Add(checkinnotcie);
                    }
                }

                // With no reservation, the local order number is found by the first order's
                // ThirdOrderNo, which needs a non-empty tuorders list and a match for First().
                string residValue = string.Empty;
                if (reserve != null)
                {
                    residValue = reserve.OrderNo;
                }
                else
                {
                    residValue = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReserve(new TUReserve() { Hotelcode = hotelCode, ThirdOrderNo = tuorders[0].ThirdOrderNo }).First().OrderNo;
                }
                // states is passed through so the notice call can tell check-in apart from the
                // other mode.
                result = ZhongHuiFlashCheckin.OrderCheckInNoticeRQ(checkinnotcies,states);
                if(result.IndexOf("Success") >= 0)
    	        {	
                    THXmlUpdown bean = new THXmlUpdown();
                    bean.Hotelcode = hotel.HotelCode;
                    string qlyHotelcode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = bean.Hotelcode }).First().QlyHotelCode;
                    if (!String.IsNullOrEmpty(qlyHotelcode))
                    {
                        bean.QlyHotelcode = qlyHotelcode;
                        // The upload record stores InHouse when states is "4" and CheckedOut for
                        // any other value.
                        if (states == "4")
                        {
                            SaveHXmlUpdown(bean, Bussinesstype.BusinessType.Success, "1", string.Empty, residValue, Orderstatus.InHouse.ToString(), string.Empty);
                        }
                        else {
                            SaveHXmlUpdown(bean, Bussinesstype.BusinessType.Success, "1", string.Empty, residValue, Orderstatus.CheckedOut.ToString(), string.Empty);
                        }
                        
                    }
	            result = "Success";
    	        }
                else 
	        {
                    log.Error("携程闪住失败:" + result);
                    // This throw is caught by the catch below, which wraps it again, so the final
                    // message carries the prefix twice, as in prefix + prefix + reply.
                    throw new Exception("携程闪住失败:" + result);
	        }
            }
            catch (Exception e)
            {
                log.Error("携程闪住失败:" + e.Message);
                // Only e.Message goes into the new exception; the original exception is not
                // attached as an inner exception.
                throw new Exception("携程闪住失败:" + e.Message);
                
            }
            
            return result;
        }
       

        /// <summary>
        /// 保存众荟的订单审核记录
        /// </summary>
        /// <param name="uorder"></param>
        /// <param name="tureserve"></param>
        /// <param name="status"></param>
        /// <param name="res"></param>
        /// <returns></returns>
        private bool SaveZhongHuiOrderAuditingLogs(TUOrder uorder, TUReserve tureserve, Orderstatus status, string res)
        {
            // This local variable named log hides the class's logger inside this method, so log
            // here always means the record being saved.
            TUCheckInLog log = new TUCheckInLog();

            // Order number, source, hotel and order type come from the order and are replaced by
            // the reservation's values when a reservation is given. The room number always comes
            // from the order.
            log.OrderNo = uorder.OrderNo;
            string ordersource = uorder.OrderSource;
            string hotelcode = uorder.Hotelcode;
            string roomno = uorder.RoomNo;
            string ordertype = uorder.OrderType;
            if (tureserve != null)
            {
                ordersource = tureserve.OrderSource;
                log.OrderNo = tureserve.OrderNo;
                hotelcode = tureserve.Hotelcode;
                ordertype = tureserve.OrderType;
            }
            log.Price = 0f;
            log.Creater = "system";
            log.Ip = "127.0.0.1";
            if (MELREVIO.Server.Service.Common.User.GetUser() != null)
            {
                THUser user = MELREVIO.Server.Service.Common.User.GetUser();
                log.Creater = user.Name;
                log.Ip = user.Ip;
            }

            log.CreateTime = DateTime.Now;
            log.RoomNo = roomno;
            
            // The source label depends only on whether OrderSource is "3", and it starts every
            // BusinessDetail text.
            string hwdistributionType = ordersource == "3" ? "艺龙" : "携程";

            // The switch matches on the enum name, and only these five statuses set BusinessType.
            switch (status.ToString())
            {
                case "Confirmed":
                Constants.Businesstype type = Constants.Businesstype.预定单;
                Constants.YdddLog ydd2 = Constants.YdddLog.受理预定;
                    log.BusinessDetail = hwdistributionType +type + "（" + ydd2 + ":" + log.OrderNo + ",结果:" + res + ")";
                    
                    log.BusinessType = Logtype.GetBusinesstype(type.ToString(), ydd2.ToString());
                    break;
                case "Cancelled":
                Constants.Businesstype type2 = Constants.Businesstype.预定单;
                Constants.YdddLog ydd = Constants.YdddLog.取消预定;
                    log.BusinessDetail = hwdistributionType + type2 + "（" + ydd + ":" + log.OrderNo + ",结果:" + res + ")";
                    log.BusinessType = Logtype.GetBusinesstype(type2.ToString(), ydd.ToString());
                    break;
                case "InHouse":
                    Constants.Businesstype t = Constants.Businesstype.入住单;
                    Constants.Rzddlog rzdd;
                    // For InHouse, source "3" selects one Rzddlog member. Other sources select
                    // another, and OrderType "7" replaces that choice.
                    if (ordersource == "3")
                    {
                        rzdd = Constants.Rzddlog.开始入住;
                    }
                    else
                    {
                        rzdd = Constants.Rzddlog.入住办理;
                        if (!string.IsNullOrEmpty(ordertype) && ordertype == "7")
                        {
                            rzdd = Constants.Rzddlog.非免费洗浴;
                        }
                    }
                    log.BusinessDetail = hwdistributionType + t + "（" + rzdd + ":订单号|" + log.OrderNo + "房间号|" + log.RoomNo + ",结果:" + res + ")";
                    log.BusinessType = Logtype.GetBusinesstype(t.ToString(), rzdd.ToString());
                    break;
                case "CheckedOut":
                    Constants.Businesstype type3 = Constants.Businesstype.退房;
                    Constants.TfLog tf = Constants.TfLog.交易完成;
                    // For CheckedOut, source "3" replaces the default TfLog member.
                    if (ordersource == "3")
                    {
                        tf = Constants.TfLog.离店完成;
                    }
                    log.BusinessDetail = hwdistributionType + type3 + "（" + tf + ":订单号|" + log.OrderNo + "房间号|" + log.RoomNo + ",结果:" + res + ")";
                    log.BusinessType = Logtype.GetBusinesstype(type3.ToString(), tf.ToString());
                    break;
                case "NoShow":
                Constants.Businesstype type4 = Constants.Businesstype.预定单;
                Constants.YdddLog ydd3 = Constants.YdddLog.不见面;
                    log.BusinessDetail = hwdistributionType + type4 + "（" + ydd3 + ":" + log.OrderNo + ",结果:" + res + ")";
                    log.BusinessType = Logtype.GetBusinesstype(type4.ToString(), ydd3.ToString());
                    break;    

            }
            

            log.HotelCode = hotelcode;
            
            // Bigbusinesstype is the first two characters of the code set in the switch, so
            // BusinessType must already be set and be at least two characters long.
            log.Bigbusinesstype = log.BusinessType.Substring(0, 2);
            // The boolean from the check-in log save is returned, but the audit method that calls
            // this ignores it.
            return BusinessDataAccessFacade.BusinessFacade.UCheckInLogBusiness.SaveUCheckInLog(log);

        }
    }

}
