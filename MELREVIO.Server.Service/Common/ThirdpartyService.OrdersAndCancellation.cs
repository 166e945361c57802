/*
 * Implements four third-party endpoints: member verification, paged order lookup, lowest room
 * price per hotel, and order cancellation. Each takes a request XML string, deserializes it into
 * the shared request type and answers with a Context serialized through SerialZe. Every endpoint
 * checks the caller's key with IsThirdSource before reading business data. Hotel codes are
 * translated between the caller's QlyHotelCode and the internal HotelCode through HHotelBusiness.
 * Exceptions, including parse errors and First() on an empty result, are caught and turned into
 * result "1" with "操作失败:" plus the message, so failures come back as a Context rather than a
 * fault.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Activation;
using MELREVIO.Server.Service.User;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Room;
using System.ServiceModel;

using System.IO;
 
using MELREVIO.Server.Models.Utils;
using System.Xml.Serialization;

using MELREVIO.Server.NewModel.WeiWang.Base;
using MELREVIO.Server.NewModel.WeiWang.Request;
using MELREVIO.Server.NewModel.WeiWang.Response;
namespace MELREVIO.Server.Service.Common
{
    public partial class ThirdpartyService : BaseService, IThirdpartyService
    {
        #region 会员信息验证

        /// <summary>
        /// Resolves one member from queryMember and returns its profile. When flag is not "1" the
        /// member is looked up by openid alone; if none is found, mobile and password are required,
        /// the password is checked against the member found by CardNo, and the openid is bound to
        /// that member. When flag is "1" the member must match both openid and CardNo = mobile, no
        /// password is compared, and the lost or cancelled checks further down are skipped.
        /// </summary>
        public string checkMemberWx(string message)
        {
            string res=string.Empty;
            Context context = new Context();
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(request));//将XML字符串反序列化为对象 
                System.IO.StringReader sr = new System.IO.StringReader(message);

                // Deserialize throws on malformed XML or a root that does not match request; the
                // catch below reports that as result "1".
                request cm = (request)serializer.Deserialize(sr);
                // openid may be left out only for flag "1" lookups.
                if (cm.queryMember.flag != "1")
                {
                    if (string.IsNullOrEmpty(cm.queryMember.openid))
                    {
                        throw new Exception("openid不能为空:必填！");
                    }
                }
                if (string.IsNullOrEmpty(cm.queryMember.key))
                {
                    throw new Exception("授权码不能为空:必填！");
                }
                #region 用授权码验证是否是微网的合法用户
                if (!IsThirdSource(cm.queryMember.key))
                {
                    throw new Exception("授权码不正确:请联系供应商！");
                }
                #endregion

                List<TUMember> target = null;
                if (cm.queryMember.flag != "1")
                {
                    target = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(new TUMember()
                    {
                        OpenId = cm.queryMember.openid
                    });
                }
                else
                {
                    // With flag "1" an empty match ends the call here, so the empty-result branch
                    // below is only entered for requests whose flag is not "1".
                    target = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(new TUMember()
                    {
                        OpenId = cm.queryMember.openid,CardNo=cm.queryMember.mobile
                    });
                    if (target.Count() <= 0)
                    {
                        throw new Exception("系统中没有该会员！");
                    }
                }
                TUMember tusernew = null;
                // Reaching this block means openid matched no member, so the caller must prove
                // identity with mobile and password instead.
                if (target.Count() <= 0)
                {
                    //通过openid没有查到会员，并且没有输入密码，此种情况提醒会员手机已解绑，此openid无效，必须用手机号和密码验证登陆
                    if (string.IsNullOrEmpty(cm.queryMember.mobile))
                    {
                        throw new Exception("手机已经解绑该openid无效，只能用手机号进行验证，手机号不能为空,必填！");
                    }
                    if (string.IsNullOrEmpty(cm.queryMember.password))
                    {
                        throw new Exception("手机已经解绑该openid无效，密码不能为空,必填！");
                    }
                    //根据手机号验证  Tel
                    target = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness
                                    .SearchUMember(new TUMember()
                                    {
                                        CardNo = cm.queryMember.mobile
                                    });
                    if (cm.queryMember.flag == "1")
                    {
                        if (target.Count() <= 0)
                        {
                            throw new Exception("系统中没有该会员！");
                        }
                    }
                    else
                    {
                        if (target.Count() <= 0)
                        {
                            target = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness
                                    .SearchUMember(new TUMember()
                                    {
                                        CardNo = cm.queryMember.mobile
                                    });
                            if (target.Count() <= 0)
                            {
                                throw new Exception("系统中没有该会员！");
                            }
                        }
                        // The password is compared by plain string equality with the stored
                        // Password of the first CardNo match. On success the request openid
                        // overwrites that member's OpenId and is saved, so the next call with the
                        // same openid is found by the first lookup and needs no password.
                        var passWord = target.First().Password;
                        if (passWord != cm.queryMember.password)
                        {
                            throw new Exception("密码不正确,请重输！");
                        }
                        tusernew = target.First();
                        tusernew.OpenId = cm.queryMember.openid;
                        //重新绑定openid;
                        BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.UpdateUMember(tusernew);
                    }
                }
                else
                {
                    tusernew = target.First();
                }
         
                // MemberState 2 and 3 block the login only for requests whose flag is not "1";
                // flag "1" returns the profile whatever the state.
                if (cm.queryMember.flag != "1")
                {
                    if (tusernew.MemberState == 2)
                    {
                        throw new Exception("该会员已挂失,不能登录！");
                    }
                    if (tusernew.MemberState == 3)
                    {
                        throw new Exception("该会员已注销,不能登录！");
                    }
                }
                // The guest, hotel and member type lookups all use First(), so a member with no
                // guest record, no hotel row or no matching member type makes the whole call fail
                // with result "1".
                var guest=BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.SearchUGuest(new TUGuest() { ArchivesNo = tusernew.ArchivesNo }).First();
                tusernew.Name = guest.Name;
                context.result = "0";
                context.resMessage = "成功";
                context.Body = new Body();
                context.Body.memberinfoResp = new memberinfoResp();
                // hotelCode goes back in the external QlyHotelCode form, the reverse of the
                // translation the other endpoints apply to their input.
                context.Body.memberinfoResp.hotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = tusernew.HotelCode }).First().QlyHotelCode;
                context.Body.memberinfoResp.name = tusernew.Name;
                context.Body.memberinfoResp.money = tusernew.ConsumeMoney.ToString();
                context.Body.memberinfoResp.idNumber = tusernew.Tel;
                context.Body.memberinfoResp.cardNumber =tusernew.CardNo;
                context.Body.memberinfoResp.mobile = tusernew.Tel;
                context.Body.memberinfoResp.integral = tusernew.RemainPoint.ToString();
                context.Body.memberinfoResp.memberTypeCode = tusernew.MemberType;
                context.Body.memberinfoResp.memberTypeName = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType() { TypeCode=tusernew.MemberType,HotelCode=tusernew.HotelCode},null).First().TypeName;
                // AccNo is trimmed before it is returned as memberCode; a null AccNo throws here
                // and the caller gets result "1".
                context.Body.memberinfoResp.memberCode = tusernew.AccNo.Trim();
                context.Body.memberinfoResp.openid = tusernew.OpenId;
                context.Body.memberinfoResp.sex = guest.Sex.ToString();
                res = SerialZe(typeof(Context), context);
            }
            catch (Exception e)
            {
                // The reply carries result "1" and the exception text after the fixed prefix;
                // fields already set on Body before the failure are still serialized.
                context.result = "1";
                context.resMessage = "操作失败:" + e.Message;
                res = SerialZe(typeof(Context), context);
            }
            return res;
        }
        #endregion 

        #region 客户订单查询
        
        /// <summary>
        /// Returns one page of a member's main orders, each reduced to a single reply state built
        /// from the main record and its room-level detail rows.
        /// </summary>
        public string getOrderInfo(string message)
        {
            string res=string.Empty;
            Context context = new Context();
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(request));//将XML字符串反序列化为对象 
                System.IO.StringReader sr = new System.IO.StringReader(message);

                request cm = (request)serializer.Deserialize(sr);
                if (string.IsNullOrEmpty(cm.queryOrderInfo.memberCode))
                {
                    throw new Exception("会员账号不能为空:必填！");
                }
                // startCount and number must be present and must be integer text, because
                // int.Parse below throws on anything else and the call fails.
                if (string.IsNullOrEmpty(cm.queryOrderInfo.startCount))
                {
                    throw new Exception("第几条不能为空:必填！");
                }
                if (string.IsNullOrEmpty(cm.queryOrderInfo.number))
                {
                    throw new Exception("返回条数不能为空:必填！");
                }
                if (string.IsNullOrEmpty(cm.queryOrderInfo.key))
                {
                    throw new Exception("授权码不能为空:必填！");
                }
                #region 看用授权码能否取出第三方类型
                if (!IsThirdSource(cm.queryOrderInfo.key))
                {
                    throw new Exception("授权码不正确，请联系供应商");
                }
                #endregion

                // The reserve service comes from the Spring container under the name
                // "UserService".
                IUReserveService service = SpringContextHolder<IUReserveService>.GetObject("UserService");
                TUReserve ureserve = new TUReserve();
                // startCount is passed both as the constructor argument and as PageIndex, and
                // number becomes Pagesize; for example startCount "2" and number "10" give
                // PageIndex 2 and Pagesize 10.
                PageUtil pagetil = new PageUtil(int.Parse(cm.queryOrderInfo.startCount)) { PageIndex = int.Parse(cm.queryOrderInfo.startCount), Pagesize = int.Parse(cm.queryOrderInfo.number) };
                List<System.Collections.Hashtable> detailhashtables = new List<System.Collections.Hashtable>();
                // hotelCode is optional; when given it must exist as a QlyHotelCode, otherwise
                // First() throws and nothing is returned.
                if (!string.IsNullOrEmpty(cm.queryOrderInfo.hotelCode))
                {
                    ureserve.Hotelcode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { QlyHotelCode = cm.queryOrderInfo.hotelCode }).First().HotelCode;
                }
                ureserve.OrderNo = cm.queryOrderInfo.orderNumber;
                ureserve.MenberNo = cm.queryOrderInfo.memberCode;
                // DateTime.Parse uses the current culture and throws on unreadable text; beginDate
                // fills InTime and endDate fills InTime1.
                if (!string.IsNullOrWhiteSpace(cm.queryOrderInfo.beginDate))
                {
                    ureserve.InTime = DateTime.Parse(cm.queryOrderInfo.beginDate);
                }
                if (!string.IsNullOrWhiteSpace(cm.queryOrderInfo.endDate))
                {
                    ureserve.InTime1 = DateTime.Parse(cm.queryOrderInfo.endDate);
                }
                //订单状态 1-未入住 2-已取消 3-历史
                if (cm.queryOrderInfo.orderState != "2")
                {
                    // Filter mapping: "1" gives State "0" and Remark "0", "3" gives State "1" and
                    // Remark "1", "2" gives State "0" and Remark "2". Any other value, or none,
                    // leaves both unset.
                    if (cm.queryOrderInfo.orderState == "1")
                    {
                        ureserve.State = "0";
                        ureserve.Remark = "0";
                    }
                    if (cm.queryOrderInfo.orderState == "3")
                    {
                        ureserve.State = "1";
                        ureserve.Remark = "1";
                    }
                }
                else
                {
                   
                    ureserve.State = "0";
                    ureserve.Remark = "2";
                }
                // Main orders come back in list.List and room detail rows through the out
                // parameter; a detail row belongs to a main order when its main_order_no equals
                // the main order's order_no.
                var list = service.QueryUReservePage_ww(ureserve, pagetil, out detailhashtables);

                context.result = "0";
                context.resMessage = "成功";
                context.Body = new Body();
                context.Body.orderInfoResp = new orderInfoResp();
                context.Body.orderInfoResp.orderList = new List<orderDetail>();
                //循环一次，就相当于循环主订单
                foreach (System.Collections.Hashtable items in list.List)
                {
                    //判断detatailhashtables里面有多少条订单等于主订单的订单号，有几条就说明有多少条子订
                    var shuju = detailhashtables.Where(p => p["main_order_no"].ToString() == items["order_no"].ToString()).ToList();

                    orderDetail order = new orderDetail();
                    var hotelInfo = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = items["hotelcode"].ToString() }).First();
                    order.hotelCode = hotelInfo.QlyHotelCode;
                    order.orderNumber = items["order_no"].ToString();
                    order.memberCode = items["menber_no"].ToString();
                    // Room type is taken from the first detail row, so a main order without detail
                    // rows throws here and fails the whole page.
                    order.roomTyperCode = shuju.First()["roomtype_code"].ToString();
                    order.roomTypeName = BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.SearchRRoomType(new TRRoomType() { HotelCode = items["hotelcode"].ToString(), RoomTypeCode = order.roomTyperCode }).First().RoomTypeTitle;
                    order.beginDate = items["in_time"].ToString();
                    order.endDate = items["out_time"].ToString();
                    order.keepTime = items["keep_time"].ToString();
                    order.orderCount = shuju.Count().ToString();
                    // Only room_credit_limit and order_type are guarded against null; the other
                    // columns call ToString directly and a null there fails the call.
                    order.roomCreditLimit = items["room_credit_limit"] == null ? "0" : items["room_credit_limit"].ToString();
                    order.orderSource = items["order_source"].ToString();
                    order.orderType = items["order_type"] == null ? string.Empty : items["order_type"].ToString();
                    #region 订单状态判断修改
                    // The reply state starts at "1" and the rules below override it in order, so
                    // the last matching rule wins. For a main order in state "0" with a detail row
                    // in "2" or "3": any "3" row gives "4", a first detail row in "4" gives "5",
                    // and any "2" row gives "2". Example: detail states {"3","2"} become "4", then
                    // "2". Main state "1" ends as "3" and main state "3" as "5".
                    order.orderState = "1";
                    //主表未入住表示没有一个入住
                    if (items["state"].ToString() == "0")
                    {
 
                        //存在未入住的子订单
                        if (shuju.Where(p => p["state"].ToString() == "0").Count() > 0)
                        {
                            order.orderState = "1";
                        }
                    }
                    if (items["state"].ToString() == "0")
                    {
                        //子表有2取消，3入住的情况
                        if (shuju.Where(p => p["state"].ToString() == "2").Count() > 0 || shuju.Where(p => p["state"].ToString() == "3").Count() > 0)
                        {
                            // Booked dates are replaced by actual stay times, both looked up by
                            // the first detail row's order_no. The order record is applied first
                            // and the history record second, so history wins when both exist. A
                            // missing time prints as 0001-01-01 00:00:00 through
                            // GetValueOrDefault.
                            var ureservevaule = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder() { OrderNo = shuju.First()["order_no"].ToString() });
                            var historyvaule = BusinessDataAccessFacade.BusinessFacade.UHistoryOrderBusiness.SearchUHistoryOrder(new TUHistoryOrder() { CheckInno = shuju.First()["order_no"].ToString() });
                            if (ureservevaule.Count > 0)
                            {
                                order.beginDate = ureservevaule.First().CheckInTime.GetValueOrDefault().ToString("yyyy-MM-dd HH:mm:ss");
                                order.endDate = ureservevaule.First().DueCheckOutTime .GetValueOrDefault().ToString("yyyy-MM-dd HH:mm:ss");
                            }
                            if (historyvaule.Count > 0)
                            {
                                order.beginDate = historyvaule.First().CheckIntime.GetValueOrDefault().ToString("yyyy-MM-dd HH:mm:ss");
                                order.endDate = historyvaule.First().OutTime.GetValueOrDefault().ToString("yyyy-MM-dd HH:mm:ss");
                            }
                            //子表中有子入住的情况，则将状态改为全部退
                               if (shuju.Where(p => p["state"].ToString() == "3").Count() > 0)
                               {
                                //子表中有取消，并且有1、2，也算是全部退
                                order.orderState = "4";
                               }
                               //子表中都是取消的情况则将状态改为已取消
                               if (shuju.First()["state"].ToString() == "4")
                               {
                                   order.orderState = "5";
                               }
                               if (shuju.Where(p => p["state"].ToString() == "2").Count() > 0)
                               {
                                   order.orderState = "2";
                               }
                               // Only when the caller asked for orderState "1": a main order that
                               // already has cancelled or checked-in rooms is left out of the
                               // reply if any of its rooms is still in state "0".
                               if (ureserve.State == "0" && ureserve.Remark == "0")
                               {
                                   //子表中有未入住订单
                                   if (shuju.Where(p => p["state"].ToString() == "0").Count() > 0)
                                   {

                                       continue;
                                   }
                               }
                        }
                    }
                    
                    if (items["state"].ToString() == "1")
                    {
                        order.orderState = "3";
                    }
                    if (items["state"].ToString() == "3")
                    {
                        order.orderState = "5";
                    }

                    #endregion
                    order.hotelName = hotelInfo.Name;
                    order.hotelAdress = hotelInfo.Address;
                    order.hotelTel = hotelInfo.Tel;
                    // create_time is parsed and written back as yyyy-MM-dd HH:mm:ss; an
                    // unparseable value fails the call.
                    order.orderTime = DateTime.Parse(items["create_time"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                    context.Body.orderInfoResp.orderList.Add(order);
                }
                res = SerialZe(typeof(Context), context);
            }
            catch (Exception e)
            {
                context.result = "1";
                context.resMessage = "操作失败:" + e.Message;
                res = SerialZe(typeof(Context), context);
            }
            return res;
        }
        #endregion

        #region 获取房型对应酒店的底价信息
        /// <summary>
        /// Returns one lowest price per requested hotel for a single date, read from the room price
        /// query for that hotel.
        /// </summary>
        public string getBottomPrice(string message)
        {
            string res = string.Empty;

            Context context = new Context();
            try
            {

                XmlSerializer serializer = new XmlSerializer(typeof(request));//将XML字符串反序列化为对象 
                System.IO.StringReader sr = new System.IO.StringReader(message);

                request cm = (request)serializer.Deserialize(sr);
                // Success fields and the empty list are set before validation. If a later step
                // throws, the catch changes only result and resMessage, so prices already added
                // are still serialized next to result "1".
                context.result = "0";
                context.resMessage = "成功";
                context.Body = new Body();
                context.Body.queryBottomPriceResp = new queryBottomPriceResp();
                context.Body.queryBottomPriceResp.bottomPriceList = new List<bottomPrice>();
                if (string.IsNullOrEmpty(cm.queryBottomPrice.key))
                {
                    throw new Exception("授权码不能为空:必填！");
                }
                if (!IsThirdSource(cm.queryBottomPrice.key))
                {
                    throw new Exception("授权码不存在：请联系供应商！");
                }
                // A request without hotelList throws in foreach and is answered with result "1". A
                // hotel without hotelCode aborts the whole request, not only that entry.
                foreach (hotel item in cm.queryBottomPrice.hotelList)
                {
                    if (string.IsNullOrEmpty(item.hotelCode))
                    {
                        throw new Exception("酒店代码不能为空：必填！"); 
                    }

                    #region 数据组装
                    var bottom = new bottomPrice();
                    var hotellist =BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel()
                        {
                            QlyHotelCode=item.hotelCode
                        });
                    // A hotel whose code is not found as a QlyHotelCode is skipped and gets no
                    // entry in the reply.
                    if (hotellist.Count!=0)
                    {
                        //如果没有传入日期，则采用当前日期查询
                        cm.queryBottomPrice.inTime = cm.queryBottomPrice.inTime == null?DateTime.Now.ToString("yyyy-MM-dd") : cm.queryBottomPrice.inTime;
                        string hotelcode = hotellist.First().HotelCode;
                        // The date is sent in LastModTime. Only the first returned row's
                        // discount_price is used, so the answer depends on the row order of
                        // QueryURoomPrice_ww. A hotel with no rows gets no entry.
                        var pricelist = BusinessDataAccessFacade.BusinessFacade.URoomPriceBusiness.
                                 QueryURoomPrice_ww(new TURoomPrice() { 
                                                                        HotelCode = hotelcode, 
                                                                         LastModTime = DateTime.Parse(cm.queryBottomPrice.inTime)
                                 });
                        if(pricelist.Count>0)
                        {
                             var priceinfo = pricelist.First();
                        bottom.price = priceinfo["discount_price"].ToString();
                        bottom.hotelCode = item.hotelCode;
                        context.Body.queryBottomPriceResp.bottomPriceList.Add(bottom);
                        }
                       
                    }
                    #endregion
                   
                }
                res = SerialZe(typeof(Context), context);
            }

            catch (Exception e)
            {
                context.result = "1";
                context.resMessage = "操作失败:" +e.Message;
                res = SerialZe(typeof(Context), context);
            }
            return res;
        }
        #endregion
        #region 微网-订单取消
        /// <summary>
        /// Cancels a main order and all its room rows after these checks, in order: required
        /// fields, key, main record not already in state "1", no positive deposit total, and no
        /// room row in state "2" or "3".
        /// </summary>
        public string CancelBookrq(string message)
        {
            string res = string.Empty;
            Context context = new Context();
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(request));//将XML字符串反序列化为对象 
                System.IO.StringReader sr = new System.IO.StringReader(message);

                request cm = (request)serializer.Deserialize(sr);
                var ureserve = new TUReserve();//订单表中和酒店相关的订单
                if (string.IsNullOrEmpty(cm.cancelBookrq.hotelCode))
                {
                    throw new Exception("酒店代码不能为空:必填！");
                }
                if (string.IsNullOrEmpty(cm.cancelBookrq.orderId))
                {
                    throw new Exception("订单号不能为空:必填！");
                }

                if (string.IsNullOrEmpty(cm.cancelBookrq.key))
                {
                    throw new Exception("授权码不能为空:必填！");
                }
                if (!IsThirdSource(cm.cancelBookrq.key))
                {
                    throw new Exception("授权码不正确：请联系供应商！");
                }
                // This check has to come before the update below: once a cancel succeeds the main
                // record is in state "1", so a repeated cancel for the same order gets this
                // message with result "1".
                if (AtuoCancle(cm.cancelBookrq))
                {
                    throw new Exception("该订单已经自动取消！");
                }
                // An unknown hotelCode makes First() throw, and nothing is changed.
                ureserve.Hotelcode =BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() {QlyHotelCode=cm.cancelBookrq.hotelCode }).First().HotelCode;//酒店code
                ureserve.OrderNo = cm.cancelBookrq.orderId;//订单号
                ureserve.State = "1";//主订单状态取消
                var listprice = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts() { No = ureserve.OrderNo });//产看是否有预定金
                // Deposits are the HAccounts rows whose No equals the order number; any positive
                // total blocks the cancel, while a total of zero lets it go on.
                if ((listprice.Sum(x => x.Money) > 0) && listprice.Sum(x => x.Money) != null)
                {
                    throw new Exception("有预订金不能取消！");
                }
                var listsub = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.QueryUReserveRoomRetunObject(new TUReserveRoom() { MainOrderNo = ureserve.OrderNo });//子订单表
                var nodelservice = listsub.FirstOrDefault(x => x.State == "2" || x.State == "3");//取消和入住的订单不能取消
                if (nodelservice != null)
                {
                    throw new Exception("有入住或离店房间不能取消！");
                }
                //取消预订中心、订单中心、以及会员中心的订单
                if (BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.UpdateUReserve(ureserve))
                {
                    // The sync record, the room updates and the audit log are written only after
                    // the main record update returns true; on false nothing else is touched and
                    // the caller gets "订单取消失败！".
                    var upDownInfo = new THXmlUpdown
                   {
                       QlyHotelcode = cm.cancelBookrq.hotelCode,
                       Hotelcode = ureserve.Hotelcode
                   };
                    //将预订成功的订单取消，通知其他平台      
                    var ureservevaule = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReserve(ureserve).First();
                    var ureservelist = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.SearchUReserveRoom(new TUReserveRoom() { MainOrderNo = ureserve.OrderNo });
                  // Writes a Reserve_Order sync record with operation code "3" and the Id of the
                  // main record, read back with the same hotel, order number and state filter used
                  // for the update.
                  SaveHXmlUpdown(upDownInfo,Bussinesstype.BusinessType.Reserve_Order,
                                "3",ureservevaule.Id.ToString(),string.Empty,string.Empty,string.Empty);
                    // Each room row of the order is set to state "1" by its id, and both the
                    // external and the internal hotel code are passed along.
                    foreach (var item in ureservelist)
                    {
                        BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.UpdateUReserveRoom(new TUReserveRoom() { OrderNo = item["order_no"].ToString(), State = "1",Hotelcode=ureserve.Hotelcode,
                        Id=long.Parse(item["id"].ToString())
                        }, cm.cancelBookrq.hotelCode,ureserve.Hotelcode);
                    }
                    // A failed audit log write is only logged; the cancel still reports result
                    // "0".
                    if (!SaveAlneRiaOrderAuditingLogs(ureservevaule))
                    {
                        log.Error("写入预订日志失败");
                    }
                }
                else
                {
                    throw new Exception("订单取消失败！");
                }

                context.result = "0";
                context.resMessage = "成功";
    
                res = SerialZe(typeof(Context), context);
            }

            catch (Exception e)
            {
                context.result = "1";
                context.resMessage = "操作失败:" + e.Message;
                res = SerialZe(typeof(Context), context);
            }
            return res;

        }
        /// <summary>
        /// 判断订单是否自动取消
        /// </summary>
        /// <param name="ureserve"></param>
        /// <returns></returns>
        public bool  AtuoCancle( cancelBookrq  ureserve)
        {
            try
            {
                var cancelled=false;
                // The order counts as already cancelled when any main record with this orderId has
                // State "1"; the hotel code is not part of this search.
                if (BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReserve(new TUReserve() { OrderNo = ureserve.orderId, State = "1" }).Count()>0)
                {
                    cancelled = true;
                }
                return cancelled;
            }
            catch (Exception)
            {
              // A failed lookup returns false, so CancelBookrq goes on with its own checks instead
              // of stopping here.
              return false;
            }
        }
        #endregion 
        }
}
