/*
 * Exposes third-party member-card operations that each take an XML message, read one or more
 * SUVERL records from it into a DataSet, validate the required fields and check the caller's
 * Source with IsThirdSource before handing the data to a hotel or user service. They can record
 * member spending, swap a card number, change a member's state, change a card password, create or
 * update a member type together with its room prices, and add a protocol unit. Each operation
 * answers with a small XML Context document holding an OK or ERR Msg, and any exception, including
 * a malformed message or a missing column, becomes an ERR reply. SetMemberType calls
 * GetListRoomPrice after the type is saved, and GetListRoomPrice uses GetAdvanceRoomFee to derive
 * deposits.
 */
using System;
using System.Collections.Generic;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Business.Hotel;
using System.IO;
using System.Data;
using System.Xml;
using System.Xml.Serialization;
using MELREVIO.Server.Service.Hotel;
using System.ServiceModel.Web;
using System.ServiceModel;
using MELREVIO.Server.Service.User;
using System.Text.RegularExpressions;
using System.Linq;

namespace MELREVIO.Server.Service.Common
{
    public partial class ThirdpartyService : BaseService, IThirdpartyService
    {
        #region [设置会员消费]
        /// <summary>
        /// [设置会员消费（第三方）]
        /// </summary>
        public string SetMemberCoustomer(string message)
        {
            // Source is declared outside the try block so the catch can still pick the reply
            // format; it ends up holding the Source of the last row read, so in a batch the last
            // row decides the format.
            string Source = string.Empty;
            string jtelan = string.Empty;
            // The same Context object is used for success and failure replies to the two special
            // sources, which is why it is created before the try.
            MELREVIO.Server.NewModel.WeiWang.Base.Context con = new MELREVIO.Server.NewModel.WeiWang.Base.Context();
            try
            {
                DataSet ds = new DataSet();
                StringReader stream = new StringReader(message);
                XmlTextReader reader = new XmlTextReader(stream);
                // Clearing the resolver stops the reader from fetching external resources the
                // message refers to.
                reader.XmlResolver = null;
                // ReadXml infers tables from element names, so every SUVERL element becomes a row
                // of the SUVERL table; if the message has none, the table is missing and the
                // lookup below fails into the catch.
                ds.ReadXml(reader);
                List<TUMember> list = new List<TUMember>();
                // Every row is validated and turned into a TUMember before anything is saved, so a
                // bad row anywhere stops the whole batch with no save call.
                for (int i = 0; i < ds.Tables["SUVERL"].Rows.Count; i++)
                {
                    string accNo = ds.Tables["SUVERL"].Rows[i]["acc_no"].ToString();
                    string hotelCode = ds.Tables["SUVERL"].Rows[i]["hotel_code"].ToString();
                    string money = ds.Tables["SUVERL"].Rows[i]["ConstumeMoney"].ToString();
                    Source = ds.Tables["SUVERL"].Rows[i]["Source"].ToString();
                    string password = ds.Tables["SUVERL"].Rows[i]["password"].ToString();
                    int score = 0;
                    // score is the only optional column: reading a column that is missing throws,
                    // so the presence check lets callers leave it out, and an empty value counts
                    // as 0.
                    if (ds.Tables["SUVERL"].Columns.Contains("score"))
                    {
                        score = string.IsNullOrEmpty(ds.Tables["SUVERL"].Rows[i]["score"].ToString()) ? 0 : int.Parse(ds.Tables["SUVERL"].Rows[i]["score"].ToString());
                    }
                    string thirdOrder = ds.Tables["SUVERL"].Rows[i]["third_order"].ToString();
                    if (string.IsNullOrEmpty(accNo))
                    {
                        throw new Exception("会员卡号不能为空:必填!");
                    }
                    if (string.IsNullOrEmpty(hotelCode))
                    {
                        throw new Exception("宾馆代码不能为空:必填!");
                    }
                    if (float.Parse(money) > 0f && string.IsNullOrEmpty(password))
                    {
                        throw new Exception("消费金额大于零,会员卡密码不能为空:必填!");
                    }
                    if (string.IsNullOrEmpty(money))
                    {
                        throw new Exception("消费金额不能为空:必填!");
                    }
                    if (string.IsNullOrEmpty(Source))
                    {
                        throw new Exception("消费来源不能为空:必填!");
                    }
                    if (string.IsNullOrEmpty(thirdOrder))
                    {
                        throw new Exception("第三方订单号不能为空:必填！");
                    }
                    // The authorization check runs only after the field checks, so a caller with
                    // missing fields gets the field error first.
                    if (!IsThirdSource(Source))
                    {
                        throw new Exception("该第三方没有授权请咨询授权！");
                    }
                    TUMember member = new TUMember
                    {
                        HotelCode = hotelCode,
                        CardNo = accNo,
                        Source = GetThirdChinese(Source),
                        Password = password,
                        Thirdmoney = float.Parse(money),
                        Thirdscore = score,
                        Thirdorder = GetThirdChinese(Source) + "第三方挂账" + thirdOrder
                    };
                    // Rows are kept in message order; the special-source reply below reports only
                    // on the first one.
                    list.Add(member);
                }
                IHAccounts accounts = SpringContextHolder<IHAccounts>.GetObject("HotelService");
                // A single call saves the whole batch, using the third-party amount, score and
                // prefixed order number set on each member.
                accounts.SaveConllection_thirds(list);
                // These two hard-coded sources get a serialized Context with member details
                // instead of the plain XML message; every other authorized source gets the plain
                // OK reply.
                if (Source == "Melrevio_wx" || Source == "Melrevio_gw")
                {
                    // The member is fetched again after the save, so the reply shows the balance
                    // and points as stored, not as sent; it is found by the first row's hotel and
                    // card only.
                    TUMember member = BusinessFacade.UMemberBusiness.SearchUMember(new TUMember { HotelCode = list.First().HotelCode, CardNo = list.First().CardNo }).First();
                    con.result = "0";
                    con.resMessage = "成功";
                    con.Body = new MELREVIO.Server.NewModel.WeiWang.Base.Body();
                    con.Body.memberinfoResp = new MELREVIO.Server.NewModel.WeiWang.Response.memberinfoResp();
                    // The reply carries the hotel's QlyHotelCode rather than the local hotel code,
                    // taken from the first matching hotel record.
                    con.Body.memberinfoResp.hotelCode = BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = member.HotelCode }).First().QlyHotelCode;
                    con.Body.memberinfoResp.name = member.Name;
                    con.Body.memberinfoResp.money = member.ConsumeMoney.ToString();
                    con.Body.memberinfoResp.idNumber = string.Empty;
                    con.Body.memberinfoResp.cardNumber = member.CardNo;
                    con.Body.memberinfoResp.mobile = member.Tel;
                    con.Body.memberinfoResp.integral = member.TotalScore.ToString();
                    con.Body.memberinfoResp.memberTypeCode = member.MemberType;
                    // The member type name is found by the member's hotel and type code, and the
                    // first match is used.
                    con.Body.memberinfoResp.memberTypeName = BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType { HotelCode = member.HotelCode, TypeCode = member.MemberType }, (string)null).First().TypeName;
                    con.Body.memberinfoResp.memberCode = member.AccNo;
                    // The order id comes from the stored member record, not from the third_order
                    // value in the message.
                    con.Body.memberinfoResp.orderid = member.Thirdorder;
                    // result "0" marks success in this format; the catch uses "1".
                    jtelan = SerialZe(typeof(MELREVIO.Server.NewModel.WeiWang.Base.Context), con);
                    return jtelan;
                }
                string result = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                result += "<Msg ID=\"OK\">成功</Msg>";
                result += "</Context>";
                return result;
            }
            catch (Exception ex)
            {
                // Failures for the two special sources are reported only through result and
                // resMessage; the exception text is dropped, while other sources get ex.Message in
                // the Msg element.
                if (Source == "Melrevio_wx" || Source == "Melrevio_gw")
                {
                    con.result = "1";
                    con.resMessage = "失败";
                    jtelan = SerialZe(typeof(MELREVIO.Server.NewModel.WeiWang.Base.Context), con);
                    return jtelan;
                }
                string result = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                result = result + "<Msg ID=\"ERR\">失败" + ex.Message + "</Msg>";
                result += "</Context>";
                return result;
            }
        }
        #endregion

        /// <summary>
        /// Replaces a member's card number: the old card and source go into the TUMember, and the
        /// new number and remark are passed as separate arguments to UpdateChangeMember_third,
        /// which also serves the state and password changes below with different arguments filled.
        /// </summary>
        public string SetExchangeMemberCardNo(string message)
        {
            try
            {
                DataSet ds = new DataSet();
                StringReader stream = new StringReader(message);
                XmlTextReader reader = new XmlTextReader(stream);
                reader.XmlResolver = null;
                ds.ReadXml(reader);
                // Only the first SUVERL row is read; any further rows in the message are ignored.
                string oldAccNo = ds.Tables["SUVERL"].Rows[0]["oldacc_no"].ToString();
                string newAccNo = ds.Tables["SUVERL"].Rows[0]["newacc_no"].ToString();
                string hotelCode = ds.Tables["SUVERL"].Rows[0]["hotel_code"].ToString();
                string remark = ds.Tables["SUVERL"].Rows[0]["Remark"].ToString();
                string source = ds.Tables["SUVERL"].Rows[0]["Source"].ToString();
                if (string.IsNullOrEmpty(oldAccNo))
                {
                    throw new Exception("原会员卡号不能为空:必填！");
                }
                if (string.IsNullOrEmpty(newAccNo))
                {
                    throw new Exception("新会员卡号不能为空:必填！");
                }
                if (string.IsNullOrEmpty(hotelCode))
                {
                    throw new Exception("宾馆代码不能为空:必填！");
                }
                // An empty Source is not rejected on its own here; it reaches IsThirdSource
                // directly.
                if (!IsThirdSource(source))
                {
                    throw new Exception("该第三方没有授权请咨询受权！");
                }
                IHAccounts accounts = SpringContextHolder<IHAccounts>.GetObject("HotelService");
                string ret = accounts.UpdateChangeMember_third(new TUMember { HotelCode = hotelCode, CardNo = oldAccNo, Source = GetThirdChinese(source) }, newAccNo, remark, string.Empty);
                // The service returns Constants.SUCCESS on success; any other string is treated as
                // the failure reason and put into the ERR message.
                if (Constants.SUCCESS.Equals(ret))
                {
                    string ok = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                    ok += "<Msg ID=\"OK\">成功</Msg>";
                    ok += "</Context>";
                    return ok;
                }
                string err = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                err = err + "<Msg ID=\"ERR\">失败" + ret + "</Msg>";
                err += "</Context>";
                return err;
            }
            catch (Exception ex)
            {
                string result = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                result = result + "<Msg ID=\"ERR\">失败" + ex.Message + "</Msg>";
                result += "</Context>";
                return result;
            }
        }

        /// <summary>
        /// Sets a member's state (for example to cancel a card) by placing the parsed state and
        /// remark in the TUMember and leaving the new card number, remark and new password
        /// arguments empty.
        /// </summary>
        public string SetExchangeMemberCancel(string message)
        {
            try
            {
                DataSet ds = new DataSet();
                StringReader stream = new StringReader(message);
                XmlTextReader reader = new XmlTextReader(stream);
                reader.XmlResolver = null;
                ds.ReadXml(reader);
                string accNo = ds.Tables["SUVERL"].Rows[0]["acc_no"].ToString();
                string hotelCode = ds.Tables["SUVERL"].Rows[0]["hotel_code"].ToString();
                string remark = ds.Tables["SUVERL"].Rows[0]["Remark"].ToString();
                // Memberstate must parse as a short; text such as "A" or a value outside the short
                // range throws and is reported through the catch.
                string memberState = ds.Tables["SUVERL"].Rows[0]["Memberstate"].ToString();
                string source = ds.Tables["SUVERL"].Rows[0]["Source"].ToString();
                if (string.IsNullOrEmpty(accNo))
                {
                    throw new Exception("会员卡号不能为空:必填！");
                }
                if (string.IsNullOrEmpty(hotelCode))
                {
                    throw new Exception("宾馆代码不能为空:必填！");
                }
                if (string.IsNullOrEmpty(memberState))
                {
                    throw new Exception("会员状态不能为空:必填！");
                }
                if (string.IsNullOrEmpty(source))
                {
                    throw new Exception("消费来源不能为空:必填！");
                }
                if (!IsThirdSource(source))
                {
                    throw new Exception("该第三方没有授权请咨询授权！");
                }
                IHAccounts accounts = SpringContextHolder<IHAccounts>.GetObject("HotelService");
                // Unlike the card swap, the remark here travels inside the TUMember and the
                // separate remark argument is left empty.
                string ret = accounts.UpdateChangeMember_third(new TUMember { HotelCode = hotelCode, CardNo = accNo, MemberState = short.Parse(memberState), Remark = remark, Source = GetThirdChinese(source) }, string.Empty, string.Empty, string.Empty);
                if (Constants.SUCCESS.Equals(ret))
                {
                    string ok = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                    ok += "<Msg ID=\"OK\">成功</Msg>";
                    ok += "</Context>";
                    return ok;
                }
                string err = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                err = err + "<Msg ID=\"ERR\">失败" + ret + "</Msg>";
                err += "</Context>";
                return err;
            }
            catch (Exception ex)
            {
                string result = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                result = result + "<Msg ID=\"ERR\">失败" + ex.Message + "</Msg>";
                result += "</Context>";
                return result;
            }
        }

        /// <summary>
        /// Changes a card password: the old password goes in the TUMember and the new one is passed
        /// as the last argument to UpdateChangeMember_third.
        /// </summary>
        public string SetExchangeMemberPassword(string message)
        {
            try
            {
                DataSet ds = new DataSet();
                StringReader stream = new StringReader(message);
                XmlTextReader reader = new XmlTextReader(stream);
                reader.XmlResolver = null;
                ds.ReadXml(reader);
                string accNo = ds.Tables["SUVERL"].Rows[0]["acc_no"].ToString();
                string hotelCode = ds.Tables["SUVERL"].Rows[0]["hotel_code"].ToString();
                // The old password is not required here; an empty value is passed on as it is.
                string oldPassword = ds.Tables["SUVERL"].Rows[0]["oldpassword"].ToString();
                string newPassword = ds.Tables["SUVERL"].Rows[0]["newpassword"].ToString();
                string source = ds.Tables["SUVERL"].Rows[0]["Source"].ToString();
                if (string.IsNullOrEmpty(accNo))
                {
                    throw new Exception("会员卡号不能为空:必填！");
                }
                if (string.IsNullOrEmpty(hotelCode))
                {
                    throw new Exception("宾馆代码不能为空:必填！");
                }
                if (string.IsNullOrEmpty(newPassword))
                {
                    throw new Exception("新密码不能为空:必填！");
                }
                if (string.IsNullOrEmpty(source))
                {
                    throw new Exception("来源不能为空:必填！");
                }
                if (!IsThirdSource(source))
                {
                    throw new Exception("该第三方没有授权请咨询授权！");
                }
                IHAccounts accounts = SpringContextHolder<IHAccounts>.GetObject("HotelService");
                string ret = accounts.UpdateChangeMember_third(new TUMember { HotelCode = hotelCode, Password = oldPassword, CardNo = accNo, Source = GetThirdChinese(source) }, string.Empty, string.Empty, newPassword);
                if (Constants.SUCCESS.Equals(ret))
                {
                    string ok = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                    ok += "<Msg ID=\"OK\">成功</Msg>";
                    ok += "</Context>";
                    return ok;
                }
                string err = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                err = err + "<Msg ID=\"ERR\">失败" + ret + "</Msg>";
                err += "</Context>";
                return err;
            }
            catch (Exception ex)
            {
                string result = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                result = result + "<Msg ID=\"ERR\">失败" + ex.Message + "</Msg>";
                result += "</Context>";
                return result;
            }
        }

        /// <summary>
        /// Creates or updates a member type found by hotel code and type name, then builds and
        /// saves one room price per room type of the hotel for that type; a price failure is
        /// reported even though the type was already saved.
        /// </summary>
        public string SetMemberType(string message)
        {
            try
            {
                DataSet ds = new DataSet();
                StringReader stream = new StringReader(message);
                XmlTextReader reader = new XmlTextReader(stream);
                reader.XmlResolver = null;
                ds.ReadXml(reader);
                string typeName = ds.Tables["SUVERL"].Rows[0]["type_name"].ToString();
                string hotelCode = ds.Tables["SUVERL"].Rows[0]["hotel_code"].ToString();
                string level = ds.Tables["SUVERL"].Rows[0]["level"].ToString();
                string recharge = ds.Tables["SUVERL"].Rows[0]["recharge"].ToString();
                string source = ds.Tables["SUVERL"].Rows[0]["Source"].ToString();
                string cardCost = ds.Tables["SUVERL"].Rows[0]["card_cost"].ToString();
                string overdraw = ds.Tables["SUVERL"].Rows[0]["overdraw"].ToString();
                string remark = ds.Tables["SUVERL"].Rows[0]["remark"].ToString();
                if (string.IsNullOrEmpty(hotelCode))
                {
                    throw new Exception("宾馆代码不能为空,必填！");
                }
                if (string.IsNullOrEmpty(typeName))
                {
                    throw new Exception("会员类型名称不能为空，必填！");
                }
                if (string.IsNullOrEmpty(level))
                {
                    throw new Exception("会员级别不能为空,必填！");
                }
                // The pattern allows an optional sign, digits, an optional dot and more digits, so
                // "3", "-1" and "2.5" pass, but it also accepts an empty string, "." or "+".
                if (!Regex.IsMatch(level, "^[+-]?\\d*[.]?\\d*$"))
                {
                    throw new Exception("会员级别一定得为数字");
                }
                // The length check counts sign and dot too: "12.5" has four characters and passes,
                // "10000" has five and fails.
                if (level.Length > 4)
                {
                    throw new Exception("会员级别不能大于4位数");
                }
                if (string.IsNullOrEmpty(source))
                {
                    throw new Exception("来源不能为空,必填！");
                }
                // overdraw and recharge are optional flags: empty means 0, otherwise only "0" or
                // "1" are accepted.
                if (!string.IsNullOrEmpty(overdraw) && !overdraw.Equals("0") && !overdraw.Equals("1"))
                {
                    throw new Exception("是否透支只能为0或者1");
                }
                if (!string.IsNullOrEmpty(recharge) && !recharge.Equals("0") && !recharge.Equals("1"))
                {
                    throw new Exception("否可充值只能为0或者1");
                }
                // A missing card cost defaults to "0", so the pattern check below only rejects
                // non-numeric values that were supplied.
                if (string.IsNullOrEmpty(cardCost))
                {
                    cardCost = "0";
                }
                // A value that passes the pattern but is not a number, such as ".", still fails in
                // float.Parse further down and ends in the catch.
                if (!string.IsNullOrEmpty(cardCost) && !Regex.IsMatch(cardCost, "^[+-]?\\d*[.]?\\d*$"))
                {
                    throw new Exception("卡费一定得为数字");
                }
                if (!IsThirdSource(source))
                {
                    throw new Exception("该第三方没有授权请咨询授权！");
                }
                // The member type service and the room price service below are both fetched by the
                // "UserService" name.
                IUMemberTypeService memberTypeService = SpringContextHolder<IUMemberTypeService>.GetObject("UserService");
                TUMemberType memberType = new TUMemberType();
                memberType.TypeName = typeName;
                memberType.HotelCode = hotelCode;
                memberType.Level = level;
                memberType.Overdraw = string.IsNullOrEmpty(overdraw) ? (short)0 : short.Parse(overdraw);
                memberType.Recharge = string.IsNullOrEmpty(recharge) ? (short)0 : short.Parse(recharge);
                memberType.Remark = remark;
                memberType.CardCost = float.Parse(cardCost);
                string ret = string.Empty;
                // Matching by hotel and type name decides between update and insert: an existing
                // type lends its Id and TypeCode so the save updates that record.
                if (memberTypeService.SearchUMemberType(new TUMemberType { HotelCode = memberType.HotelCode, TypeName = memberType.TypeName }).Count() > 0)
                {
                    if (memberTypeService.SearchUMemberType(new TUMemberType { HotelCode = memberType.HotelCode, TypeName = memberType.TypeName }).First().Id.HasValue)
                    {
                        memberType.Id = memberTypeService.SearchUMemberType(new TUMemberType { HotelCode = memberType.HotelCode, TypeName = memberType.TypeName }).First().Id;
                        memberType.TypeCode = memberTypeService.SearchUMemberType(new TUMemberType { HotelCode = memberType.HotelCode, TypeName = memberType.TypeName }).First().TypeCode;
                    }
                }
                else
                {
                    // A new type gets its code from the serial number sequence for member types,
                    // and that code then keys the room prices.
                    memberType.TypeCode = BusinessFacade.SerialNoBusiness.GetSerialNo(Constants.UHYLX);
                }
                // Room prices are built only when this save returns Constants.SUCCESS; otherwise
                // the service's message is returned as the error.
                ret = memberTypeService.UpdateorAddUMemberType(memberType);
                if (Constants.SUCCESS.Equals(ret))
                {
                    IURoomPriceService roomPriceService = SpringContextHolder<IURoomPriceService>.GetObject("UserService");
                    // GetListRoomPrice reads the member type and prices that now exist for the
                    // type code, so it must run after the type is saved.
                    string priceRet = roomPriceService.UpdateorAddURoomPrice(GetListRoomPrice(memberType.TypeCode, hotelCode));
                    if (priceRet.Equals(Constants.SUCCESS))
                    {
                        string ok = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                        ok += "<Msg ID=\"OK\">成功</Msg>";
                        ok += "</Context>";
                        return ok;
                    }
                    string priceErr = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                    priceErr = priceErr + "<Msg ID=\"ERR\">失败" + priceRet + "</Msg>";
                    priceErr += "</Context>";
                    return priceErr;
                }
                string err = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                err = err + "<Msg ID=\"ERR\">失败" + ret + "</Msg>";
                err += "</Context>";
                return err;
            }
            catch (Exception ex)
            {
                string result = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                result = result + "<Msg ID=\"ERR\">失败" + ex.Message + "</Msg>";
                result += "</Context>";
                return result;
            }
        }

        /// <summary>
        /// Builds a price for each room type of the hotel for one member type: an existing price
        /// for that room type is copied as it is, and a missing one is derived from the room type's
        /// own rates.
        /// </summary>
        private List<TURoomPrice> GetListRoomPrice(string typecode, string hotelcode)
        {
            List<TURoomPrice> list = new List<TURoomPrice>();
            // The result has one entry per room type returned here; a hotel with no room types
            // yields an empty list.
            List<TRRoomType> roomTypes = BusinessFacade.RRoomTypeBusiness.SearchRRoomType(new TRRoomType { HotelCode = hotelcode });
            // All existing prices for this member type and hotel are loaded once and matched to
            // room types in memory.
            List<TURoomPrice> prices = BusinessFacade.URoomPriceBusiness.SearchURoomPrice(new TURoomPrice { TypeCode = typecode, HotelCode = hotelcode }, string.Empty);
            list.Clear();
            foreach (TRRoomType roomType in roomTypes)
            {
                TURoomPrice price = new TURoomPrice();
                price.RoomtypeCode = roomType.RoomTypeCode;
                TURoomPrice oldPrice = null;
                if (prices.Count != 0)
                {
                    // If several prices share a room type code, the first one found is reused.
                    oldPrice = prices.FirstOrDefault(x => x.RoomtypeCode == roomType.RoomTypeCode);
                }
                if (oldPrice == null)
                {
                    float discountPrice = 0f;
                    // When no type matches the code, the first member type of the hotel is used
                    // instead, only to decide which base rate applies.
                    TUMemberType memberType = BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType { HotelCode = hotelcode, TypeCode = typecode }, string.Empty).FirstOrDefault();
                    if (memberType == null)
                    {
                        memberType = BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType { HotelCode = hotelcode }, string.Empty).FirstOrDefault();
                    }
                    // The member rate is the default; a type whose SystemDefault is "0" uses the
                    // individual rate instead.
                    discountPrice = roomType.MembersPrice.Value;
                    if (memberType.SystemDefault == "0")
                    {
                        discountPrice = roomType.IndividualPrice.Value;
                    }
                    price.TypeCode = typecode;
                    price.DiscountPrice = discountPrice;
                    // New prices are derived from the chosen rate: with a rate of 268, StartPrice
                    // is 134, AddTopMoney is 268 and FirstDeposit is 300 from GetAdvanceRoomFee.
                    price.StartPrice = (float)(discountPrice * 0.5);
                    price.AddUnitTimePrice = roomType.HoursPrice.Value;
                    price.AddTopMoney = discountPrice;
                    price.FirstDeposit = GetAdvanceRoomFee(discountPrice);
                    price.BreakfastNum = 0;
                    price.Id = null;
                }
                else
                {
                    // An existing price keeps all its stored values and its Id, so the save
                    // updates it instead of adding a duplicate.
                    price.TypeCode = typecode;
                    float discountPrice = oldPrice.DiscountPrice.Value;
                    price.DiscountPrice = discountPrice;
                    price.StartPrice = oldPrice.StartPrice.Value;
                    price.AddUnitTimePrice = oldPrice.AddUnitTimePrice.Value;
                    price.AddTopMoney = oldPrice.AddTopMoney.Value;
                    price.FirstDeposit = oldPrice.FirstDeposit.Value;
                    price.Id = oldPrice.Id.Value;
                    price.HotelCode = oldPrice.HotelCode;
                    price.LastModTime = oldPrice.LastModTime.Value;
                    price.Remark = oldPrice.Remark;
                    price.BreakfastNum = oldPrice.BreakfastNum.Value;
                }
                list.Add(price);
            }
            return list;
        }

        /// <summary>
        /// Rounds a price up to the next step of its leading digit to get a deposit, e.g. 268.5
        /// becomes 268, whose leading digit 2 and length 3 give (2 + 1) × 100 = 300, and 95 gives
        /// 100.
        /// </summary>
        public static float GetAdvanceRoomFee(float p)
        {
            // The cast drops the fraction, so 99.9 is handled as 99 and gives 100.
            int price = (int)p;
            // A price below 1 truncates to 0, which gives first digit 0 and length 1 and so a
            // deposit of 1.
            int first = Convert.ToInt32(price.ToString().Substring(0, 1));
            int length = price.ToString().Length;
            // An exact step is still raised: 300 gives (3 + 1) × 100 = 400.
            return (float)((first + 1) * Math.Pow(10d, length - 1));
        }

        /// <summary>
        /// Adds a protocol unit from the first SUVERL row: it checks the required fields and the
        /// source, draws a new archive number and passes the unit to
        /// UpdateorAddUProtocolUnit_third.
        /// </summary>
        public string SetUnitPotoCol(string message)
        {
            try
            {
                DataSet ds = new DataSet();
                StringReader stream = new StringReader(message);
                XmlTextReader reader = new XmlTextReader(stream);
                reader.XmlResolver = null;
                ds.ReadXml(reader);
                string name = ds.Tables["SUVERL"].Rows[0]["name"].ToString();
                string linkMan = ds.Tables["SUVERL"].Rows[0]["link_man"].ToString();
                string mobile = ds.Tables["SUVERL"].Rows[0]["mobile"].ToString();
                string attachItem = ds.Tables["SUVERL"].Rows[0]["AttachItem"].ToString();
                string tel = ds.Tables["SUVERL"].Rows[0]["Tel"].ToString();
                string contractNo = ds.Tables["SUVERL"].Rows[0]["ContractNo"].ToString();
                string fax = ds.Tables["SUVERL"].Rows[0]["Fax"].ToString();
                string email = ds.Tables["SUVERL"].Rows[0]["Email"].ToString();
                string address = ds.Tables["SUVERL"].Rows[0]["Address"].ToString();
                string contractDate = ds.Tables["SUVERL"].Rows[0]["ContractDate"].ToString();
                string checkInStand = ds.Tables["SUVERL"].Rows[0]["CheckInStand"].ToString();
                string bankCard = ds.Tables["SUVERL"].Rows[0]["BankCard"].ToString();
                string ticket = ds.Tables["SUVERL"].Rows[0]["Ticket"].ToString();
                string salesMan = ds.Tables["SUVERL"].Rows[0]["SalesMan"].ToString();
                string remark = ds.Tables["SUVERL"].Rows[0]["Remark"].ToString();
                string source = ds.Tables["SUVERL"].Rows[0]["Source"].ToString();
                string hotelCode = ds.Tables["SUVERL"].Rows[0]["hotel_code"].ToString();
                // The disabled flag is read from the Is_diabled column as spelled; empty means 0,
                // and any other value must parse as a short.
                short isDisable = string.IsNullOrEmpty(ds.Tables["SUVERL"].Rows[0]["Is_diabled"].ToString()) ? short.Parse("0") : short.Parse(ds.Tables["SUVERL"].Rows[0]["Is_diabled"].ToString());
                if (string.IsNullOrEmpty(name))
                {
                    throw new Exception("姓名不能为空:必填!");
                }
                if (string.IsNullOrEmpty(linkMan))
                {
                    throw new Exception("联系人不能为空:必填!");
                }
                if (string.IsNullOrEmpty(mobile))
                {
                    throw new Exception("手机号不能为空:必填!");
                }
                if (string.IsNullOrEmpty(attachItem))
                {
                    throw new Exception("挂账额度不能为空:必填!");
                }
                if (string.IsNullOrEmpty(checkInStand))
                {
                    throw new Exception("入住标准不能为空:必填!");
                }
                if (string.IsNullOrEmpty(source))
                {
                    throw new Exception("操作来源不能为空:必填!");
                }
                if (!IsThirdSource(source))
                {
                    throw new Exception("该第三方没有授权请咨询授权！");
                }
                // The archive number is drawn only after all checks pass, so a rejected message
                // uses no number from the sequence.
                ISerialNoBusiness serialNoBusiness = SpringContextHolder<ISerialNoBusiness>.GetObject("SerialNoBusiness");
                string archivesNo = serialNoBusiness.GetSerialNo(Constants.UNIT);
                IUnitMediService unitService = SpringContextHolder<IUnitMediService>.GetObject("UserService");
                // Optional text fields go through unchanged; an empty ContractDate or Ticket
                // becomes null, while AttachItem, a non-empty ContractDate and Ticket must parse
                // or the catch reports the error.
                string ret = unitService.UpdateorAddUProtocolUnit_third(new TUProtocolUnit
                {
                    HotelCode = hotelCode,
                    IsDisable = isDisable,
                    Name = name,
                    Linkman = linkMan,
                    Mobile = mobile,
                    AttachAmount = float.Parse(attachItem),
                    ArchivesNo = archivesNo,
                    Standard = checkInStand,
                    Source = GetThirdChinese(source),
                    Tel = tel,
                    ContractNo = contractNo,
                    Fax = fax,
                    Email = email,
                    Addr = address,
                    ContractEnd = string.IsNullOrEmpty(contractDate) ? (DateTime?)null : DateTime.Parse(contractDate),
                    BankAccount = bankCard,
                    Remark = remark,
                    BreakfastNum = string.IsNullOrEmpty(ticket) ? (int?)null : int.Parse(ticket)
                }, null);
                // As in the other operations, anything other than Constants.SUCCESS is returned to
                // the caller as the failure text.
                if (Constants.SUCCESS.Equals(ret))
                {
                    string ok = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                    ok += "<Msg ID=\"OK\">成功</Msg>";
                    ok += "</Context>";
                    return ok;
                }
                string err = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                err = err + "<Msg ID=\"ERR\">失败" + ret + "</Msg>";
                err += "</Context>";
                return err;
            }
            catch (Exception ex)
            {
                string result = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                result = result + "<Msg ID=\"ERR\">失败" + ex.Message + "</Msg>";
                result += "</Context>";
                return result;
            }
        }
    }
}
