/*
 * Creates or updates a member and its guest record from an XML message. Each message is loaded
 * into a DataSet, and only the first row of its SUVERL table is read. UpdateMemberGuest finds the
 * member by account number and fills gaps in the incoming guest data from the stored guest. It
 * then writes a type-3 up/down record for the member's hotel and answers with a Context serialized
 * by SerialZe. ThirdSetMemberGuest runs three stages in order (member type, room prices, then
 * member and guest found by card number), and each stage runs only after the previous one reports
 * Constants.SUCCESS. Both methods catch exceptions raised while processing and return them as
 * failure responses.
 */
#region using

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using MELREVIO.Server.Models;
using MELREVIO.Server.Models.Hotel;
using static MELREVIO.Server.Models.Hotel.Bussinesstype;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Service.User;
using MELREVIO.Server.Core.Common;
using log4net;
using Constants = MELREVIO.Server.Core.Common.Constants;

using MELREVIO.Server.NewModel.WeiWang;
using MELREVIO.Server.NewModel.WeiWang.Base;
using MELREVIO.Server.NewModel.WeiWang.Response;
#endregion

namespace MELREVIO.Server.Service.Common
{
    public partial class ThirdpartyService : BaseService,
        IThirdpartyService
    {
        #region 微网会员编辑

        /// <summary>
        /// Validates the message, then either updates the member found by account number together
        /// with its guest record, or saves a new pair. On success it reloads the member to build
        /// the reply. The reply is always a serialized Context: result "0" with member details, or
        /// "1" with a message.
        /// </summary>
        public string UpdateMemberGuest(string message)
        {
            // result is filled in on whichever path is taken, and messagexml receives its
            // serialized form, which is the method's only return value.
            Context result = new Context();
            string messagexml = string.Empty;
            try
            {
                DataSet ds = new DataSet();
                StringReader stram = new StringReader(message);
                XmlTextReader reader = new XmlTextReader(stram);
                // With DTD processing prohibited and no resolver, a message that contains a
                // document type declaration makes ReadXml throw. The catch below then turns that
                // into result "1".
                reader.DtdProcessing = DtdProcessing.Prohibit;
                reader.XmlResolver = null;
                // ReadXml infers tables from the element names. If the message has no SUVERL
                // element the table lookup yields null, and if it has no rows Rows[0] throws; both
                // cases end in the catch.
                ds.ReadXml(reader);
                // source, open_id and acc_no are read without a Columns.Contains check, so these
                // columns must exist. A missing column makes the DataRow indexer throw, which the
                // catch reports as a failure. Any rows after the first are ignored.
                string source = ds.Tables["SUVERL"].Rows[0]["source"].ToString();
                //来源代码 可以写死 
                if (string.IsNullOrEmpty(source))
                {
                    throw (new Exception("会员来源不能为空:必填！"));
                }

                // These optional fields stay null when their column is absent. A column that is
                // present always yields a string, possibly empty. The guest handling below relies
                // on null meaning "not sent".
                string password = null;
                string name = null;
                string tel = null;
                string certNo = null;
                string sex = null;

                if (ds.Tables["SUVERL"].Columns.Contains("password")) // 会员密码
                {
                    password = ds.Tables["SUVERL"].Rows[0]["password"].ToString();
                }
                if (ds.Tables["SUVERL"].Columns.Contains("name"))
                {
                    name = ds.Tables["SUVERL"].Rows[0]["name"].ToString();
                }
                if (ds.Tables["SUVERL"].Columns.Contains("tel"))
                {
                    tel = ds.Tables["SUVERL"].Rows[0]["tel"].ToString();
                }
                if (ds.Tables["SUVERL"].Columns.Contains("cert_no"))
                {
                    certNo = ds.Tables["SUVERL"].Rows[0]["cert_no"].ToString();
                }
                string openid = ds.Tables["SUVERL"].Rows[0]["open_id"].ToString();
                string accNo = ds.Tables["SUVERL"].Rows[0]["acc_no"].ToString();

                string memberTypeCode = null;

                if (ds.Tables["SUVERL"].Columns.Contains("type_code"))
                {
                    memberTypeCode = ds.Tables["SUVERL"].Rows[0]["type_code"].ToString(); //会员类型
                }
                if (ds.Tables["SUVERL"].Columns.Contains("sex"))
                {
                    sex = ds.Tables["SUVERL"].Rows[0]["sex"].ToString(); //会员性别 0是女 1是男
                }

                // The checks run in this order: source, account number, openid, then the source
                // code against IsThirdSource. The first check that fails supplies resMessage.
                if (string.IsNullOrEmpty(accNo))
                {
                    throw (new Exception("会员账号不能为空:必填！"));
                }
                if (openid == null)
                {
                    throw (new Exception("openid不能为null:必填！"));
                }
                if (!IsThirdSource(source))
                {
                    throw (new Exception("当前第三方来源代码不正确请咨询第三方授权!"));
                }

                // The member service is resolved by the name "UserService" from
                // SpringContextHolder.
                IUMemberService Iumbspre = SpringContextHolder<IUMemberService>.GetObject("UserService");
                // The member stores GetThirdChinese(source) rather than the raw source code. The
                // password and tel are taken as sent, including null when their columns are
                // absent.
                TUMember member = new TUMember() { AccNo = accNo, Password = password, Tel = tel, Source = GetThirdChinese(source), OpenId = openid };
                // A type code is only applied when one is sent. It must match at least one
                // existing member type, otherwise the call fails with the message below and
                // nothing is saved.
                if (!string.IsNullOrEmpty(memberTypeCode))
                {
                    int count =
                           BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType()
                           {
                               TypeCode = memberTypeCode
                           }, string.Empty).Count();
                    if (count <= 0)
                    {
                        throw (new Exception("系统中没有该会员类型"));
                    }
                    member.MemberType = memberTypeCode;
                }
                // The lookup by account number below and the reload after saving both use this
                // trimmed value.
                accNo = accNo.Trim();

                //会员列表
                GetPingyin getPinyin = new GetPingyin();
                // Whether this list is empty decides between the update path and the create path.
                List<TUMember> umemberList = Iumbspre.SearchUMember(new TUMember() { AccNo = accNo });
                // Name may be null here when no name column was sent; the update path then fills
                // it from the stored guest.
                TUGuest uguest = new TUGuest() { Name = name };

                #region 客人表的处理


                // CertNo is only set when the cert_no column exists. A null CertNo is later
                // replaced by the stored guest's value on the update path.
                if (certNo != null)
                {
                    uguest.CertNo = certNo;
                }

                if (name != null)
                {
                    // Spell is derived from the name with GetPingyin.Convert, and only when a name
                    // was sent.
                    uguest.Spell = getPinyin.Convert(name, false);
                }

                #endregion
                string resultData = string.Empty;
                // When several members share the account number, only the first match supplies the
                // Id and HotelCode used for the update.
                if (umemberList.Count() > 0)
                {
                    member.Id = umemberList.First().Id;
                    member.HotelCode = umemberList.First().HotelCode;
                    //会员存在则更新 否着则添加
                    TUGuest guestP = new TUGuest()
                    {
                        ArchivesNo = umemberList.First().ArchivesNo
                    };
                    // The stored guest is found through the existing member's archives number.
                    // First() throws when no guest matches, and the catch reports that as a
                    // failure.
                    List<TUGuest> li = BusinessFacade.UGuestBusiness.SearchUGuest(guestP);
                    if (li.First().Id != null)
                    {
                        #region 客人信息存在则更新

                        // Fills in only the fields the message left out. For example, a message
                        // with name but no cert_no keeps the sent name and copies CertNo from the
                        // stored guest.
                        if ((uguest.CertNo == null) ||
                           (uguest.Name == null))
                        {
                            if (uguest.CertNo == null)
                            {
                                TUGuest t = (BusinessFacade.UGuestBusiness.SearchUGuest(guestP)).First();
                                uguest.CertNo = t.CertNo;
                            }
                            if (uguest.Name == null)
                            {
                                TUGuest t = (BusinessFacade.UGuestBusiness.SearchUGuest(guestP)).First();
                                uguest.Name = t.Name;
                            }
                        }
                        #region
                        TUGuest guestN = new TUGuest()
                        {
                            ArchivesNo = guestP.ArchivesNo
                        };
                        // The stored guest supplies ArchivesNo, Sex, Id and CreateTime for the
                        // object passed to the update.
                        TUGuest uguestR = (BusinessFacade.UGuestBusiness.SearchUGuest(guestN)).First();
                        uguest.ArchivesNo = uguestR.ArchivesNo;
                        uguest.Sex = uguestR.Sex;
                        // The stored sex is kept unless the message sends one. A non-numeric value
                        // makes Convert.ToInt16 throw a FormatException, which ends in the catch.
                        if (!string.IsNullOrEmpty(sex)) //如果有传过来 则使用传入的性别
                        {
                            uguest.Sex = Convert.ToInt16(sex);
                        }
                        uguest.Id = uguestR.Id;
                        // The guest passed to the update carries empty strings in these fields
                        // rather than the stored values.
                        uguest.BlackCreater = string.Empty;
                        uguest.BlackReason = string.Empty;
                        uguest.CertType = "0"; //身份证类型 0为身份证
                        uguest.Company = string.Empty;
                        uguest.Creater = string.Empty;
                        uguest.Email = string.Empty;
                        uguest.Hobby = string.Empty;
                        // Mobile comes from tel, which is null when no tel column was sent.
                        uguest.Mobile = tel;
                        uguest.Nationality = string.Empty;
                        uguest.Need = string.Empty;
                        uguest.Qq = string.Empty;
                        uguest.Regions = string.Empty;
                        uguest.Remark = string.Empty;
                        uguest.Weixin = string.Empty;
                        uguest.ArchivesNo = uguestR.ArchivesNo;
                        uguest.CreateTime = uguestR.CreateTime;
                        uguest.Address = string.Empty;

                        // This last assignment wins over the two above, so the guest passed to the
                        // update has an empty ArchivesNo.
                        uguest.ArchivesNo = string.Empty;
                        uguest.Black = 0;
                        uguest.CarNo = string.Empty;
                        // Each update marks the guest as not blacklisted (Black 0) and stamps
                        // BlackTime with the current time.
                        uguest.BlackTime = DateTime.Now;
                        resultData = Iumbspre.UpdateUMemberAndUGuest(member, uguest);
                        #endregion
                        #endregion
                    }
                }
                else
                {
                    #region 创建客人信息 创建新会员
                    // The save result is turned into a string so that both paths feed the same
                    // check below, where "-1" means failure.
                    resultData = Iumbspre.SaveUMemberAndUGuest_ThirdParty(member, uguest).ToString();
                    #endregion
                }

                // The success branch is taken for any service result other than "-1".
                if (!resultData.Equals("-1") || resultData.Equals(Constants.SUCCESS))
                {
                    #region 更新xml协议表

                    // Reloads the member by the trimmed account number so the reply carries the
                    // stored Id, hotel code, card number, balances and points. First() throws if
                    // nothing is found.
                    List<TUMember> umemberL = Iumbspre.SearchUMember(new TUMember() { AccNo = accNo });
                    member = umemberL.First();

                    // The hotel's QlyHotelCode is used both in the up/down record and as hotelCode
                    // in the reply. First() throws when the hotel code matches no hotel.
                    string qlyHotelCodekey =
                        BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = member.HotelCode }).First().QlyHotelCode;

                    THXmlUpdown xmlP = new THXmlUpdown
                    {
                        Hotelcode = member.HotelCode,
                        QlyHotelcode = qlyHotelCodekey
                    };

                    // Records the change under the VIllages business type with type "3", keyed by
                    // the member's Id; the remaining arguments are left empty.
                    SaveHXmlUpdown(xmlP, BusinessType.VIllages, "3",
                                   member.Id.ToString(), String.Empty,
                                   String.Empty, String.Empty); //类型为3的时候 需要写死 具体请看WeiWangService

                    #endregion

                    // Name, certificate number and sex come from the guest object built above. On
                    // the update path that object may include values copied from the stored guest.
                    result.result = "0";
                    result.resMessage = "成功";
                    result.Body = new Body();
                    result.Body.memberinfoResp = new memberinfoResp();
                    result.Body.memberinfoResp.hotelCode = qlyHotelCodekey;
                    result.Body.memberinfoResp.name = uguest.Name;
                    result.Body.memberinfoResp.money = member.ConsumeMoney.ToString();
                    result.Body.memberinfoResp.idNumber = uguest.CertNo;
                    result.Body.memberinfoResp.cardNumber = member.CardNo;
                    result.Body.memberinfoResp.mobile = member.Tel;
                    result.Body.memberinfoResp.integral = member.RemainPoint.ToString();
                    result.Body.memberinfoResp.memberTypeCode = member.MemberType;
                    // The type name is looked up by hotel and type code. This happens after the
                    // save and the up/down record, so a missing type makes First() throw and the
                    // reply becomes a failure.
                    result.Body.memberinfoResp.memberTypeName =
                          BusinessFacade.UMemberTypeBusiness.SearchUMemberType(
                              new TUMemberType() { HotelCode = member.HotelCode, TypeCode = member.MemberType }, null).First().TypeName;
                    result.Body.memberinfoResp.memberCode = member.AccNo;
                    result.Body.memberinfoResp.openid = member.OpenId;
                    // The password is always returned empty, whatever the stored member holds.
                    result.Body.memberinfoResp.password = string.Empty;
                    result.Body.memberinfoResp.sex = uguest.Sex.ToString();

                    messagexml = base.SerialZe(typeof(Context), result);
                }
                else
                {
                    // Reached only when the service returned "-1".
                    result.result = "1";
                    result.resMessage = "操作失败:更新会员信息失败";
                    messagexml = base.SerialZe(typeof(Context), result);
                }
            }
            catch (Exception e)
            {
                // Any exception from parsing, validation, lookups or the services ends here, and
                // its message text follows the fixed prefix.
                result.result = "1";
                result.resMessage = "操作失败:" + e.Message;
                messagexml = base.SerialZe(typeof(Context), result);
            }
            return messagexml;
        }
        #endregion

        #region 阿里云相关接口

        #region 会员

        /// <summary>
        /// 阿里云接口
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public string ThirdSetMemberGuest(string message)
        {
            // Syncs a full member record in three dependent stages. Each stage runs only after the
            // previous one returned Constants.SUCCESS. Every failure, including exceptions,
            // returns a Context string with a Msg element whose ID is ERR.
            try
            {
                DataSet ds = new DataSet();
                StringReader stram = new StringReader(message);
                XmlTextReader reader = new XmlTextReader(stram);
                // As in UpdateMemberGuest, a DTD in the message makes ReadXml throw, and the catch
                // returns it as ERR.
                reader.DtdProcessing = DtdProcessing.Prohibit;
                reader.XmlResolver = null;
                ds.ReadXml(reader);
                #region 参数获取
                //姓名 身份证号争取匹配 如果比配则修改
                string archivesNo = ds.Tables["SUVERL"].Rows[0]["archives_no"].ToString();
                // Every column is read unconditionally, so each one must exist in the first SUVERL
                // row. A missing column throws, and the catch returns its message as ERR.
                string name = ds.Tables["SUVERL"].Rows[0]["name"].ToString();
                string certNo = ds.Tables["SUVERL"].Rows[0]["cert_no"].ToString();
                string cardNo = ds.Tables["SUVERL"].Rows[0]["card_no"].ToString();
                string accNo = ds.Tables["SUVERL"].Rows[0]["acc_no"].ToString();
                string card_serial_no = ds.Tables["SUVERL"].Rows[0]["card_serial_no"].ToString();
                string password = ds.Tables["SUVERL"].Rows[0]["password"].ToString();
                string total_score = ds.Tables["SUVERL"].Rows[0]["total_score"].ToString();
                string total_consume = ds.Tables["SUVERL"].Rows[0]["total_consume"].ToString();
                string total_exchange = ds.Tables["SUVERL"].Rows[0]["total_exchange"].ToString();
                string total_recharge = ds.Tables["SUVERL"].Rows[0]["total_recharge"].ToString();
                string total_money = ds.Tables["SUVERL"].Rows[0]["total_money"].ToString();
                string member_name = ds.Tables["SUVERL"].Rows[0]["member_name"].ToString();
                string member_state = ds.Tables["SUVERL"].Rows[0]["member_state"].ToString();
                string tel = ds.Tables["SUVERL"].Rows[0]["tel"].ToString();
                string source = ds.Tables["SUVERL"].Rows[0]["source"].ToString();
                string weixin = ds.Tables["SUVERL"].Rows[0]["weixin"].ToString();
                string openid = ds.Tables["SUVERL"].Rows[0]["open_id"].ToString();
                string overage = ds.Tables["SUVERL"].Rows[0]["overage"].ToString();
                string present = ds.Tables["SUVERL"].Rows[0]["present"].ToString();
                string invalid_date = ds.Tables["SUVERL"].Rows[0]["invalid_date"].ToString();
                string grant_date = ds.Tables["SUVERL"].Rows[0]["grant_date"].ToString();
                string salesman = ds.Tables["SUVERL"].Rows[0]["salesman"].ToString();
                string last_mod_time = ds.Tables["SUVERL"].Rows[0]["last_mod_time"].ToString();
                string remain_point = ds.Tables["SUVERL"].Rows[0]["remain_point"].ToString(); //剩余积分
                string freeze_money = ds.Tables["SUVERL"].Rows[0]["freeze_money"].ToString();
                string consume_money = ds.Tables["SUVERL"].Rows[0]["consume_money"].ToString();
                string overdraw_amount = ds.Tables["SUVERL"].Rows[0]["overdraw_amount"].ToString();
                string intr_arch_no = ds.Tables["SUVERL"].Rows[0]["intr_arch_no"].ToString();
                string hotel_code = ds.Tables["SUVERL"].Rows[0]["hotel_code"].ToString();
                string remark = ds.Tables["SUVERL"].Rows[0]["remark"].ToString();
                string create_time = ds.Tables["SUVERL"].Rows[0]["create_time"].ToString();
                string sex = ds.Tables["SUVERL"].Rows[0]["sex"].ToString(); //0女1男

                // Required fields are checked in this order, and an empty string counts as
                // missing. archives_no, acc_no and open_id are not validated.
                if (string.IsNullOrEmpty(hotel_code))
                {
                    throw (new Exception("酒店代码不能为空:必填！"));
                }
                if (string.IsNullOrEmpty(name))
                {
                    throw (new Exception("姓名不能为空:必填！"));
                }
                if (string.IsNullOrEmpty(certNo))
                {
                    throw (new Exception("身份证号不能为空:必填！"));
                }
                if (string.IsNullOrEmpty(cardNo))
                {
                    throw (new Exception("会员卡号不能为空:必填！"));
                }
                //来源代码 可以写死 
                if (string.IsNullOrEmpty(source))
                {
                    throw (new Exception("会员来源不能为空:必填！"));
                }
                if (string.IsNullOrEmpty(member_name))
                {
                    throw (new Exception("会员类型名称不能为空:必填！"));
                }
                if (!IsThirdSource(source))
                {
                    throw (new Exception("当前第三方来源代码不正确请咨询第三方授权!"));
                }
                #endregion
                #region 会员类型同步 不存在则创建 存在则更新
                //通过名称进行查询
                IUMemberTypeService IMemberTypeServiceP = SpringContextHolder<IUMemberTypeService>.GetObject("UserService");
                // The type is identified by hotel code plus name. The fixed defaults for level,
                // overdraw, recharge and remark are set on both the create and the update path.
                TUMemberType memberType = new TUMemberType();
                memberType.TypeName = member_name; //中文名 会员类型名称
                memberType.HotelCode = hotel_code;//酒店编码
                memberType.Level = "1";  //折扣等级
                memberType.Overdraw = 0; //不允许透支
                memberType.Recharge = 0;//不允许充值
                memberType.Remark = "会员大数据中的会员类型";
                memberType.CardCost = null;
                string memberResult = string.Empty;
                // For an existing type, its stored Id and TypeCode are copied in, so the member
                // below refers to the code already in use.
                if (IMemberTypeServiceP.SearchUMemberType(new TUMemberType() { HotelCode = memberType.HotelCode, TypeName = memberType.TypeName }).Count() > 0) //存在根据会员类型名称进行查询
                {
                    if (IMemberTypeServiceP.SearchUMemberType(new TUMemberType() { HotelCode = memberType.HotelCode, TypeName = memberType.TypeName }).First().Id != null)
                    {
                        memberType.Id = IMemberTypeServiceP.SearchUMemberType(new TUMemberType() { HotelCode = memberType.HotelCode, TypeName = memberType.TypeName }).First().Id;
                        memberType.TypeCode = IMemberTypeServiceP.SearchUMemberType(new TUMemberType() { HotelCode = memberType.HotelCode, TypeName = memberType.TypeName }).First().TypeCode;

                    }
                }
                else //否则创建
                {
                    // A new type gets its code from the serial-number generator keyed by
                    // Constants.UHYLX.
                    memberType.TypeCode = BusinessFacade.SerialNoBusiness.GetSerialNo(Constants.UHYLX);
                }
                // Any result other than Constants.SUCCESS stops the process and is returned as ERR
                // text.
                memberResult = IMemberTypeServiceP.UpdateorAddUMemberType(memberType);

                #endregion
                if (Constants.SUCCESS.Equals(memberResult))
                {
                    #region 房价同步
                    IURoomPriceService IURoomPre = SpringContextHolder<IURoomPriceService>.GetObject("UserService");
                    // The room prices for the type code and hotel are built by GetListRoomPrice,
                    // and their save result gates the member stage.
                    string priceRusult = IURoomPre.UpdateorAddURoomPrice(GetListRoomPrice(memberType.TypeCode, hotel_code));
                    if (priceRusult.Equals(Constants.SUCCESS))
                    {
                        #region 会员同步 不存在则创建 存在则更新
                        IUMemberService Iumbspre = SpringContextHolder<IUMemberService>.GetObject("UserService");

                        // Empty numeric strings become 0 and empty dates become DateTime.Now,
                        // while non-empty values go through Convert. For example, total_score
                        // "120" becomes 120 and "" becomes 0, but "12.5" makes ToInt32 throw, and
                        // the catch returns ERR. An empty member_state becomes 1.
                        TUMember member = new TUMember()
                        {
                            ArchivesNo = archivesNo,
                            AccNo = accNo,
                            CardNo = cardNo,
                            CardSerialNo = card_serial_no,
                            TotalScore = string.IsNullOrEmpty(total_score) ? 0 : Convert.ToInt32(total_score),
                            TotalConsume = string.IsNullOrEmpty(total_consume) ? 0 : Convert.ToSingle(total_consume),
                            TotalExchange = string.IsNullOrEmpty(total_exchange) ? 0 : Convert.ToInt32(total_exchange),
                            TotalRecharge = string.IsNullOrEmpty(total_recharge) ? 0 : Convert.ToSingle(total_recharge),
                            TotalMoney = string.IsNullOrEmpty(total_money) ? 0 : Convert.ToSingle(total_money),
                            MemberType = memberType.TypeCode,
                            MemberState = string.IsNullOrEmpty(member_state) ? Convert.ToInt16("1") : Convert.ToInt16(member_state), //为1的时候 会员的状态是生效状态
                            Tel = tel,

                            Source = GetThirdChinese(source),
                            Weixin = weixin,
                            OpenId = openid,
                            Overage = string.IsNullOrEmpty(overage) ? 0 : Convert.ToSingle(overage), //余额
                            Present = string.IsNullOrEmpty(present) ? 0 : Convert.ToSingle(present), //销赠额
                            InvalidDate = string.IsNullOrEmpty(invalid_date) ? DateTime.Now : Convert.ToDateTime(invalid_date), //失效日期
                            GrantDate = string.IsNullOrEmpty(grant_date) ? DateTime.Now : Convert.ToDateTime(grant_date), //发卡日期
                            Salesman = salesman, //操作员

                            LastModTime = string.IsNullOrEmpty(last_mod_time) ? DateTime.Now : Convert.ToDateTime(last_mod_time), //最后修改时间
                            RemainPoint = string.IsNullOrEmpty(remain_point) ? 0 : Convert.ToInt32(remain_point), 
                            FreezeMoney = string.IsNullOrEmpty(freeze_money) ? 0 : Convert.ToSingle(freeze_money), 
                            ConsumeMoney = string.IsNullOrEmpty(consume_money) ? 0 : Convert.ToSingle(consume_money), 
                            OverdrawAmount = string.IsNullOrEmpty(overdraw_amount) ? 0 : Convert.ToSingle(overdraw_amount), 
                            IntrArchNo = intr_arch_no, 
                            HotelCode = hotel_code, 
                            Remark = remark, 
                            CreateTime = string.IsNullOrEmpty(create_time) ? DateTime.Now : Convert.ToDateTime(create_time)
                        };

                        #region 客人表的处理

                        GetPingyin getPinyP = new GetPingyin();
                        // An empty sex defaults to 1: "" gives 1 and "0" gives 0. A non-numeric
                        // value throws and ends in the catch.
                        TUGuest guestP = new TUGuest()
                        {

                            CertNo = certNo,
                            Name = name,
                            Sex = string.IsNullOrEmpty(sex) ? Convert.ToInt16("1") : Convert.ToInt16(sex),
                            Spell = getPinyP.Convert(name, false)
                        };

                        #endregion

                        // An existing member is matched by card number here, not by account
                        // number. Only the first match is used.
                        List<TUMember> umemberLi = Iumbspre.SearchUMember(new TUMember() { CardNo = member.CardNo });
                        string resultData = string.Empty;

                        if (umemberLi.Count() > 0)//会员存在则更新 
                        {
                            // Only the Id is taken from the stored member; all other member fields
                            // come from the message.
                            member.Id = umemberLi.First().Id;

                            //客人表更新信息
                            //如果客人信息存在则给客人对象赋值并更新

                            TUGuest guestP1 =
                                   new TUGuest()
                                   {
                                       ArchivesNo = umemberLi.First().ArchivesNo
                                   };

                            // The guest is looked up through the stored member's archives number.
                            // The combined update is only called when such a guest exists.
                            if (BusinessFacade.UGuestBusiness.SearchUGuest(guestP1).Count() > 0)
                            {
                                // As in UpdateMemberGuest, the fields below are blanked and
                                // ArchivesNo ends up empty after its last assignment.
                                TUGuest uguestR = (BusinessFacade.UGuestBusiness.SearchUGuest(guestP1)).First();
                                guestP.ArchivesNo = uguestR.ArchivesNo;
                                guestP.Id = uguestR.Id;
                                guestP.BlackCreater = string.Empty;
                                guestP.BlackReason = string.Empty;
                                guestP.CertType = "0"; //身份证类型 0为身份证
                                guestP.Company = string.Empty;
                                guestP.Creater = string.Empty;
                                guestP.Email = string.Empty;
                                guestP.Hobby = string.Empty;
                                guestP.Mobile = tel;
                                guestP.Nationality = string.Empty;
                                guestP.Need = string.Empty;
                                guestP.Qq = string.Empty;
                                guestP.Regions = string.Empty;
                                guestP.Remark = string.Empty;
                                guestP.Weixin = string.Empty;
                                guestP.ArchivesNo = uguestR.ArchivesNo;
                                guestP.CreateTime = uguestR.CreateTime;
                                guestP.Address = string.Empty;
                                guestP.ArchivesNo = string.Empty;
                                guestP.Black = 0;
                                guestP.CarNo = string.Empty;
                                guestP.BlackTime = DateTime.Now;
                                resultData =
                                    Iumbspre.UpdateUMemberAndUGuest(
                                        member,
                                        guestP);
                            }
                        }
                        else //如果不存在则创建
                        {
                            // New members are saved together with their guest record, and the
                            // result is turned into a string for the check below.
                            resultData =
                                Iumbspre.SaveUMemberAndUGuest_ThirdParty(
                                    member,
                                    guestP).ToString();
                        }

                        // Any result other than "-1" counts as success.
                        if (!resultData.Equals("-1") || resultData.Equals(Constants.SUCCESS))
                        {
                            #region 返回xml
                            // The reply is built as a literal string rather than through SerialZe,
                            // so it carries only a Msg element with ID "OK".
                            string result = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                            result = result + "<Msg ID=\"OK\">成功</Msg>";
                            result = result + "</Context>";
                            #endregion
                            return result;
                        }
                        else
                        {
                            #region 返回xml
                            string result = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                            result = result + "<Msg ID=\"ERR\">失败" + memberResult + "</Msg>";
                            result = result + "</Context>";
                            #endregion
                            return result;
                        }

                        #endregion
                    }
                    else
                    {
                        // Reached when the room price sync did not return Constants.SUCCESS; its
                        // result text follows the failure prefix.
                        string result = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                        result = result + "<Msg ID=\"ERR\">失败" + priceRusult + "</Msg>";
                        result = result + "</Context>";
                        return result;
                    }


                    #endregion                  
                }
                else
                {
                    // Reached when the member type save did not return Constants.SUCCESS; its
                    // result text follows the failure prefix.
                    string result = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                    result = result + "<Msg ID=\"ERR\">失败" + memberResult + "</Msg>";
                    result = result + "</Context>";
                    return result;
                }
            }
            catch (Exception e)
            {
                // Parsing, missing columns, failed conversions and service exceptions all end
                // here, and the exception message follows the colon.
                string result = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                result = result + "<Msg ID=\"ERR\">失败:" + e.Message + "</Msg>";
                result = result + "</Context>";
                return result;
            }
        }

        #endregion

        #endregion
    }
}
