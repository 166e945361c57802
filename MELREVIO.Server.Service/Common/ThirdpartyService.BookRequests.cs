/*
 * Serves third-party integrations for hotel reservations and lookups. createBookrq is the booking
 * entry point: it deserializes an XML request and checks required fields and that the key is one
 * IsThirdSource accepts. It then maps the external hotel code to a local one, lets ReserveMode
 * fill a reservation and its rooms, and rejects members in the Lost or LogOut state. Finally it
 * passes the records to ThirdNewReserve and serializes a Context reply with result "0" or "1".
 * GethHotelcode and Getstandard return hotel and check-in standard lists as XML built by string
 * concatenation. SaveHXmlUpdown wraps a fragment from HXmlUpdownBusiness in an upload document and
 * stores it; unlike the public methods, which report errors in their returned text, it rethrows
 * them wrapped.
 */
using MELREVIO.Server.Business.Hotel;
using MELREVIO.Server.Business.User.Impl;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Models;
using MELREVIO.Server.Models.Hotel;
using static MELREVIO.Server.Models.Hotel.Bussinesstype;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.NewModel.Hotel;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Service.Hotel;
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Serialization;

using MELREVIO.Server.NewModel.WeiWang.Request;
using MELREVIO.Server.NewModel.WeiWang.Response;
using MELREVIO.Server.NewModel.WeiWang.Base;
using MELREVIO.Server.NewModel.WeiWang;
namespace MELREVIO.Server.Service.Common
{
	public partial class ThirdpartyService : BaseService, IThirdpartyService
    {

        #region 千里眼接口

        /// <summary>
        /// Resets Flag and Num to 0 and stores the business type as its integer text. It then asks
        /// SaveHXml for the body fragment and, when that fragment is not empty, wraps it in the
        /// upload envelope and saves it through SaveHXmlUpdown. An empty fragment means nothing is
        /// saved and no error is raised.
        /// </summary>
        private void SaveHXmlUpdown(THXmlUpdown hXmlUpdown, BusinessType yt, string action, string whereid, string whereparame1, string whereparame2, string islink)
        {
            try
            {
                hXmlUpdown.Flag = 0;
                hXmlUpdown.Num = 0;
                hXmlUpdown.Yt = Convert.ToString((int)yt);

                string hotelCode = hXmlUpdown.QlyHotelcode;
                // Reserve uploads skip the hotel-code check and pass an empty islink; every other
                // business type needs both codes.
                if (BusinessType.Reserve != yt)
                {
                    if (string.IsNullOrEmpty(hXmlUpdown.Hotelcode) || string.IsNullOrEmpty(hXmlUpdown.QlyHotelcode))
                    {
                        // The local code is checked first, so when both codes are empty the
                        // message names the local code.
                        if (string.IsNullOrEmpty(hXmlUpdown.Hotelcode))
                        {

                            throw new Exception("千里眼上传时本地宾馆代码不能为空，必填");
                        }
                        else if (string.IsNullOrEmpty(hXmlUpdown.QlyHotelcode))
                        {
                            throw new Exception("千里眼上传时千里眼宾馆代码不能为空，必填");
                        }
                    }
                    else
                    {
                        // Full-width commas in whereid become ASCII commas before it reaches
                        // SaveHXml. A null whereid throws here and surfaces through the wrapper at
                        // the end of the method.
                        whereid = whereid.Replace("，", ",");
                        string hotelcodeXml = string.Empty;

                        // Document shape: XML declaration, upload, an optional hotelCode in CDATA,
                        // objs, the fragment, then closing objs and upload.
                        string shangchuanXml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><upload>";
                        hotelcodeXml = "<hotelCode><![CDATA[" + hXmlUpdown.QlyHotelcode + "]]></hotelCode>";
                        if (action.Equals("1") && yt.Equals(BusinessType.Reserve))
                        {
                            hotelcodeXml = string.Empty;
                        }
                        shangchuanXml += hotelcodeXml;
                        shangchuanXml += "<objs>";
                        //获取上传结果集
                        string sxml = string.Empty;
                        sxml = BusinessDataAccessFacade.BusinessFacade.HXmlUpdownBusiness.SaveHXml(hXmlUpdown, yt, action, whereid, whereparame1, whereparame2, islink);
                        if (!string.IsNullOrEmpty(sxml))
                        {
                            shangchuanXml += sxml;
                            shangchuanXml += "</objs></upload>";
                            hXmlUpdown.SXml = shangchuanXml;
                            //保存到数据透传表
                            bool isT = BusinessDataAccessFacade.BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(hXmlUpdown);
                        }
                    }
                }
                else
                {
                    whereid = whereid.Replace("，", ",");
                    string hotelcodeXml = string.Empty;

                    string shangchuanXml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><upload>";
                    hotelcodeXml = "<hotelCode><![CDATA[" + hXmlUpdown.QlyHotelcode + "]]></hotelCode>";
                    // With action "1" the hotelCode element is left out of a Reserve upload.
                    if (action.Equals("1") && yt.Equals(BusinessType.Reserve))
                    {
                        hotelcodeXml = string.Empty;
                    }
                    shangchuanXml += hotelcodeXml;
                    shangchuanXml += "<objs>";
                    //获取上传结果集
                    string sxml = string.Empty;
                    sxml = BusinessDataAccessFacade.BusinessFacade.HXmlUpdownBusiness.SaveHXml(hXmlUpdown, yt, action, whereid, whereparame1, whereparame2, string.Empty);
                    if (!string.IsNullOrEmpty(sxml))
                    {
                        shangchuanXml += sxml;
                        shangchuanXml += "</objs></upload>";
                        hXmlUpdown.SXml = shangchuanXml;
                        //保存到数据透传表
                        bool isT = BusinessDataAccessFacade.BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(hXmlUpdown);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including the missing-code checks above, reaches the caller as a
                // new Exception whose message is a fixed prefix, the business type name and the
                // inner message.
                throw new Exception("千里眼保存数据失败:业务为" + yt.ToString() + ex.Message);
            }
        }

        #endregion

        /// <summary>
        /// 根据宾馆名字获取宾馆代码
        /// </summary>
        /// <param name="hotelname">宾馆名字</param>
        /// <returns></returns>
        public string GethHotelcode(string hotelname)
        {
            try
            {

                // Resolves HotelService by name through SpringContextHolder; the name-matching
                // rule belongs to SearchHHotel_qly.
                IHotelService hhotelService = SpringContextHolder<IHotelService>.GetObject("HotelService");
                var result = hhotelService.SearchHHotel_qly(new THHotel
                {
                    Name = hotelname
                });

                // Reply: an OK Msg and a Body holding one SUVERL element per hotel; no matches
                // still gives OK with an empty Body.
                string sResult = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                sResult = sResult + "<Msg ID=\"OK\">" + "成功" + "</Msg>";
                sResult = sResult + "<Body>";
                foreach (var item in result)
                {
                    sResult = sResult + "<SUVERL>";
                    sResult = sResult + "<hotel_code>" + item.HotelCode.ToString() + "</hotel_code>";
                    // Name and address go through XmlEscapeMemberValue, while code and tel are
                    // inserted as returned. ToString on a null Name, HotelCode or Tel throws into
                    // the catch.
                    sResult = sResult + "<Name>" + XmlEscapeMemberValue(item.Name.ToString()) + "</Name>";
                    sResult = sResult + "<address>" + XmlEscapeMemberValue(item.Address) + "</address>";
                    sResult = sResult + "<tel>" + item.Tel.ToString() + "</tel>";
                    sResult = sResult + "</SUVERL>";
                }
                sResult = sResult + "</Body></Context>";

                return sResult;
            }
            catch (Exception e)
            {
                // Failures return plain text, not XML, so callers must handle both shapes.
                return "失败" + e.Message;
            }

        }

        /// <summary>
        /// 根据宾馆代码查询入住标准
        /// </summary>
        /// <param name="hotelcode">宾馆代码</param>
        /// <returns></returns>
        public string Getstandard(string hotelcode)
        {
            try
            {
                // Both the empty-code check and the no-standards case throw into the catch below,
                // which turns them into an ERR reply.
                if (string.IsNullOrEmpty(hotelcode))
                {
                    throw new Exception("宾馆代码不能为空:必填！");
                }
                IHStandardBusiness hstandardService = SpringContextHolder<IHStandardBusiness>.GetObject("HStandardBusiness");
                var result = hstandardService.SearchHStandard(new THStandard
                {
                    HotelCode = hotelcode
                });
                string sResult = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                sResult = sResult + "<Msg ID=\"OK\">" + "成功" + "</Msg>";
                sResult = sResult + "<Body>";
                // A hotel with no standards gets an ERR reply rather than an OK reply with an
                // empty Body.
                if (result.Count > 0)
                {
                    foreach (var item in result)
                    {
                        sResult = sResult + "<SUVERL>";
                        sResult = sResult + "<Standart_code>" + item.StandardCode + "</Standart_code>";
                        sResult = sResult + "<Standart_name>" + XmlEscapeMemberValue(item.StandardName) + "</Standart_name>";
                        sResult = sResult + "</SUVERL>";
                    }
                    sResult = sResult + "</Body></Context>";

                    return sResult;
                }
                else
                {
                    throw new Exception("该宾馆没入住标准请维护");
                }
            }
            catch (Exception e)
            {
                // Error replies carry only a Msg element with ID ERR and no Body.
                string sErrResult = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                sErrResult = sErrResult + "<Msg ID=\"ERR\">" + "失败:" + e.Message + "</Msg>";
                sErrResult += "</Context>";
                return sErrResult;
            }
        }

        /// <summary>
        /// 上传业务关联
        /// </summary>
        /// <param name="bussiness"></param>
        /// <returns>1：存在第三方业务，0:不存在第三方业务</returns>

        private bool IsExistBusiness(string bussiness)
        {
            // Only "YW-JS-GZ-THIRD" yields true; matching is exact and case-sensitive, and any
            // other value, including null, yields false.
            bool isExist = false;
            switch (bussiness)
            {
                //智慧供中台
                case "YW-JS-GZ-THIRD":
                    isExist = true;
                    break;
            }
            return isExist;
        }

        /// <summary>
        /// 判断来源是否是第三方来源
        /// </summary>
        /// <param name="source"></param>
        /// <returns>1：存在第三方来源，0:不存在第三方来源</returns>

        private bool IsThirdSource(string source)
        {
            // Exact, case-sensitive match against eleven keys; createBookrq uses it to check the
            // request's key. A null source matches no case and gives false.
            bool isExist = false;
            switch (source)
            {
                //易当家餐饮
                case "YiDangJia_Canying":
                    isExist = true;
                    break;
                //志达餐饮
                case "ZhiDa_Canying":
                    isExist = true;
                    break;
                //美食专家餐饮
                case "MeiShiZhuanJia_Canying":
                    isExist = true;
                    break;
                //思软足浴
                case "SiRuan_Zuyu":
                    isExist = true;
                    break;
                //大旗足浴
                case "DaQi_Zuyu":
                    isExist = true;
                    break;
                //盛阳自助机
                case "ShengYang_ZiZhuJi":
                    isExist = true;
                    break;
                //蓝恩自助机
                case "LiEn_ZiZhuJi":
                    isExist = true;
                    break;
                //洗浴中心会员系统
                case "Member-Third":
                    isExist = true;
                    break;
                //宽带系统
                case "Wide_Third":
                    isExist = true;
                    break;
                //微信预订
                case "Melrevio_wx":
                    isExist = true;
                    break;
                //官网预订
                case "Melrevio_gw":
                    isExist = true;
                    break;
                
            }
            return isExist;
        }

        /// <summary>
        /// 获取上传来源的中文
        /// </summary>
        /// <param name="source"></param>
        /// <returns>来源的中文名称，未知来源返回空字符串</returns>
        private string GetThirdChinese(string source)
        {
            // Covers eight of the eleven keys IsThirdSource accepts; the other three, and unknown
            // values, give an empty string.
            string sourceChinese = string.Empty;
            switch (source)
            {
                //易当家餐饮
                case "YiDangJia_Canying":
                    sourceChinese = "易当家-餐饮";
                    break;
                //志达餐饮
                case "ZhiDa_Canying":
                    sourceChinese = "志达-餐饮";
                    break;
                //美食专家餐饮
                case "MeiShiZhuanJia_Canying":
                    sourceChinese = "美食专家-餐饮";
                    break;
                //思软足浴
                case "SiRuan_Zuyu":
                    sourceChinese = "思软-足浴";
                    break;
                //大旗足浴
                case "DaQi_Zuyu":
                    sourceChinese = "大旗-足浴";
                    break;
                //盛阳自助机
                case "ShengYang_ZiZhuJi":
                    sourceChinese = "盛阳-自助机";
                    break;
                //微信预订
                case "Melrevio_wx":
                    sourceChinese = "银帆微信";
                    break;
                //官网预订
                case "Melrevio_gw":
                    sourceChinese = "银帆官网";
                    break;
            }
            return sourceChinese;
        }

        #region 微网

        /// <summary>
        /// 微网下单接口
        /// </summary>
        /// <param name="message">下单报文</param>
        /// <returns></returns>
        public string createBookrq(string message)
        {
            // Logs the raw request before any check, so malformed requests are logged too.
            log.Info("创建订单:" + message);
            string xml = string.Empty;
            Context result = new Context();
            try
            {
                //反序列化内容，验证参数
                XmlSerializer serializer = new XmlSerializer(typeof(request));//实类型化
                StringReader sr = new StringReader(message);//读取为一个字符串
                // Malformed XML or a wrong root makes Deserialize throw InvalidOperationException,
                // which the catch turns into a result "1" reply. A missing bookrq element leaves
                // res.bookrq null and throws at the first check.
                request res = (request)serializer.Deserialize(sr);

                //验证参数
                if (string.IsNullOrEmpty(res.bookrq.hotelCode))
                {
                    throw new Exception("酒店代码不能为空:必填");
                }
                if (string.IsNullOrEmpty(res.bookrq.inDate))
                {
                    throw new Exception("入住时间不能为空:必填");
                }
                if (string.IsNullOrEmpty(res.bookrq.outDate))
                {
                    throw new Exception("离店时间不能为空:必填！");
                }
                if (string.IsNullOrEmpty(res.bookrq.roomTypeCode))
                {
                    throw new Exception("房型代码不能为空:必填！");
                }
                if (string.IsNullOrEmpty(res.bookrq.orderNum))
                {
                    throw new Exception("预订房数不能为空:必填！");
                }
                if (string.IsNullOrEmpty(res.bookrq.name))
                {
                    throw new Exception("预订人姓名不能为空:必填！");
                }
                if (string.IsNullOrEmpty(res.bookrq.mobile))
                {
                    throw new Exception("预订人手机号不能为空:必填！");
                }
                if (string.IsNullOrEmpty(res.bookrq.orderSource))
                {
                    throw new Exception("预订来源不能为空:必填！");
                }
                if (string.IsNullOrEmpty(res.bookrq.roomCreditLimit))
                {
                    throw new Exception("授信总房费不能为空:必填！");
                }
                if (string.IsNullOrEmpty(res.bookrq.orderPrice))
                {
                    throw new Exception("预订首日价不能为空:必填！");
                }
                if (string.IsNullOrEmpty(res.bookrq.orderType))
                {
                    throw new Exception("订单类型不能为空:必填！");
                }
                if (string.IsNullOrEmpty(res.bookrq.key))
                {
                    throw new Exception("授权代码不能为空:必填！");
                }
                else
                {
                    // The key doubles as the order source: ReserveMode reads Melrevio_wx from it.
                    if (!IsThirdSource(res.bookrq.key))
                    {
                        throw new Exception("授权代码不对:请重输！");
                    }
                }

                TUReserve reserve = new TUReserve();
                List<TUReserveRoom> rooms = new List<TUReserveRoom>();
                //根据前台传的酒店编码，查询平台系统中是否存在本酒店的数据
                var hotel = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel
                {
                    QlyHotelCode = res.bookrq.hotelCode
                }).FirstOrDefault();
                string hotelcode = hotel == null ? null : hotel.HotelCode;
                if (!string.IsNullOrEmpty(hotelcode))
                {
                    // ReserveMode draws serial numbers and fills reserve and rooms before the
                    // member-state check below, so a rejected member still uses up those serials.
                    this.ReserveMode(res.bookrq, reserve, rooms, hotelcode, res.bookrq.hotelCode);//核心方法，给创建预订单的对象赋值，包括预订单对象数据和预订房间对象数据
                    if (!string.IsNullOrEmpty(res.bookrq.memberCode))//当客户选择会员下单的时候，会重新定义该会员的价格
                    {
                        ////会员状态验证
                        var member = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(new TUMember
                        {
                            AccNo = res.bookrq.memberCode
                        });
                        // An unknown member code passes this check; only a member that is found
                        // and is in the Lost or LogOut state is rejected.
                        if (member.Count() > 0)
                        {
                            if (member.First().MemberState == (short)(int)UMemberState.Lost)
                            {
                                throw new Exception("会员已挂失，不能创建订单");
                            }
                            else if (member.First().MemberState == (short)(int)UMemberState.LogOut)
                            {
                                throw new Exception("会员已注销,不能创建订单");
                            }
                        }
                    }
                    this.ThirdNewReserve(reserve, rooms, hotelcode, res.bookrq.hotelCode);//核心业务逻辑
                    result.result = "0";
                    result.resMessage = "成功";
                    result.Body = new NewModel.WeiWang.Base.Body();
                    result.Body.bookrqResp = new bookrqResp();
                    result.Body.bookrqResp.orderId = reserve.OrderNo;
                    // InTime is always set by ReserveMode, so GetValueOrDefault does not fall back
                    // to DateTime.MinValue here.
                    result.Body.bookrqResp.inDate = reserve.InTime.GetValueOrDefault().ToString("yyyy-MM-dd HH:mm:ss");
                    // rooms.First needs at least one room, so orderNum must be 1 or more. The
                    // room-type lookup's First also needs a match; otherwise either call throws
                    // and the catch produces a result "1" reply.
                    result.Body.bookrqResp.roomTypeCode = rooms.First().RoomtypeCode;
                    result.Body.bookrqResp.roomTypeName = BusinessDataAccessFacade.BusinessFacade.RRoomTypeBusiness.SearchRRoomType(new TRRoomType
                    {
                        HotelCode = hotelcode,
                        RoomTypeCode = result.Body.bookrqResp.roomTypeCode
                    }).First().RoomTypeTitle;
                    xml = SerialZe(typeof(Context), result);
                }
                else
                {
                    throw new Exception("系统中没有该酒店代码,请重新输入");
                }
            }
            catch (Exception ex)
            {
                // Result "1" marks failure and "0" success; the message carries the exception
                // text.
                result.result = "1";
                result.resMessage = "操作失败:" + ex.Message;
                xml = SerialZe(typeof(Context), result);
            }
            return xml;
        }

        /// <summary>
        /// 根据微网的会员卡下单，注意根据不同的客户，以上提供的接口不一样，具体情况具体分析
        /// </summary>
        /// <param name="bookrq">微网提供的下单数据集</param>
        /// <param name="reserve"></param>
        /// <param name="reserveRooms"></param>
        /// <param name="hotelcode"></param>
        /// <param name="qlyhotelcode"></param>
        private void ReserveMode(bookrq bookrq, TUReserve reserve, List<TUReserveRoom> reserveRooms, string hotelcode, string qlyhotelcode)
        {
            // Fills the reservation and one room record per booked room from the request,
            // resolving member pricing events along the way; it writes only to reserve and
            // reserveRooms.
            ISerialNoBusiness serialNoService = SpringContextHolder<ISerialNoBusiness>.GetObject("SerialNoBusiness");
            // The order number comes from the "YD" serial; each room below draws its own from
            // "YDPF".
            reserve.OrderNo = serialNoService.GetSerialNo("YD");
            // DateTime.Parse uses the current culture and throws FormatException on unparseable
            // text.
            DateTime inTime = DateTime.Parse(bookrq.inDate);
            DateTime outTime = DateTime.Parse(bookrq.outDate);
            reserve.InTime = inTime;
            reserve.OutTime = outTime;
            reserve.Mobile = bookrq.mobile;
            // The night count uses calendar dates only: in at 14:00 on day 1 and out at 12:00 on
            // day 3 gives 2, whatever the hours.
            TimeSpan num = outTime.Date - inTime.Date;
            reserve.Daynum = num.Days;
            reserve.CreateTime = DateTime.Now;
            // Holds the room until 23:59 of the day after check-in: the check-in date at midnight,
            // plus two days, minus one minute.
            reserve.KeepTime = string.IsNullOrWhiteSpace(bookrq.inDate) ? (DateTime?)null : Convert.ToDateTime(bookrq.inDate).Date.AddDays(2.0).AddMinutes(-1.0);
            if (reserve.KeepTime > outTime.AddDays(0))//保留时间晚于离店时间时，改为离店日期之前
            {
                // The replacement is outTime's date minus outTime's minutes minus one more minute.
                // With check-in on day 1 and check-out at 12:30 on day 2, 23:59 of day 2 is later,
                // so KeepTime becomes 23:29 of day 1.
                reserve.KeepTime = outTime.Date.AddMinutes(-outTime.Minute).AddMinutes(-1);
            }
            reserve.Name = bookrq.name;
            reserve.Hotelcode = hotelcode;
            reserve.BatchNo = GetPch(hotelcode);
            reserve.State = "0";
            string remarkFrom = "官网";
            reserve.OrderSource = "7";//默认0为坐台订；1为网络预约订；2为微信预订; 3为app订5为来电预约 9;控台    7 官网    6 协议订(固定)    4 其他 
            // Only the Melrevio_wx key switches the source to "1" and the remark label; every
            // other accepted key keeps "7".
            if (bookrq.key == "Melrevio_wx")
            {
                reserve.OrderSource = "1";
                remarkFrom = "微网";
            }
            reserve.OrderType = bookrq.orderType;  //订单类型:1为试睡、2;包月、3;签单、4;自付、5;第三方共享、6;杂费换房、7招待用房、8;款项未结、
            //9;免单；10抵金券;11代卖;12:综合授权订；13:阶梯授信订单；14授信订单

            reserve.RoomCreditLimit = Convert.ToSingle(Math.Round(Convert.ToSingle(bookrq.roomCreditLimit.ToString()), 2));//授信房费
            if (reserve.OrderType == "1")
            {
                // Order type "1" also sets CreditLimit to the same rounded amount.
                reserve.CreditLimit = Convert.ToSingle(Math.Round(Convert.ToSingle(bookrq.roomCreditLimit.ToString()), 2));
            }
            if (reserve.OrderType == "9")
            {
                // Order type "9" reads reduceMoney, which createBookrq does not require; ToString
                // on a null reduceMoney throws.
                reserve.Gift_flash_limit = Convert.ToSingle(Math.Round(Convert.ToSingle(bookrq.reduceMoney.ToString()), 2));
            }
            long breakFastGzh = 0;
            TUMemberType untTypeInfo = new TUMemberType();
            // Defaults for a non-member booking; the member branch below replaces MarketType.
            reserve.MarketType = "散客";
            reserve.StandardType = "1";
            #region 会员价处理
            var unttypeBll = SpringContextHolder<UMemberTypeBusiness>.GetObject("UMemberTypeBusiness");
            var umemberBll = SpringContextHolder<UMemberBusiness>.GetObject("UMemberBusiness");
            string actcode = null;
            int? urishand = null;
            // With a member code, the member's own type is used and the room-price events for this
            // room type are scanned for the first one that applies. Without a member code, the
            // hotel's type with SystemDefault "0" is used.
            if (!string.IsNullOrEmpty(bookrq.memberCode))
            {
                var unitMemberInfo = umemberBll.SearchUMember(new TUMember { AccNo = bookrq.memberCode });

                var evtModel = BusinessDataAccessFacade.BusinessFacade.HEventRoomPriceBusiness.SearchTHEventRoomPrice(new
                    THEventRoomPrice { HotelCode = hotelcode, RoomTypeCode = bookrq.roomTypeCode });

                //房价预约会员优先处理
                reserve.MenberNo = bookrq.memberCode;
                reserve.MarketType = "会员";
                // unitMemberInfo.First throws when no member has this AccNo, so a member code must
                // exist locally.
                untTypeInfo = (unttypeBll.SearchUMemberType(new TUMemberType { TypeCode = unitMemberInfo.First().MemberType, HotelCode = hotelcode }, null)).FirstOrDefault();
                foreach (var tREventRoomPrice in evtModel)
                {
                    // Looks up the event's main record for the moment the reservation was created;
                    // an empty result means the event does not apply and is skipped.
                    var eventMian = BusinessDataAccessFacade.BusinessFacade.HEventMainBusiness.SelectTHEventMainByEventRoom(new THEventMain { HotelCode = hotelcode, EventCode = tREventRoomPrice.EventCode, StartDate = reserve.CreateTime, EndDate = reserve.CreateTime, Id = -4 });
                    if (unitMemberInfo.Count > 0)
                    {
                        // In this member branch every path ends in continue or break, so the reset
                        // to the default type at the end of the loop body is reached only from the
                        // else branch.
                        if (eventMian.Count <= 0)
                        {
                            continue;
                        }

                        var allMemberEvents = BusinessDataAccessFacade.BusinessFacade.HEventTargetBusiness.SearchTHEventTarget(new THEventTarget
                        { HotelCode = hotelcode, TargetCode = unitMemberInfo.First().MemberType, EventCode = tREventRoomPrice.EventCode });//会员类型全部
                        var allTypeEvents = BusinessDataAccessFacade.BusinessFacade.HEventTargetBusiness.SearchTHEventTarget(new THEventTarget { HotelCode = hotelcode, TargetType = 4, EventCode = tREventRoomPrice.EventCode });//会员价
                        var webEvents = BusinessDataAccessFacade.BusinessFacade.HEventTargetBusiness.SearchTHEventTarget(new THEventTarget { HotelCode = hotelcode, TargetType = 7, EventCode = tREventRoomPrice.EventCode });//微网预约自选
                        // An event applies when it has a target for the member's type or one of
                        // type 4 or 7. The first such event sets the activity code, marks rooms as
                        // hand-priced (2) and stops the loop.
                        if (allMemberEvents.Count > 0 || allTypeEvents.Count > 0 || webEvents.Count > 0)
                        {
                            actcode = tREventRoomPrice.EventCode;
                            urishand = 2;
                            break;
                        }
                        continue;
                    }
                    else
                    {
                        if (eventMian.Count > 0)
                        {
                            var webEvents = BusinessDataAccessFacade.BusinessFacade.HEventTargetBusiness.SearchTHEventTarget(new THEventTarget { HotelCode = hotelcode, TargetType = 7, EventCode = tREventRoomPrice.EventCode });//微网预约自选
                            if (webEvents.Count > 0)
                            {
                                actcode = tREventRoomPrice.EventCode;
                                urishand = 2;
                            }
                        }
                    }
                    untTypeInfo = (unttypeBll.SearchUMemberType(new TUMemberType { SystemDefault = "0", HotelCode = hotelcode }, null)).FirstOrDefault();

                }
            }
            else
            {
                untTypeInfo = (unttypeBll.SearchUMemberType(new TUMemberType { SystemDefault = "0", HotelCode = hotelcode }, null)).FirstOrDefault();
            }
            #endregion
            // untTypeInfo is null when FirstOrDefault finds no matching type, and this line then
            // throws NullReferenceException; the hotel needs a member type matching the lookup.
            reserve.Standard = untTypeInfo.CheckinStandard;
            reserve.Isgroup = 0;

            // The remark records the total credit amount and the guest's own remark.
            reserve.Remark = remarkFrom + $"订单直连,当前总订单价格为:{bookrq.roomCreditLimit};({bookrq.remark})";

            // int.Parse(orderNum) sets the room count: "3" creates three rooms, "0" none, and
            // non-numeric text throws FormatException.
            for (int i = 1; i <= int.Parse(bookrq.orderNum); i++)
            {
                TUReserveRoom room = new TUReserveRoom();
                // Each room gets its own serial, Amount 1 and the first-day price, and links to
                // the reservation through MainOrderNo.
                room.OrderNo = serialNoService.GetSerialNo("YDPF");
                room.Price = Convert.ToSingle(Math.Round(Convert.ToSingle(bookrq.orderPrice.ToString()), 2));
                room.MainOrderNo = reserve.OrderNo;
                room.Hotelcode = hotelcode;
                room.Amount = 1;
                room.RoomtypeCode = bookrq.roomTypeCode;
                room.BreakFast = breakFastGzh;
                // UnitAccNo stores the check-in standard of the resolved member type, the same
                // value as reserve.Standard.
                room.UnitAccNo = untTypeInfo.CheckinStandard;
                room.CreateTime = reserve.CreateTime;
                room.ActivityCode = actcode;
                room.State = "0";
                room.IsHandPrice = 0;
                // Rooms are hand-priced (2) only when a pricing event applied; otherwise
                // IsHandPrice stays 0.
                if (urishand != null)
                {
                    room.IsHandPrice = urishand;
                }
                reserveRooms.Add(room);
            }
        }

        #endregion
    }
}
