/*
 * Handles part of the hotel user service: refusing reservations, sending check-in and room-change
 * stay data out through the QuhuhuOrder client, totalling an order's revenue from account entries,
 * and reading or writing co-residents, history orders and protocol prices. Most methods first read
 * the current hotel code from Common.User.GetUser(). They stamp that code onto the caller's filter
 * or entity, then hand it to the matching business object on
 * BusinessDataAccessFacade.BusinessFacade. RefuseUReserve calls the external refusal first, then
 * marks the reservation and its rooms, writes a check-in log row and saves an outbound XML record.
 * QunarCheckIn and QunarChangeRoom build the same QunarCheckOrderModel and price it with
 * GetOrderPrice. They differ in where the orders come from, which order number is sent and the
 * stay status they report.
 */
#region using goes here

using MELREVIO.Server.Business.Impl;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Service.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Text;
using MELREVIO.Server.Common;
using System.ServiceModel.Activation;
using System.Web.Script.Serialization;
using log4net;
using log4net.Config;
#endregion

namespace MELREVIO.Server.Service.User.Impl
{
    /// <summary>
    ///  UserService服务接口的实现类
    /// </summary>
    public partial class UserService : BaseService, IUUserService
        , IURoomPriceService
        , IUMemberTypeService
        , IUOrderService
        , IUPayMethodService
        , IUCheckInLogService
        , IUMemberService
        , IUGuestService 
        , IUTeamService
        , IUOrderRelaService
        , IUnitMediService
        , ICheckInService
        , IUReserveService
        , IUReserveRoomService
        , IUMaleModelService
        , IUProjectRelaService
        , IUMalePayService
        , IUTogtherService
        , IUMedRakeBackService
        , IUHistoryOrderService
        , IUProtocolPriceService
        , ISetLinkService
        , IUBreakfastVoucherService
        , IUGuestsGoodsManagementService
    {
        /// <summary>
        /// 拒绝预订
        /// </summary>
        public string RefuseUReserve(TUReserve uReserve, string reasonType, string reason)
        {
            // The current user's hotel code drives both the lookup of the hotel's external code
            // and the later outbound record. First throws if no hotel row matches, and that
            // happens before anything is sent.
            string hotelCode = Common.User.GetUser().HotelCode;
            string QlyhotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).First().QlyHotelCode;
            QuhuhuOrder qw = new QuhuhuOrder();
            // The refusal goes out first. It is keyed by the reservation's channel and third-party
            // order number plus the local order number, and it carries the current user's id and
            // name as the operator. The local steps below run only after this call returns.
            string res = qw.RefuseOrder(uReserve.Channel, QlyhotelCode, uReserve.ThirdOrderNo, uReserve.OrderNo, reasonType, reason, MELREVIO.Server.Service.Common.User.GetUser().UserId, MELREVIO.Server.Service.Common.User.GetUser().Name);
            {

                List<TUReserve> lTUReserve = new List<TUReserve>();
                bool resultUReserve = false;
                // The stored reservation is read by Id only to confirm that it exists. What
                // UpdateUReserve receives is the caller's uReserve object with its State
                // overwritten, not the stored row.
                lTUReserve = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReserve(new TUReserve { Id = uReserve.Id });
                // If no row has this Id, ERROR3 is returned and no local record changes, even
                // though the external refusal has already been sent.
                if (lTUReserve.Count > 0)
                {
                    // State "5" is set on the caller's object before the update. A failed update
                    // returns ERROR0 and skips the room updates, the log row and the outbound
                    // record.
                    uReserve.State = "5";
                    resultUReserve = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.UpdateUReserve(uReserve);

                    if (resultUReserve)
                    {
                        // Every reserve-room row whose MainOrderNo equals the reservation's order
                        // number is set to state "6", with one update call per room.
                        List<TUReserveRoom> lTUReserveRoom = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.QueryUReserveRoomJob(new TUReserveRoom { MainOrderNo = uReserve.OrderNo });
                        foreach (TUReserveRoom tr in lTUReserveRoom)
                        {
                            tr.State = "6";
                            BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.UpdateUReserveRoom(tr);
                        }
                        // The log row records a zero price, the current user as creator and the
                        // user's Ip. Its detail text holds the order number, the label from
                        // GetRefuseReasonType and the free-text reason, in that order.
                        TUCheckInLog tUCheckInLog = new TUCheckInLog();
                        tUCheckInLog.OrderNo = uReserve.OrderNo;
                        tUCheckInLog.Price = 0;
                        THUser thUser = MELREVIO.Server.Service.Common.User.GetUser();
                        tUCheckInLog.Creater = thUser.Name;
                        tUCheckInLog.CreateTime = DateTime.Now;
                        tUCheckInLog.BusinessDetail = "预订日志（拒绝预定:" + tUCheckInLog.OrderNo + "，拒单原因：" + GetRefuseReasonType(reasonType) + "：" + reason + ")";
                        tUCheckInLog.Ip = thUser.Ip;
                        tUCheckInLog.BusinessType = Logtype.GetBusinesstype("预订日志", "拒绝预定");
                        // Bigbusinesstype is the first two characters of the business type code,
                        // so Substring throws if GetBusinesstype returns fewer than two
                        // characters.
                        tUCheckInLog.Bigbusinesstype = tUCheckInLog.BusinessType.Substring(0, 2);
                        BusinessDataAccessFacade.BusinessFacade.UCheckInLogBusiness.SaveUCheckInLog(tUCheckInLog);
                        //推送去哪数据
                        QlyhotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).First().QlyHotelCode;
                        // The outbound XML record is saved only when the hotel has an external
                        // code. Hotels without one still get SUCCESS once the reservation update
                        // has succeeded.
                        if (!string.IsNullOrEmpty(QlyhotelCode))
                        {
                            THXmlUpdown obj = new THXmlUpdown() { Hotelcode = hotelCode, QlyHotelcode = QlyhotelCode };
                            string method = "4";//订单取消
                            // The reservation's order number fills both order arguments, and the
                            // last argument is passed as an empty string.
                            SaveHXmlUpdown(obj, Bussinesstype.BusinessType.拒绝预定, "3", uReserve.OrderNo, uReserve.OrderNo, method,string.Empty);
                        }
                        return MELREVIO.Server.Common.Constants.SUCCESS;
                    }
                    else
                    {
                        return MELREVIO.Server.Common.Constants.ERROR0;
                    }
                }
                else
                    return MELREVIO.Server.Common.Constants.ERROR3;

            }
        }

        /// <summary>
        /// 取拒绝类型描述
        /// </summary>
        /// <param name="reasonType"></param>
        /// <returns></returns>
        private string GetRefuseReasonType(string reasonType)
        {
            // This default label stays in place for any code the switch does not list, including a
            // null reasonType. "9" maps to the same text. For example, "24" gives the
            // partial-full-house label, while "99" falls back to the default.
            string refuseReasonType = "其他原因";
            switch (reasonType)
            {
                case "3":
                    refuseReasonType = "全部满房";
                    break;
                case "4":
                    refuseReasonType = "到店时间过晚";
                    break;
                case "5":
                    refuseReasonType = "价格不符";
                    break;
                case "6":
                    refuseReasonType = "需要担保";
                    break;
                case "7":
                    refuseReasonType = "特殊要求无法满足";
                    break;
                case "8":
                    refuseReasonType = "重复订单";
                    break;
                case "9":
                    refuseReasonType = "其他原因";
                    break;
                case "20":
                    refuseReasonType = "酒店装修/停业";
                    break;
                case "24":
                    refuseReasonType = "部分满房";
                    break;
            }
            return refuseReasonType;
        }

        /// <summary>
        /// 去哪入住接口对接
        /// </summary>
        /// <param name="tuOrderList"></param>
        /// <param name="tuReserve"></param>
        /// <param name="tuGuest"></param>
        /// <returns></returns>
        public string QunarCheckIn(List<TUOrder> tuOrderList, TUReserve tuReserve, TUGuest tuGuest)
        {
            // As in RefuseUReserve, the user's hotel code is mapped to the external hotel number
            // through the hotel table, and First throws when no row matches.
            string hotelCode = Common.User.GetUser().HotelCode; //去呼呼接口对接编码
            string qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).First().QlyHotelCode;   //去哪儿编码
            Dictionary<string, Object> DicQunarCheckIn = new Dictionary<string, object>();
            QunarCheckOrderModel qunarOrder = new QunarCheckOrderModel();
            qunarOrder.hotelNo = qlyHotelCode;  //去呼呼中的酒店编
            qunarOrder.operatorGuid = Common.User.GetUser().UserId;
            qunarOrder.operatorName = Common.User.GetUser().Name;
            qunarOrder.channelOrderNo = tuReserve.ThirdOrderNo;
            qunarOrder.channelCode = tuReserve.Channel;
            // The reservation's order number is passed to GetOrderPrice as the relation code, the
            // same value QunarChangeRoom treats as a relation code. GetOrderPrice is called up to
            // twice here. When the account entries sum to "0", the string form of RoomCreditLimit
            // is sent instead; for example, a reservation with no matching entries reports its
            // credit limit.
            qunarOrder.orderPrice = GetOrderPrice(tuReserve.OrderNo) == "0" ? tuReserve.RoomCreditLimit.ToString() : GetOrderPrice(tuReserve.OrderNo);
            qunarOrder.customerName = tuReserve.Name;
            qunarOrder.contactorName = tuReserve.Name;
            qunarOrder.contactTelNo = tuReserve.Mobile;
            // The header room type comes from the first reserve room under this reservation. First
            // throws if the reservation has no rooms.
            qunarOrder.phyRoomTypeCode =  BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.QueryUReserveRoomJob(new TUReserveRoom { MainOrderNo = tuReserve.OrderNo }).First().RoomtypeCode;   //调用第三方查找的房型编码

            JavaScriptSerializer json = new JavaScriptSerializer();
            List<OrderList> OrderLists = new List<OrderList>();
            List<String> tuOrderslist = new List<string>();
            OrderList orderList = new OrderList();
            List<StayList> stayList = new List<StayList>();
            // Each order becomes one stay entry, with its check-in time formatted as yyyy-MM-dd
            // HH:mm:ss and an empty check-out time. CheckInTime.Value throws if any order has no
            // check-in time.
            foreach (TUOrder iTUOrder in tuOrderList)
            {
                tuOrderslist.Add(iTUOrder.OrderNo);
                StayList s;
                s = new StayList();
                s.guestName = iTUOrder.Name;
                s.realCheckInTime = iTUOrder.CheckInTime.Value.ToString("yyyy-MM-dd HH:mm:ss");
                s.realCheckOutTime = "";
                s.phyRoomTypeCode = iTUOrder.RoomTypeCode; //第三方房型编码
                s.roomNo = iTUOrder.RoomCode; //房间名称
                s.stayStatus = "02"; //入住状态--默认入住
                s.remark = iTUOrder.Remark;
                stayList.Add(s);
            }
            orderList.stayList = stayList;
            // All stays go into a single OrderList whose orderNo is the comma-joined order
            // numbers, so orders A1 and A2 give "A1,A2". An empty tuOrderList gives an empty
            // orderNo and no stays.
            orderList.orderNo = String.Join(",", tuOrderslist.ToArray());

            OrderLists.Add(orderList);
            qunarOrder.orderList = OrderLists;

            // Only the outbound call is guarded. Its exceptions are logged and their message is
            // returned as the result, while failures in the lookups above reach the caller. A
            // non-SUCCESS string from the client is returned unchanged.
            try
            {
                QuhuhuOrder qw = new QuhuhuOrder();
                string str = qw.CheckIn(qunarOrder);
                if (str == MELREVIO.Server.Common.Constants.SUCCESS)
                {
                    return MELREVIO.Server.Common.Constants.SUCCESS;
                }
                else
                {
                    return str;
                }
            }
            catch (Exception e)
            {
                log.Error("去呼呼入住接口对接异常:" + e.Message);//日志记录

                return e.Message;
            }
        }

        /// <summary>
        /// 去哪换房接口对接
        /// </summary>
        /// <param name="orderNO">入住订单号</param>
        /// <returns></returns>
        public string QunarChangeRoom(String orderNO)
        {
            string hotelCode = Common.User.GetUser().HotelCode; //去呼呼接口对接编码
            string qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).First().QlyHotelCode;   //去哪儿编码
            // The check-in order number is resolved to its relation row, and First throws if the
            // order has none. The relation code then selects every order in the group as well as
            // the reservation.
            TUOrderRela tuOrderRela = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(new TUOrderRela() { OrderNo = orderNO }).First();

            List<TUOrder> orderList = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder() { RelaCode = tuOrderRela.RelaCode });
            // The reservation is the one whose OrderNo equals the relation code. Without one, the
            // method returns a fixed message and sends nothing.
            TUReserve tuReserve = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReserve(new TUReserve() { OrderNo = tuOrderRela.RelaCode }).FirstOrDefault();
            if (tuReserve != null)
            {
                Dictionary<String, Object> DicQunarCheckIn = new Dictionary<string, object>();
                QunarCheckOrderModel qunarOrder = new QunarCheckOrderModel();
                qunarOrder.hotelNo = qlyHotelCode;  //去呼呼中的酒店编
                qunarOrder.operatorGuid = Common.User.GetUser().UserId;
                qunarOrder.operatorName = Common.User.GetUser().Name;
                // Here channelOrderNo carries the local reservation order number, whereas
                // QunarCheckIn sends ThirdOrderNo.
                qunarOrder.channelOrderNo = tuReserve.OrderNo;
                qunarOrder.channelCode = tuReserve.Channel;
                // The price is taken straight from the relation code's account entries, with no
                // credit-limit fallback when it comes to "0".
                qunarOrder.orderPrice = GetOrderPrice(tuOrderRela.RelaCode);
                qunarOrder.customerName = tuReserve.Name;
                qunarOrder.contactorName = tuReserve.Name;
                qunarOrder.contactTelNo = tuReserve.Mobile;
                qunarOrder.phyRoomTypeCode = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.QueryUReserveRoomJob(new TUReserveRoom { MainOrderNo = tuReserve.OrderNo }).First().RoomtypeCode;   //房型编码 

                JavaScriptSerializer json = new JavaScriptSerializer();
                List<OrderList> OrderLists = new List<OrderList>();
                List<string> tuOrderslist = new List<string>();
                OrderList orderList1 = new OrderList();
                List<StayList> stayList = new List<StayList>();
                // Every order sharing the relation code is reported, not only the one passed in,
                // so the payload describes the whole group after the room change.
                foreach (TUOrder iTUOrder in orderList)
                {
                    tuOrderslist.Add(iTUOrder.OrderNo);
                    StayList s;
                    s = new StayList();
                    s.guestName = iTUOrder.Name;
                    s.realCheckInTime = iTUOrder.CheckInTime.Value.ToString("yyyy-MM-dd HH:mm:ss");
                    s.realCheckOutTime = "";
                    s.phyRoomTypeCode = iTUOrder.RoomTypeCode; //第三方房型编码
                    s.roomNo = iTUOrder.RoomCode; //房间名称
                    s.stayStatus = "06"; //入住状态--换房
                    s.remark = iTUOrder.Remark;
                    stayList.Add(s);
                }
                orderList1.stayList = stayList;
                orderList1.orderNo = String.Join(",", tuOrderslist.ToArray());

                OrderLists.Add(orderList1);
                qunarOrder.orderList = OrderLists;

                try
                {
                    QuhuhuOrder qw = new QuhuhuOrder();
                    // The same client method as in QunarCheckIn sends the change. Only the payload
                    // differs: the order source, the channel order number and the stay status.
                    string str = qw.CheckIn(qunarOrder);
                    if (str == MELREVIO.Server.Common.Constants.SUCCESS)
                    {
                        return MELREVIO.Server.Common.Constants.SUCCESS;
                    }
                    else
                    {
                        return str;
                    }
                }
                catch (Exception e)
                {
                    log.Error("去呼呼换房接口对接异常:" + e.Message);//日志记录
                    return e.Message;
                }
            }
            else
                return "不存在预定订单";
        }


        /// <summary>
        /// 根据预定订单号取订单的总价格(入住订单+续住订单)
        /// </summary>
        /// <param name="relaCode">预约订单关系编号</param>
        /// <returns></returns>
        public string GetOrderPrice(string relaCode)
        {
            // The string starts at "0" and is overwritten by the total below, so it stays "0" only
            // if the sum is zero.
            string price = "0";

            //住订单新逻辑：① 行政对应金额为：YW-SR-FF； ② 会员对应金额为：YW-SR-XF ；
            List<THAccounts> accountsList = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(
                    new THAccounts() { RelaCode = relaCode, BusinessTypeLike = "YW-SR-FF" });
            // Account entries are matched by relation code plus a BusinessTypeLike filter. A null
            // Money counts as zero, and the sums are taken in float, which can round large or
            // fractional amounts.
            float sumBalance = accountsList.Sum(cc => { return (float)(cc.Money ?? 0); });

            List<THAccounts> accountsList2 = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(
            new THAccounts() { RelaCode = relaCode, BusinessTypeLike = "YW-SR-XF" });
            // The second sum uses the other business-type filter for the same relation code, and
            // both totals are added together.
            float sumBalance2 = accountsList2.Sum(cc => { return (float)(cc.Money ?? 0); });


            //订单金额应包含 行政和会员金额
            price = (sumBalance + sumBalance2).ToString();

            // Worked example: FF entries of 100 and 50 plus one XF entry of 30 give "180". No
            // entries at all give "0", which is the value QunarCheckIn tests before falling back
            // to the credit limit.
            return price;
        }


        /// <summary>
        /// 查询散客预约同住人列表
        /// </summary>
        /// <param name="uMaleModel"></param>
        /// <returns></returns>
        public List<TUMaleModel> SearchUMaleModel(TUMaleModel uMaleModel)
        {
            try
            {
                // The query is always narrowed to the current user's hotel by overwriting
                // Hotelcode on the caller's filter object. Any failure is rethrown as a plain
                // Exception that carries only the original message.
                string hotelCode = Common.User.GetUser().HotelCode;
                uMaleModel.Hotelcode = hotelCode;
                List<TUMaleModel> lTUMaleModel = BusinessDataAccessFacade.BusinessFacade.UMaleModelBusiness.SearchUMaleModel(uMaleModel);

                return lTUMaleModel;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        public IList<Hashtable> QueryUMaleModel(TUMaleModel uMaleModel)
        {
            return null;
        }

        public bool DeleteUMaleModel(TUMaleModel uMaleModel)
        {
            return false;
        }

        public bool UpdateUMaleModel(TUMaleModel uMaleModel)
        {
            return false;
        }

        public bool SaveUMaleModel(TUMaleModel uMaleModel)
        {
            return false;
        }


        /// <summary>
        /// 查询预约单订单关联表
        /// </summary>
        /// <param name="uProjectRela"></param>
        /// <returns></returns>
        public List<TUProjectRela> SearchUProjectRela(TUProjectRela uProjectRela)
        {
            try
            {
                // As in SearchUMaleModel, Hotelcode on the caller's filter is replaced with the
                // current hotel, and exceptions are rethrown with only their message.
                string hotelCode = Common.User.GetUser().HotelCode;
                uProjectRela.Hotelcode = hotelCode;
                List<TUProjectRela> lTUProjectRela = BusinessDataAccessFacade.BusinessFacade.UProjectRelaBusiness.SearchUProjectRela(uProjectRela);

                return lTUProjectRela;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        public IList<Hashtable> QueryUProjectRela(TUProjectRela uProjectRela)
        {
            return null;
        }

        public bool DeleteUProjectRela(TUProjectRela uProjectRela)
        {
            return false;
        }

        public bool UpdateUProjectRela(TUProjectRela uProjectRela)
        {
            return false;
        }

        public bool SaveUProjectRela(TUProjectRela uProjectRela)
        {
            return false;
        }


        /// <summary>
        /// 查询临时支付信息
        /// </summary>
        /// <param name="uMalePay"></param>
        /// <returns></returns>
        public List<TUMalePay> SearchUMalePay(TUMalePay uMalePay)
        {
            return null;
        }

        public IList<Hashtable> QueryUMalePay(TUMalePay uMalePay)
        {
            return null;
        }

        public bool DeleteUMalePay(TUMalePay uMalePay)
        {
            return false;
        }

        public bool UpdateUMalePay(TUMalePay uMalePay)
        {
            return false;
        }

        public bool SaveUMalePay(TUMalePay uMalePay)
        {
            return false;
        }

        #region 同住人(云快会通再入正式环境扩展)

        public List<TUTogether> SearchUTogether(TUTogether uTogether)
        {

            // No hotel code is added here, unlike SaveUTogether, so the filter reaches the
            // business layer exactly as given.
            return BusinessDataAccessFacade.BusinessFacade.UTogetherBusiness.SearchUTogether(uTogether);
        }

        public IList<Hashtable> QueryUTogether(TUTogether uTogether)
        {
            return BusinessDataAccessFacade.BusinessFacade.UTogetherBusiness.QueryUTogether(uTogether);
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="uTogether"></param>
        /// <returns></returns>
        public bool DeleteUTogether(TUTogether uTogether)
        {
            return BusinessDataAccessFacade.BusinessFacade.UTogetherBusiness.DeleteUTogether(uTogether);
        }
        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="uTogether"></param>
        /// <returns></returns>
        public bool UpdateUTogether(TUTogether uTogether)
        {
            return BusinessDataAccessFacade.BusinessFacade.UTogetherBusiness.UpdateUTogether(uTogether);
        }
        /// <summary>
        /// 添加数据
        /// </summary>
        /// <param name="uTogether"></param>
        /// <returns></returns>
        public bool SaveUTogether(TUTogether uTogether)
        {
            // Save stamps the creation time and the current hotel code on the caller's object
            // before delegating.
            string hotelCode = Common.User.GetUser().HotelCode;
            uTogether.CreateTime = DateTime.Now;
            uTogether.HotelCode = hotelCode;
            return BusinessDataAccessFacade.BusinessFacade.UTogetherBusiness.SaveUTogether(uTogether);
        }

        /// <summary>
        /// 更新并保存同住人信息
        /// </summary>
        /// <param name="uTogethers">同住人列表</param>
        /// <returns></returns>
        public bool UpdateAndSaveUTogether(List<TUTogether> uTogethers)
        {
            string hotelCode = Common.User.GetUser().HotelCode;
            // One Checkin instance, built on the same data access facade, is shared by every item
            // in the loop.
            Checkin checkin = new Checkin(BusinessDataAccessFacade);
            foreach (TUTogether uTogether in uTogethers)
            {
                // A Sex value of 0 is replaced with 2 before it is used, so the guest record and
                // the together record both receive 2.
                if (uTogether.Sex == 0)
                {
                    uTogether.Sex = 2;
                }
                uTogether.CreateTime = DateTime.Now;
                uTogether.HotelCode = hotelCode;
                TUTogetherNew uTogetherNew = new TUTogetherNew();

                //更新库
                GetPingyin py = new GetPingyin();
                string spell = py.Convert(uTogether.Name, false);
                // The guest is passed to OperationGuest with CertType "0" and a pinyin spelling of
                // the name before the archive lookup below. That lookup searches by the same name
                // and certificate number.
                checkin.OperationGuest(new TUGuest { CertNo = uTogether.IdNumber, Sex = uTogether.Sex, CertType = "0", Name = uTogether.Name, Address = uTogether.Address, Photo = uTogether.Photo,Spell=spell });

                // What gets persisted is a new TUTogetherNew built from the item, not the incoming
                // TUTogether. Without an Id it is saved as a new row; with an Id it is updated
                // under that Id.
                if (!uTogether.Id.HasValue)
                {
                    // First throws if no guest matches both the name and the certificate number,
                    // which stops the whole loop with an exception.
                    string archivesNo = BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.SearchUGuest(new TUGuest { Name = uTogether.Name, CertNo = uTogether.IdNumber }).First().ArchivesNo;
                    uTogetherNew.ArchivesNo = archivesNo;
                    uTogetherNew.OrderNo = uTogether.CheckInNo;
                    uTogetherNew.RoomNo = uTogether.RoomCode;
                    uTogetherNew.Remark = uTogether.Remark;
                    uTogetherNew.HotelCode = hotelCode;
                    uTogetherNew.CreateTime = DateTime.Now;
                    bool result = BusinessDataAccessFacade.BusinessFacade.UTogetherBusiness.SaveUTogether(uTogetherNew);
                    // The first failed save returns false and ends the loop. Nothing in this
                    // method removes rows already written for earlier items.
                    if (!result)
                        return false;
                }
                else
                {
                    string archivesNo = BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.SearchUGuest(new TUGuest { Name = uTogether.Name, CertNo = uTogether.IdNumber }).First().ArchivesNo;
                    uTogetherNew.ArchivesNo = archivesNo;
                    uTogetherNew.OrderNo = uTogether.CheckInNo;
                    uTogetherNew.RoomNo = uTogether.RoomCode;
                    uTogetherNew.Remark = uTogether.Remark;
                    uTogetherNew.HotelCode = hotelCode;
                    uTogetherNew.CreateTime = DateTime.Now;
                    uTogetherNew.Id = uTogether.Id;
                    // The update path copies the same fields as the save path and adds only the
                    // Id, so both paths set the same values.
                    bool result = BusinessDataAccessFacade.BusinessFacade.UTogetherBusiness.UpdateUTogetherNew(uTogetherNew);
                    if (!result)
                        return false;
                }
            }
            // Reached only when every item succeeded. An empty list returns true without writing
            // anything.
            return true;
        }
        #endregion


        #region 历史订单(云快会通再入正式环境扩展)

        public List<TUHistoryOrder> SearchUHistoryOrder(TUHistoryOrder uHistoryOrder)
        {
            // The history query is narrowed to the current user's hotel by overwriting Hotelcode
            // on the filter.
            string hotelCode = Common.User.GetUser().HotelCode;
            uHistoryOrder.Hotelcode = hotelCode;
            return BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.SearchUHistoryOrder(uHistoryOrder);
        }

        //历史
        public List<TUHistoryOrder> LS_SearchUHistoryOrder(TUHistoryOrder uHistoryOrder)
        {
            // Unlike SearchUHistoryOrder, this passes the filter unchanged and adds no hotel code.
            return BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.SearchUHistoryOrder(uHistoryOrder);
        }
        #endregion

        #region 协议价格(云快会通再入正式环境扩展)

        public List<TUProtocolPrice> SearchUProtocolPrice(TUProtocolPrice uProtocolPrice)
        {
            try
            {
              
                // Every protocol-price operation below overwrites HotelCode with the current
                // user's hotel before delegating, and rethrows failures as a plain Exception
                // holding only the message.
                string hotelCode = Common.User.GetUser().HotelCode;
                uProtocolPrice.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.UProtocolPriceBusiness.SearchUProtocolPrice(uProtocolPrice);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        public IList<Hashtable> QueryUProtocolPrice(TUProtocolPrice uProtocolPrice)
        {
            try
            {
               
                string hotelCode = Common.User.GetUser().HotelCode;
                uProtocolPrice.HotelCode = hotelCode;
                // Query returns the business layer's rows as hashtables, still scoped to the
                // current hotel.
                IList<Hashtable> list = BusinessDataAccessFacade.BusinessFacade.UProtocolPriceBusiness.QueryUProtocolPrice(uProtocolPrice);

                return list;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        public string DeleteUProtocolPrice(TUProtocolPrice uProtocolPrice)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                uProtocolPrice.HotelCode = hotelCode;
                // The delete's boolean result is turned into the SUCCESS or ERROR0 string
                // constants for the caller.
                bool result = BusinessDataAccessFacade.BusinessFacade.UProtocolPriceBusiness.DeleteUProtocolPrice(uProtocolPrice);
                if (result)
                {
                    return MELREVIO.Server.Common.Constants.SUCCESS;
                }
                else
                {
                    return MELREVIO.Server.Common.Constants.ERROR0;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        public bool UpdateUProtocolPrice(TUProtocolPrice uProtocolPrice)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                uProtocolPrice.HotelCode = hotelCode;
                // Update returns the business layer's boolean directly, unlike
                // DeleteUProtocolPrice, which returns a string.
                bool result = BusinessDataAccessFacade.BusinessFacade.UProtocolPriceBusiness.UpdateUProtocolPrice(uProtocolPrice);

                return result;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        public bool SaveUProtocolPrice(TUProtocolPrice uProtocolPrice)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                uProtocolPrice.HotelCode = hotelCode;
                // Save returns the business layer's boolean directly, with the hotel code already
                // stamped on the entity.
                bool result = BusinessDataAccessFacade.BusinessFacade.UProtocolPriceBusiness.SaveUProtocolPrice(uProtocolPrice);

                return result;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }


        /// <summary>
        /// 更新或者新增
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>Constants.SUCCESS-成功，否则操作失败</returns>
        public string UpdateorAddUProtocolPrice(TUProtocolPrice obj)
        {
            try
            {
                String hotelCode = Common.User.GetUser().HotelCode;
                obj.HotelCode = hotelCode;
                // LastModTime is set on every call, whichever of the three paths below is taken.
                obj.LastModTime = DateTime.Now;
                bool result = false;
                //有编号则认为数据存在
                TUProtocolPrice sea2 = new TUProtocolPrice { Id = obj.Id, HotelCode = hotelCode };

                //查询数据库是否存在
                if (obj.Id.HasValue)
                {
                    // The existence check filters by Id together with the current hotel. An Id
                    // that is not found under this hotel counts as missing: for example, Id 7 with
                    // no match here sends the object, with Id 7 still set, to SaveUProtocolPrice.
                    List<TUProtocolPrice> ll = BusinessDataAccessFacade.BusinessFacade.UProtocolPriceBusiness.SearchUProtocolPrice(sea2);
                    if (ll != null && ll.Count > 0)
                    {
                        result = BusinessDataAccessFacade.BusinessFacade.UProtocolPriceBusiness.UpdateUProtocolPrice(obj);
                    }
                    else
                    {
                        result = BusinessDataAccessFacade.BusinessFacade.UProtocolPriceBusiness.SaveUProtocolPrice(obj);
                    }
                }
                else
                {
                    // An object without an Id always goes to SaveUProtocolPrice, with no lookup
                    // first.
                    result = BusinessDataAccessFacade.BusinessFacade.UProtocolPriceBusiness.SaveUProtocolPrice(obj);
                }
                // Whichever of update or save ran, its boolean result becomes SUCCESS or ERROR0.
                if (result)
                {
                    return MELREVIO.Server.Common.Constants.SUCCESS;
                }
                else
                {
                    return MELREVIO.Server.Common.Constants.ERROR0;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        #endregion
    }
}
