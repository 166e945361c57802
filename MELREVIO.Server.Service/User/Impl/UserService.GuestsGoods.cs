/*
 * Service methods on the partial UserService that call the business facades for guest-goods
 * records, reservation state, guest-control records and order-relation lists. The goods-management
 * save, search, delete and update methods first write the logged-in user's hotel code onto the
 * passed entity. They then hand it to the goods business layer and rethrow any failure as a plain
 * Exception carrying only the original message. Paged searches fill a Page with the requested
 * slice and, when a PageUtil is given, set its total by running the same query again with no
 * paging. The order-relation query edits each returned Hashtable in place, adding companion
 * details and current-occupant order fields looked up by order number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Common;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Member;
using MELREVIO.Server.NewModel.ZhongHui;
using MELREVIO.Server.Common.Utils;

namespace MELREVIO.Server.Service.User.Impl
{
    public partial class UserService : BaseService, IUUserService, IURoomPriceService, IUMemberTypeService, IUOrderService, IUPayMethodService, IUCheckInLogService, IUMemberService,
        IUGuestService, IUTeamService, IUOrderRelaService, IUnitMediService, ICheckInService, IUReserveService, IUReserveRoomService, IUMaleModelService, IUProjectRelaService,
        IUMalePayService, IUTogtherService, IUMedRakeBackService, IUHistoryOrderService, IUProtocolPriceService, ISetLinkService, IUBreakfastVoucherService, IUGuestsGoodsManagementService
    {
        /// <summary>
        /// Maps an order status onto a reservation code and a reservation-room code, saves the
        /// reservation, then writes the room code onto every passed room. Returns an empty string
        /// when the reservation update succeeds and Constants.ERROR0 when it does not; in that case
        /// no room is touched.
        /// </summary>
        private string UpdateTuReserveState(TUReserve tureserve, Orderstatus status, List<TUReserveRoom> tureserverooms)
        {
            string vResult = string.Empty;
            bool state = false;
            int reservestate = 0;
            int roomstata = 0;
            // The enum is matched by its string form, so a status whose name is not one of the
            // listed labels falls to default and both codes stay 0. InHouse sets only the
            // reservation code and CheckedOut only the room code, so the other code is written as
            // 0; for example, CheckedOut gives reservation state "0".
            switch (status.ToString())
            {
                //Confirmed | Cancelled | InHouse | CheckedOut | NoShow
                case "Confirmed":
                    reservestate = (int)MELREVIO.Server.Models.User.ReserveStatue.EnumReserveStatue.EnumRSCommited;
                    roomstata = (int)MELREVIO.Server.Models.User.ReserveRoomStatue.EnumRStateCommited;
                    break;
                case "Cancel":
                case "Cancelled":
                    reservestate = (int)MELREVIO.Server.Models.User.ReserveStatue.EnumReserveStatue.EnumRSCancel;
                    roomstata = (int)MELREVIO.Server.Models.User.ReserveRoomStatue.EnumRStateCancel;
                    break;
                case "InHouse":
                    reservestate = (int)MELREVIO.Server.Models.User.ReserveStatue.EnumReserveStatue.EnumRSChecked;
                    break;
                case "CheckedOut":
                    roomstata = (int)MELREVIO.Server.Models.User.ReserveRoomStatue.EnumRStateCheckOut;
                    break;
                case "4":
                case "noshow":
                    reservestate = (int)MELREVIO.Server.Models.User.ReserveStatue.EnumReserveStatue.EnumRSUnChecked;
                    roomstata = (int)MELREVIO.Server.Models.User.ReserveRoomStatue.EnumRStateUnCheckOut;
                    break;
                default:
                    break;
            }
            // The reservation state is overwritten in every case, even when the switch matched
            // nothing.
            tureserve.State = reservestate.ToString();
            state = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.UpdateUReserve(tureserve);
            // Rooms are updated only after the reservation save returns true, and each room's own
            // update result has no effect on the returned string.
            if (state)
            {
                foreach (TUReserveRoom item in tureserverooms)
                {
                    item.State = roomstata.ToString();
                    BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.UpdateUReserveRoom(item);
                }
            }
            else
            {
                vResult = Constants.ERROR0;
            }
            return vResult;
        }

        /// <summary>
        /// 保存物品管理
        /// </summary>
        /// <param name="UGuestsGoodsManagement"></param>
        /// <returns></returns>
        public bool SaveUGuestsGoodsManagement(TUGuestsGoodsManagement UGuestsGoodsManagement)
        {
            try
            {
                // The hotel code comes from the current session user and replaces whatever the
                // caller set, so the saved record is tied to that user's hotel.
                string HotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                UGuestsGoodsManagement.HotelCode = HotelCode;
                return BusinessFacade.UGuestsGoodsManagementBusiness.SaveUGuestsGoodsManagement(UGuestsGoodsManagement);
            }
            catch (Exception ex)
            {
                // Wrapping in a new Exception keeps only the message; the original exception type,
                // inner exception and stack trace do not reach the caller.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 分页查询物品管理
        /// </summary>
        /// <param name="tUGuestsGoodsManagement"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        public MELREVIO.Server.Models.Utils.Page<TUGuestsGoodsManagement> SearchUGuestsGoodsManagement(TUGuestsGoodsManagement tUGuestsGoodsManagement, PageUtil pageUtil)
        {
            try
            {
                MELREVIO.Server.Models.Utils.Page<TUGuestsGoodsManagement> resultPage = new MELREVIO.Server.Models.Utils.Page<TUGuestsGoodsManagement>();
                // Limits the query to the logged-in user's hotel before both the page query and
                // the count query run.
                string HotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                tUGuestsGoodsManagement.HotelCode = HotelCode;
                resultPage.List = BusinessFacade.UGuestsGoodsManagementBusiness.SearchUGuestsGoodsManagement(tUGuestsGoodsManagement, pageUtil);
                // With a PageUtil the list holds one page, so the total is found by repeating the
                // search with a null PageUtil and counting every match; without one the list is
                // already the full set and no total is set.
                if(pageUtil != null){
                    pageUtil.setTotalCount(BusinessFacade.UGuestsGoodsManagementBusiness.SearchUGuestsGoodsManagement(tUGuestsGoodsManagement, null).Count());
                }
                resultPage.pageUtil = pageUtil;
                return resultPage;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 删除物品管理
        /// </summary>
        /// <param name="UGuestsGoodsManagement"></param>
        /// <returns></returns>
        public bool DeleteUGuestsGoodsManagement(TUGuestsGoodsManagement UGuestsGoodsManagement)
        {
            try
            {
                string HotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                // As in the save path, the delete runs under the session user's hotel code,
                // replacing any code on the passed record.
                UGuestsGoodsManagement.HotelCode = HotelCode;
                return BusinessFacade.UGuestsGoodsManagementBusiness.DeleteUGuestsGoodsManagement(UGuestsGoodsManagement);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 更新物品管理
        /// </summary>
        /// <param name="UGuestsGoodsManagement"></param>
        /// <returns></returns>
        public bool UpdateUGuestsGoodsManagement(TUGuestsGoodsManagement UGuestsGoodsManagement)
        {
            try
            {
                string HotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                // The update is likewise tied to the session user's hotel code before it reaches
                // the business layer, and its boolean result is returned unchanged.
                UGuestsGoodsManagement.HotelCode = HotelCode;
                return BusinessFacade.UGuestsGoodsManagementBusiness.UpdateUGuestsGoodsManagement(UGuestsGoodsManagement);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// 旅客管控处理
        /// </summary>
        /// <param name="order"></param>
        public void OperationPrecess(TUOrder order)
        {
            // Guest control runs only when a Passengercontrol.Config file exists in the process's
            // current directory; otherwise the method returns without doing anything.
            if (System.IO.File.Exists(Environment.CurrentDirectory + "\\Passengercontrol.Config"))
            {
                string HotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                // First() throws when the user's hotel code matches no hotel, and the same holds
                // for the room and guest lookups below.
                THHotel thhotel = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = HotelCode }).First();
                // The switch, mode and address settings come from Utils and are passed unchanged
                // to ExePassegeControl.
                string isopen = Utils.Isopen();
                string processType = Utils.Processtype();
                string ipaddress = Utils.Ipaddress();
                // Only this one process-type value builds and sends a record; any other value
                // leaves the method with no effect.
                if (processType.Equals("Feierde"))
                {
                    // Formatting to seconds and parsing back drops the sub-second part, so
                    // 14:05:09.734 becomes 14:05:09. This value fills arrdate, and depdate is read
                    // the same way a moment later, so both usually hold the same second.
                    DateTime equdate = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    TRRoom trroom = BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom { RoomCode = order.RoomCode, HotelCode = order.Hotelcode }).First();
                    // The room number sent is the room's LockParameterv, not its RoomCode.
                    string roomno = trroom.LockParameterv;
                    // The guest is found by the order's archives number.
                    TUGuest tuguset = BusinessFacade.UGuestBusiness.SearchUGuest(new TUGuest { ArchivesNo = order.ArchivesNo }).First();
                    // The stay dates come from the order's check-in and due check-out times, and
                    // state is the room's current state code.
                    AddressBook address_book = new AddressBook()
                    {
                        roomno = roomno,
                        depdate = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                        arrdate = equdate,
                        state = trroom.RoomStateCode,
                        HotelCode = trroom.HotelCode,
                        HotelName = thhotel.Name,
                        guestname = tuguset.Name,
                        mobile = tuguset.Mobile,
                        sex = tuguset.Sex.ToString(),
                        Checkindate = order.CheckInTime,
                        Checkoutdate = order.DueCheckOutTime,
                    };
                    MELREVIO.Server.Common.Passengercontrol passenger = new MELREVIO.Server.Common.Passengercontrol();
                    // A new Passengercontrol is created on each call and given the record together
                    // with the three settings read above.
                    passenger.ExePassegeControl(address_book, isopen, processType, ipaddress);
                }
            }
        }

        /// <summary>
        /// 根据多个订单号查询订单信息(微信专用)
        /// </summary>
        /// <param name="orderNoList"></param>
        /// <returns></returns>
        public List<Hashtable> GetNormalTUOrderListByOrderNo(List<string> orderNoList)
        {
            // Returns one Hashtable per order number, in the same order as the input, each built
            // by OrderHelper.GetOrderInfoByOrderNo; an empty input list gives an empty result.
            OrderHelper helper = new OrderHelper();
            List<Hashtable> resultList = new List<Hashtable>();
            foreach (var temp in orderNoList)
            {
                resultList.Add(helper.GetOrderInfoByOrderNo(temp));
            }
            return resultList;
        }

        /// <summary>
        /// 根据多个订单号查询订单信息(微信专用)
        /// </summary>
        /// <param name="orderNoList">订单号集合</param>
        /// <returns>订单信息</returns>
        public List<NormalTUOrderModel> GetNormalTUOrderModelList(List<string> orderNoList)
        {
            return new List<NormalTUOrderModel>();
        }

        /// <summary>
        /// 查询主订单关系表全部列表
        /// </summary>
        /// <param name="uOrderRela"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        public Page<Hashtable> QueryAllTUOrderRela(TUOrderRela uOrderRela, PageUtil pageUtil)
        {
            try
            {
                OrderHelper helper = new OrderHelper();
                Page<Hashtable> resultPage = new Page<Hashtable>();
                string HotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                // Limits both the row query and the total-count query to the current user's hotel.
                uOrderRela.Hotelcode = HotelCode;
                IList<Hashtable> result = BusinessFacade.UOrderRelaBusiness.QueryAllTUOrderRela(uOrderRela, pageUtil);
                foreach (Hashtable components in result)
                {
                    string togetherdesc = "";
                    // Companion details are gathered only for unpaged queries; in paged mode every
                    // row gets an empty togethers value.
                    if (pageUtil == null)
                    {
                        TUTogether toBsc=new TUTogether();
                        toBsc.CheckInNo = components["order_no"].ToString();
                        List<TUTogether> tolist = BusinessFacade.UTogetherBusiness.SearchUTogether(toBsc);
                        if (tolist != null && tolist.Count > 0)
                        {
                            // Joins each companion as a parenthesised name and ID pair with no
                            // separators; for example, two companions give (A:1)(B:2).
                            togetherdesc = tolist.Aggregate(togetherdesc, (current, toitem) => current + "(" + toitem.Name + ":" + toitem.IdNumber + ")"); 
                        }
                    }
                    // Hashtable.Add throws ArgumentException if the row already holds a togethers
                    // key.
                    components.Add("togethers", togetherdesc);

                    // A string literal's Equals is true only when the cell holds that exact
                    // string, so a boxed number such as 1 would not match. A row qualifies when
                    // main_mark is "1", invoic_state is "2" or in_state is "5", and its name, ID,
                    // stay, room, rate, card and channel fields are then replaced with the values
                    // OrderHelper returns for its order number.
                    if ("1".Equals(components["main_mark"]) || "2".Equals(components["invoic_state"]) || "5".Equals(components["in_state"]))
                    {
                        //查询现住人信息
                        Hashtable hinfo = helper.GetOrderInfoByOrderNo(components["order_no"].ToString());
                        components["name"] = hinfo["name"]; components["cred_no"] = hinfo["cred_no"];
                        components["check_in_time"] = hinfo["check_in_time"];
                        components["out_time"] = hinfo["out_time"];
                        components["third_order_no"] = hinfo["third_order_no"];
                        components["room_type_title"] = hinfo["room_type_title"];
                        components["room_no"] = hinfo["room_no"];
                        components["channel"] = hinfo["channel"];
                        components["market_type"] = hinfo["market_type"];
                        components["standard_type"] = hinfo["standard_type"];
                        components["standard"] = hinfo["standard"];
                        components["activity_code"] = hinfo["activity_code"];
                        components["standard_name"] = hinfo["standard_name"];
                        components["price"] = hinfo["price"];
                        components["card_no"] = hinfo["card_no"];
                        components["unit_name"] = hinfo["unit_name"];
                        components["medi_name"] = hinfo["medi_name"];
                    }
                }
                if (pageUtil != null)
                {
                    // In paged mode the same qualifying rows are looked up and overwritten a
                    // second time. The total is then set by running the query again without paging
                    // and counting every row.
                    foreach (Hashtable components in result)
                    {
                        if ("1".Equals(components["main_mark"]) || "2".Equals(components["invoic_state"]) || "5".Equals(components["in_state"]))
                        {
                            //查询现住人信息
                            Hashtable hinfo = helper.GetOrderInfoByOrderNo(components["order_no"].ToString());
                            components["name"] = hinfo["name"]; components["cred_no"] = hinfo["cred_no"];
                            components["check_in_time"] = hinfo["check_in_time"];
                            components["out_time"] = hinfo["out_time"];
                            components["third_order_no"] = hinfo["third_order_no"];
                            components["room_type_title"] = hinfo["room_type_title"];
                            components["room_no"] = hinfo["room_no"];
                            components["channel"] = hinfo["channel"];
                            components["market_type"] = hinfo["market_type"];
                            components["standard_type"] = hinfo["standard_type"];
                            components["standard"] = hinfo["standard"];
                            components["activity_code"] = hinfo["activity_code"];
                            components["standard_name"] = hinfo["standard_name"];
                            components["price"] = hinfo["price"];
                            components["card_no"] = hinfo["card_no"];
                            components["unit_name"] = hinfo["unit_name"];
                            components["medi_name"] = hinfo["medi_name"];
                        }
                    }
                    pageUtil.setTotalCount(BusinessFacade.UOrderRelaBusiness.QueryAllTUOrderRela(uOrderRela, null).Count);
                }
                // The returned page carries the edited rows and the same PageUtil the caller
                // passed, which now holds the total when one was given.
                resultPage.List = result;
                resultPage.pageUtil = pageUtil;
                return resultPage;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }
}
