/*
 * Three endpoints of a WCF service that each take an XML string, load it into a DataSet, read the
 * first SUVERL row, call business objects and return XML text. GetOrder and GetHistoryOrder search
 * current or past orders and wrap each match in a SUVERL element; GetOrder also works out a
 * balance per order from account entries. InsertMemberGuest checks a member record, then inserts
 * it or updates an existing member and guest, and picks its reply format from the source code it
 * was sent. Every method catches every exception and returns an ERR envelope carrying the
 * exception message, so callers get a reply instead of a fault. Business objects are obtained by
 * name from SpringContextHolder or through BusinessDataAccessFacade on each call.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using MELREVIO.Server.Business.Hotel;
using MELREVIO.Server.Business.User;
using MELREVIO.Server.Business.User.Impl;
using MELREVIO.Server.Common;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Service.User;
using System.ServiceModel;
using static MELREVIO.Server.Models.Hotel.Bussinesstype;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Constants = MELREVIO.Server.Common.Constants;


using MELREVIO.Server.NewModel.WeiWang.Base;
using MELREVIO.Server.NewModel.WeiWang.Response;
namespace MELREVIO.Server.Service.Common
{
    [ServiceBehavior(IncludeExceptionDetailInFaults = true, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public partial class ThirdpartyService : BaseService, IThirdpartyService
    {
        /// <summary>
        /// 获取订单信息
        /// </summary>
        /// <returns></returns>
        public string GetOrder(string message)
        {
            try
            {
                // The DataSet infers its tables from element names, so each SUVERL element in the
                // message becomes a row of a table named SUVERL.
                var data = new DataSet();
                var xmlDoc = new XmlDocument();
                var returnxml = string.Empty;
                var sr = new StringReader(message);

                var reader = new XmlTextReader(sr);
                // With no resolver, the reader does not fetch external DTDs or entities while
                // ReadXml parses the incoming message.
                reader.XmlResolver = null;
                data.ReadXml(reader);

                // Only the first SUVERL row is used; any others are ignored. If the table is
                // absent, indexing it throws a NullReferenceException, and if a column is absent
                // the indexer throws. The catch below turns both into an ERR reply, so the caller
                // must send all five elements, even empty ones.
                var orderNo = data.Tables["SUVERL"].Rows[0]["orderno"].ToString();
                var hotelcode = data.Tables["SUVERL"].Rows[0]["hotel_code"].ToString();

                var name = data.Tables["SUVERL"].Rows[0]["name"].ToString();
                var cardno = data.Tables["SUVERL"].Rows[0]["cred_no"].ToString();
                var roomno = data.Tables["SUVERL"].Rows[0]["room_no"].ToString();
                // Hotel code is the only field required here. The other four are passed to the
                // search as sent, including empty strings.
                if (string.IsNullOrEmpty(hotelcode))
                    throw new Exception("宾馆代码不能为空:必填!");

                var orderBussiness = SpringContextHolder<UOrderBusiness>.GetObject("UOrderBusiness");
                // 取得订单信息
                var orders = orderBussiness.SearchUOrder(new TUOrder
                {
                    OrderNo = orderNo,
                    Hotelcode = hotelcode,
                    RoomNo = roomno,
                    Name = name,
                    CredNo = cardno
                });

                ////内层组装
                returnxml = @"<?xml version=""1.0"" encoding=""UTF-8""?><Context>";
                // A success reply is a Msg element with ID OK, followed by a Body holding zero or
                // more SUVERL elements.
                returnxml += @"<Msg ID=""OK"">成功</Msg>";
                returnxml += "<Body>";
                // When nothing matches, the reply is still OK with an empty Body, not an error.
                if (orders.Count != 0)
                {
                    foreach (var uo in orders)
                    {
                        // The accounts business object is resolved again for each order, and it is
                        // queried by hotel code plus the order number.
                        var hAccountsBusiness = SpringContextHolder<IHAccountsBusiness>.GetObject("HAccountsBusiness");
                        var accounts = new THAccounts()
                        {
                            HotelCode = hotelcode,
                            No = uo.OrderNo
                        };
                        // Only entries with one of these two business type codes count toward the
                        // amount subtracted from the balance. All other entries stay in the
                        // balance returned by SelectHAccountsYue.
                        var ysq = hAccountsBusiness.SearchHAccounts(accounts).Where(
                                p => p.BusinessType == "YW-JS-YJ-YSQ" || p.BusinessType == "YW-JS-DJ-YSQ")
                            .ToList();
                        float ysqsum = 0;//消费未扣金额
                        ysq.ForEach(p =>
                        {
                            // Each IncomeAmount is converted to float and added. For example,
                            // entries of 100 and 50 give ysqsum 150.
                            ysqsum += Convert.ToSingle(p.IncomeAmount);
                        });

                        var yue = hAccountsBusiness.SelectHAccountsYue(accounts);//余额
                        // Continuing the example, a stored balance of 500 minus 150 is reported as
                        // Yue 350.
                        yue = yue - ysqsum;

                        // Values are concatenated straight into the markup. Only remark and name
                        // below go through SecurityElement.Escape, which rewrites characters such
                        // as <, & and quotes into entities.
                        returnxml = returnxml + "<SUVERL><hotel_code>" + uo.Hotelcode + "</hotel_code>";
                        returnxml = returnxml + "<order_no>" + uo.OrderNo + "</order_no>";
                        returnxml = returnxml + "<room_no>" + uo.RoomNo + "</room_no>";
                        returnxml = returnxml + "<cred_no>" + uo.CredNo + "</cred_no>";
                        returnxml = returnxml + "<room_type_code>" + uo.RoomTypeCode + "</room_type_code>";
                        // A null remark is replaced by an empty string before escaping, so the
                        // element is always written.
                        var remark = uo.Remark == null ? string.Empty : uo.Remark;
                        returnxml = returnxml + "<remark>" + System.Security.SecurityElement.Escape(remark) + "</remark>";
                        returnxml = returnxml + "<name>" + System.Security.SecurityElement.Escape(uo.Name) + "</name>";
                        // The checkout time and the balance are turned into text with the current
                        // culture's default formatting, because they are concatenated.
                        returnxml = returnxml + "<OutTime>" + uo.DueCheckOutTime + "</OutTime>";
                        returnxml = returnxml + "<Yue>" + yue + "</Yue>";
                        returnxml += "</SUVERL>";
                    }
                }

                returnxml += "</Body>";
                returnxml += "</Context>";

                return returnxml;
            }
            catch (Exception e)
            {
                // An error reply has a Msg with ID ERR, whose text is the failure prefix followed
                // by the exception message, and has no Body.
                var message1 = @"<?xml version=""1.0"" encoding=""UTF-8""?><Context>";
                message1 = message1 + @"<Msg ID=""ERR"">失败:" + e.Message;
                message1 += "</Msg>";
                message1 += "</Context>";

                return message1;
            }
        }

        /// <summary>
        /// 获取历史订单记录
        /// </summary>
        /// <returns></returns>
        public string GetHistoryOrder(string message)
        {
            try
            {
                var data = new DataSet();
                var returnxml = string.Empty;
                var sr = new StringReader(message);

                var reader = new XmlTextReader(sr);
                reader.XmlResolver = null;
                data.ReadXml(reader);

                // The element names expected here differ from GetOrder's, for example checkInno,
                // Name and Idnumber. A caller must send these names, or the column lookup throws
                // and an ERR reply is returned.
                var checkInNo = data.Tables["SUVERL"].Rows[0]["checkInno"].ToString();
                var hotelcode = data.Tables["SUVERL"].Rows[0]["hotel_code"].ToString();//宾馆:必填
                var name = data.Tables["SUVERL"].Rows[0]["Name"].ToString();
                var idNumber = data.Tables["SUVERL"].Rows[0]["Idnumber"].ToString();
                var roomno = data.Tables["SUVERL"].Rows[0]["Room_no"].ToString();
                // As in GetOrder, only the hotel code is mandatory. The other values filter the
                // history search as given.
                if (string.IsNullOrEmpty(hotelcode))
                    throw new Exception("宾馆代码不能为空:必填!");

                var uHistoryOrderBusiness = SpringContextHolder<UHistoryOrderBusiness>.GetObject("UHistoryOrderBusiness");
                // 取得历史订单记录
                var uHistoryOrders = uHistoryOrderBusiness.SearchUHistoryOrder(new TUHistoryOrder
                {
                    CheckInno = checkInNo,
                    Hotelcode = hotelcode,
                    Name = name,
                    Roomno = roomno,
                    Idnumber = idNumber
                });

                ////内层组装
                returnxml = @"<?xml version=""1.0"" encoding=""UTF-8""?><Context>";
                returnxml += @"<Msg ID=""OK"">成功</Msg>";
                returnxml += "<Body>";
                // Zero matches still produce an OK reply with an empty Body.
                if (uHistoryOrders.Count != 0)
                {
                    foreach (var uo in uHistoryOrders)
                    {
                        returnxml = returnxml + "<SUVERL><hotel_code>" + uo.Hotelcode + "</hotel_code>";
                        returnxml = returnxml + "<CheckInno>" + uo.CheckInno + "</CheckInno>";
                        // Name is the only escaped value in a history record. The other fields are
                        // written as stored.
                        returnxml = returnxml + "<Name>" + System.Security.SecurityElement.Escape(uo.Name) + "</Name>";
                        returnxml = returnxml + "<Idnumber>" + uo.Idnumber + "</Idnumber>";
                        returnxml = returnxml + "<Room_no>" + uo.Roomno + "</Room_no>";
                        returnxml = returnxml + "<Out_time>" + uo.OutTime + "</Out_time>";
                        returnxml = returnxml + "<Roomtypecode>" + uo.Roomtypecode + "</Roomtypecode>";
                        returnxml += "</SUVERL>";
                    }
                }

                returnxml += "</Body>";
                returnxml += "</Context>";

                return returnxml;
            }
            catch (Exception e)
            {
                // Same ERR envelope as GetOrder: the failure prefix plus the exception message,
                // with no Body.
                var message1 = @"<?xml version=""1.0"" encoding=""UTF-8""?><Context>";
                message1 = message1 + @"<Msg ID=""ERR"">失败:" + e.Message;
                message1 += "</Msg>";
                message1 += "</Context>";

                return message1;
            }
        }

        /// <summary>
        /// 第三方推送会员信息
        /// </summary>
        /// <returns></returns>
        public string InsertMemberGuest(string message)
        {
            // source and context are declared outside the try so that the catch can still choose
            // the reply format. If the failure happens before source is read, source stays empty
            // and the plain envelope is used.
            var source = string.Empty; //会员来源
            var returnxml = string.Empty; //返回信息
            var context = new Context(); //微网返回报文
            #region 获取XML数据信息
            try
            {
                var data = new DataSet();
                var sr = new StringReader(message);
                var reader = new XmlTextReader(sr);
                reader.XmlResolver = null;
                data.ReadXml(reader);
                // The source is read and checked before any other field because it decides which
                // fields are required and how the reply is built.
                source = data.Tables["SUVERL"].Rows[0]["source"].ToString();
                if (string.IsNullOrEmpty(source))
                    throw new Exception("会员来源不能为空:必填！");
                // These seven fields are read for every source, so their elements must be present
                // in the message even when a source leaves them empty.
                var hotelCode = data.Tables["SUVERL"].Rows[0]["hotel_code"].ToString();
                var password = data.Tables["SUVERL"].Rows[0]["password"].ToString();
                var name = data.Tables["SUVERL"].Rows[0]["name"].ToString();
                var tel = data.Tables["SUVERL"].Rows[0]["tel"].ToString();
                var sex = data.Tables["SUVERL"].Rows[0]["sex"].ToString();
                var certNo = data.Tables["SUVERL"].Rows[0]["cert_no"].ToString();
                var memberType = data.Tables["SUVERL"].Rows[0]["member_type"].ToString();
                string archivesNo = null;
                string cardNo = null;
                string accNo = null;
                string cardSerialNo = null;
                string totalScore = null;
                string totalConsume = null;
                string totalExchange = null;
                string totalRecharge = null;
                string totalMoney = null;
                string memberState = null;
                string weixin = null;
                string openId = null;
                string overage = null;
                string present = null;
                string invalidDate = null;
                string grantDate = null;
                string salesman = null;
                string lastModTime = null;
                string remainPoint = null;
                string freezeMoney = null;
                string consumeMoney = null;
                string overdrawAmount = null;
                string intrArchNo = null;
                string remark = null;
                string createTime = null;
                var gwQlyHotelcode = string.Empty;//微网企量码
                // For the two special source codes, the incoming hotel_code is an external code.
                // It is saved in gwQlyHotelcode for the push record and replaced with the internal
                // HotelCode of the hotel whose QlyHotelCode matches. First() throws when no hotel
                // matches, which leads to an error reply.
                if (source == "Melrevio_wx" || source=="Melrevio_gw")
                {
                    gwQlyHotelcode = hotelCode; //发送微网
                    hotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel
                    {
                        QlyHotelCode = hotelCode
                    }).First().HotelCode;
                    // These sources must supply a phone number and a password, because the phone
                    // number becomes the card number below.
                    if (string.IsNullOrEmpty(tel))
                        throw new Exception("手机号不能为空:必填！");
                    if (string.IsNullOrEmpty(password))
                        throw new Exception("密码不能为空:必填！");
                   
                    // Apart from open_id, the extended fields stay null on this path and take the
                    // defaults set when the member is built.
                    openId = data.Tables["SUVERL"].Rows[0]["open_id"].ToString();
                    cardNo = tel;
                }
                else
                {
                    // Any other source must send the full set of member elements. Name and
                    // certificate number are mandatory only on this path.
                    archivesNo = data.Tables["SUVERL"].Rows[0]["archives_no"].ToString();
                    cardNo = data.Tables["SUVERL"].Rows[0]["card_no"].ToString();
                    accNo = data.Tables["SUVERL"].Rows[0]["acc_no"].ToString();
                    cardSerialNo = data.Tables["SUVERL"].Rows[0]["card_serial_no"].ToString();
                    totalScore = data.Tables["SUVERL"].Rows[0]["total_score"].ToString();
                    totalConsume = data.Tables["SUVERL"].Rows[0]["total_consume"].ToString();
                    totalExchange = data.Tables["SUVERL"].Rows[0]["total_exchange"].ToString();
                    totalRecharge = data.Tables["SUVERL"].Rows[0]["total_recharge"].ToString();
                    totalMoney = data.Tables["SUVERL"].Rows[0]["total_money"].ToString();
                    memberState = data.Tables["SUVERL"].Rows[0]["member_state"].ToString();
                    weixin = data.Tables["SUVERL"].Rows[0]["weixin"].ToString();
                    openId = data.Tables["SUVERL"].Rows[0]["open_id"].ToString();
                    overage = data.Tables["SUVERL"].Rows[0]["overage"].ToString();
                    present = data.Tables["SUVERL"].Rows[0]["present"].ToString();
                    invalidDate = data.Tables["SUVERL"].Rows[0]["invalid_date"].ToString();
                    grantDate = data.Tables["SUVERL"].Rows[0]["grant_date"].ToString();
                    salesman = data.Tables["SUVERL"].Rows[0]["salesman"].ToString();
                    lastModTime = data.Tables["SUVERL"].Rows[0]["last_mod_time"].ToString();
                    remainPoint = data.Tables["SUVERL"].Rows[0]["remain_point"].ToString();
                    freezeMoney = data.Tables["SUVERL"].Rows[0]["freeze_money"].ToString();
                    consumeMoney = data.Tables["SUVERL"].Rows[0]["consume_money"].ToString();
                    overdrawAmount = data.Tables["SUVERL"].Rows[0]["overdraw_amount"].ToString();
                    intrArchNo = data.Tables["SUVERL"].Rows[0]["intr_arch_no"].ToString();
                    remark = data.Tables["SUVERL"].Rows[0]["remark"].ToString();
                    createTime = data.Tables["SUVERL"].Rows[0]["create_time"].ToString();
                    if (string.IsNullOrEmpty(name))
                        throw new Exception("姓名不能为空:必填！");
                    if (string.IsNullOrEmpty(certNo))
                        throw new Exception("身份证号不能为空:必填！");
                }
                // These checks apply to both paths, after cardNo has been set either from tel or
                // from card_no.
                if (string.IsNullOrEmpty(hotelCode))
                    throw new Exception("酒店代码不能为空:必填！");
                if (string.IsNullOrEmpty(cardNo))
                    throw new Exception("会员卡号不能为空:必填！");
                if (string.IsNullOrEmpty(source))
                    throw new Exception("会员来源不能为空:必填！");
                if (string.IsNullOrEmpty(memberType))
                    throw new Exception("会员类型不能为空:必填！");
                // The member type must already exist in this system. Only the count of matches is
                // used here.
                var bMemberType = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType()
                {
                    TypeCode = memberType
                }, string.Empty).Count();
                if (bMemberType <= 0)
                    throw new Exception("该会员类型不属于本系统:请获取本系统的会员类型！");
                // The source must also be accepted by IsThirdSource, or the request is rejected
                // before anything is saved.
                if (!IsThirdSource(source))
                    throw new Exception("当前第三方来源代码不正确请咨询第三方授权!");
                // In the member built next, empty numeric fields become 0, an empty member state
                // becomes 1 and empty dates become the current time. For example, total_score ""
                // gives 0 and "120" gives 120. Non-empty values are parsed with the current
                // culture, and malformed text throws, which ends in an error reply. Source is
                // stored as whatever GetThirdChinese returns for the code.
                var userService = SpringContextHolder<IUMemberService>.GetObject("UserService");
                //以上是第三方传过来的值
                //--------------------------------------------------------
                TUMember uMember = new TUMember()
                {
                    ArchivesNo = archivesNo, //档案号
                    AccNo = accNo,
                    CardNo = cardNo, //会员号
                    CardSerialNo = cardSerialNo, //卡序列号
                    Password = password, //密码
                    TotalScore = string.IsNullOrEmpty(totalScore) ? 0 : int.Parse(totalScore),
                    TotalConsume = string.IsNullOrEmpty(totalConsume) ? 0 : float.Parse(totalConsume),
                    TotalExchange = string.IsNullOrEmpty(totalExchange) ? 0 : int.Parse(totalExchange),
                    TotalRecharge = string.IsNullOrEmpty(totalRecharge) ? 0 : float.Parse(totalRecharge),
                    TotalMoney = string.IsNullOrEmpty(totalMoney) ? 0 : float.Parse(totalMoney),
                    MemberType = memberType, //会员类型
                    MemberState = string.IsNullOrEmpty(memberState) ? short.Parse("1") : short.Parse(memberState), //会员状态
                    Tel = tel, //手机号
                    Source = GetThirdChinese(source),
                    Weixin = weixin,
                    OpenId = openId,
                    Overage = string.IsNullOrEmpty(overage) ? 0 : float.Parse(overage),
                    Present = string.IsNullOrEmpty(present) ? 0 : float.Parse(present),
                    InvalidDate = string.IsNullOrEmpty(invalidDate) ? System.DateTime.Now : System.DateTime.Parse(invalidDate),
                    GrantDate = string.IsNullOrEmpty(grantDate) ? System.DateTime.Now : System.DateTime.Parse(grantDate),
                    Salesman = salesman,
                    LastModTime = string.IsNullOrEmpty(lastModTime) ? System.DateTime.Now : System.DateTime.Parse(lastModTime),
                    RemainPoint = string.IsNullOrEmpty(remainPoint) ? 0 : int.Parse(remainPoint),
                    FreezeMoney = string.IsNullOrEmpty(freezeMoney) ? 0 : float.Parse(freezeMoney),
                    ConsumeMoney = string.IsNullOrEmpty(consumeMoney) ? 0 : float.Parse(consumeMoney),
                    OverdrawAmount = string.IsNullOrEmpty(overdrawAmount) ? 0 : float.Parse(overdrawAmount),
                    IntrArchNo = intrArchNo,
                    HotelCode = hotelCode, //哪家宾馆会员信息
                    Remark = remark,
                    CreateTime = string.IsNullOrEmpty(createTime) ? System.DateTime.Now : System.DateTime.Parse(createTime)
                };
                // The guest record built next is saved together with the member. Sex defaults to 1
                // when empty, and Spell is produced from the name by GetPingyin.
                var pingyinChange = new GetPingyin();
                //入会员时顺便将入客人表
                TUGuest uGuest = new TUGuest()
                {
                    CertNo = certNo, //身份证号(+必填)
                    Name = name, //姓名(+必填)
                    Sex = string.IsNullOrEmpty(sex) ? short.Parse("1") : short.Parse(sex), //性别(1:男 2:女)
                    Spell = pingyinChange.Convert(name, false), //拼音简写
                };
                // Whether the member exists is decided only by card number, so for the special
                // sources this is effectively a phone number lookup.
                var bUMemberBusiness = userService.SearchUMember(new TUMember() { CardNo = uMember.CardNo });
                //检查该会员信息是否存在
                var saveResult = string.Empty;
                #region 执行会员入会
                // For an existing card number, the two special sources are rejected. Every other
                // source updates the existing member, keeping its Id.
                if (bUMemberBusiness.Count() > 0)
                {
                    if (source == "Melrevio_wx" || source == "Melrevio_gw")
                    {
                        throw new Exception("会员已存在:" + uMember.CardNo); //会员卡已存在
                    }
                    else
                    {
                        uMember.Id = bUMemberBusiness.First().Id;
                        var ckguest = new TUGuest()
                        {
                            ArchivesNo = bUMemberBusiness.First().ArchivesNo
                        };
                        // The guest tied to the existing member's archive number is looked up
                        // first. First() throws if there is none, and the update runs only when
                        // that guest's Id is non-null.
                        if (BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.SearchUGuest(ckguest).First().Id != null)
                        {
                            // The matching guest is found with the newly built guest as the
                            // filter. Its archive number, Id and creation time are carried over,
                            // and most other guest fields are reset to empty values.
                            var guestNo = BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.SearchUGuest(uGuest).First();

                            uGuest.ArchivesNo = guestNo.ArchivesNo;
                            uGuest.Id = guestNo.Id;
                            uGuest.BlackCreater = string.Empty;
                            uGuest.BlackReason = string.Empty;
                            uGuest.CertType = "0";
                            uGuest.Company = string.Empty;
                            uGuest.Creater = string.Empty;
                            uGuest.Email = string.Empty;
                            uGuest.Hobby = string.Empty;
                            // Mobile is taken from the incoming tel. The blacklist flag is cleared
                            // and BlackTime is set to the current time.
                            uGuest.Mobile = tel;
                            uGuest.Nationality = string.Empty; //国籍
                            uGuest.Need = string.Empty;
                            uGuest.Qq = string.Empty;
                            uGuest.Regions = string.Empty;
                            uGuest.Remark = string.Empty;
                            uGuest.Weixin = string.Empty;
                            uGuest.ArchivesNo = guestNo.ArchivesNo;
                            uGuest.CreateTime = guestNo.CreateTime;
                            uGuest.Address = string.Empty; //地址
                            uGuest.ArchivesNo = guestNo.ArchivesNo; //档案号
                            uGuest.Black = 0;//是否黑名单
                            uGuest.CarNo = string.Empty;
                            uGuest.BlackTime = System.DateTime.Now;
                            // The update writes the member and the guest together. Its result
                            // string decides the branch below.
                            saveResult = userService.UpdateUMemberAndUGuest(uMember, uGuest);
                        }
                    }
                }
                else
                {
                    // A new card number inserts both the member and the guest. The call's result
                    // is turned into text so that it can be compared below.
                    saveResult = userService.SaveUMemberAndUGuest_ThirdParty(uMember, uGuest).ToString();
                }
                #endregion
                // Any saveResult other than "-1" takes the success branch. That includes the empty
                // string left when the update above was skipped.
                if (!saveResult.Equals("-1") || saveResult.Equals(Constants.SUCCESS))
                {
                    if (source == "Melrevio_wx" || source == "Melrevio_gw")
                    {
                        // The member is reloaded by card number, so the reply and the push record
                        // use the stored values, including the database Id.
                        var memberInfo = userService.SearchUMember(new TUMember() { CardNo = uMember.CardNo });
                        uMember = memberInfo.First();
                        context.result = "0";
                        context.resMessage = "成功";
                        //插入推送记录数据
                        var His = new THXmlUpdown()
                        {
                            Hotelcode = hotelCode, //酒店代码
                            QlyHotelcode = gwQlyHotelcode
                        };
                        // A push record is written with both the internal and external hotel
                        // codes, the InsertMemberOne business type and the new member's Id.
                        SaveHXmlUpdown(His, BusinessType.InsertMemberOne, "1", uMember.Id.ToString(), string.Empty, string.Empty, string.Empty);
                        context.Body = new Body();
                        context.Body.memberinfoResp = new memberinfoResp();
                        // The internal hotel code is mapped back to the external code the caller
                        // sent. First() throws if no hotel matches.
                        context.Body.memberinfoResp.hotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = uMember.HotelCode }).First().QlyHotelCode;//宾馆代码
                        context.Body.memberinfoResp.money = uMember.ConsumeMoney.ToString();//消费余额
                        context.Body.memberinfoResp.idNumber = uGuest.CertNo;//身份证
                        context.Body.memberinfoResp.cardNumber = uMember.CardNo;//会员卡号
                        context.Body.memberinfoResp.name = uGuest.Name;
                        context.Body.memberinfoResp.mobile = uMember.Tel;//手机
                        context.Body.memberinfoResp.integral = uMember.RemainPoint.ToString();//积分
                        context.Body.memberinfoResp.memberTypeCode = uMember.MemberType;//会员类型
                        // The type name lookup is scoped to the member's hotel and type code. If
                        // that hotel does not define the type, First() throws and the catch sends
                        // an error reply, even though the member has already been saved.
                        context.Body.memberinfoResp.memberTypeName = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType()
                                                                                    {
                                                                                        HotelCode = uMember.HotelCode,
                                                                                        TypeCode = uMember.MemberType
                                                                                    }, null).First().TypeName;//会员类型名称
                        context.Body.memberinfoResp.memberCode = uMember.AccNo;//会员账号
                        context.Body.memberinfoResp.openid = uMember.OpenId;
                        // The password is blanked so that it is never echoed back in the reply.
                        context.Body.memberinfoResp.password = string.Empty; 
                        context.Body.memberinfoResp.sex=uGuest.Sex.ToString();//性别
                       
                        // The filled Context is passed to SerialZe, and the resulting text is the
                        // reply for these sources.
                        returnxml = SerialZe(typeof(Context), context);
                    }
                    else
                    {
                        // Other sources get the plain OK envelope with no Body.
                        returnxml = @"<?xml version=""1.0"" encoding=""UTF-8""?><Context>";
                        returnxml += @"<Msg ID=""OK"">成功</Msg>";
                        returnxml += "</Context>";
                    }
                    return returnxml;
                }
                else //会员登记失败
                {
                    if (source == "Melrevio_wx" || source == "Melrevio_gw")
                    {
                        // On a failed save, the special sources get a Context with result "1" and
                        // no Body.
                        context.result = "1";
                        context.resMessage = "失败";
                        returnxml = SerialZe(typeof(Context), context);
                    }
                    else
                    {
                        // Other sources get a plain ERR envelope without the exception-style
                        // message.
                        returnxml = @"<?xml version=""1.0"" encoding=""UTF-8""?><Context>";
                        returnxml += @"<Msg ID=""ERR"">失败</Msg>";
                        returnxml += "</Context>";
                    }

                }
            }
            catch (Exception ex)
            {
                // The reply format is chosen from whatever source was read before the exception.
                // Context-based replies carry the exception message in resMessage.
                if (source == "Melrevio_wx" || source == "Melrevio_gw")
                {
                    context.result = "1";
                    context.resMessage = "操作失败:" + ex.Message;
                    returnxml = SerialZe(typeof(Context), context);
                }
                else
                {
                    returnxml = @"<?xml version=""1.0"" encoding=""UTF-8""?><Context>";
                    returnxml = returnxml + @"<Msg ID=""ERR"">失败:" + ex.Message + "</Msg>";
                    returnxml += "</Context>";
                }
            }
            #endregion
            // The success path has already returned. This return covers the failed-save and
            // exception branches.
            return returnxml;
        }
    }
}
