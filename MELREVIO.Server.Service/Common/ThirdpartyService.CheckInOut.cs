/*
 * Handles check-in, stay-extension and checkout requests sent by an outside party as XML strings.
 * Each method loads the message into a DataSet and reads its fields from the first row of the
 * "SUVERL" table. It then checks them against hotel, room, pricing, order and authorization data,
 * and passes the result to a service taken from the Spring container. Check-in creates the guest
 * and order, extension adds days to an existing order, and checkout settles a room whose account
 * balance is zero. All three methods share one reply contract: on success they push a room-state
 * refresh for the hotel and return an XML reply with Msg ID "OK". Any exception becomes a reply
 * with Msg ID "ERR" that carries the exception text, so no exception reaches the caller. No state
 * is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Data;
using System.IO;
using System.Xml;
using MsgPush.Contract;
using static MsgPush.Contract.Enums;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Room;
using System.Collections;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Service.User;
using MELREVIO.Server.Core.Common;
using System.Linq;
using MELREVIO.Server.Service.Hotel;
using MELREVIO.Server.Service.MsgPush;
namespace MELREVIO.Server.Service.Common
{
    public partial class ThirdpartyService : BaseService, IThirdpartyService
    {
        /// <summary>
        /// 第三方请求门锁入住
        /// </summary>
        public string CheckInRoom(string message)
        {
            // Everything below throws on bad input and relies on the catch at the end to turn it
            // into an ERR reply. That includes a missing "SUVERL" table (null Tables entry), an
            // empty table (Rows[0]), a missing column (DataRow indexer) and the explicit
            // validation throws.
            try
            {
                
                DataSet table = new DataSet();
                StringReader sr = new StringReader(message);
                XmlTextReader xr = new XmlTextReader(sr);
                // With no resolver, the reader does not fetch external DTDs or entities referenced
                // by the message while it is parsed.
                xr.XmlResolver = null;
                // ReadXml infers the schema from the document, so the request fields must appear
                // as child elements of a "SUVERL" element. Only the first such element is read
                // below.
                table.ReadXml(xr);
                // A column that exists but holds DBNull gives an empty string from ToString, so
                // the IsNullOrEmpty checks below treat an empty element and a blank one alike.
                string HotelCode = table.Tables["SUVERL"].Rows[0]["hotel_code"].ToString().Trim();
                string GuestName = table.Tables["SUVERL"].Rows[0]["name"].ToString().Trim();   //客人姓名
                string mobile = table.Tables["SUVERL"].Rows[0]["mobile"].ToString().Trim();
                string CertType = table.Tables["SUVERL"].Rows[0]["credtype"].ToString().Trim();
                string CertNo = table.Tables["SUVERL"].Rows[0]["credno"].ToString().Trim();    //身份证号
                string paid = table.Tables["SUVERL"].Rows[0]["paid"].ToString().Trim();
                string free_mobile = table.Tables["SUVERL"].Rows[0]["free_mobile"].ToString().Trim();
                string RoomNo = table.Tables["SUVERL"].Rows[0]["room_no"].ToString().Trim();  //房间号
                string Standard = table.Tables["SUVERL"].Rows[0]["standard"].ToString().Trim();  //入住标准
                string Palne = table.Tables["SUVERL"].Rows[0]["roomproject"].ToString().Trim();  //房价方案
                string NowPrice = table.Tables["SUVERL"].Rows[0]["room_price"].ToString().Trim();     //房价
                string breakfastcont = table.Tables["SUVERL"].Rows[0]["breakfastcont"].ToString().Trim();
                string predepart = table.Tables["SUVERL"].Rows[0]["out_time"].ToString().Trim();     //评计离店时间
                string breakfast = table.Tables["SUVERL"].Rows[0]["breakfast"].ToString().Trim();
                string Checkinmode = table.Tables["SUVERL"].Rows[0]["checkinmode"].ToString().Trim();    //入住方式
                string Marketcode = table.Tables["SUVERL"].Rows[0]["marktype"].ToString().Trim();    //客源
                string isecredit = table.Tables["SUVERL"].Rows[0]["isecredit"].ToString().Trim();
                string key = table.Tables["SUVERL"].Rows[0]["key"].ToString().Trim();   //授权代码
                string ReserveNo = table.Tables["SUVERL"].Rows[0]["reserveno"].ToString().Trim();    //预定单号
                string Sex = table.Tables["SUVERL"].Rows[0]["sex"].ToString().Trim();
                string brithday = table.Tables["SUVERL"].Rows[0]["bornin"].ToString().Trim();
                string Email = table.Tables["SUVERL"].Rows[0]["email"].ToString().Trim();
                string NativePlace = table.Tables["SUVERL"].Rows[0]["native"].ToString().Trim();
                string Weixin = table.Tables["SUVERL"].Rows[0]["weixin"].ToString().Trim();
                string Qq = table.Tables["SUVERL"].Rows[0]["qq"].ToString().Trim();
                string ngc = table.Tables["SUVERL"].Rows[0]["nationality"].ToString().Trim();
                string hpy = table.Tables["SUVERL"].Rows[0]["hoppy"].ToString().Trim();
                string cpy = table.Tables["SUVERL"].Rows[0]["company"].ToString().Trim();
                string wkaddress = table.Tables["SUVERL"].Rows[0]["address"].ToString().Trim();
                string wkplate = table.Tables["SUVERL"].Rows[0]["plate"].ToString().Trim();
                // Room type and room code are not taken from the request; they are filled in from
                // the room lookup during validation.
                string RoomTypeCode = string.Empty;
                string RoomCode = string.Empty;
                // StandardType becomes "2" only when a reservation with at least one room row is
                // attached. OrderStandardType becomes "3" or "2" when the price is derived from a
                // special or hourly plan. The two end up in different places: the SaveCheckIn
                // argument and the order's own field.
                string StandardType = "1";
                string OrderStandardType = "1";
                #region 数据验证
                // The hotel code is checked first because every later lookup is scoped by it.
                if (string.IsNullOrEmpty(HotelCode))
                {
                    throw new Exception("宾馆代码不能为空:必填！");

                }
                Hashtable paramhash = new Hashtable();
                paramhash.Add("HotelCode", HotelCode);
                // A non-empty result from QueryHHotel_qly is taken as proof that the hotel code
                // exists; the rows themselves are not used.
                IList<Hashtable> dshash = BusinessFacade.HHotelBusiness.QueryHHotel_qly(paramhash);
                if (dshash.Count <= 0)
                {
                    throw new Exception("宾馆代错误请核查！");
                }
                if (string.IsNullOrEmpty(key))
                {
                    throw new Exception("授权代码不能为空,必填！");
                }

                // The authorization key is only checked after the hotel, so an unknown hotel is
                // reported before a missing or unauthorized key.
                if (!IsThirdSource(key))
                {
                    throw new Exception("该第三方未授权请咨询授权");
                }
                if (string.IsNullOrEmpty(GuestName))
                {
                    throw new Exception("姓名不能为空:必填！");

                }
                if (string.IsNullOrEmpty(CertType))
                {
                    throw new Exception("证件类型不能为空:必填！");

                }
                bool EXCertype = BusinessFacade.UCheckInLogBusiness.IsExistCertype(CertType);
                if (!EXCertype)
                {
                    throw new Exception("该证件类型系统不支持：系统只支持0：身份证(代码0)；1：驾驶证(代码1)；2：军工官证(代码2)3：护照(代码3)");

                }
                if (string.IsNullOrEmpty(CertNo))
                {
                    throw new Exception("身份证号码不能为空:必填！");

                }
                // Only certificate type "0" has a length rule. For example, type "0" with a
                // 17-character number is rejected, while any other supported type accepts a number
                // of any non-empty length.
                if (CertType == "0" && CertNo.Length != 18)
                {
                    throw new Exception("身份证的长度必须为18位");
                }
                if (string.IsNullOrEmpty(RoomNo))
                {
                    throw new Exception("房间号不能为空:必填！");
                }
                // Rooms are matched by hotel and room number. If several match, the first one
                // supplies the room type and room code.
                List<TRRoom> RoomCodelist = BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom
                {
                    HotelCode = HotelCode,
                    RoomNo = RoomNo
                });
                if (RoomCodelist.Count == 0)
                {
                    throw new Exception("该宾馆不存在该房间号:请核实!");
                }
                else
                {
                    RoomTypeCode = RoomCodelist.First().RoomTypeCode;
                    RoomCode = RoomCodelist.First().RoomCode;
                }
                if (string.IsNullOrEmpty(Standard))
                {
                    throw new Exception("入住标准不能为空:必填！");

                }
                List<THStandard> Standardlist = BusinessFacade.HStandardBusiness.SearchHStandard(new THStandard
                {
                    HotelCode = HotelCode,
                    StandardCode = Standard
                });
                if (Standardlist.Count == 0)
                {
                    throw new Exception("该入住标准不属于你选择的宾馆:请核实！");
                }
                if (string.IsNullOrEmpty(Palne))
                {
                    throw new Exception("房价方案不能为空:必填！");
                }
                TUMemberType pricecode = new TUMemberType();
                // The price plan is looked up three ways: as a member type under the given
                // standard, as a special-room plan and as an hourly-room plan. The plan is
                // accepted if any one of them returns rows.
                List<Models.User.TUMemberType> RoommemberType = BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType
                {
                    HotelCode = HotelCode,
                    TypeCode = Palne,
                    CheckinStandard = Standard
                }, string.Empty);
                List<TRSpecialRoom> specialRoombiz = BusinessFacade.RSpecialRoomBusiness.SearchRSpecialRoom(new TRSpecialRoom
                {
                    HotelCode = HotelCode,
                    PlanCode = Palne
                });
                List<TRHourRoom> HourRoombiz = BusinessFacade.RHourRoomBusiness.SearchRHourRoom(new TRHourRoom
                {
                    HotelCode = HotelCode,
                    ZCode = Palne
                });
                if (RoommemberType.Count != 0 || specialRoombiz.Count != 0 || HourRoombiz.Count != 0)
                {
                    // A price is derived only when the request leaves room_price empty. Otherwise
                    // the request's price is used as given, even if it differs from the plan's
                    // price.
                    if (string.IsNullOrEmpty(NowPrice))
                    {
                        // The three checks run in order, and a later match overwrites both the
                        // price and OrderStandardType. For example, a plan found as both a member
                        // type and an hourly plan ends with the hourly Price and type "2". First()
                        // throws when the plan has no price row for this room type, which yields
                        // an ERR reply.
                        if (RoommemberType.Count != 0)
                        {
                            NowPrice = BusinessFacade.URoomPriceBusiness.SearchURoomPrice(new TURoomPrice
                     {
                         HotelCode = HotelCode,
                         TypeCode = Palne,
                         RoomtypeCode = RoomTypeCode
                     }, string.Empty).First().DiscountPrice.ToString();
                        }
                        if (specialRoombiz.Count != 0)
                        {
                            NowPrice = BusinessFacade.RSpecialRoomPriceBusiness.SearchRSpecialRoomPrice(new TRSpecialRoomPrice
                            {
                                HotelCode = HotelCode,
                                PlanCode = Palne,
                                RoomCode = RoomTypeCode
                            }).First().FullPrice.ToString();
                            OrderStandardType = "3";
                        }
                        if (HourRoombiz.Count != 0)
                        {
                            NowPrice = BusinessFacade.RHourRoomPriceBusiness.SearchRHourRoomPrice(new TRHourRoomPrice
                            {
                                HotelCode = HotelCode,
                                RoomCode = RoomTypeCode,
                                ZCode = Palne
                            }).First().Price.ToString();
                            OrderStandardType = "2";
                        }
                    }
                }
                else
                {
                    throw new Exception("该宾馆没有该房价方案请核实！");

                }
                // The market code and check-in mode are only checked for presence, after all the
                // pricing lookups.
                if (string.IsNullOrEmpty(Marketcode))
                {
                    throw new Exception("客源不能为空:必填！");

                }
                if (string.IsNullOrEmpty(Checkinmode))
                {
                    throw new Exception("入住方式不能为空:必填！");

                }



                #endregion
                #region 赋值
                GetPingyin py = new GetPingyin();
                // The pinyin spelling of the guest name is stored on the guest record alongside
                // the name.
                string spell = py.Convert(GuestName, false);
                // Sex is read as text, never null, so an empty or non-numeric sex makes
                // Convert.ToInt16 throw and the request fails.
                TUGuest tuGuest = new TUGuest
                {
                    CertNo = CertNo,
                    Name = GuestName,
                    Mobile = mobile,
                    Sex = Convert.ToInt16(Sex),
                    Spell = spell,
                    CertType = CertType
                };
                TUOrder tuOrder = new TUOrder();
                tuOrder.Remark = "ZHIZHUJI";
                tuOrder.Channel = Marketcode;
                tuOrder.CredTypeCode = CertType;
                // Price and expected departure are parsed here with the current culture. A
                // non-numeric price or an unparseable out_time fails the request even though
                // neither field was validated above.
                tuOrder.Price = float.Parse(NowPrice);
                tuOrder.CheckInTime = DateTime.Now;
                tuOrder.DueCheckOutTime = DateTime.Parse(predepart);
                // Days is set to 1 whatever out_time says.
                tuOrder.Days = 1;
                tuOrder.RoomCode = RoomCode;
                tuOrder.RoomNo = RoomNo;
                tuOrder.RoomTypeCode = RoomTypeCode;
                tuOrder.StandardType = Convert.ToInt16(StandardType);
                tuOrder.MarketType = Marketcode;
                tuOrder.NeedBreakfast = 1;
                tuOrder.AccountTo = 1;
                tuOrder.Standard = Standard;
                tuOrder.Hotelcode = HotelCode;
                TUReserve reservebiz = new TUReserve();
                List<TUReserveRoom> reserveroombizlist = new List<TUReserveRoom>();
                // The reservation is optional. When a number is given, First() throws if no
                // reservation matches it in this hotel.
                if (!string.IsNullOrEmpty(ReserveNo))
                {
                    reservebiz = BusinessFacade.UReserveBusiness.SearchUReserve(new Models.User.TUReserve
                    {
                        OrderNo = ReserveNo,
                        Hotelcode = HotelCode
                    }).First();
                    IList<Hashtable> reserveroombizlist1 = BusinessFacade.UReserveRoomBusiness.SearchUReserveRoom(new Models.User.TUReserveRoom
                    {
                        MainOrderNo = ReserveNo,
                        Hotelcode = HotelCode

                    });
                    // Each reservation room row, held as a Hashtable, is copied into a typed
                    // TUReserveRoom. A row missing any column other than create_time makes
                    // ToString throw; a missing create_time falls back to the current time.
                    foreach (Hashtable reserveroombiz in reserveroombizlist1)
                    {
                        TUReserveRoom tmp_ruReservaRoom = new TUReserveRoom();
                        // Reaching this line means the reservation has at least one room row,
                        // which marks the check-in as reservation-based for SaveCheckIn.
                        StandardType = "2";
                        tmp_ruReservaRoom.Hotelcode = reserveroombiz["hotelcode"].ToString();
                        tmp_ruReservaRoom.IsHandPrice = int.Parse(reserveroombiz["is_handprice"].ToString());
                        tmp_ruReservaRoom.MainOrderNo = reserveroombiz["main_order_no"].ToString();
                        tmp_ruReservaRoom.OrderNo = reserveroombiz["order_no"].ToString();
                        tmp_ruReservaRoom.Price = float.Parse(reserveroombiz["price"].ToString());
                        tmp_ruReservaRoom.RoomCode = reserveroombiz["room_code"].ToString();
                        tmp_ruReservaRoom.RoomtypeCode = reserveroombiz["roomtype_code"].ToString();
                        tmp_ruReservaRoom.State = reserveroombiz["state"].ToString();
                        tmp_ruReservaRoom.UnitAccNo = reserveroombiz["unit_acc_no"].ToString();
                        tmp_ruReservaRoom.CreateTime = DateTime.Parse(reserveroombiz["create_time"] != null ? reserveroombiz["create_time"].ToString() : DateTime.Now.ToString());
                        tmp_ruReservaRoom.Amount = int.Parse(reserveroombiz["amount"].ToString());
                        reserveroombizlist.Add(tmp_ruReservaRoom);
                    }
                }
                // Exactly one room is checked in per request, so the room list and the check-in
                // list each hold a single entry.
                TRRoom trroombiz = new TRRoom();
                trroombiz.RoomCode = RoomCode;
                trroombiz.RoomNo = RoomNo;
                trroombiz.RoomTypeCode = RoomTypeCode;
                List<TRRoom> trroombizList = new List<TRRoom>();
                trroombizList.Add(trroombiz);
                TUCheckIn tucheckinbiz = new TUCheckIn();
                tucheckinbiz.TuGest = tuGuest;
                tucheckinbiz.TuOrder = tuOrder;
                tucheckinbiz.TrRoom = trroombiz;
                // This overwrites the StandardType set on the order earlier, so the order carries
                // the pricing-derived type while SaveCheckIn separately receives the
                // reservation-derived StandardType.
                tuOrder.StandardType = Convert.ToInt16(OrderStandardType);
                List<TUCheckIn> tucheckinbizlist = new List<TUCheckIn>();
                tucheckinbizlist.Add(tucheckinbiz);
                // The check-in service is fetched from the container by the name "UserService" on
                // every call.
                ICheckInService userservice = SpringContextHolder<ICheckInService>.GetObject("UserService");
                // The order number in the success reply is read from tuOrder after this call, so
                // it is whatever SaveCheckIn left on that same object.
                string resultInfo = userservice.SaveCheckIn(tuGuest, tuOrder, trroombizList, StandardType, reservebiz, null, null, reserveroombizlist, null, tucheckinbizlist, null, "Y2-0");
                // Any result other than Constants.SUCCESS is rethrown so its text reaches the
                // caller as an ERR reply.
                if (resultInfo == Constants.SUCCESS)
                {
                    // Pushes a room-state refresh for this room to the hotel's clients, so their
                    // room views update after the check-in.
                    MsgPush.ChannelManager.Instance.PushBusinessMsg("第三方", MsgType.HotelSales, RoomCode, "刷新房态", HotelCode);
                    string xmlmsg = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
                    xmlmsg += "<Context><Msg ID=\"OK\">成功</Msg><Body><Order_no>" + tuOrder.OrderNo + "</Order_no></Body></Context>";
                    return xmlmsg;
                }
                else
                {
                    throw new Exception(resultInfo);
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Every failure path ends here with the same reply shape: a Msg element with ID
                // "ERR" holding the exception message after a fixed prefix, and no Body element.
                string xmlmsg = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
                xmlmsg += "<Context><Msg ID=\"ERR\">失败:" + ex.Message + "</Msg>";
                xmlmsg += "</Context>";
                return xmlmsg;
            }
        }
        /// <summary>
        /// 第三方请求续住
        /// </summary>
        public string AgainCheckInroom(string message)
        {
            // Same contract as check-in: parse, validation and service failures all become an ERR
            // reply in the catch.
            try
            {
                DataSet table = new DataSet();
                StringReader sr = new StringReader(message);
                XmlTextReader xr = new XmlTextReader(sr);
                xr.XmlResolver = null;
                table.ReadXml(xr);
                string HotelCode = table.Tables["SUVERL"].Rows[0]["hotel_code"].ToString().Trim();
                string GuestName = table.Tables["SUVERL"].Rows[0]["name"].ToString().Trim();   //客人姓名
                // In this request the element order_no identifies an existing order, not a
                // reservation.
                string ReserveNo = table.Tables["SUVERL"].Rows[0]["order_no"].ToString().Trim();    //订单代码
                string key = table.Tables["SUVERL"].Rows[0]["key"].ToString().Trim();   //授权代码
                string pliveDate = table.Tables["SUVERL"].Rows[0]["pliveDate"].ToString().Trim();  //续住时间
                string due_check_out_time = table.Tables["SUVERL"].Rows[0]["due_check_out_time"].ToString().Trim();//预离时间
                // The dates are parsed before any validation, so bad or missing dates fail before
                // the hotel or key checks. TimeSpan.Days truncates toward zero. For example, 3
                // days 5 hours past the due checkout gives 3, and anything under a day gives 0.
                TimeSpan sub_date = Convert.ToDateTime(pliveDate) - Convert.ToDateTime(due_check_out_time);
                int days = sub_date.Days;
                // The first shift found for the hotel with Whether set to 0 supplies the order's
                // InClassNo. If none is found, First() throws at the assignment below.
                THShift shiftparams = new THShift
                {
                    Hotelcode = HotelCode,
                    Whether = 0
                };
                List<THShift> thshiftList = BusinessFacade.HShiftBusiness.SearchHShift(shiftparams, null);

                TUOrder tuOrder = new TUOrder();
                // A zero-day difference is counted as one extra day. This also catches a new date
                // less than a full day before the due checkout, because truncation gives 0 there
                // too, so the later check only rejects a whole day or more.
                if (days == 0)
                {
                    days = 1;
                }
                #region 数据验证
                if (string.IsNullOrEmpty(HotelCode))
                {
                    throw new Exception("宾馆代码不能为空:必填！");
                }
                Hashtable paramhash = new Hashtable();
                paramhash.Add("HotelCode", HotelCode);
                IList<Hashtable> dshash = BusinessFacade.HHotelBusiness.QueryHHotel_qly(paramhash);
                if (dshash.Count <= 0)
                {
                    throw new Exception("宾馆代错误请核查！");
                }
                if (string.IsNullOrEmpty(key))
                {
                    throw new Exception("授权代码不能为空,必填！");

                }
                if (!IsThirdSource(key))
                {
                    throw new Exception("该第三方未授权请咨询授权");
                }
                if (string.IsNullOrEmpty(ReserveNo))
                {
                    throw new Exception("订单号不能为空,必填！");
                }
                // First() throws when no order matches the number in this hotel. The null check
                // below covers a returned record that has no order number.
                tuOrder = BusinessFacade.UOrderBusiness.SearchUOrder(new Models.User.TUOrder
                {
                    OrderNo = ReserveNo,
                    Hotelcode = HotelCode

                }).First();

                if (tuOrder.OrderNo == null)
                {
                    throw new Exception("该订单不是入住订单,请核查!");
                }
                if (days < 0)
                {
                    throw new Exception("续住时间必须大于预离时间");
                }
                #endregion
                tuOrder.InClassNo = thshiftList.First().No;
                // Days are added to the order's existing count. For example, an order of 2 days
                // extended by 3 becomes 5, and the due checkout moves to the requested date.
                tuOrder.Days = tuOrder.Days + days;
                tuOrder.DueCheckOutTime = DateTime.Parse(pliveDate);
                tuOrder.Name = GuestName;
                tuOrder.Hotelcode = HotelCode;
                // The updated order is saved through the order service fetched by the name
                // "UserService".
                IUOrderService userservice = SpringContextHolder<IUOrderService>.GetObject("UserService");
                string result = userservice.UpdateorAddUOrder(tuOrder);
                if (result.Equals(Constants.SUCCESS))
                {
                    // Uses the room code already stored on the order to refresh that room's state
                    // for the hotel.
                    MsgPush.ChannelManager.Instance.PushBusinessMsg("第三方", MsgType.HotelSales, tuOrder.RoomCode, "刷新房态", HotelCode);
                    string xmlmsg = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
                    xmlmsg += "<Context><Msg ID=\"OK\">成功</Msg></Context>";
                    return xmlmsg;
                }
                else
                {
                    throw new Exception(result);
                }
            }
            catch (Exception ex)
            {

                string xmlmsg = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
                xmlmsg += "<Context><Msg ID=\"ERR\">失败:" + ex.Message + "</Msg>";
                xmlmsg += "</Context>";
                return xmlmsg;
            }
        }
        /// <summary>
        /// 第三方请求退房
        /// </summary>
        public string SaveOutByroom(string message)
        {
            // Same contract as the other two: any exception, including parse failures, becomes an
            // ERR reply.
            try
            {
                DataSet table = new DataSet();
                StringReader sr = new StringReader(message);
                XmlTextReader xr = new XmlTextReader(sr);
                xr.XmlResolver = null;
                table.ReadXml(xr);
                #region 初始变量
                string HotelCode = table.Tables["SUVERL"].Rows[0]["hotel_code"].ToString().Trim();
                string RoomNo = table.Tables["SUVERL"].Rows[0]["room_no"].ToString().Trim();    //房间代码
                string key = table.Tables["SUVERL"].Rows[0]["key"].ToString().Trim();   //授权代码
                string paymethod = table.Tables["SUVERL"].Rows[0]["paymethod"].ToString().Trim();
                string Money = table.Tables["SUVERL"].Rows[0]["money"].ToString().Trim();
                string orderno = table.Tables["SUVERL"].Rows[0]["orderno"].ToString().Trim();
                TRRoom tRRoom = new TRRoom();
                TUOrder tuOrder = new TUOrder();
                // Money is parsed before validation. An empty or non-numeric money value therefore
                // fails here with the parse error, before the hotel and room checks run.
                float fMoney = float.Parse(Money);
                #endregion
                #region 数据验证
                if (string.IsNullOrEmpty(HotelCode))
                {
                    throw new Exception("宾馆代码不能为空,必填！");
                }
                Hashtable paramhash = new Hashtable();
                paramhash.Add("HotelCode", HotelCode);
                IList<Hashtable> dshash = BusinessFacade.HHotelBusiness.QueryHHotel_qly(paramhash);
                if (dshash.Count <= 0)
                {
                    throw new Exception("宾馆代错误请核查！");
                }
                if (string.IsNullOrEmpty(RoomNo))
                {
                    throw new Exception("房间号不能为空,必填！");
                }
                // First() throws if the room number does not exist in this hotel, so the request
                // fails even before the RoomNo null check.
                tRRoom = BusinessFacade.RRoomBusiness.SearchRRoom(new Models.Room.TRRoom
                {
                    RoomNo = RoomNo,
                    HotelCode = HotelCode

                }).First();
                if (tRRoom.RoomNo == null)
                {
                    throw new Exception("房间号错误请核查！");
                }
                if (string.IsNullOrEmpty(key))
                {
                    throw new Exception("第三方授权不能为空,必填！");
                }
                if (!IsThirdSource(key))
                {
                    throw new Exception("该第三方未授权请咨询授权");
                }
                if (string.IsNullOrEmpty(paymethod))
                {
                    throw new Exception("支付方式不能为空,必填！");

                }
                // The payment method is looked up by code alone, without the hotel code, and only
                // its existence is checked.
                List<TUPayMethod> tUPayMethodList = BusinessFacade.UPayMethodBusiness.SearchUPayMethod(new TUPayMethod
                {
                    PayCode = paymethod
                });
                if (tUPayMethodList.Count() <= 0)
                {
                    throw new Exception("该支付方式不存在请核实！");
                }
                if (string.IsNullOrEmpty(Money))
                {
                    throw new Exception("收款金额不能为空,必填！");
                }
                // Zero is an accepted amount; only negative amounts are rejected.
                if (fMoney < 0)
                {
                    throw new Exception("收款金额不能小于零！");
                }
                if (string.IsNullOrEmpty(orderno))
                {
                    throw new Exception("在住订单号不能为空,必填！");
                }
                // The order is queried twice: once to count matches for a clear error message, and
                // once to fetch the record.
                int orderCount = BusinessFacade.UOrderBusiness.SearchUOrder(new Models.User.TUOrder
                {
                    OrderNo = orderno,
                    Hotelcode = HotelCode

                }).Count();
                if (orderCount <= 0)
                {
                    throw new Exception("该订单不是在住订单请核实！");
                }
                tuOrder = BusinessFacade.UOrderBusiness.SearchUOrder(new Models.User.TUOrder
                {
                    OrderNo = orderno,
                    Hotelcode = HotelCode
                }).First();
                #endregion
                #region 赋值退房
                IHAccounts userservice = SpringContextHolder<IHAccounts>.GetObject("HotelService");
                TUOrderRela tUOrderRelasbiz = new TUOrderRela();
                tUOrderRelasbiz.Hotelcode = HotelCode;
                // The relation code comes from the first room-order row for this room, and is what
                // SaveOut receives to identify the stay. First() throws if the room has no order
                // information.
                tUOrderRelasbiz.RelaCode = BusinessFacade.RRoomBusiness.QueryRoomOrderInfo(new TRRoom { RoomNo = RoomNo, HotelCode = HotelCode }).First()["rela_code"].ToString();
                TRRoom trroom = new TRRoom
                {
                    RoomStateCode = "OD"
                };
                TUHistoryOrder tUHistoryOrderbiz = new TUHistoryOrder();
                // Builds the history order's charge summary from the first account row, with both
                // values 0 when there are no rows. Other adds cy, sp and ff and then takes ff away
                // again, so it equals cy plus sp. For example, ff 200, cy 30 and sp 20 give a
                // Roomcharge of 200 and an Other of 50.
                IList<Hashtable> tHAccountshashList = BusinessFacade.HAccountsBusiness.SelectHAccountsYuee(new THAccounts
                {
                    No = tuOrder.OrderNo
                });
                tUHistoryOrderbiz.Roomcharge = tHAccountshashList.Count == 0 ? 0 : (double)float.Parse(tHAccountshashList.FirstOrDefault()["ff"].ToString());
                tUHistoryOrderbiz.Other =(tHAccountshashList.Count==0?0:Convert.ToSingle(tHAccountshashList.FirstOrDefault()["cy"].ToString())+Convert.ToSingle(tHAccountshashList.FirstOrDefault()["sp"].ToString())+ Convert.ToSingle(tHAccountshashList.FirstOrDefault()["ff"].ToString()))-(tHAccountshashList.Count == 0 ? 0 : (double)Convert.ToSingle(tHAccountshashList.FirstOrDefault()["ff"].ToString()));
                var sa = SpringContextHolder<IHAccounts>.GetObject("HotelService");
                // Checkout requires the balance for this order to be exactly zero; any other value
                // stops the request before SaveOut runs.
                float yue = BusinessFacade.HAccountsBusiness.SelectHAccountsYue(new THAccounts
                {
                    HotelCode = HotelCode,
                    No = orderno
                });
                if (yue != 0)
                {
                    throw new Exception("账务不平不允许退房");
                }
                // The room state passed to SaveOut is a new TRRoom carrying only RoomStateCode
                // "OD", with no room code or number set.
                string result = sa.SaveOut(tUOrderRelasbiz, tuOrder, trroom, tUHistoryOrderbiz);
                #endregion
                // SaveOut reports success as one of three texts: room checkout, group checkout or
                // linked-room checkout. Any other text is rethrown as the ERR message.
                if (result.Equals("退房成功") || result.Equals("退团成功") || result.Equals("联房退房成功"))
                {
                    MsgPush.ChannelManager.Instance.PushBusinessMsg("第三方", MsgType.HotelSales, tuOrder.RoomCode, "刷新房态", HotelCode);
                    string xmlmsg = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
                    xmlmsg += "<Context><Msg ID=\"OK\">成功</Msg></Context>";
                    return xmlmsg;
                }
                else
                {
                    throw new Exception(result);
                }
            }
            catch (Exception ex)
            {
                string xmlmsg = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
                xmlmsg += "<Context><Msg ID=\"ERR\">失败:" + ex.Message + "</Msg>";
                xmlmsg += "</Context>";
                return xmlmsg;
            }
        }

    }
}
