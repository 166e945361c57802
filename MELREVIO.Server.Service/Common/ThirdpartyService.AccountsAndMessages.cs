/*
 * Implements third-party XML endpoints for hotel account entries, balances, guest messages and
 * room-state notifications. Each public method loads the incoming XML string into a DataSet and
 * reads its fields from the first row of the SUVERL table. It checks those fields, calls business
 * objects fetched by name from SpringContextHolder, and returns a hand-built XML envelope whose
 * Msg ID is OK or ERR. Any exception is caught and turned into an ERR envelope carrying the
 * exception message, including a missing table or column, a bad number or date, or an empty
 * lookup. The private AutoCharging helper adds a pending automatic charge to the list that
 * QueryUOrderAcc returns, and two endpoints store nothing but push notifications through
 * ChannelManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using MELREVIO.Server.Business.Hotel;
using MELREVIO.Server.Business.Hotel.Impl;
using MELREVIO.Server.Business.User;
using MELREVIO.Server.Business.User.Impl;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.NewModel.Message;
using MELREVIO.Server.Service.AutoCharging;
using MELREVIO.Server.Service.MsgPush;
using MELREVIO.Server.Service.User;
using static MsgPush.Contract.Enums;
using Passengercontrol = MELREVIO.Server.Common.Passengercontrol;

namespace MELREVIO.Server.Service.Common
{
    /// <summary>
     /// 第三方接口服务
     /// </summary>
    public partial class ThirdpartyService:BaseService,IThirdpartyService
    {
        /// <summary>
        /// 获取客户消费账单
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public string QueryUOrderAcc(string message)
        {
            // Parsing sits inside the try as well, so malformed XML or a missing SUVERL table
            // becomes an ERR response instead of an exception thrown to the caller.
            try
            {
                var dSet = new DataSet();
                var sr = new StringReader(message);
                var xr = new XmlTextReader(sr);
                // Clearing XmlResolver means the reader resolves no external resources, such as
                // DTDs or entities, that the incoming message references.
                xr.XmlResolver = null;
                // ReadXml infers the schema from the message, so each SUVERL element becomes a row
                // of a SUVERL table and only row 0 is used. If the table is absent, Tables returns
                // null and the next line throws, which the catch reports as ERR.
                dSet.ReadXml(xr);
                //订单号
                var orderno = dSet.Tables["SUVERL"].Rows[0]["order_no"].ToString().Trim();
                //酒店代码
                var hotelcode = dSet.Tables["SUVERL"].Rows[0]["hotel_code"].ToString().Trim();

                // These checks run after Trim, so an order number or hotel code made only of
                // spaces counts as empty.
                if (string.IsNullOrEmpty(orderno))
                    throw new Exception("订单号必填,不能为空！");
                if (string.IsNullOrEmpty(hotelcode))
                    throw new Exception("宾馆代码,不能为空！");

               
               //房间收入类型
                var hAccountsBusiness = SpringContextHolder<HAccountsBusiness>.GetObject("HAccountsBusiness");
                // The query object is checked again after the call, so the branches below depend
                // on what its No and RelaCode hold at that point.
                var tHAccs = new THAccounts { No = orderno, HotelCode = hotelcode };
                // Filled through the ref parameter with settlement definitions; AutoCharging uses
                // them to find a display name for a charge's business type.
                List<THSettlement> uSettlement = null;
                // Each element is a Hashtable keyed by column names such as hotel_code, no and
                // money, which the response loop below reads.
                var list = hAccountsBusiness.QueryTHAccounts_ThirdPart(tHAccs, null, ref uSettlement);

                //当前账户
                var AutoChargingService =
                    SpringContextHolder<IAutoChargingService>.GetObject("AutoChargingService");
                // With a relation code and no order number, every order sharing that relation code
                // in this hotel gets its automatic charge added. With an order number, only that
                // order does.
                if (tHAccs.No == null && tHAccs.RelaCode != null)
                {
                    var orderRelas =
                      BusinessDataAccessFacade.BusinessFacade.UOrderRelaBusiness.SearchUOrderRela(
                            new TUOrderRela { Hotelcode = hotelcode, RelaCode = tHAccs.RelaCode });
                    if (orderRelas != null && orderRelas.Count > 0)
                    {
                        foreach (TUOrderRela orderRela in orderRelas)
                        {
                            // Each call may append one Hashtable to list, so pending automatic
                            // charges appear in the response next to the booked entries.
                            AutoCharging(hotelcode, list, uSettlement, AutoChargingService, orderRela.OrderNo);
                        }
                    }
                }
                else if (tHAccs.No != null)
                {
                    AutoCharging(hotelcode, list, uSettlement, AutoChargingService, tHAccs.No);
                }

                //返回消息
                string strMsg = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                strMsg += "<Msg ID=\"OK\">成功</Msg>";
                strMsg += "<Body>";
                // With no entries the Body element is still written, only empty, so a success
                // response always contains Body.
                if (list.Count != 0)
                {
                    foreach (var item in list)
                    {
                        strMsg += "<SUVERL>";
                        // Values are written with their default string form. The order_no element
                        // takes the entry's no key.
                        strMsg += "<hotel_code>" + item["hotel_code"] + "</hotel_code>";
                        strMsg += "<order_no>" + item["no"] + "</order_no>";
                        strMsg += "<room_no>" + item["room_no"] + "</room_no>";
                        strMsg += "<consume_time>" + item["consume_time"] + "</consume_time>";
                        strMsg += "<business_type>" + item["business_type"] + "</business_type>";
                        strMsg += "<business_detail>" + item["business_detail"] + "</business_detail>";
                        strMsg += "<money>" + item["money"] + "</money>";
                        strMsg += "</SUVERL>";
                    }
                }
                strMsg += "</Body>";
                strMsg += "</Context>";

                return strMsg;
            }
            catch (Exception ex)
            {
                // The error envelope has no Body element, unlike the success envelope.
                string msg = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                msg += "<Msg ID=\"ERR\">失败:" + ex.Message + "</Msg>";
                msg += "</Context>";
                return msg;
            }
        }

        /// <summary>
        /// Asks the auto-charging service for the charge currently due on one order. If there is
        /// one, it is converted into the same Hashtable shape the account query returns and
        /// appended to accountsList, which the caller later serializes.
        /// </summary>
        private static void AutoCharging(string hotelCode,IList<Hashtable> accountsList,List<THSettlement> uSettlement, IAutoChargingService iac, string orderNo)
        {
            var accounts = iac.GetAutoChargingAccount(orderNo, hotelCode);
            // A null result means nothing is due for this order, and accountsList is left
            // unchanged.
            if (accounts != null)
            {
                var item = new Hashtable();
                item["id"] = accounts.Id;
                item["hotel_code"] = accounts.HotelCode;
                item["no"] = accounts.No;
                item["room_code"] = accounts.RoomCode;
                item["room_no"] = accounts.RoomNo;
                item["consume_time"] = accounts.ConsumeTime;
                item["business_type"] = accounts.BusinessType;
                item["business_detail"] = accounts.BusinessDetail;
                item["money"] = accounts.Money;
                item["custom_acc_no"] = accounts.CustomAccNo;
                item["acc_attr"] = accounts.AccAttr;
                item["red"] = accounts.Red;
                item["serial_no"] = accounts.SerialNo;
                item["num"] = accounts.Num;
                item["voucher_no"] = accounts.VoucherNo;
                item["class_no"] = accounts.ClassNo;
                item["room_night_no"] = accounts.RoomNightNo;
                item["page"] = accounts.Page;
                item["creater"] = accounts.Creater;
                item["remark"] = accounts.Remark;
                item["create_time"] = accounts.CreateTime;
                item["payment_method"] = accounts.PaymentMethod;
                item["rich_id"] = accounts.RichId;
                item["warehouse_code"] = accounts.WarehouseCode;
                // The generated entry is credited to the user name System.
                item["username"] = "System";

                // Stays empty when no settlement definition has a Code equal to the charge's
                // business type, so business_name is then an empty string.
                string reName = "";
                foreach (var uSettles in uSettlement)
                {
                    // The first matching definition wins; any later one with the same code is
                    // ignored.
                    if (uSettles.Code.Equals(accounts.BusinessType))
                    {
                        reName = uSettles.Name;
                        break;
                    }
                }
                item["business_name"] = reName;

                // The caller's list is changed in place; nothing is returned.
                accountsList.Add(item);
            }
        }

        /// <summary>
        /// 查客户余额
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public string GetAccountsYue(string message)
        {
            try
            {
                var dSet = new DataSet();
                var sr = new StringReader(message);
                var xr = new XmlTextReader(sr);
                xr.XmlResolver = null;
                dSet.ReadXml(xr);
                //酒店代码
                var hotelcode = dSet.Tables["SUVERL"].Rows[0]["hotel_code"].ToString();
                //订单号
                var orderno = dSet.Tables["SUVERL"].Rows[0]["no"].ToString();

                // hotel_code and no are not trimmed here, so surrounding spaces are kept and a
                // value made only of spaces passes these checks.
                if (string.IsNullOrEmpty(hotelcode))
                    throw new Exception("宾馆代码不能为空:必填!");

                if (string.IsNullOrEmpty(orderno))
                    throw new Exception("订单号不能为空:必填!");

                var hAccountsBusiness = SpringContextHolder<IHAccountsBusiness>.GetObject("HAccountsBusiness");
                // t starts as the balance that the accounts business computes for the order.
                var t = hAccountsBusiness.SelectHAccountsYue(new THAccounts { HotelCode = hotelcode, No = orderno });
                float ysqsum = 0;
                var list = hAccountsBusiness.SearchHAccounts(new THAccounts { HotelCode = hotelcode, No = orderno });
                // Entries of the two YSQ business types are collected, and their total is
                // subtracted from the balance. An entry whose Money is null counts as 0.
                var hAccountsList = list.Where(p =>p.BusinessType == "YW-JS-YJ-YSQ" || p.BusinessType == "YW-JS-DJ-YSQ").ToList();
                hAccountsList.ForEach(p => ysqsum += p.Money ?? 0);
                // Example: a balance of 500 with YSQ entries of 200 and 100 gives 500 - 300 = 200,
                // which is returned as money.
                t -= ysqsum;
                string strMsg = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                strMsg += "<Msg ID=\"OK\">成功</Msg>";
                strMsg += "<Body>";
                // The single SUVERL element carries only the adjusted balance, in its default
                // string form.
                strMsg += "<SUVERL><money>" + t + "</money></SUVERL>";
                strMsg += "</Body></Context>";


                return strMsg;
            }
            catch (Exception ex)
            {
                string msg = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                msg += "<Msg ID=\"ERR\">失败:" + ex.Message + "</Msg>";
                msg += "</Context>";
                return msg;
            }
        }

        /// <summary>
        /// 设置账务
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public string Setaccounts(string message)
        {

            // Order of steps: the order's settlement status is checked before the required-field
            // checks. The business type must exist and the source must be authorized before
            // anything is saved.
            try
            {
                var dSet = new DataSet();
                var sr = new StringReader(message);
                var xr = new XmlTextReader(sr);
                xr.XmlResolver = null;
                dSet.ReadXml(xr);
                //酒店代码
                var hotelcode = dSet.Tables["SUVERL"].Rows[0]["hotel_code"].ToString();
                //订单号
                var orderno = dSet.Tables["SUVERL"].Rows[0]["no"].ToString();
                //消费时间
                string consumetime = !string.IsNullOrEmpty(dSet.Tables["SUVERL"].Rows[0]["consume_time"].ToString()) ? dSet.Tables["SUVERL"].Rows[0]["consume_time"].ToString() : DateTime.Now.ToString();
                //业务类型
                var buttype = dSet.Tables["SUVERL"].Rows[0]["business_type"].ToString();
                //业务详情
                var busdetail = dSet.Tables["SUVERL"].Rows[0]["business_detail"].ToString();
                //金额
                var money = dSet.Tables["SUVERL"].Rows[0]["money"].ToString();
                //账户编号
                var cusaccno = dSet.Tables["SUVERL"].Rows[0]["custom_acc_no"].ToString();
                //账户属性
                var accattr = dSet.Tables["SUVERL"].Rows[0]["acc_attr"].ToString();
                //档案编号
                var archivesno = dSet.Tables["SUVERL"].Rows[0]["archives_no"].ToString();
                //来源
                var source = dSet.Tables["SUVERL"].Rows[0]["Source"].ToString();

                // Optional fields such as remark, custom_acc_no and archives_no pass through as
                // read and may be empty, but a missing column still throws. consume_time and
                // create_time fall back to DateTime.Now as a string, which DateTime.Parse reads
                // back under the same culture.
                var remark = dSet.Tables["SUVERL"].Rows[0]["remark"].ToString();
                //创建时间
                string createtime = !string.IsNullOrEmpty(dSet.Tables["SUVERL"].Rows[0]["create_time"].ToString()) ? dSet.Tables["SUVERL"].Rows[0]["create_time"].ToString() : DateTime.Now.ToString();
                //支付方式
                var paymethod = dSet.Tables["SUVERL"].Rows[0]["payment_method"].ToString();

                // The payment method read from the message is replaced, so every entry saved here
                // has payment method ZFFS-QT.
                paymethod = "ZFFS-QT";

                //获取房间号
                var roomNo = dSet.Tables["SUVERL"].Rows[0]["room_no"].ToString();
               
                // The order relation lookup goes through the object registered as UserService,
                // typed as IUOrderRelaService.
                var userServices = SpringContextHolder<IUOrderRelaService>.GetObject("UserService");
                // The first order relation for this order and hotel decides whether posting is
                // allowed. If none exists, First throws and the call returns ERR.
                var status = userServices.SearchUOrderRela(new TUOrderRela { OrderNo = orderno, Hotelcode = hotelcode }).First().InvoicState;
                // InvoicState values 3 and 0 reject the posting, with the message that checked-out
                // or settled accounts cannot be reversed by a third party.
                if (status.Equals("3") || status.Equals("0"))
                {
                    throw new Exception("走结或已结的账务不能第三方反结！");
                }

                //非空验证
                if (string.IsNullOrEmpty(hotelcode))
                    throw new Exception("酒店代码不能为空:必填！");

                if (string.IsNullOrEmpty(orderno))
                    throw new Exception("订单号不能为空:必填！");

                if (string.IsNullOrEmpty(buttype))
                    throw new Exception("业务类型不能为空:必填！");

                // The business type must equal the Code of at least one settlement definition. The
                // lookup filters by code only, not by hotel.
                var count = BusinessDataAccessFacade.BusinessFacade.HSettlementBusiness.SearchHSettlement(new THSettlement { Code = buttype }).Count();
                if (count == 0)
                {
                    throw new Exception("该业务类型代码不存在");
                }

                if (string.IsNullOrEmpty(busdetail))
                    throw new Exception("业务详情不能为空:必填！");

                if (string.IsNullOrEmpty(source))
                    throw new Exception("来源不能为空:必填！");

                // IsThirdSource decides whether the source is authorized. The same source string
                // is later passed through GetThirdChinese before it is stored.
                if (!IsThirdSource(source))
                {
                    throw new Exception("该第三方未授权请咨询授权");
                }
                // The three business objects are fetched only after every check has passed.
                var hAccountsBusiness = SpringContextHolder<IHAccountsBusiness>.GetObject("HAccountsBusiness");
                var hShiftBusiness = SpringContextHolder<IHShiftBusiness>.GetObject("HShiftBusiness");
                var uOrderBusiness = SpringContextHolder<IUOrderBusiness>.GetObject("UOrderBusiness");
                // The room number read from the message is replaced by the RoomNo of the first
                // order with this order number. If no order is found, First throws.
                roomNo = uOrderBusiness.SearchUOrder(new TUOrder { OrderNo = orderno }).First().RoomNo;
                // The entry is booked on the first shift record of the hotel whose Whether is 0.
                // With no such shift, First throws and the call returns ERR.
                var classno = hShiftBusiness.SearchHShift(new THShift { Whether = 0, Hotelcode = hotelcode }, null).First().No;
                // float.Parse and DateTime.Parse run while the object is built, so a malformed
                // money or time value throws before SaveHAccounts is called.
                var result = hAccountsBusiness.SaveHAccounts(new THAccounts
                {
                    HotelCode = hotelcode,
                    No = orderno,
                    ClassNo = classno,
                    ConsumeTime = DateTime.Parse(consumetime),
                    BusinessType = buttype,
                    BusinessDetail = busdetail,
                    Money = float.Parse(money),
                    CustomAccNo = cusaccno,
                    AccAttr = accattr,
                    ArchivesNo = archivesno,
                    Remark = remark,
                    CreateTime = DateTime.Parse(createtime),
                    PaymentMethod = paymethod,
                    RoomNo = roomNo,
                    Source =GetThirdChinese(source)
                });

                // Only a result equal to true counts as success. Otherwise the ERR text carries
                // the string form of the result, not an exception message.
                if (result==true)
                {

                    string strMsg = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                    strMsg += "<Msg ID=\"OK\">成功</Msg>";
                    strMsg += "</Context>";
                    return strMsg;
                }
                else
                {
                    string msg = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                    msg += "<Msg ID=\"ERR\">失败:" + result + "</Msg>";
                    msg += "</Context>";
                    return msg;
                }
               
            }
            catch (Exception ex)
            {
                string msg = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                msg += "<Msg ID=\"ERR\">失败:" + ex.Message + "</Msg>";
                msg += "</Context>";
                return msg;
            }
        }

        /// <summary>
        /// 设置挂账账户
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public string SetUnitMdiAccounts(string message)
        {
            try
            {
                // The DataSet is disposed when the block ends, also when an exception leaves it.
                using (var dSet = new DataSet())
                {

                    var sr = new StringReader(message);
                    var xr = new XmlTextReader(sr);
                    xr.XmlResolver = null;
                    dSet.ReadXml(xr);
                    //酒店代码
                    var hotelCode = dSet.Tables["SUVERL"].Rows[0]["hotel_code"].ToString();
                    //客户账号
                    var customAcc = dSet.Tables["SUVERL"].Rows[0]["custom_acc"].ToString();
                    //客户类型
                    var customType = Int16.Parse(dSet.Tables["SUVERL"].Rows[0]["custom_type"].ToString());
                    //业务描述
                    var businessDetail = dSet.Tables["SUVERL"].Rows[0]["business_detail"].ToString();
                    //业务时间
                    var time = dSet.Tables["SUVERL"].Rows[0]["time"].ToString();
                    //入账金额
                    var money = dSet.Tables["SUVERL"].Rows[0]["money"].ToString();
                    //结账时间

                    var settleTime = dSet.Tables["SUVERL"].Rows[0]["settle_time"].ToString();

                    // An empty is_settle defaults to 0. An empty custom_type is not defaulted, so
                    // Int16.Parse above throws and the call returns ERR before any check runs.
                    var isSet = string.IsNullOrEmpty(dSet.Tables["SUVERL"].Rows[0]["is_settle"].ToString()) ? Int16.Parse("0") : Int16.Parse(dSet.Tables["SUVERL"].Rows[0]["is_settle"].ToString());
                    //订单号
                    var orderNo = dSet.Tables["SUVERL"].Rows[0]["order_no"].ToString();
                    //来源
                    var source = dSet.Tables["SUVERL"].Rows[0]["source"].ToString();
                    //业务类型
                    var businessType = Constants.YYXM4;

                    //非空验证
                    if (string.IsNullOrEmpty(hotelCode))
                        throw new Exception("宾馆代码不能为空:必填！");

                    if (string.IsNullOrEmpty(customAcc))
                        throw new Exception("客户账号不能为空:必填！");

                    if (customType.Equals(null))
                        throw new Exception("客户类型不能为空:必填！");

                    if (string.IsNullOrEmpty(businessDetail))
                        throw new Exception("业务描述不能为空:必填！");

                    // money is only checked for emptiness here. float.Parse below throws on a
                    // non-numeric value, which also ends in ERR.
                    if (string.IsNullOrEmpty(money))
                        throw new Exception("金额不能为空:必填！");

                    if (string.IsNullOrEmpty(source))
                        throw new Exception("来源不能为空:必填！");

                    if (!IsThirdSource(source))
                    {
                        throw new Exception("该第三方未授权请咨询授权");
                    }
                    // A customType of 1 switches the business type from YYXM4 to YYXM3; any other
                    // value keeps YYXM4.
                    if (customType == 1)
                    {
                        //业务类型
                        businessType = Constants.YYXM3;
                    }

                    var hotelService = SpringContextHolder<Hotel.IHAccounts>.GetObject("HotelService");
                    var hShiftBusiness = SpringContextHolder<IHShiftBusiness>.GetObject("HShiftBusiness");
                    // As in Setaccounts, the first shift with Whether 0 for the hotel supplies the
                    // class number, and with none First throws.
                    var classno = hShiftBusiness.SearchHShift(new THShift { Whether = 0, Hotelcode = hotelCode }, null).First().No;
                    // Time and SettleTime are set to the server's current time. The time and
                    // settle_time values read from the message are not passed on.
                    var res = hotelService.SaveGuaFAccounts_third(new THUnitAccount
                    {
                        HotelCode = hotelCode,
                        CustomAcc = customAcc,
                        CustomType = customType,
                        BusinessDetail = businessDetail,
                        BusinessType = businessType,
                        Time = DateTime.Now,
                        SettleTime = DateTime.Now,
                        IsSettle = isSet,
                        OrderNo = orderNo,
                        Source = GetThirdChinese(source),
                        Money = float.Parse(money),
                        ClassNo = classno
                    });

                    string strMsg = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";
                    // Success means the save result equals Constants.SUCCESS; any other result is
                    // echoed in the ERR text.
                    if (Constants.SUCCESS.Equals(res))
                    {
                        strMsg += "<Context>";
                        strMsg += "<Msg ID=\"OK\">成功</Msg>";
                        strMsg += "</Context>";
                    }
                    else
                    {
                        strMsg += "<Context>";
                        strMsg += "<Msg ID=\"ERR\">失败:" + res + "</Msg>";
                        strMsg += "</Context>";

                    }

                    return strMsg;
                }
            }
            catch (Exception ex)
            {
                string msg = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                msg += "<Msg ID=\"ERR\">失败:" + ex.Message + "</Msg>";
                msg += "</Context>";
                return msg;
            }
        }

        /// <summary>
        /// Checks a requested checkout time for a room and pushes it as a text notification to the
        /// front desk; nothing is stored. OK means only that the push call returned without
        /// throwing.
        /// </summary>
        public string SendDesindOutRoom(string message)
        {
            try
            {
                var dSet = new DataSet();
                var sr = new StringReader(message);
                var xr = new XmlTextReader(sr);
                xr.XmlResolver = null;
                dSet.ReadXml(xr);
                //房间号
                var roomNo = dSet.Tables["SUVERL"].Rows[0]["room_no"].ToString().Trim();
                //酒店代码
                var hotelCode = dSet.Tables["SUVERL"].Rows[0]["hotel_code"].ToString().Trim();
                //预约退房时间
                var outTime = dSet.Tables["SUVERL"].Rows[0]["out_time"].ToString().Trim();
                //描述
                var descript = dSet.Tables["SUVERL"].Rows[0]["descript"].ToString().Trim();

                if (string.IsNullOrEmpty(roomNo))
                    throw new Exception("房间号必填,不能为空！");
                if (string.IsNullOrEmpty(hotelCode))
                    throw new Exception("宾馆代码,不能为空！");
                // descript is optional and may appear empty in the notification text.
                if (string.IsNullOrEmpty(outTime))
                    throw new Exception("预约退房时间必填,不能为空");
                var hs = new Hashtable();
                hs.Add("HotelCode", hotelCode);
                // The hotel name comes from the name column of the first hotel row for the code.
                // An unknown code makes First throw and yields ERR.
                string hotelName = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.QueryHHotel_qly(hs)
                    .First()["name"].ToString();
                // The parsed value is discarded: this only rejects an out_time that DateTime.Parse
                // cannot read. The original string is what appears in the notification.
                DateTime.Parse(outTime);
                //此处推送发送消息
                ChannelManager.Instance.PushNotificationMsg("酒店名称:" + hotelName + "房间号:" + roomNo + "预约退房时间:" + outTime + "描述:" + descript, MsgType.SendToFrontDesk,
                    new List<Module> { Module.FrontDesk, Module.Inform }, "TVSYSTEM", hotelCode);

                string strMsg = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                // Both the success and error envelopes of this endpoint include an empty Body
                // element.
                strMsg += "<Msg ID=\"OK\">成功</Msg><Body></Body>";
                strMsg += "</Context>";
                return strMsg;
            }
            catch (Exception ex)
            {
                string msg = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                msg += "<Msg ID=\"ERR\">失败:" + ex.Message + "</Msg><Body></Body>";
                msg += "</Context>";
                return msg;
            }
        }

        /// <summary>
        /// 获取留言信息
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public string GetLeavemessage(string message)
        {
            try
            {
                var dSet = new DataSet();
                var sr = new StringReader(message);
                var xr = new XmlTextReader(sr);
                xr.XmlResolver = null;
                dSet.ReadXml(xr);
                // Unlike the other endpoints, the order number field here is named orderno,
                // without an underscore.
                var orderno = dSet.Tables["SUVERL"].Rows[0]["orderno"].ToString();
                var hotelCode = dSet.Tables["SUVERL"].Rows[0]["hotel_code"].ToString();
                //姓名
                var name = dSet.Tables["SUVERL"].Rows[0]["name"].ToString();
                //证件号码
                var credNo= dSet.Tables["SUVERL"].Rows[0]["cred_no"].ToString();
                //房间号
                var roomNo = dSet.Tables["SUVERL"].Rows[0]["room_no"].ToString();
                // Only the hotel code is required; the order number, name, credential number and
                // room number go into the search as read, possibly empty.
                if (string.IsNullOrEmpty(hotelCode))
                    throw new Exception("宾馆代码不能为空:必填!");

                var uOrderBusiness = SpringContextHolder<UOrderBusiness>.GetObject("UOrderBusiness");
                var uOrderList = uOrderBusiness.SearchUOrder(new TUOrder { OrderNo = orderno, Hotelcode = hotelCode,RoomNo = roomNo ,Name = name,CredNo = credNo});
               
                string strMsg = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                strMsg += "<Msg ID=\"OK\">成功</Msg>";
                strMsg += "<Body>";
                if (uOrderList.Count!=0)
                {
                    // Each matching order produces one SUVERL element whose message is the order's
                    // Remark. No match leaves Body empty.
                    foreach (var uOrder in uOrderList)
                    {
                        var hAccountsBusiness = SpringContextHolder<IHAccountsBusiness>.GetObject("HAccountsBusiness");
                        var t = hAccountsBusiness.SelectHAccountsYue(new THAccounts { HotelCode = hotelCode, No = uOrder.OrderNo });
                        strMsg += "<SUVERL>";
                        strMsg += "<message>" + uOrder.Remark + "</message>";
                        strMsg += "</SUVERL>";
                    }
                }
                strMsg += "</Body>";
                strMsg += "</Context>";
                return strMsg;
            }
            catch (Exception ex)
            {
                string msg = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                // The closing Msg tag is appended separately, but the result has the same ERR form
                // as the other endpoints.
                msg += "<Msg ID=\"ERR\">失败:" + ex.Message;
                msg += "</Msg>";
                msg += "</Context>";
                return msg;
            }
        }

        /// <summary>
        /// 丽度网关发送指令
        /// </summary>
        /// <returns></returns>
        public string SendProocessByRoom(string message)
        {
            try
            {
                var dSet = new DataSet();
                var sr = new StringReader(message);
                var xr = new XmlTextReader(sr);
                xr.XmlResolver = null;
                dSet.ReadXml(xr);
                //酒店代码
                var hotelCode = dSet.Tables["SUVERL"].Rows[0]["hotel_code"].ToString().Trim();
                //房间号
                var roomNo = dSet.Tables["SUVERL"].Rows[0]["room_no"].ToString().Trim();
                //清洁状态
                string clearState = dSet.Tables["SUVERL"].Rows[0]["Clear_state"].ToString().Trim();
                //勿扰状态
                string dNDState = dSet.Tables["SUVERL"].Rows[0]["DND_state"].ToString().Trim();
                //服务状态
                string serveState = dSet.Tables["SUVERL"].Rows[0]["Serve_state"].ToString().Trim();
                //SOS状态
                string sosState = dSet.Tables["SUVERL"].Rows[0]["SOS_state"].ToString().Trim();
                //离店状态
                string checkOutState= dSet.Tables["SUVERL"].Rows[0]["CheckOut_state"].ToString().Trim();
                //洗衣状态
                string clothesState = dSet.Tables["SUVERL"].Rows[0]["Clothes_state"].ToString().Trim();

                // Room number and hotel code are required; every state field is optional.
                if (string.IsNullOrWhiteSpace(roomNo))
                    throw new Exception("房间号不能为空,必填");

                if (string.IsNullOrWhiteSpace(hotelCode))
                    throw new Exception("酒店代码不能为空,必填");
                // A blank or whitespace-only state value becomes "0"; a non-blank value passes
                // through unchecked.
                if (string.IsNullOrWhiteSpace(clearState))
                    clearState = "0";
                if (string.IsNullOrWhiteSpace(dNDState))
                    dNDState = "0";
                if (string.IsNullOrWhiteSpace(serveState))
                    serveState = "0";
                if (string.IsNullOrWhiteSpace(sosState))
                    sosState = "0";
                if (string.IsNullOrWhiteSpace(checkOutState))
                    checkOutState = "0";
                if (string.IsNullOrWhiteSpace(clothesState))
                    clothesState = "0";

                // The incoming room_no is matched against the rooms' LockParameterv, not their
                // RoomNo. The RoomNo of the first matching room goes into the notification, and no
                // match makes First throw.
                var noJx =
                    BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom
                    {
                        LockParameterv = roomNo,
                        HotelCode = hotelCode
                    }).First().RoomNo;

                // IsOpen is always true for the state objects built here.
                MessageByLidu byLidu = new MessageByLidu {
                    IsOpen = true, Clear_status = clearState, DND_status = dNDState, Serve_state = serveState,
                    SOS_state = sosState, CheckOut_state = checkOutState, Clothes_state = clothesState,RoomNo = noJx
                };
                // Passengercontrol turns the state object into the notification text, with an
                // empty string as the second argument.
                Passengercontrol passengercontrol = new Passengercontrol();
               //此处推送发送消息
                ChannelManager.Instance.PushNotificationMsg(passengercontrol.GetMessageByliduDesCript(byLidu, string.Empty), MsgType.ControlChangeState,
                    new List<Module> { Module.Passenger, Module.Inform }, "PassengerControl", hotelCode);

                // OK means only that the notification was pushed without an exception.
                string strMsg = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                strMsg += "<Msg ID=\"OK\">成功</Msg>";
                strMsg += "</Context>";
                return strMsg;
            }
            catch (Exception ex)
            {
                string msg = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                msg += "<Msg ID=\"ERR\">失败:" + ex.Message + "</Msg>";
                msg += "</Context>";
                return msg;
            }
        }
    }
}
