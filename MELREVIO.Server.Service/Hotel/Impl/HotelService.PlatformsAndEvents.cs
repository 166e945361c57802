/*
 * Server-side operations in a partial hotel service that push check-outs to two outside channels,
 * wrap member balance and point changes, build a per-order daily revenue summary, and manage
 * banquet event records. Most methods read the logged-in user to find the hotel, then load rows
 * through the business facade. The daily summary runs in stages. First, accounts in a time range
 * are grouped by order number into "ff" and "sp" totals. Then each order number is resolved to
 * display fields by following order-relation, team, history and order records. The banquet methods
 * all stamp the current user's hotel code onto the request before delegating.
 */
using MELREVIO.Server.Business.Hotel;
using MELREVIO.Server.DataAccess;
using MELREVIO.Server.Models.Hotel;
using static MELREVIO.Server.Models.Hotel.Bussinesstype;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.NewCommon;
using MELREVIO.Server.NewModel;
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceModel;
using MELREVIO.Server.Common;
using MELREVIO.Server.Business.User;

using MELREVIO.Server.NewModel.ThirdMember;
namespace MELREVIO.Server.Service.Hotel.Impl
{
    using Member = MELREVIO.Server.NewModel.ThirdMember.Member;
    public partial class HotelService : BaseService,
        IBankAccountService,
        IDeptService,
        IEmplService,
        IUserService,
        IUserHotelService,
        IPermissionService,
        IRoleService,
        IRolePermService,
        IUserRoleService,
        IHotelService,
        IHLinkService,
        IUpdateLogService,
        ISysConstantService,
        IThStandardService,
        IHAccounts,
        IHBusinessService,
        IHBusinessRemarkService,
        IHSettlementService,
        IHShiftService,
        IHModuleConstService,
        IHCheckinAnalysisByGuestService,
        IHUnitAccountService,
        IHXmlUpdownService,
        IGetServerTime,
        ISysHzService,
        IHBillNoMaintenanceService,
        IHBillRelatedService,
        IHPrintHistoryService,
        IHMessageService,
        IHInvoiceRecordsService,
        IHEventMainService,
        IHEventPointExchRoomLogService,
        IHGuestcontrolService,
        IHCheckinAnalysisByRoomtypeService,
        IHCheckinAnalysisbyStandandServive,
        IHAccountBookService
    {
        /// <summary>
        /// 去哪儿酒店离店
        /// </summary>
        /// <param name="orderList"></param>
        /// <param name="tuReserve"></param>
        /// <returns></returns>
        public string QunarOrderCheckOut(IList<TUHistoryOrder> orderList, TUReserve tuReserve)
        {
            // The hotel comes from the logged-in user, and First() throws if no hotel row matches.
            // These lookups sit outside the try below, so such errors reach the caller instead of
            // being turned into a returned message.
            string hotelcode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
            THHotel hhotel = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelcode }).First();

            string mallHotelCode = hhotel.QlyHotelCode;//mallHotelCode是去哪儿万亿平台下的hotelCode
            //创建model
            QunarCheckOrderModel model = new QunarCheckOrderModel();
            model.hotelNo = mallHotelCode;//取哪儿酒店在万亿平台上的Code
            model.operatorGuid = MELREVIO.Server.Service.Common.User.GetUser().UserId;
            model.operatorName = MELREVIO.Server.Service.Common.User.GetUser().Name;
            model.channelOrderNo = tuReserve.ThirdOrderNo;
            model.channelCode = tuReserve.Channel;
            // The reservation's OrderNo is passed as the relation code, so the price is the sum of
            // that order's YW-SR-FF and YW-SR-XF account money.
            model.orderPrice = GetOrderPrice(tuReserve.OrderNo);
            model.customerName = tuReserve.Name;
            model.contactorName = tuReserve.Name;
            model.contactTelNo = tuReserve.Mobile;
            // The room type is taken from the first reserve-room row under this main order; a
            // reservation with no rows makes First() throw.
            model.phyRoomTypeCode = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.QueryUReserveRoomJob(new TUReserveRoom { MainOrderNo = tuReserve.OrderNo }).First().RoomtypeCode;
            List<OrderList> orderList1 = new List<OrderList>();
            List<string> orderNos = new List<string>();
            OrderList orderInfo = new OrderList();
            List<StayList> stayLists = new List<StayList>();
            // Every history order becomes one stay, and all stays share a single OrderList entry
            // instead of one entry each.
            foreach (TUHistoryOrder item in orderList)
            {
                orderNos.Add(item.CheckInno);
                var stay = new StayList();
                stay.guestName = item.Name;
                // The casts throw InvalidOperationException when a check-in or departure time is
                // null, so each history order needs both times set.
                stay.realCheckInTime = ((DateTime)item.CheckIntime).ToString("yyyy-MM-dd HH:mm:ss");
                stay.realCheckOutTime = ((DateTime)item.OutTime).ToString("yyyy-MM-dd HH:mm:ss");
                stay.phyRoomTypeCode = item.Roomtypecode;
                stay.roomNo = item.RoomCode;
                stay.stayStatus = "03";
                stay.remark = item.Remark;
                stayLists.Add(stay);
            }
            orderInfo.stayList = stayLists;
            // Check-in numbers are joined with commas, e.g. C01 and C02 give "C01,C02". An empty
            // orderList yields an empty string and an empty stay list.
            orderInfo.orderNo = string.Join(",", orderNos.ToArray());
            orderList1.Add(orderInfo);
            model.orderList = orderList1;
            // Only the outbound call is guarded. A failure is logged and its message returned in
            // place of the response, so callers get a string either way.
            try
            {
                QuhuhuOrder quhuhu = new QuhuhuOrder();
                return quhuhu.CheckOut(model);
            }
            catch (Exception e)
            {
                log.Error("去呼呼入住接口对接异常:" + e.Message);
                return e.Message;
            }
        }

        /// <summary>
        /// 获取取呼呼订单离店金额
        /// </summary>
        /// <param name="relaCode"></param>
        /// <returns></returns>
        public string GetOrderPrice(string relaCode)
        {
            string a_str = "0";
            // Sums are taken per BusinessTypeLike pattern, and rows with null Money count as 0.
            // With no rows both sums are 0, so the result is "0".
            List<THAccounts> ahcclist = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts { RelaCode = relaCode, BusinessTypeLike = "YW-SR-FF" });
            float hytotal = ahcclist.Sum<THAccounts>(cc => cc.Money.HasValue ? cc.Money.Value : 0);
            List<THAccounts> ryflist = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts { RelaCode = relaCode, BusinessTypeLike = "YW-SR-XF" });
            float ryftotal = ryflist.Sum<THAccounts>(cc => cc.Money.HasValue ? cc.Money.Value : 0);
            // The two totals are added as floats and formatted with the current culture, e.g. 200
            // and 35.5 give "235.5".
            a_str = (hytotal + ryftotal).ToString();
            return a_str;
        }

        /// <summary>
        /// 用手机号获取携程大会员会员信息
        /// </summary>
        /// <param name="cardcode"></param>
        /// <returns></returns>
        public Member GetMemCardByBigMember(string cardcode)
        {
            //查询大会员的信息
            BigDataByMember bigData = new BigDataByMember();
            // A new BigDataByMember is created on each call, and the lookup key is passed through
            // unchanged.
            return bigData.GetMemCard(cardcode);
        }

        /// <summary>
        /// 单独刷卡
        /// </summary>
        /// <param name="orderno"></param>
        /// <param name="cardno"></param>
        /// <param name="money"></param>
        /// <returns></returns>
        public MemberByBlance ChangeMemberMoney(string orderno, string cardno, double money)
        {
            BigDataByMember bigData = new BigDataByMember();
            // Balance changes made here always use type RZTC; only the point method lets the
            // caller choose the type.
            return bigData.ChangeMemberMoney(orderno, cardno, money, BigMemberTypeByBlance.Type.RZTC);
        }

        /// <summary>
        /// 大会员积分兑换
        /// </summary>
        /// <param name="orderno"></param>
        /// <param name="cardno"></param>
        /// <param name="point"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public MemberByBlance ChangeMemberPoint(string orderno, string cardno, double point, BigMemberTypeByIntegal.Type type)
        {
            BigDataByMember bigData = new BigDataByMember();
            return bigData.ChangeMemberPoint(orderno, cardno, point, type);
        }

        /// <summary>
        /// 查询单日账目
        /// </summary>
        /// <param name="hBusiness"></param>
        /// <returns></returns>
        public List<Hashtable> QueryDailyAccounts(THBusiness hBusiness)
        {
            MELREVIO.Server.Service.Common.OrderHelper help = new MELREVIO.Server.Service.Common.OrderHelper();
            List<Hashtable> hashList = new List<Hashtable>();
            string hotelCode = hBusiness.HotelCode;
            // Only a null HotelCode on the request falls back to the logged-in user's hotel; an
            // empty string is used as given.
            if (hBusiness.HotelCode == null)
            {
                hotelCode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
            }
            // Accounts are filtered by consume time between the request's business start and end;
            // the second argument is passed as null.
            var accountsList = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.QueryHAccounts(new THAccounts
            {
                HotelCode = hotelCode,
                ConsumeTime = hBusiness.BusinessStartDatetime,
                ConsumeTime2 = hBusiness.BusinessEndDatetime
            }, null);
            // Grouping happens in memory, and only rows whose business_type contains YW-SR-FF or
            // YW-SR-XF reach the result.
            var hlist = GetSumByOrderNo(accountsList);
            foreach (var ha in hlist)
            {
                var hash = new Hashtable();
                //根据no查询来源类型
                hash = GetOrderInfoByOrderNo(ha["order_no"].ToString());
                hash.Add("ff", Convert.ToSingle(ha["ff"]));
                hash.Add("sp", Convert.ToSingle(ha["sp"]));
                hashList.Add(hash);
            }
            return hashList;
        }

        /// <summary>
        /// 汇总订单号下的金额
        /// </summary>
        /// <param name="accountsList"></param>
        /// <returns></returns>
        private List<Hashtable> GetSumByOrderNo(IList<Hashtable> accountsList)
        {
            List<Hashtable> hashList = new List<Hashtable>();
            // Each order number is collected once, in first-seen order, from rows of either type;
            // rows of other types contribute no entry.
            var orderNoList = accountsList.Where(cc => cc["business_type"].ToString().Contains("YW-SR-FF") || cc["business_type"].ToString().Contains("YW-SR-XF")).Select(cc => cc["no"]).Distinct();

            foreach (var item in orderNoList)
            {
                Hashtable hash = new Hashtable();
                hash.Add("order_no", item);
                // Each total rescans the whole list, so the cost grows with orders times rows.
                // Example: rows A/FF 100, A/FF 50 and A/XF 20 give {order_no A, ff 150, sp 20}. A
                // null money value counts as 0.
                hash.Add("ff", accountsList.Where(cc => cc["business_type"].ToString().Contains("YW-SR-FF") && cc["no"].Equals(item)).Sum(cc => Convert.ToDecimal(cc["money"] ?? 0)));
                hash.Add("sp", accountsList.Where(cc => cc["business_type"].ToString().Contains("YW-SR-XF") && cc["no"].Equals(item)).Sum(cc => Convert.ToDecimal(cc["money"] ?? 0)));
                hashList.Add(hash);
            }

            return hashList;
        }

        /// <summary>
        /// 根据入住单号查询更新后的订单号
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        private Hashtable GetOrderInfoByOrderNo(string orderNo)
        {
            Hashtable hash = new Hashtable();
            // First() throws if the order number has no relation row, and every later branch
            // relies on this row.
            var order = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(new TUOrderRela { OrderNo = orderNo }).First();
            //团队拆分
            if ("1".Equals(order.MainMark) && "2".Equals(order.GroupMark))
            {
                var team = BusinessDataAccessFacade.BusinessFacade.UTeamBusiness.SearchUTeam(new TUTeam { RelaCode = order.RelaCode }).First();
                hash.Add("name", team.TeamName);
                hash.Add("checkIntime", order.CreateTime);
                hash.Add("out_time", order.InvoicTime);
                hash.Add("in_state", order.InState);
                hash.Add("invoic_state", order.InvoicState);
                hash.Add("order_no", orderNo);
                hash.Add("channel", "5");
            }
            else
            {
                // InvoicState 2 redirects to RelatedOrderNo. A main related order is shown as its
                // team, and an InState 5 related order is labelled 临客 with channel "6". Anything
                // else uses the related order's history row, or an empty table if there is none.
                if ("2".Equals(order.InvoicState))
                {
                    var relatedOrder = BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(new TUOrderRela { OrderNo = order.RelatedOrderNo }).First();
                    if (relatedOrder.MainMark == "1")
                    {
                        var team = BusinessDataAccessFacade.BusinessFacade.UTeamBusiness.SearchUTeam(new TUTeam { RelaCode = relatedOrder.RelaCode }).First();
                        hash.Add("name", team.TeamName);
                        hash.Add("checkIntime", relatedOrder.CreateTime);
                        hash.Add("out_time", relatedOrder.InvoicTime);
                        hash.Add("in_state", relatedOrder.InState);
                        hash.Add("invoic_state", relatedOrder.InvoicState);
                        hash.Add("order_no", orderNo);
                        hash.Add("channel", "5");
                    }
                    else if (relatedOrder.InState == "5")
                    {
                        hash.Add("name", "临客");
                        hash.Add("checkIntime", relatedOrder.CreateTime);
                        hash.Add("out_time", relatedOrder.InvoicTime);
                        hash.Add("in_state", relatedOrder.InState);
                        hash.Add("invoic_state", relatedOrder.InvoicState);
                        hash.Add("channel", "6");
                        hash.Add("order_no", orderNo);
                    }
                    else
                    {

                        IList<Hashtable> hashList = BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.QueryUHistoryOrder(new TUHistoryOrder { CheckInno = order.RelatedOrderNo });
                        if (hashList.Count() > 0)
                        {
                            hash = hashList.First();
                        }
                        else
                        {
                            hash = new Hashtable();
                        }
                    }
                }
                // Both checks below require InvoicState other than 2, so they never replace the
                // related-order result. The InState 3 branch has no such check and does replace
                // it. Any other combination leaves the table empty or as set above.
                if ("4".Equals(order.InState) && !"2".Equals(order.InvoicState))
                {
                    // InState 4 reads the history row for this check-in number, and First() throws
                    // if none exists.
                    hash = BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.QueryUHistoryOrder(new TUHistoryOrder { CheckInno = orderNo }).First();
                }
                else if ("5".Equals(order.InState) && !"2".Equals(order.InvoicState))
                {
                    hash.Add("name", "临客");
                    hash.Add("checkIntime", order.CreateTime);
                    hash.Add("out_time", order.InvoicTime);
                    hash.Add("in_state", order.InState);
                    hash.Add("invoic_state", order.InvoicState);
                    hash.Add("channel", "6");
                    hash.Add("order_no", orderNo);
                }
                else if ("3".Equals(order.InState))
                {
                    // InState 3 takes the live order row and adds fixed in_state 3 and
                    // invoic_state 1; Add throws if the query already returned either key.
                    hash = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.QueryUOrder(new TUOrder { OrderNo = orderNo }, null).First();
                    hash.Add("in_state", "3");
                    hash.Add("invoic_state", "1");
                }
            }

            return hash;
        }

        #region 众荟Restful
        /// <summary>
        /// 订单闪住离店（众荟）
        /// </summary>
        public string ZhongHuiOrderFlashCheckOut(List<TUOrder> tuorders, float xftotalcout)
        {
            try
            {
                string hoteliscode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                // The hotel is looked up in the user's own hotel list. Find returns null when it
                // is absent, which makes the later field reads throw inside the try.
                THHotel hhotel = MELREVIO.Server.Service.Common.User.GetUser().HHotels.Find(x => x.HotelCode == hoteliscode);
                List<MELREVIO.Server.NewModel.ZhongHui.OrderApplyPaymentRQ> reqs = new List<MELREVIO.Server.NewModel.ZhongHui.OrderApplyPaymentRQ>();
                // The reserve-room service is fetched from the container under the name
                // "UserService".
                var reserveServirce = MELREVIO.Server.Core.Common.SpringContextHolder<MELREVIO.Server.Service.User.IUReserveRoomService>.GetObject("UserService");
                foreach (var i in tuorders)
                {
                    // Each order is mapped to its main order number through the reserve-room
                    // lookup, and that number is sent as the hotel confirmation number.
                    string orderno = reserveServirce.SearchUReserveRoom(new TUReserveRoom { Hotelcode = hhotel.HotelCode, OrderNo = i.OrderNo }).First()["main_order_no"].ToString();
                    //创建ReserveApply请求接口对象
                    var req = new MELREVIO.Server.NewModel.ZhongHui.OrderApplyPaymentRQ();
                    req.OrderID = i.ThirdOrderNo;//众汇订单编号
                    req.HtlConfirmNo = orderno;//酒店订单号
                    req.HotelId = hhotel.Zhhotelcode;//上传酒店在众汇方编码
                    // Every request carries the same total passed in by the caller, not a
                    // per-order amount.
                    req.TotalCost = xftotalcout;//总房付款
                    req.RoomNo = i.RoomNo;//房间号
                    req.ClientName = i.Name;//用户姓名
                    // Missing check-in or due check-out times default to the current time; present
                    // values are round-tripped through ToString and DateTime.Parse.
                    DateTime dt = DateTime.Now;
                    req.ArriveTime = i.CheckInTime == null ? dt : DateTime.Parse(i.CheckInTime.ToString());//预计到达日期时间
                    req.DepartureTime = i.DueCheckOutTime == null ? dt : DateTime.Parse(i.DueCheckOutTime.ToString());//预计离开日期时间
                    reqs.Add(req);
                }
                // All requests go in one call, and success is judged only by the substring
                // "Success" appearing in the returned code.
                string code = MELREVIO.Server.Common.ZhongHuiFlashCheckout.OrderApplyPaymentRQ(reqs);
                if (code.IndexOf("Success") >= 0)
                {
                    MELREVIO.Server.Models.Hotel.THXmlUpdown thxm = new THXmlUpdown();
                    // The reservation is located by the first order's ThirdOrderNo, so this path
                    // needs a non-empty order list.
                    string hresv_no = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReserve(new TUReserve { Hotelcode = hoteliscode, ThirdOrderNo = tuorders[0].ThirdOrderNo }).First().OrderNo;
                    thxm.Hotelcode = hhotel.HotelCode;
                    string qlyHotlecode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = thxm.Hotelcode }).First().QlyHotelCode;
                    // The sync record is saved only when the hotel has a QlyHotelCode; either way
                    // the method returns Constants.SUCCESS.
                    if (!string.IsNullOrEmpty(qlyHotlecode))
                    {
                        thxm.QlyHotelcode = qlyHotlecode;
                        base.SaveHXmlUpdown(thxm, BusinessType.ZHHL, "1", string.Empty, hresv_no, MELREVIO.Server.NewModel.ZhongHui.Orderstatus.CheckOut.ToString(), string.Empty);
                    }
                    return code = MELREVIO.Server.Common.Constants.SUCCESS;

                }
                else
                {
                    log.Error("众荟闪住离店失败:" + code);
                    // This throw is caught below, so a rejected response is logged twice and
                    // reaches the caller as a new Exception carrying only the message.
                    throw new Exception(code);
                }
            }
            catch (Exception e)
            {
                log.Error("众荟闪住离店失败:" + e.Message);
                throw new Exception(e.Message);
            }
        }
        #endregion

        #region 预订订单直接结算
        public MELREVIO.Server.Models.Utils.Balance<System.Collections.Hashtable> SearchAllHAccountsList(THAccounts hAccounts)
        {
            return null;
        }
        #endregion


        #region 宴会

        public List<NewModel.Hotel.THEventMain> SearchTHEventMain(NewModel.Hotel.THEventMain thEventMain)
        {
            THUser user = MELREVIO.Server.Service.Common.User.GetUser();//当前登录用户
            // Whatever HotelCode the caller set is overwritten, which limits the search to the
            // logged-in user's hotel.
            thEventMain.HotelCode = user.HotelCode;
            return BusinessDataAccessFacade.BusinessFacade.HEventMainBusiness.SearchTHEventMain(thEventMain);
        }

        public IList<Hashtable> QueryTHEventExchInfo(Hashtable hashtable)
        {
            try
            {
                THUser user = MELREVIO.Server.Service.Common.User.GetUser();//当前登录用户
                string hotelCode = user.HotelCode;
                // Hashtable.Add throws if the caller already supplied HotelCode. That error, like
                // any facade error, is rethrown as a plain Exception with the same message.
                hashtable.Add("HotelCode", hotelCode);
                return BusinessDataAccessFacade.BusinessFacade.HEventMainBusiness.QueryTHEventExchInfo(hashtable);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        public IList<Hashtable> QueryTHEventRoomInfo(Hashtable hashtable)
        {
            try
            {
                THUser user = MELREVIO.Server.Service.Common.User.GetUser();//当前登录用户
                string hotelCode = user.HotelCode;
                // This has the same contract as the exchange query: the table must not already
                // contain HotelCode.
                hashtable.Add("HotelCode", hotelCode);
                return BusinessDataAccessFacade.BusinessFacade.HEventMainBusiness.QueryTHEventRoomInfo(hashtable);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 删除信息
        /// </summary>
        /// <param name="thEventMain"></param>
        /// <returns></returns>
        public bool DeleteTHEventMain(NewModel.Hotel.THEventMain thEventMain)
        {
            THUser user = MELREVIO.Server.Service.Common.User.GetUser();//当前登录用户
            // The record is scoped to the logged-in user's hotel before deletion, and the facade's
            // bool result is returned unchanged.
            thEventMain.HotelCode = user.HotelCode;
            return BusinessDataAccessFacade.BusinessFacade.HEventMainBusiness.DeleteTHEventMain(thEventMain);
        }

        /// <summary>
        /// 修改信息
        /// </summary>
        /// <param name="thEventMain"></param>
        /// <returns></returns>
        public bool UpdateTHEventMain(NewModel.Hotel.THEventMain thEventMain)
        {
            THUser user = MELREVIO.Server.Service.Common.User.GetUser();//当前登录用户
            // The caller's HotelCode is replaced by the current user's before the update is
            // delegated.
            thEventMain.HotelCode = user.HotelCode;
            return BusinessDataAccessFacade.BusinessFacade.HEventMainBusiness.UpdateTHEventMain(thEventMain);
        }

        /// <summary>
        /// 保存信息
        /// </summary>
        /// <param name="thEventMain"></param>
        /// <returns></returns>
        public bool SaveTHEventMain(NewModel.Hotel.THEventMain thEventMain)
        {
            THUser user = MELREVIO.Server.Service.Common.User.GetUser();//当前登录用户
            // New records are always saved under the logged-in user's hotel, whatever code the
            // caller supplied.
            thEventMain.HotelCode = user.HotelCode;
            return BusinessDataAccessFacade.BusinessFacade.HEventMainBusiness.SaveTHEventMain(thEventMain);
        }

        #endregion
    }
}
