/*
 * Answers XML requests from outside callers about members: looking up members and member types,
 * crediting a member card, and saving point-earning and point-exchange activities. Each public
 * method reads the request text into a DataSet and takes its fields from the first row of the
 * SUVERL table. It checks those fields, hands them to a business object fetched from the Spring
 * container or BusinessFacade, and builds an XML reply by string concatenation. Replies share a
 * Context root whose Msg element carries ID OK or ERR, and any exception, including the validation
 * ones thrown on purpose, becomes the ERR text. SetMemberMoney instead serializes a Context object
 * when the source is one of two particular values.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using MELREVIO.Server.Business.User.Impl;
using System.ServiceModel;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Service.User;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Models.Market;
using MELREVIO.Server.Models.Member;
using MELREVIO.Server.Service.Member;
using MELREVIO.Server.NewModel.WeiWang.Base;
using MELREVIO.Server.NewModel.WeiWang.Request;
namespace MELREVIO.Server.Service.Common
{
    public partial class ThirdpartyService:BaseService,IThirdpartyService
    {
        /// <summary>
        /// Turns a data value into text that can sit between XML tags. Convert.ToString yields an
        /// empty string for null, and SecurityElement.Escape replaces the five XML special
        /// characters with entities, so "A&amp;B&lt;1&gt;" becomes "A&amp;amp;B&amp;lt;1&amp;gt;".
        /// The room query methods of this class call it as well.
        /// </summary>
        private static string XmlEscapeMemberValue(object value)
        {
            return System.Security.SecurityElement.Escape(Convert.ToString(value));
        }
        
        #region MyRegion
        #region 根据条件查询符合条件的会员
        /// <summary>
        /// 根据条件查询符合条件的会员列表(web)
        /// </summary>
        /// <returns>返回符合条件的会员列表</returns>
        public string GetMember(string message)
        {
            string xml = "";
            string str = "";
            IList<Hashtable> ilist;
            UMemberBusiness umemblin;
            string returnStr;
            try
            {
                // The DataSet infers its tables from element names, so the request must contain
                // SUVERL elements. If it has none, Tables["SUVERL"] is null and the resulting
                // exception ends in the ERR reply. Only the first SUVERL row is read, and each
                // named column must exist or the row indexer throws.
                DataSet ds = new DataSet();
                XmlDocument xmlDoc = new XmlDocument();
                StringReader stream = new StringReader(message);
                XmlTextReader xmlReader = new XmlTextReader(stream);
                // With DTD processing prohibited, a request carrying a DOCTYPE makes ReadXml
                // throw, which the catch turns into an ERR reply.
                xmlReader.DtdProcessing = DtdProcessing.Prohibit;

                ds.ReadXml(xmlReader);
                string cardNo = ds.Tables["SUVERL"].Rows[0]["card_no"].ToString();
                string acc_no = ds.Tables["SUVERL"].Rows[0]["acc_no"].ToString();
                string hotelCode = ds.Tables["SUVERL"].Rows[0]["hotel_code"].ToString();
                string tel = ds.Tables["SUVERL"].Rows[0]["tel"].ToString();
                string mode = ds.Tables["SUVERL"].Rows[0]["mode"].ToString();
                // hotel_code is the only required field; empty card_no, acc_no and tel values are
                // passed to the query as they are.
                if (string.IsNullOrEmpty(hotelCode))
                {
                    throw new Exception("酒店代码不能为空,必填");
                }
                // The business object is resolved by name from the Spring context on every call.
                umemblin = SpringContextHolder<UMemberBusiness>.GetObject("UMemberBusiness");
                ilist = null;

                // mode "1" searches by CardNo together with Tel. Any other mode value, including
                // an empty one, puts the same card_no text into CardNos and leaves Tel unset, so
                // how it matches is up to QueryUMember_third.
                if (mode == "1")
                {
                    ilist = umemblin.QueryUMember_third(new TUMember { HotelCode = hotelCode, AccNo = acc_no, CardNo = cardNo, Tel = tel });
                }
                else
                {
                    ilist = umemblin.QueryUMember_third(new TUMember { HotelCode = hotelCode, AccNo = acc_no, CardNos = cardNo });
                }
                // The OK header and the opening Body tag are written before any rows, so a query
                // that returns no members still yields a success reply with an empty Body.
                str = ("<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>");
                str = str + ("<Msg ID=\"OK\">成功</Msg>");
                str = str + ("<Body>");
                #region 循环取表格数据
                // A null list from the query would make Count throw, which leads to the ERR reply
                // instead.
                if (ilist.Count != 0)
                {
                    // Each Hashtable becomes one SUVERL element with a fixed set of child tags in
                    // a fixed order. A key missing from the row reads as null and is written as an
                    // empty element, for example <weixin></weixin>.
                    foreach (Hashtable Rows in ilist)
                    {
                        str = str + ("<SUVERL>");
                        str = str + ("<archives_no>" + XmlEscapeMemberValue(Rows["archives_no"]) + "</archives_no>");
                        str = str + ("<name>" + XmlEscapeMemberValue(Rows["name"]) + "</name>");
                        str = str + ("<cert_no>" + XmlEscapeMemberValue(Rows["cert_no"]) + "</cert_no>");
                        str = str + ("<card_no>" + XmlEscapeMemberValue(Rows["card_no"]) + "</card_no>");
                        str = str + ("<acc_no>" + XmlEscapeMemberValue(Rows["acc_no"]) + "</acc_no>");
                        str = str + ("<card_serial_no>" + XmlEscapeMemberValue(Rows["card_serial_no"]) + "</card_serial_no>");
                        str = str + ("<password>" + XmlEscapeMemberValue(Rows["password"]) + "</password>");
                        str = str + ("<total_score>" + XmlEscapeMemberValue(Rows["total_score"]) + "</total_score>");
                        str = str + ("<total_consume>" + XmlEscapeMemberValue(Rows["total_consume"]) + "</total_consume>");
                        str = str + ("<total_exchange>" + XmlEscapeMemberValue(Rows["total_exchange"]) + "</total_exchange>");
                        str = str + ("<total_recharge>" + XmlEscapeMemberValue(Rows["total_recharge"]) + "</total_recharge>");
                        str = str + ("<total_money>" + XmlEscapeMemberValue(Rows["total_money"]) + "</total_money>");
                        str = str + ("<member_type>" + XmlEscapeMemberValue(Rows["member_type"]) + "</member_type>");
                        str = str + ("<member_state>" + XmlEscapeMemberValue(Rows["member_state"]) + "</member_state>");
                        str = str + ("<tel>" + XmlEscapeMemberValue(Rows["tel"]) + "</tel>");
                        str = str + ("<source>" + XmlEscapeMemberValue(Rows["source"]) + "</source>");
                        str = str + ("<weixin>" + XmlEscapeMemberValue(Rows["weixin"]) + "</weixin>");
                        str = str + ("<open_id>" + XmlEscapeMemberValue(Rows["open_id"]) + "</open_id>");
                        str = str + ("<overage>" + XmlEscapeMemberValue(Rows["overage"]) + "</overage>");
                        str = str + ("<present>" + XmlEscapeMemberValue(Rows["present"]) + "</present>");
                        str = str + ("<invalid_date>" + XmlEscapeMemberValue(Rows["invalid_date"]) + "</invalid_date>");
                        str = str + ("<grant_date>" + XmlEscapeMemberValue(Rows["grant_date"]) + "</grant_date>");
                        str = str + ("<salesman>" + XmlEscapeMemberValue(Rows["salesman"]) + "</salesman>");
                        str = str + ("<last_mod_time>" + XmlEscapeMemberValue(Rows["last_mod_time"]) + "</last_mod_time>");

                        str = str + ("<remain_point>" + XmlEscapeMemberValue(Rows["remain_point"]) + "</remain_point>");
                        str = str + ("<freeze_money>" + XmlEscapeMemberValue(Rows["freeze_money"]) + "</freeze_money>");
                        str = str + ("<consume_money>" + XmlEscapeMemberValue(Rows["consume_money"]) + "</consume_money>");
                        str = str + ("<overdraw_amount>" + XmlEscapeMemberValue(Rows["overdraw_amount"]) + "</overdraw_amount>");
                        str = str + ("<intr_arch_no>" + XmlEscapeMemberValue(Rows["intr_arch_no"]) + "</intr_arch_no>");
                        str = str + ("<hotel_code>" + XmlEscapeMemberValue(Rows["hotel_code"]) + "</hotel_code>");

                        str = str + ("<remark>" + XmlEscapeMemberValue(Rows["remark"]) + "</remark>");
                        str = str + ("<create_time>" + XmlEscapeMemberValue(Rows["create_time"]) + "</create_time>");
                        str = str + ("</SUVERL>");
                    }
                #endregion
                    #region 组装XML格式
                }
                // The closing tags are reached whether or not any row was written, so the reply
                // stays well formed for an empty result.
                str = str + ("</Body>");
                str = str + ("</Context>");
                #endregion
                xml = str;
                returnStr = xml; 
                return returnStr;
            }
            catch (Exception ex)
            {
                // Any failure above, from XML parsing to the query, ends here. The reply holds
                // only the Msg element with ID ERR and the exception's message after the failure
                // prefix, and has no Body.
                xml = ("<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>");
                xml = (xml + ("<Msg ID=\"ERR\">失败:" + ex.Message + "</Msg>"));
                xml = (xml + ("</Context>"));
                returnStr = xml;
                return returnStr;
            }

        }
        #endregion
        #endregion

        #region MyRegion
        #region 根据条件查询符合条件的会员类型
        /// <summary>
        /// 根据条件查询符合条件的会员类型列表(web)
        /// </summary>
        /// <returns>返回符合条件的会员类型列表</returns>
        public string GetMemberType(string message)
        {
            UMemberTypeBusiness umemtypeblin;
            string returnStr;
            try
            {
                // Parsing follows GetMember: only the first SUVERL row is used and a DOCTYPE is
                // prohibited. Unlike GetMember, none of the five fields is checked, so an empty
                // hotel_code goes straight into the search.
                DataSet ds = new DataSet();
                XmlDocument xmlDoc = new XmlDocument();
                StringReader stream = new StringReader(message);
                XmlTextReader xmlReader = new XmlTextReader(stream);
                xmlReader.DtdProcessing = DtdProcessing.Prohibit;
                ds.ReadXml(xmlReader);
                string hotelCode = ds.Tables["SUVERL"].Rows[0]["hotel_code"].ToString();
                string type_code = ds.Tables["SUVERL"].Rows[0]["type_code"].ToString();
                string type_name = ds.Tables["SUVERL"].Rows[0]["type_name"].ToString();
                string level = ds.Tables["SUVERL"].Rows[0]["level"].ToString();
                string accrule_code = ds.Tables["SUVERL"].Rows[0]["accrule_code"].ToString();

                // The search takes the filled-in TUMemberType as its filter and string.Empty as
                // its second argument.
                umemtypeblin = SpringContextHolder<UMemberTypeBusiness>.GetObject("UMemberTypeBusiness");
                List<TUMemberType> umemteplin = umemtypeblin.SearchUMemberType(new TUMemberType()
                { HotelCode = hotelCode, TypeCode = type_code, TypeName = type_name, Level = level, AccruleCode = accrule_code }, string.Empty);

                string str = "";
                str = ("<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>");
                str = str + ("<Msg ID=\"OK\">成功</Msg>");
                str = str + ("<Body>");
                // Each type found becomes one SUVERL element; an empty list gives an OK reply with
                // an empty Body.
                if (umemteplin.Count != 0)
                {
                    foreach (TUMemberType utype in umemteplin)
                    {
                        str = str + ("<SUVERL>");
                        // Only TypeName and Remark go through XmlEscapeMemberValue. The other
                        // properties are concatenated in their default string form, so a null
                        // property gives an empty element.
                        str = str + ("<type_code>" + utype.TypeCode + "</type_code>");
                        str = str + ("<type_name>" + XmlEscapeMemberValue(utype.TypeName) + "</type_name>");
                        str = str + ("<level>" + utype.Level + "</level>");
                        str = str + ("<recharge>" + utype.Recharge + "</recharge>");
                        str = str + ("<card_cost>" + utype.CardCost + "</card_cost>");
                        str = str + ("<reserve_time>" + utype.ReserveTime + "</reserve_time>");
                        str = str + ("<overdraw>" + utype.Overdraw + "</overdraw>");
                        str = str + ("<integral>" + utype.Integral + "</integral>");
                        str = str + ("<out_time>" + utype.OutTime + "</out_time>");
                        str = str + ("<remark>" + XmlEscapeMemberValue(utype.Remark) + "</remark>");
                        str = str + ("<hotel_code>" + utype.HotelCode + "</hotel_code>");
                        str = str + ("<accrule_code>" + utype.AccruleCode + "</accrule_code>");
                        str = str + ("<checkin_standard>" + utype.CheckinStandard + "</checkin_standard>");
                        str = str + ("<system_default>" + utype.SystemDefault + "</system_default>");
                        str = str + ("</SUVERL>");
                    }
                }
                #region 组装XML格式
                str = str + ("</Body>");
                str = str + ("</Context>");
                #endregion

                // The reply is stored rather than returned here, so the success and error paths
                // both leave through the single return after the catch.
                returnStr = str;
            }
            catch (Exception ex)
            {
                string xml = ("<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>");
                xml = (xml + ("<Msg ID=\"ERR\">失败:" + ex.Message + "</Msg>"));
                xml = (xml + ("</Context>"));
                returnStr = xml;
            }
            return returnStr;
        }
        #endregion
        #endregion

        #region MyRegion
        /// <summary>
        /// 第三方给会员系统充钱
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public string SetMemberMoney(string message)
        {
            string xml = string.Empty;
            string source = string.Empty;
            // The Context object is created before the try so that the catch can fill and
            // serialize it for the two sources that get object replies.
            Context context = new Context();
            try
            {
                DataSet ds = new DataSet();
                XmlDocument xmlDoc = new XmlDocument();
                StringReader stream = new StringReader(message);
                XmlTextReader xmlReader = new XmlTextReader(stream);
                xmlReader.DtdProcessing = DtdProcessing.Prohibit;
                // The card_no, RechargeMoney and Source columns must exist in the first SUVERL
                // row. Source is copied to the outer variable so the catch can choose the reply
                // format. If parsing fails before that copy, source stays empty and the catch
                // answers in the plain XML format.
                ds.ReadXml(xmlReader);
                string card_no = ds.Tables["SUVERL"].Rows[0]["card_no"].ToString();
                string xitemMoney = ds.Tables["SUVERL"].Rows[0]["RechargeMoney"].ToString();
                source = ds.Tables["SUVERL"].Rows[0]["Source"].ToString();
                // Passed unchanged as the last argument of SaveRecharge_ThirdParty.
                bool IsBack = true;
                // Checks run in this order: source present, source authorized by IsThirdSource,
                // card number present. The first check that fails decides the error text.
                if (string.IsNullOrEmpty(source))
                {
                    throw new Exception("充值来源不能为空;必填");
                }
                if (!IsThirdSource(source))
                {
                    throw new Exception("该第三方没有授权请咨询授权");
                }
                if (string.IsNullOrEmpty(card_no))
                {
                    throw new Exception("会员卡号不能为空:必填!");
                }
                // First() throws when no member has this card number, so an unknown card ends in
                // the failure reply with that exception's message. The member's HotelCode is the
                // hotel used by the recharge and the lookups below.
                TUMember um = BusinessFacade.UMemberBusiness.SearchUMember(new TUMember { CardNo = card_no }).First(); ;
                string hotel_code = um.HotelCode;
                string giftMoney = string.Empty;
                // For these two source values, the member's own type record decides: its Recharge
                // value, turned to text, must not be "0". Every other source must send GiftMoney,
                // IsMoneyOrCard and hotel_code, and an IsMoneyOrCard of "0" rejects the request.
                if (source == "Melrevio_wx" || source == "Melrevio_gw")
                {
                    var cha = BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType { HotelCode = hotel_code, TypeCode = um.MemberType }, string.Empty).First();
                    var Recharge = cha.Recharge.ToString();
                    if (Recharge == "0")
                    {
                        throw new Exception("该会员卡不能充值");
                    }
                }
                else
                {
                    giftMoney = ds.Tables["SUVERL"].Rows[0]["GiftMoney"].ToString();
                    var isMoneyOrCard = ds.Tables["SUVERL"].Rows[0]["IsMoneyOrCard"].ToString();
                    // The request's hotel_code is only checked for being present; the recharge
                    // call and the lookups after it use um.HotelCode.
                    hotel_code = ds.Tables["SUVERL"].Rows[0]["hotel_code"].ToString();
                    if (string.IsNullOrEmpty(hotel_code))
                    {
                        throw new Exception("宾馆代码不能为空:必填!");
                    }
                    if (string.IsNullOrEmpty(isMoneyOrCard))
                    {
                        throw new Exception("该会员卡是否能充值:必填!");
                    }
                    if (isMoneyOrCard.Equals("0"))
                    {
                        IsBack = false;
                        throw new Exception("该会员卡不能充值");
                    }
                }
                // The recharge is carried out by the member service registered as "UserService" in
                // the Spring context.
                IUMemberService service = SpringContextHolder<IUMemberService>.GetObject("UserService");
                // RechargeMoney is parsed with float.Parse, so an empty or non-numeric amount
                // throws and ends in the failure reply. GiftMoney stays empty on the first path
                // and then counts as 0; on the other path "50" gives 50f. The source is stored in
                // the form returned by GetThirdChinese.
                List<long> res = service.SaveRecharge_ThirdParty(new TUMember()
                {
                    CardNo = card_no,
                    HotelCode = um.HotelCode,
                    Source = GetThirdChinese(source)
                }, float.Parse(xitemMoney), string.IsNullOrEmpty(giftMoney) ? 0f : float.Parse(giftMoney), IsBack);
                // The first element of the result decides success: any value of zero or more
                // counts as success, and -1 or below as failure. An empty list throws here and is
                // answered by the catch.
                if (res[0] > -1)
                {
                    // For the two object-reply sources, the member is read again after the
                    // recharge, so money (from ConsumeMoney) and integral (from TotalScore)
                    // reflect the new state. hotelCode is the hotel record's QlyHotelCode. Each
                    // First() here throws if its lookup is empty, which sends the call to the
                    // catch after SaveRecharge_ThirdParty has already returned.
                    if (source == "Melrevio_wx" || source == "Melrevio_gw")
                    {
                        TUMember uue = BusinessFacade.UMemberBusiness.SearchUMember(new TUMember { CardNo = card_no }).First();
                        context.result = "0";
                        context.resMessage = "成功";
                        context.Body = new Body();
                        context.Body.memberinfoResp = new MELREVIO.Server.NewModel.WeiWang.Response.memberinfoResp();
                        context.Body.memberinfoResp.hotelCode = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = um.HotelCode }).First().QlyHotelCode;
                        context.Body.memberinfoResp.money = uue.ConsumeMoney.ToString();
                        context.Body.memberinfoResp.idNumber = string.Empty;
                        context.Body.memberinfoResp.cardNumber = uue.CardNo;
                        context.Body.memberinfoResp.mobile = uue.Tel;
                        context.Body.memberinfoResp.integral = uue.TotalScore.ToString();
                        context.Body.memberinfoResp.memberTypeCode = uue.MemberType;
                        context.Body.memberinfoResp.memberTypeName = BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType { HotelCode = um.HotelCode, TypeCode = um.MemberType }, null).First().TypeName;
                        context.Body.memberinfoResp.memberCode = uue.AccNo;
                        // SerialZe turns the filled Context object into the reply text, with
                        // result "0" marking success.
                        xml = SerialZe(typeof(Context), context);
                        return xml;
                    }

                    // All other sources get the plain Context reply with Msg ID OK and no member
                    // data.
                    xml = ("<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>");
                    xml = (xml + ("<Msg ID=\"OK\">成功</Msg>"));
                    xml = (xml + ("</Context>"));
                    return xml;
                }
                else
                {
                    // A failed recharge answers with result "1" for the two object-reply sources,
                    // and with a plain ERR message without a reason for all other sources.
                    if (source == "Melrevio_wx" || source == "Melrevio_gw")
                    {
                        context.result = "1";
                        context.resMessage = "失败";
                        xml = SerialZe(typeof(Context), context);
                        return xml;
                    }
                    else
                    {
                        xml = ("<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>");
                        xml = (xml + ("<Msg ID=\"ERR\">失败</Msg>"));
                        xml = (xml + ("</Context>"));
                        return xml;
                    }
                }
            }
            catch (Exception ex)
            {
                // The reply format here still follows the source. The two object-reply sources get
                // result "1" with the exception text in resMessage; all others get the plain ERR
                // form.
                if (source == "Melrevio_wx" || source == "Melrevio_gw")
                {
                    context.result = "1";
                    context.resMessage = "操作失败:" + ex.Message;
                    xml = SerialZe(typeof(Context), context);
                    return xml;
                }
                else
                {
                    xml = ("<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>");
                    xml = (xml + ("<Msg ID=\"ERR\">失败" + ex.Message + "</Msg>"));
                    xml = (xml + ("</Context>"));
                    return xml;
                }

            }
        }
        #endregion

        #region  活动添加积分
        /// <summary>
        /// 活动添加积分
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public string SetActive(string message)
        {
            string xml = string.Empty;
            try
            {
                DataSet ds = new DataSet();
                XmlDocument xmlDoc = new XmlDocument();
                StringReader stream = new StringReader(message);
                XmlTextReader xmlReader = new XmlTextReader(stream);
                xmlReader.DtdProcessing = DtdProcessing.Prohibit;
                ds.ReadXml(xmlReader);
                // All ten fields are read from the first SUVERL row, and every column must exist
                // even where its value may be empty.
                string accruletype = ds.Tables["SUVERL"].Rows[0]["accruletype"].ToString();//积分方式类型
                string daymoney = ds.Tables["SUVERL"].Rows[0]["daymoney"].ToString();//天数/金额
                string point = ds.Tables["SUVERL"].Rows[0]["point"].ToString();//积多少分
                string hotel_code = ds.Tables["SUVERL"].Rows[0]["hotel_code"].ToString();//酒店代码
                string accrulename = ds.Tables["SUVERL"].Rows[0]["accrulename"].ToString();//ccrulename客为了区分自动与活动的 积分方式
                string cardId = ds.Tables["SUVERL"].Rows[0]["cardid"].ToString();//会员卡类型代码；
                string activities_name = ds.Tables["SUVERL"].Rows[0]["activities_name"].ToString();//活动名称
                string beginTime = ds.Tables["SUVERL"].Rows[0]["begin_time"].ToString();//开始时间；
                string endTime = ds.Tables["SUVERL"].Rows[0]["end_time"].ToString();//结束时间；
                string operatorr = ds.Tables["SUVERL"].Rows[0]["operator"].ToString();//操作人
                // Only accruletype, daymoney, point, hotel_code and cardid are checked for
                // content. begin_time and end_time are not checked here, but DateTime.Parse below
                // throws on an empty value, so they are required in effect.
                if (string.IsNullOrEmpty(accruletype))
                {
                    throw new Exception("积分方式类型不能为空,必填!");
                }
                if (string.IsNullOrEmpty(daymoney))
                {
                    throw new Exception("天数/金额不能为空,必填!");
                }
                if (string.IsNullOrEmpty(point))
                {
                    throw new Exception("积多少分不能为空,必填!");
                }
                if (string.IsNullOrEmpty(hotel_code))
                {
                    throw new Exception("酒店代码不能为空,必填!");
                }
                if (string.IsNullOrEmpty(cardId))
                {
                    throw new Exception("会员卡类型代码不能为空,必填!");
                }

                // The activities service registered as "MemberService" saves the rule and the
                // activity together in one call.
                ITMActivitiesService service = SpringContextHolder<ITMActivitiesService>.GetObject("MemberService");
                // accruletype is kept as text on the rule and parsed as int for ActivityType, so
                // "3" gives Accruletype "3" and ActivityType 3; a non-numeric value throws before
                // the service is called. daymoney is parsed as double, point as float and cardid
                // as long, and any parse failure ends in the ERR reply carrying the parser's
                // message.
                var savePointActivivies = service.SavePointActivivies(new TMAccrule { HotelCode = hotel_code, Accrulename = accrulename, Accruletype = accruletype, Daymoney = double.Parse(daymoney), Point = float.Parse(point) }, new TMActivities
                {
                    HotelCode = hotel_code,
                    Operator = operatorr,
                    BeginTime = DateTime.Parse(beginTime),
                    EndTime = DateTime.Parse(endTime),
                    CardTypeId = long.Parse(cardId),
                    ActivitiesName = activities_name,
                    ActivityType = int.Parse(accruletype)//活动积分规则类型2：按周天 3：按酒店金额 4：按会员消费金额 5：按会员级别 6：按消费产品	

                });
                // Only a result equal to Constants.SUCCESS counts as success; any other result
                // gives an ERR reply with no reason text.
                if (Constants.SUCCESS.Equals(savePointActivivies))
                {
                    xml = ("<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>");
                    xml = (xml + ("<Msg ID=\"OK\">成功</Msg>"));
                    xml = (xml + ("</Context>"));
                    return xml;
                }
                else
                {
                    xml = ("<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>");
                    xml = (xml + ("<Msg ID=\"ERR\">失败</Msg>"));
                    xml = (xml + ("</Context>"));
                    return xml;
                }
            }
            catch (Exception ex)
            {
                xml = ("<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>");
                xml = (xml + ("<Msg ID=\"ERR\">失败:" + ex.Message + "</Msg>"));
                xml = (xml + ("</Context>"));
                return xml;
            }
        }
        #endregion

        #region  活动兑换积分
        /// <summary>
        /// 活动兑换积分
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public string SetExchange(string message)
        {
            string xml = string.Empty;
            try
            {
                DataSet ds = new DataSet();
                StringReader stream = new StringReader(message);
                XmlTextReader xmlReader = new XmlTextReader(stream);
                xmlReader.DtdProcessing = DtdProcessing.Prohibit;
                // Parsing matches SetActive: all ten columns must exist in the first SUVERL row.
                ds.ReadXml(xmlReader);
                string needpoint = ds.Tables["SUVERL"].Rows[0]["needpoint"].ToString();//所需积分
                string hotel_code = ds.Tables["SUVERL"].Rows[0]["hotel_code"].ToString();//酒店代码
                string cardId = ds.Tables["SUVERL"].Rows[0]["cardid"].ToString();//会员卡类型代码；
                string activities_name = ds.Tables["SUVERL"].Rows[0]["activities_name"].ToString();//积分兑换活动名称;
                string beginTime = ds.Tables["SUVERL"].Rows[0]["begin_time"].ToString();//活动的开始时间；
                string endTime = ds.Tables["SUVERL"].Rows[0]["end_time"].ToString();//结束时间；
                string operatorr = ds.Tables["SUVERL"].Rows[0]["operator"].ToString();//操作人
                string giftVoucher = ds.Tables["SUVERL"].Rows[0]["giftvoucher"].ToString();//积分兑换活动礼品券名称
                string exchagetype = ds.Tables["SUVERL"].Rows[0]["exchagetype"].ToString();//兑换类型
                string voucherMoney = ds.Tables["SUVERL"].Rows[0]["voucher_money"].ToString();//面值

                // Seven fields must have content, checked in this order; giftvoucher,
                // voucher_money and operator may be empty.
                if (string.IsNullOrEmpty(needpoint))
                {
                    throw new Exception("所需积分不能为空:必填!");
                }
                if (string.IsNullOrEmpty(hotel_code))
                {
                    throw new Exception("宾馆嗲吗不能为空:必填!");
                }
                if (string.IsNullOrEmpty(cardId))
                {
                    throw new Exception("会员卡类型代码不能为空:必填!");
                }
                if (string.IsNullOrEmpty(activities_name))
                {
                    throw new Exception("积分兑换活动名称不能为空:必填!");
                }
                if (string.IsNullOrEmpty(beginTime))
                {
                    throw new Exception("积分兑换活动的开始时间不能为空:必填!");
                }
                if (string.IsNullOrEmpty(endTime))
                {
                    throw new Exception("积分兑换活动结束时间不能为空:必填!");
                }
                if (string.IsNullOrEmpty(exchagetype))
                {
                    throw new Exception("兑换类型不能为空:必填!");
                }


                ITMActivitiesService service = SpringContextHolder<ITMActivitiesService>.GetObject("MemberService");
                // needpoint and exchagetype are parsed as int, so "12.5" or any non-numeric text
                // throws and ends in the ERR reply. An empty voucher_money leaves VoucherMoney
                // null rather than 0, while "20" gives 20f. begin_time and end_time go through
                // DateTime.Parse, and cardid through long.Parse.
                var res = service.SavePointExchangeRuleActivivies(new TMPointExchangeRule { NeedPoint = int.Parse(needpoint), ExchangeType = int.Parse(exchagetype), GiftVoucher = giftVoucher, VoucherMoney = string.IsNullOrEmpty(voucherMoney) ? (float?)null : float.Parse(voucherMoney) }, new TMActivities { HotelCode = hotel_code, BeginTime = DateTime.Parse(beginTime), EndTime = DateTime.Parse(endTime), ActivitiesName = activities_name, CardTypeId = long.Parse(cardId), Operator = operatorr });

                // The success rule is the same as in SetActive: only Constants.SUCCESS gives the
                // OK reply.
                if (Constants.SUCCESS.Equals(res))
                {

                    xml = ("<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>");
                    xml = (xml + ("<Msg ID=\"OK\">成功</Msg>"));
                    xml = (xml + ("</Context>"));
                    return xml;
                }
                else
                {
                    xml = ("<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>");
                    xml = (xml + ("<Msg ID=\"ERR\">失败</Msg>"));
                    xml = (xml + ("</Context>"));
                    return xml;
                }
            }
            catch (Exception ex)
            {
                xml = ("<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>");
                xml = (xml + ("<Msg ID=\"ERR\">失败:" + ex.Message + "</Msg>"));
                xml = (xml + ("</Context>"));
                return xml;
            }
        }
        #endregion
    }
}
