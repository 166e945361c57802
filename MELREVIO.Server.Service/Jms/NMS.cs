/*
 * Reads booking, member and points messages from ActiveMQ queues through Apache NMS and writes
 * them into the reservation, room-row, account and member stores. StartListen opens one connection
 * and attaches consumer_Listener to one queue per hotel code, or to a single link queue. Each
 * consumer has its own individually acknowledged session. consumer_Listener reads the message text
 * and picks a handler by the transCode property. Payloads are XML-serialized request classes,
 * JSON, or Java bean XML copied onto local models by reflection. The handlers look up their
 * services by name through SpringContextHolder, save records, may push a notification through
 * ChannelManager, and acknowledge only on the paths they treat as finished; GetPch advances a
 * per-hotel daily batch counter kept through the serial service.
 */
using Apache.NMS;
using MELREVIO.Server.Business.Hotel;
using MELREVIO.Server.Business.Hotel.Impl;
using MELREVIO.Server.Business.Room.Impl;
using MELREVIO.Server.Business.User.Impl;
using MELREVIO.Server.Common;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.NewModel.Hotel;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Service.Jms.Models;
using MELREVIO.Server.Service.MsgPush;
using MELREVIO.Server.WebService;
using log4net;
using static MsgPush.Contract.Enums;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Web.Script.Serialization;
using System.Xml;
using System.Xml.Serialization;
using Constants = MELREVIO.Server.Common.Constants;

namespace MELREVIO.Server.Service.Jms
{
    public class NMS : BaseService
    {
        /// <summary>
        /// Single shared instance. The private constructor makes GetInstance the only way to reach
        /// it, so every consumer that StartListen registers calls back into this one object and its
        /// fields.
        /// </summary>
        private static readonly NMS Instance = new NMS();
        /// <summary>
        /// Broker settings. InitConnect fills these from appSettings and builds a new factory on
        /// every call to StartListen.
        /// </summary>
        IConnectionFactory factory;
        string connectUri;
        string userName;
        string userPwd;
        private ILog log = LogManager.GetLogger(typeof(NMS));
        /// <summary>
        /// Snapshot of all hotel rows taken by InitConnect. StartListen creates one consumer for
        /// each entry with a non-blank QlyHotelCode, so a hotel added later gets no queue until
        /// StartListen runs again.
        /// </summary>
        List<THHotel> hotels;
        /// <summary>
        /// The current broker connection. StartListen closes it when it is running before opening a
        /// new one. Closing a connection also closes the sessions and consumers created on it, and
        /// none of those are kept in a field.
        /// </summary>
        IConnection connection;
        /// <summary>
        /// First link row returned by HLinkBusiness, or null when there is none. It is read only in
        /// the single-queue branch of StartListen, which uses its LinkCode as the queue name.
        /// </summary>
        THLink link;
        private NMS()
        {

        }

        public static NMS GetInstance() { return Instance; }

        /// <summary>
        /// Prepares what StartListen needs before a connection exists: the broker URI and
        /// credentials, a fresh ActiveMQ connection factory, the hotel list and the link row. Any
        /// failure, including a service that is not registered, propagates through StartListen to
        /// its caller.
        /// </summary>
        private void InitConnect()
        {
            try
            {
                string args = "";
                // Wraps the configured broker URL in the ActiveMQ failover transport syntax, so
                // the client uses the failover transport to reconnect when a link drops instead of
                // failing outright.
                connectUri = "failover:(" + ConfigurationManager.AppSettings["JmsUrl"] + args + ")";
                userName = ConfigurationManager.AppSettings["username"];
                userPwd = ConfigurationManager.AppSettings["userpassword"];
                factory = new Apache.NMS.ActiveMQ.ConnectionFactory(connectUri);
                HHotelBusiness business = SpringContextHolder<HHotelBusiness>.GetObject("HHotelBusiness");
                // A THHotel with no fields set is passed as the search criteria. The rest of the
                // class narrows the same search by filling fields such as QlyHotelCode.
                hotels = business.SearchHHotel(new THHotel());
                HLinkBusiness thLinkBus = SpringContextHolder<HLinkBusiness>.GetObject("HLinkBusiness");
                link = thLinkBus.SearchHLink(new THLink()).FirstOrDefault();
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Restarts listening from scratch. It closes a running connection, reloads settings and
        /// data through InitConnect, then opens and starts a new connection before attaching
        /// consumers. A second call replaces the old connection, which is how hotels added since
        /// the last call get consumers.
        /// </summary>
        public void StartListen()
        {
            try
            {
                // The IsStarted check skips the close on the first call, when connection is still
                // null, and for a connection that is not running.
                if (connection != null && connection.IsStarted)
                {
                    connection.Close();
                }
                InitConnect();
                connection = factory.CreateConnection(userName, userPwd);
                // Start begins delivery. Each consumer attached below receives messages as soon as
                // its listener is set.
                connection.Start();


                // The switch file lives in the DATA folder under the application base directory.
                // Its presence and content decide between per-hotel queues and one shared queue.
                string LinkPath = AppDomain.CurrentDomain.BaseDirectory + "\\DATA\\LinkHotel.xml";


                if (System.IO.File.Exists(LinkPath))
                {
                    XmlFiles linkhotel = new XmlFiles(LinkPath);

                    // A Setings value of "0" keeps one queue per hotel. Any other value routes all
                    // traffic through the single queue named by link.LinkCode.
                    if (linkhotel.GetNodeValue("//Setings") == "0")
                    {
                        foreach (THHotel hotel in hotels)
                        {
                            // Hotels without a QlyHotelCode get no consumer, because that code is
                            // used directly as the queue name. The handlers later use codes inside
                            // each payload to find the hotel again.
                            if (!string.IsNullOrWhiteSpace(hotel.QlyHotelCode))
                            {
                                // Each consumer gets its own session in IndividualAcknowledge
                                // mode. Every handler must therefore call Acknowledge on the
                                // specific message, and a message it leaves unacknowledged stays
                                // pending with the broker.
                                ISession session = connection.CreateSession(AcknowledgementMode.IndividualAcknowledge);
                                IMessageConsumer consumer = session.CreateConsumer(new Apache.NMS.ActiveMQ.Commands.ActiveMQQueue(hotel.QlyHotelCode));
                                // Setting a Listener switches the consumer to asynchronous
                                // delivery, so messages reach consumer_Listener without any
                                // receive loop.
                                consumer.Listener += new MessageListener(consumer_Listener);
                            }
                        }
                    }
                    else
                    {
                        ISession session = connection.CreateSession(AcknowledgementMode.IndividualAcknowledge);
                        // Single-queue mode: messages for all hotels arrive on this one queue. The
                        // handlers still resolve the hotel from the code carried in each payload,
                        // so their behaviour is the same as in per-hotel mode.
                        IMessageConsumer consumer = session.CreateConsumer(new Apache.NMS.ActiveMQ.Commands.ActiveMQQueue(link.LinkCode));
                        consumer.Listener += new MessageListener(consumer_Listener);


                    }

                }
                else
                {

                    // Without LinkHotel.xml the behaviour matches a Setings value of "0": one
                    // consumer per hotel queue.
                    foreach (THHotel hotel in hotels)
                    {
                        if (!string.IsNullOrWhiteSpace(hotel.QlyHotelCode))
                        {
                            ISession session = connection.CreateSession(AcknowledgementMode.IndividualAcknowledge);
                            IMessageConsumer consumer = session.CreateConsumer(new Apache.NMS.ActiveMQ.Commands.ActiveMQQueue(hotel.QlyHotelCode));
                            consumer.Listener += new MessageListener(consumer_Listener);
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Generic JSON reader using DataContractJsonSerializer over the UTF-8 bytes of the text. T
        /// needs a public parameterless constructor, because an instance is created only to obtain
        /// its runtime type. The value returned is the serializer's own result, not that instance.
        /// </summary>
        static T Deserialize<T>(string json)
        {
            T obj = Activator.CreateInstance<T>();
            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(obj.GetType());
                return (T)serializer.ReadObject(ms);
            }
        }
        private void TestFunc()
        {
            XmlSerializer xs = new XmlSerializer(typeof(BookRQ));
            XmlTextReader reader = new XmlTextReader("C:\\Users\\demo\\Desktop\\t.xml");
            reader.Close();
        }
        /// <summary>
        /// 消费者进行消费消息(同步)
        /// </summary>
        void consumer_Listener(IMessage message)
        {
            // Entry point for every consumer. The cast requires a stream message whose first
            // element is a string; any other message type throws, and the exception is logged and
            // rethrown below. transCode then decides how strMsg is read: 600001/600002 and 800001
            // carry XML-serialized request classes, the 700 and T400 codes carry JSON, and
            // anything else is treated as Java bean XML.
            try
            {
                IStreamMessage ms = (IStreamMessage)message;
                string strMsg = ms.ReadString();
                XmlDocument doc = new XmlDocument();
                // A null resolver stops LoadXml from fetching external DTDs or entities that the
                // incoming XML may reference.
                doc.XmlResolver = null;
                string actionType = (string)message.Properties["transCode"];

                log.Info("-------------------JMS--------------Message----------Start------------");
                // Any message text containing "password" is logged as a placeholder instead of its
                // content. This covers member messages, whose model includes a password field.
                log.Info(actionType + ":" + (strMsg != null && strMsg.Contains("password") ? "(含敏感信息，已省略)" : strMsg));
                log.Info("-------------------JMS--------------Message----------End------------");


                // Codes are compared as exact strings. A code that matches none of these branches,
                // including a missing transCode, goes to the bean XML branch.
                if (actionType == "600001" || actionType == "600002")//传指定信息
                {
                    AliAction(strMsg, actionType, message);
                }
                else if (actionType == "700001" || actionType == "700002" || actionType == "700003")//去哪儿
                {
                    QUNARAction(strMsg, actionType, message);
                }
                else if (actionType == "T400001" || actionType == "T400002" || actionType == "T400003")//众荟
                {
                    ZhongHuiAction(strMsg, actionType, message);
                }
                else if (actionType == "T400004")
                {
                    ZhongHuiZhifuAcction(strMsg, actionType, message);
                }
                else if (actionType == "800001")//积分兑换房间
                {
                    PointExchRoomAction(strMsg, actionType, message);
                }
                else
                {
                    // Text without a recognised code must be XML in the java.beans.XMLEncoder
                    // layout: object elements with a class attribute, and void elements named by a
                    // property attribute. Malformed text throws XmlException here.
                    doc.LoadXml(strMsg);
                    // java ArrayList类型节点
                    XmlNode javaClassType = doc.SelectSingleNode("//object[@class]");
                    // A document with no classed object element cannot be mapped to a model, so it
                    // is acknowledged and dropped rather than left pending.
                    if (javaClassType == null)
                    {
                        message.Acknowledge();
                        return;
                    }
                    // The first match in document order is the outermost bean, so its class name
                    // picks the model and handler. Nested beans are read later by the parsers.
                    string obj = javaClassType.Attributes.GetNamedItem("class").InnerText;
                    // Class names outside these four cases fall through without an
                    // acknowledgement. Each case that does match leaves acknowledgement to the
                    // handler it calls.
                    switch (obj)
                    {
                        case "com.melrevio.sysmanage.model.OrderInfo":
                            #region OrderInfo
                            // An OrderInfo bean carries one guest part and a list of room beans.
                            // ParseOrderInfo_New fills both, and NewReserve_New saves them as one
                            // reservation with many room rows.
                            _OrderGuest _orderGuest = new _OrderGuest();
                            List<OrderRoom> _orderRoomList = new List<OrderRoom>();
                            ParseOrderInfo_New(doc, _orderGuest, _orderRoomList);
                            NewReserve_New(_orderGuest, _orderRoomList, message);
                            break;
                        #endregion
                        case "com.melrevio.sysmanage.model.OrderGuest":
                            #region OrderGuest
                            _OrderGuest _orderRerseve = new _OrderGuest();
                            // AssemblyObj copies every void property in the whole document onto
                            // the model. Only names that match a property of the model take
                            // effect.
                            AssemblyObj(doc, _orderRerseve);
                            ReserveAction(_orderRerseve, message);
                            break;
                        #endregion
                        case "com.melrevio.sysmanage.model.OrderRoom":
                            #region OrderRoom
                            OrderRoom orderRoom = new OrderRoom();
                            AssemblyObj(doc, orderRoom);
                            ReserveRoomAction(orderRoom, message);
                            break;
                        #endregion
                        case "com.melrevio.sysmanage.model.Member":
                            #region Member
                            MemberModel member = new MemberModel();
                            AssemblyObj(doc, member);
                            MemberAction(member, message);
                            break;
                        #endregion
                    }
                }
            }
            catch (Exception e)
            {
                // Errors that escape a handler are logged with their stack and rethrown to the NMS
                // consumer. This happens after any acknowledgement the handler already made in its
                // own catch block.
                log.Error("JMS consumer_Listener Exception", e);
                throw;
            }
        }

        /// <summary>
        /// Records an online prepayment as an account entry for the order. Every exception inside
        /// is logged and swallowed, so the calling handler carries on and can acknowledge the
        /// message even when no entry was written.
        /// </summary>
        private void Saveaccount(_OrderGuest orderrerseve)
        {
            try
            {
                // A null or empty prepayment is taken as no prepayment, and nothing is written.
                if (!string.IsNullOrEmpty(orderrerseve.prepayment))
                {
                    var serialNoBusiness = SpringContextHolder<ISerialNoBusiness>.GetObject("SerialNoBusiness");
                    // A new DJ serial is drawn on every call, before the save, so a later failure
                    // leaves that number unused.
                    string No = serialNoBusiness.GetSerialNo("DJ");
                    var HAccountsBusiness = SpringContextHolder<IHAccountsBusiness>.GetObject("HAccountsBusiness");
                    var THHotelBusiness = SpringContextHolder<HHotelBusiness>.GetObject("HHotelBusiness");
                    var HShiftBusiness = SpringContextHolder<IHShiftBusiness>.GetObject("HShiftBusiness");
                    // The hotel is resolved from the message's QlyHotelCode with First, which
                    // throws InvalidOperationException when no hotel matches. The shift number
                    // comes from the first shift with Whether 0 for that hotel.
                    var hotelCode = THHotelBusiness.SearchHHotel(new THHotel() { QlyHotelCode = orderrerseve.hotelCode }).First().HotelCode;
                    var HClassNo = HShiftBusiness.SearchHShift(new THShift() { Whether = 0, Hotelcode = hotelCode }, null).FirstOrDefault().No;
                    // ConsumeTime passes Now through its current-culture text, which drops
                    // fractional seconds. Money is parsed with the current culture as well, so
                    // "12.5" reads as 12.5 only where the decimal separator is a dot.
                    HAccountsBusiness.SaveHAccounts(new THAccounts()    //添加交易记录
                    {
                        HotelCode = hotelCode,
                        No = orderrerseve.orderNumber,
                        ConsumeTime = DateTime.Parse(DateTime.Now.ToString()),
                        BusinessType = "YW-JS-DJ-YHK",
                        BusinessDetail = "银行卡订金",
                        Money = float.Parse(orderrerseve.prepayment),
                        SerialNo = No,
                        Num = 1,
                        ClassNo = HClassNo,
                        PaymentMethod = "ZFFS-YHK"
                    });
                }
            }
            catch (Exception e)
            {
                log.Error(e.Message, e);
            }
        }

        // 去哪儿直连
        private void QUNARAction(string strMsg, string actionType, IMessage message)
        {
            //解析json
            HHotelBusiness hotelBus = SpringContextHolder<HHotelBusiness>.GetObject("HHotelBusiness");
            // Handles the JSON booking feed for transCodes 700001 to 700003. Every service is
            // resolved by name on each message; nothing is cached between calls.
            UReserveBusiness reserveBus = SpringContextHolder<UReserveBusiness>.GetObject("UReserveBusiness");
            UReserveRoomBusiness reserveRoomBus = SpringContextHolder<UReserveRoomBusiness>.GetObject("UReserveRoomBusiness");
            RRoomBusiness rRoomBus = SpringContextHolder<RRoomBusiness>.GetObject("RRoomBusiness");
            var HAccountsBusiness = SpringContextHolder<HAccountsBusiness>.GetObject("HAccountsBusiness");

            // Both models are filled in place by CtorReserve_ReserveRoomModel_Qunar, which writes
            // into these instances instead of returning new ones.
            TUReserve resrve = new TUReserve();
            TUReserveRoom resrveRoom = new TUReserveRoom();
            var HShiftBusiness = SpringContextHolder<IHShiftBusiness>.GetObject("HShiftBusiness");
            var serialNoBusiness = SpringContextHolder<ISerialNoBusiness>.GetObject("SerialNoBusiness");

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // The payload must be a JSON object. DeserializeObject returns a dictionary for an
            // object, while the cast fails for an array or a scalar, and the exception reaches the
            // logger in consumer_Listener.
            Dictionary<string, object> dic = (Dictionary<string, object>)(serializer.DeserializeObject(strMsg));
            // An empty object carries nothing to save and is simply acknowledged.
            if (dic.Count > 0)
            {
                switch (actionType)
                {
                    // 700001 and 700003 share one create-or-replace path; nothing here treats them
                    // differently.
                    case "700001":
                    case "700003":
                        #region QUNAR新增
                        {
                            // isNew decides whether a notification is pushed. The builder resets
                            // it and clears it for some statuses, and finding a stored order below
                            // clears it again.
                            bool isNew = true;

                            string hotelNo = string.Empty;
                            if (dic.ContainsKey("hotelNo")) hotelNo = dic["hotelNo"].ToString();
                            THHotel hotel = hotelBus.SearchHHotel(new THHotel { QlyHotelCode = hotelNo }).FirstOrDefault();


                            if (hotel != null)
                            {
                                CtorReserve_ReserveRoomModel_Qunar(dic, hotel, resrve, resrveRoom, actionType, ref isNew);

                                // A resend of the same order is handled as a replacement. The
                                // stored reservation, matched by hotel, order number and
                                // third-party order number, is deleted together with all room rows
                                // of that main order before the new one is saved.
                                var reserves = reserveBus.SearchUReserve(new TUReserve { Hotelcode = hotel.HotelCode, OrderNo = resrve.OrderNo, ThirdOrderNo = resrve.ThirdOrderNo });
                                if (reserves.Count > 0)
                                {
                                    isNew = false;
                                    reserveBus.DeleteUReserve(reserves[0]);
                                    reserveRoomBus.DeleteUReserveRoom(new TUReserveRoom { Hotelcode = resrve.Hotelcode, MainOrderNo = resrve.OrderNo });
                                }
                                // If this save fails, the failure is only logged (see the else
                                // branch) and the message stays unacknowledged.
                                bool reserveSave = reserveBus.SaveUReserve(resrve);

                                if (reserveSave)
                                {
                                    bool saveReserveRoom = false;
                                    // Room state "0" comes from status 2, 7 or an unknown code,
                                    // and "5" from status 1 or 6. For these states the earlier YSQ
                                    // deposit entry of the order is removed; a new one is written
                                    // below only when the order is placed and prepaid.
                                    if (resrveRoom.State == "0" || resrveRoom.State == "5")
                                    {
                                        HAccountsBusiness.DeleteHAccounts(new THAccounts()
                                        {
                                            HotelCode = hotel.HotelCode,
                                            No = resrve.OrderNo,
                                            BusinessType = "YW-JS-DJ-YSQ"
                                        });
                                    }
                                    // The builder stored roomNum in Amount, and this loop splits
                                    // it into one row per room. For example, roomNum 3 gives three
                                    // saves with Amount 1: the first keeps the serial from the
                                    // builder, and the second and third get new YDPF serials. The
                                    // same object is changed and saved on each pass, and
                                    // saveReserveRoom keeps only the last result. A roomNum of 0
                                    // saves nothing and leaves the message unacknowledged.
                                    var amount = resrveRoom.Amount;
                                    for (int i = 1; i <= amount; i++)
                                    {
                                        resrveRoom.OrderNo = i == 1 ? resrveRoom.OrderNo : serialNoBusiness.GetSerialNo("YDPF");
                                        resrveRoom.Amount = 1;
                                        saveReserveRoom = reserveRoomBus.SaveUReserveRoom(resrveRoom);
                                    }


                                    if (saveReserveRoom)
                                    {
                                        // OrderType "1" comes from payType "0" in the builder.
                                        // Together with state "0" it writes the prepaid
                                        // CreditLimit as a YSQ deposit entry in the hotel's first
                                        // shift with Whether 0; that lookup must find a shift.
                                        if (resrve.State == "0" && resrve.OrderType == "1")
                                        {
                                            HAccountsBusiness.SaveHAccounts(new THAccounts()    //添加交易记录
                                            {
                                                HotelCode = hotel.HotelCode,
                                                No = resrve.OrderNo,
                                                ConsumeTime = resrve.CreateTime,
                                                BusinessType = "YW-JS-DJ-YSQ",
                                                BusinessDetail = "去哪儿直连预订金",
                                                Money = resrve.CreditLimit,
                                                Num = 1,
                                                ClassNo = HShiftBusiness.SearchHShift(new THShift() { Whether = 0, Hotelcode = hotel.HotelCode }, null).FirstOrDefault().No,
                                                Creater = "System",
                                                CreateTime = DateTime.Now,
                                                PaymentMethod = "ZFFS-YSQ"
                                            });
                                            // Notifications go out only on a first delivery.
                                            // Replacements, and statuses that clear isNew, are
                                            // saved without a notification.
                                            if (isNew)
                                                ChannelManager.Instance.PushNotificationMsg("去哪儿新预订，预订单号：" + resrve.ThirdOrderNo + ",预定人:" + resrve.Name, MsgType.Reserve, new List<Module>() { Module.Reserve }, "System", resrve.Hotelcode, "无动作");
                                        }
                                        else
                                        {
                                            if (isNew)
                                                ChannelManager.Instance.PushNotificationMsg("去哪儿未确认新预订，请及时确认，预订单号：" + resrve.ThirdOrderNo + ",预定人:" + resrve.Name, MsgType.Reserve, new List<Module>() { Module.Reserve }, "System", resrve.Hotelcode, "无动作");
                                        }
                                        // Acknowledged once the last room row is saved, whichever
                                        // notification branch ran.
                                        message.Acknowledge();
                                    }
                                }
                                else
                                    log.Error("---保存去哪儿预订订单失败,订单号:---" + resrve.OrderNo);
                            }
                            else
                            {
                                // A hotel code not known here is acknowledged so the message does
                                // not stay pending.
                                message.Acknowledge();
                            }
                        }
                        #endregion
                        break;
                    // 700002 changes the status of a stored order. The keys statusCode and orderNo
                    // are required, and a missing one throws KeyNotFoundException. The lookup uses
                    // the order number alone, without the hotel.
                    case "700002":
                        {
                            #region 去哪儿订单修改状态
                            string statusCode = dic["statusCode"].ToString();
                            string orderNo = dic["orderNo"].ToString();
                            string state = "";
                            var UReserves = reserveBus.SearchUReserve(new TUReserve { OrderNo = orderNo });
                            if (UReserves.Count > 0)
                            {
                                TUReserve reserve = UReserves.First();
                                // Reservation mapping: status 1 or 6 gives "4", 2 or 7 gives "0",
                                // 4 gives "5", 3 gives "1", and any other code, 8 and 9 included,
                                // gives "0". The cancel and re-book statuses also delete the YSQ
                                // deposit entry, matched by order number and business type without
                                // a hotel code.
                                switch (statusCode)
                                {
                                    case "1":
                                    case "6":
                                        state = "4";    //已下单已取消
                                        HAccountsBusiness.DeleteHAccounts(new THAccounts()    //删除交易记录
                                        {
                                            No = reserve.OrderNo,
                                            BusinessType = "YW-JS-DJ-YSQ"
                                        });
                                        break;
                                    case "2":
                                    case "7":
                                        state = "0";    //已下单
                                        HAccountsBusiness.DeleteHAccounts(new THAccounts()    //删除交易记录
                                        {
                                            No = reserve.OrderNo,
                                            BusinessType = "YW-JS-DJ-YSQ"
                                        });
                                        break;
                                    case "4":
                                        state = "5";    //已入住
                                        break;
                                    case "3":
                                        state = "1";    //已退房
                                        break;
                                    default:
                                        state = "0";    //已下单
                                        break;
                                }
                                reserve.State = state;
                                bool updateReserve = reserveBus.UpdateUReserve(reserve);
                                // A failed reservation update leaves the message unacknowledged
                                // and no room rows are touched.
                                if (updateReserve)
                                {
                                    bool success = true;
                                    var rooms = reserveRoomBus.QueryUReserveRoomJob(new TUReserveRoom { Hotelcode = reserve.Hotelcode, MainOrderNo = reserve.OrderNo });
                                    foreach (var room in rooms)
                                    {
                                        // Rooms use their own mapping. Status 1 sets the
                                        // reservation to "4" but each room to "5", and 8 or 9 give
                                        // the rooms "2" or "3" while the reservation falls back to
                                        // "0".
                                        switch (statusCode)
                                        {
                                            case "1":
                                            case "6":
                                                room.State = "5";   //已下单已取消
                                                break;
                                            case "2":
                                            case "7":
                                                room.State = "0";   //已下单
                                                break;
                                            case "4":
                                                room.State = "6";   //已入住
                                                break;
                                            case "3":
                                                room.State = "1";   //已退房
                                                break;
                                            case "9":
                                                room.State = "3";   //担保已离店
                                                break;
                                            case "8":
                                                room.State = "2";   //担保未离店
                                                break;
                                            default:
                                                room.State = "0";   //已下单
                                                break;
                                        }
                                        // The loop stops at the first room that fails to update.
                                        // Earlier rooms keep their new state, and success becomes
                                        // false.
                                        if (!reserveRoomBus.UpdateUReserveRoom(room))
                                        {
                                            success = false;
                                            break;
                                        }
                                    }

                                    // The deposit entry is written again whenever the new state is
                                    // "0" on a prepaid order, whether or not every room update
                                    // succeeded.
                                    if (reserve.State == "0" && reserve.OrderType == "1")
                                    {
                                        HAccountsBusiness.SaveHAccounts(new THAccounts()    //添加交易记录
                                        {
                                            HotelCode = reserve.Hotelcode,
                                            No = reserve.OrderNo,
                                            ConsumeTime = reserve.CreateTime,
                                            BusinessType = "YW-JS-DJ-YSQ",
                                            BusinessDetail = "去哪儿直连预订金",
                                            Money = reserve.CreditLimit,
                                            Num = 1,
                                            ClassNo = HShiftBusiness.SearchHShift(new THShift() { Whether = 0, Hotelcode = reserve.Hotelcode }, null).FirstOrDefault().No,
                                            Creater = "System",
                                            CreateTime = DateTime.Now,
                                            PaymentMethod = "ZFFS-YSQ"
                                        });

                                    }
                                    // Acknowledged only when every room update succeeded, so a
                                    // partial failure leaves the message pending.
                                    if (success)
                                    {
                                        message.Acknowledge();
                                    }
                                }
                            }
                            else
                            {
                                message.Acknowledge();
                            }
                            #endregion
                        }
                        break;
                }
            }
            else
            {
                message.Acknowledge();
            }
        }

        /// <summary>
        /// Fills the reservation and one template room row from the JSON dictionary. Every key read
        /// with dic[...] must be present, or KeyNotFoundException is thrown. Money values are
        /// rounded to two decimals. isNew starts as true and is cleared for some statuses, telling
        /// QUNARAction not to notify.
        /// </summary>
        private void CtorReserve_ReserveRoomModel_Qunar(Dictionary<string, object> dic, THHotel hotel, TUReserve reserve, TUReserveRoom reserveRoom, string actionType, ref bool isNew)
        {
            isNew = true;
            var serialNoBusiness = SpringContextHolder<ISerialNoBusiness>.GetObject("SerialNoBusiness");

            reserve.OrderNo = dic["orderNo"].ToString();    //订单号生成规则 - 待定  酒店自动生成的订单号
            reserve.ThirdOrderNo = dic["channelOrderNo"].ToString();//MJ4300113426
            reserve.InTime = Convert.ToDateTime(dic["checkInTime"]);//入住时间
            reserve.OutTime = Convert.ToDateTime(dic["checkOutTime"]);//离店时间
            // Counts calendar dates, not elapsed time. Check-in at 14:00 and check-out at 12:00
            // two days later gives 2. Same-day dates give 0, which the next line raises to 1.
            var dayCount = (reserve.OutTime.Value.Date - reserve.InTime.Value.Date).Days;
            reserve.Daynum = dayCount == 0 ? 1 : dayCount;      //预订天数,至少1天
            reserve.CreateTime = Convert.ToDateTime(dic["orderDate"]);//预订日期
            reserve.Name = dic["contactorName"].ToString();//预订人姓名
            reserve.Mobile = dic["contactTelNo"].ToString();//联系方式
            reserve.Channel = dic["channelCode"].ToString();  //渠道
            // payType "0" becomes OrderType "1", the value that the deposit logic in QUNARAction
            // tests for. Any other payType becomes "5".
            reserve.OrderType = dic["payType"].ToString() == "0" ? "1" : "5";
            reserve.OrderSource = "4";         //预订来源
            TUMemberType memberType = new TUMemberType();
            // OrderSource "4" and the order type pick a medi record for this hotel from
            // OTA.Instance. When one exists, its code and pricing standard are used. Otherwise the
            // hotel's default member type (SystemDefault "0") supplies the standard, and that
            // lookup must return a row or CheckinStandard throws.
            var medi = OTA.Instance.GetMedi(reserve.OrderSource, reserve.OrderType, hotel.HotelCode);
            if (medi != null)
            {
                reserve.MarketType = "中介";
                reserve.MediCode = medi.MediCode;
                reserve.StandardType = medi.StandardType;
                reserve.Standard = medi.Standard;
            }
            else
            {
                reserve.MarketType = "散客";
                reserve.StandardType = "1";
                UMemberTypeBusiness businesss = SpringContextHolder<UMemberTypeBusiness>.GetObject("UMemberTypeBusiness");
                memberType = businesss.SearchUMemberType(new TUMemberType() { SystemDefault = "0", HotelCode = hotel.HotelCode }, null).FirstOrDefault();
                reserve.Standard = memberType.CheckinStandard;
            }
            reserve.Hotelcode = hotel.HotelCode;
            string statusCode = dic["statusCode"].ToString();// 1已下单已取消 2已下单 3已退房 4开房 6.至店取消 7担保下单
            // Status 4 and status 3 also clear isNew. Codes 8 and 9 are not listed here, so the
            // reservation gets "0" for them, although the room mapping below handles them.
            switch (statusCode)
            {
                case "1":
                case "6":
                    reserve.State = "4";    //已下单已取消
                    break;
                case "2":
                case "7":
                    reserve.State = "0";    //已下单
                    break;
                case "4":
                    reserve.State = "5";    //已入住
                    isNew = false;
                    break;
                case "3":
                    reserve.State = "1";    //已退房
                    isNew = false;
                    break;
                default:
                    reserve.State = "0";    //已下单
                    break;
            }
            // The double conversion rounds to two decimals through text: 128.456 becomes "128.46"
            // and then 128.46. Both steps use the current culture, so they agree with each other.
            reserve.RoomCreditLimit = Convert.ToSingle(Convert.ToSingle(dic["orderPrice"]).ToString("f2"));    //预订的房间价格
            reserve.GuaranteeTpye = dic["guaranteeType"].ToString();    //担保类型
            reserve.GuaranteeAmount = Convert.ToSingle(Convert.ToSingle(dic["guaranteeAmount"]).ToString("f2"));   //担保金额
            reserve.Isgroup = 0;
            // The prepaid amount stored here is the money that QUNARAction books as a deposit
            // entry on placed, prepaid orders.
            reserve.CreditLimit = Convert.ToSingle(Convert.ToSingle(dic["prepaidAmount"]).ToString("f2"));   //预付金额

            //ctorReserveRoom
            reserveRoom.OrderNo = serialNoBusiness.GetSerialNo("YDPF"); //子订单号
            // The child order number was drawn from the YDPF serial on the line above. QUNARAction
            // keeps it for the first room row and draws new ones for any others.
            reserveRoom.MainOrderNo = reserve.OrderNo;   //总订单号
            reserveRoom.Hotelcode = hotel.HotelCode; //门店编码 ====
            JavaScriptSerializer seria = new JavaScriptSerializer();
            // priceDetail must hold JSON text as a string value, which is parsed a second time
            // into one dictionary per day. A nested JSON array would reach ToString as an object
            // array, and that text fails to parse.
            List<Dictionary<string, object>> listDic = seria.Deserialize<List<Dictionary<string, object>>>(dic["priceDetail"].ToString());
            if (listDic.Count > 0)
            {
                // The first day's price becomes the room price. Every entry in the loop must carry
                // date, price and breakfast keys, even though only the first price is checked
                // here.
                if (listDic[0].ContainsKey("price"))
                    reserveRoom.Price = Convert.ToSingle(listDic[0]["price"]);
                string remark = "去哪儿直连订单,";
                int breakfastNum = 0;
                foreach (var item in listDic)
                {
                    // The remark lists each day in order with its date and price, after the fixed
                    // prefix.
                    remark += item["date"].ToString() + "日房价：" + item["price"].ToString() + ";";
                    //早餐份数累加
                    int num = 0;
                    // Breakfast counts are summed over all days, and values that are not integers
                    // are skipped. Days with "2", "2" and "x" give 4.
                    if (int.TryParse(item["breakfast"].ToString(), out num))
                    {
                        breakfastNum += num;
                    }
                }
                reserveRoom.Remark = remark;
                reserveRoom.BreakFast = breakfastNum;
            }
            // Amount holds the room count only for now; QUNARAction splits it into single-room
            // rows.
            reserveRoom.Amount = Convert.ToInt32(dic["roomNum"]);  // 房间单位数量
            reserveRoom.RoomtypeCode = dic["roomTypeCode"].ToString(); //房间类型
            //unitAccNo
            if (medi != null)
            {
                // UnitAccNo follows the same choice as Standard above: the medi standard when a
                // medi record was found, otherwise the default member type's check-in standard.
                reserveRoom.UnitAccNo = medi.Standard;
            }
            else
            {
                reserveRoom.UnitAccNo = memberType.CheckinStandard;
            }
            reserveRoom.CreateTime = reserve.CreateTime;
            // The room mapping differs from the reservation's. Status 1 or 6 gives "5", 2 or 7
            // gives "0", 4 gives "6", 3 gives "1", 8 gives "2", 9 gives "3", and other codes give
            // "0". Codes 8 and 9 also clear isNew.
            switch (statusCode)
            {
                case "1":
                case "6":
                    reserveRoom.State = "5";    //已下单已取消
                    break;
                case "2":
                case "7":
                    reserveRoom.State = "0";    //已下单
                    break;
                case "4":
                    reserveRoom.State = "6";    //已入住
                    break;
                case "3":
                    reserveRoom.State = "1";    //已退房
                    break;
                case "8":   //担保未到客
                    reserveRoom.State = "2";
                    isNew = false;
                    break;
                case "9":
                    reserveRoom.State = "3";
                    isNew = false;
                    break;
                default:
                    reserveRoom.State = "0";    //已下单
                    break;
            }
            reserveRoom.IsHandPrice = 1;
        }

        // 从阿里过来的消息 - 传入BookRQ实体
        private void AliAction(string strMsg, string actionType, IMessage message)
        {
            #region Ali
            //解析XML数据

            HHotelBusiness hotelBus = SpringContextHolder<HHotelBusiness>.GetObject("HHotelBusiness");
            // Handles XML-serialized requests. 600001 reads a BookRQ and creates an order; 600002
            // reads a CancelRQ and cancels one.
            UReserveBusiness reserveBus = SpringContextHolder<UReserveBusiness>.GetObject("UReserveBusiness");
            UReserveRoomBusiness reserveRoomBus = SpringContextHolder<UReserveRoomBusiness>.GetObject("UReserveRoomBusiness");
            RRoomBusiness rRoomBus = SpringContextHolder<RRoomBusiness>.GetObject("RRoomBusiness");

            TUReserve resrve = new TUReserve();
            TUReserveRoom resrveRoom = new TUReserveRoom();

            switch (actionType)
            {
                case "600001":
                    #region ALI 新增
                    {
                        // XmlSerializer needs the root element and namespaces to match the BookRQ
                        // mapping. A mismatch throws InvalidOperationException, which reaches
                        // consumer_Listener.
                        XmlSerializer xs = new XmlSerializer(typeof(BookRQ));
                        StringReader reader = new StringReader(strMsg);
                        BookRQ bookRQ = (BookRQ)xs.Deserialize(reader);
                        reader.Close();
                        // HotelId is matched against QlyHotelCode, the same code used as the queue
                        // name. An unmatched hotel is acknowledged below.
                        THHotel hotel = hotelBus.SearchHHotel(new THHotel { QlyHotelCode = bookRQ.HotelId }).FirstOrDefault();
                        if (hotel != null)
                        {
                            // No stored order is looked up first; the reservation and its single
                            // room row are saved exactly as built.
                            CtorReserve_ReserveRoomModel(bookRQ, hotel, resrve, resrveRoom, actionType);
                            bool reserveSave = reserveBus.SaveUReserve(resrve);
                            if (reserveSave)
                            {
                                bool roomSave = reserveRoomBus.SaveUReserveRoom(resrveRoom);
                                // The remote orderalreadyPass call runs once the reservation is
                                // saved, whether or not the room row saved, and its result is not
                                // read.
                                MelrevioServiceClient service = new MelrevioServiceClient();
                                service.orderalreadyPass(resrve.OrderNo, "1");
                                // The notification and the acknowledgement wait for the room row.
                                // A failed room save leaves the message pending even though the
                                // remote call above has already been made.
                                if (roomSave)
                                {
                                    ChannelManager.Instance.PushNotificationMsg("阿里新预订，预订单号：" + resrve.OrderNo + ",预定人:" + resrve.Name, MsgType.Reserve, new List<Module>() { Module.Reserve }, "System", resrve.Hotelcode, "无动作");
                                    message.Acknowledge();
                                }
                            }
                            else
                                log.Error("---保存阿里信用住预订订单失败,订单号:---" + resrve.OrderNo);
                        }
                        else
                        {
                            message.Acknowledge();
                        }
                    }
                    #endregion
                    break;
                case "600002":
                    #region ALI取消预订 - 以OrderNo
                    {
                        XmlSerializer xs = new XmlSerializer(typeof(CancelRQ));
                        StringReader reader = new StringReader(strMsg);
                        CancelRQ cancelRQ = (CancelRQ)xs.Deserialize(reader);
                        reader.Close();

                        // The cancellation builds a new TUReserve that holds only the order number
                        // and state "1", and passes it to UpdateUReserve. That call's result
                        // decides whether the rooms are touched.
                        resrve.OrderNo = cancelRQ.OrderId;  //可对应酒店OrderNo
                        resrve.State = "1";     //PMS - 取消预订
                        bool canceled = reserveBus.UpdateUReserve(resrve);
                        // When UpdateUReserve returns false, the message stays pending and the
                        // rooms keep their state.
                        if (canceled)
                        {
                            // OrderSource "6" makes CancelReserveRoomWithReserve pick its first
                            // notification label. The hotel code is read back from the stored
                            // reservation, and First throws if that reservation is gone.
                            resrve.OrderSource = "6";
                            resrve.Hotelcode = reserveBus.BusinessFacade.UReserveBusiness.SearchUReserve(new TUReserve { OrderNo = resrve.OrderNo }).First().Hotelcode;
                            CancelReserveRoomWithReserve(message, reserveRoomBus, resrve);
                        }
                    }
                    #endregion
                    break;
            }
            #endregion
        }

        // Ali - 外部订单到内部订单
        private static void CtorReserve_ReserveRoomModel(BookRQ bookRQ, THHotel hotel, TUReserve reserve, TUReserveRoom reserveRoom, string actionType)
        {
            // BookRQ amounts are in hundredths. A CreditLine of 12345 becomes 123.45 here, and
            // TotalPrice, the guarantee amount and the daily prices are divided the same way.
            reserve.CreditLimit = bookRQ.CreditLine / 100f;//寄存额度 60000
            reserve.RoomCreditLimit = bookRQ.TotalPrice / 100f;//预订的房间价格
            // All BookRQ time strings go through ConvertUTCDateStr2DateTime, which shifts times
            // marked UTC by eight hours.
            reserve.LastArrivalDatetime = ConvertUTCDateStr2DateTime(bookRQ.LatestArriveTime);//预计最晚到店时间
            //  附加信息如Guarantee的，Payment Standard="" Type="1":现付
            string extentions = bookRQ.Extensions;
            // Extensions is optional JSON. Only the two guarantee keys are read, and a null value
            // stays null. An empty object leaves both guarantee fields untouched.
            if (!string.IsNullOrWhiteSpace(extentions))
            {
                JavaScriptSerializer jss = new JavaScriptSerializer();
                Dictionary<string, object> _extentions_obj = (Dictionary<string, object>)jss.DeserializeObject(extentions);
                string taobaoGuaranteeType = null;
                string taobaoGuaranteeAmount = null;
                if (_extentions_obj.Count > 0)
                {
                    if (_extentions_obj.ContainsKey("taobaoGuaranteeType"))
                        taobaoGuaranteeType = _extentions_obj["taobaoGuaranteeType"] == null ? null : _extentions_obj["taobaoGuaranteeType"].ToString();
                    if (_extentions_obj.ContainsKey("taobaoGuaranteeAmount"))
                        taobaoGuaranteeAmount = _extentions_obj["taobaoGuaranteeAmount"] == null ? null : _extentions_obj["taobaoGuaranteeAmount"].ToString();
                    reserve.GuaranteeTpye = taobaoGuaranteeType;//担保类型
                    // The guarantee amount is in hundredths too: "5000" becomes 50.
                    reserve.GuaranteeAmount = taobaoGuaranteeAmount == null ? (float?)null : Convert.ToSingle(taobaoGuaranteeAmount) / 100;   //担保金额
                }
            }

            var memberTypeBusiness = SpringContextHolder<UMemberTypeBusiness>.GetObject("UMemberTypeBusiness");
            reserve.Channel = "阿里去啊";//渠道
            reserve.MarketType = "散客";
            reserve.Hotelcode = hotel.HotelCode;
            reserve.Name = bookRQ.ContactName;   //预订人姓名
            reserve.OrderNo = bookRQ.OrderId;
            // State "0" applies only to 600001. AliAction calls this builder only for that code,
            // so the "1" branch is not reached from the shown callers.
            reserve.State = (actionType == "600001" ? "0" : "1");
            reserve.CreateTime = ConvertUTCDateStr2DateTime(bookRQ.CreateTime);
            reserve.Mobile = bookRQ.ContactTel;
            reserve.StandardType = "1";
            // The hotel's default member type (SystemDefault "0") sets the standard. It is looked
            // up again for the room row below. A hotel without one throws NullReferenceException
            // on CheckinStandard.
            TUMemberType defaultType = memberTypeBusiness.SearchUMemberType(new TUMemberType() { SystemDefault = "0", HotelCode = hotel.HotelCode }, null).FirstOrDefault();
            reserve.Standard = defaultType.CheckinStandard;
            // Holds the booking until 23:59 on the day after check-in: the check-in date plus two
            // days, minus one minute.
            reserve.KeepTime = ConvertUTCDateStr2DateTime(bookRQ.CheckIn).Date.AddDays(2).AddMinutes(-1);
            reserve.Isgroup = 0;
            reserve.InTime = ConvertUTCDateStr2DateTime(bookRQ.CheckIn);                    //入住时间
            reserve.OutTime = ConvertUTCDateStr2DateTime(bookRQ.CheckOut);
            // The night count is the number of daily price entries, not the difference between the
            // two dates.
            reserve.Daynum = bookRQ.DailyInfos.Count;
            reserve.OrderSource = "6";      //预约来源
            reserve.OrderType = bookRQ.PaymentType;   // (后付)
            reserve.ThirdOrderNo = bookRQ.TaoBaoOrderId.ToString();


            #region 构建房型订单关系表
            // The reservation and the room row share OrderId as both the child and the main order
            // number. This path always writes exactly one room row, with RoomNum kept in Amount
            // rather than split into rows.
            reserveRoom.OrderNo = bookRQ.OrderId.ToString();   //子订单号
            if (bookRQ.Rp != null)
                reserveRoom.BreakFast = bookRQ.Rp.Breakfastcount == null ? (long?)null : (long)Convert.ToDouble(bookRQ.Rp.Breakfastcount);//早餐份数
            reserveRoom.MainOrderNo = bookRQ.OrderId.ToString(); //总订单号
            reserveRoom.Hotelcode = hotel.HotelCode; //门店编码 ====
            // The room price is the first day's price, or null when there are no daily entries.
            // The remark lists every day in order: prices 19900 and 21900 become 199 for day 1 and
            // 219 for day 2.
            reserveRoom.Price = bookRQ.DailyInfos.Count > 0 ? (float?)(bookRQ.DailyInfos[0].Price / 100f) : null;  //房间价格
            if (bookRQ.DailyInfos.Count > 0)
            {
                string priceInfo = "阿里线上信用住,";
                for (int i = 0; i < bookRQ.DailyInfos.Count; i++)
                {
                    priceInfo += "第" + (i + 1) + "天" + "房价:" + bookRQ.DailyInfos[i].Price / 100f + ";";
                }
                reserveRoom.Remark = priceInfo;
            }
            reserveRoom.Amount = bookRQ.RoomNum;   // 房间单位数量
            reserveRoom.RoomtypeCode = bookRQ.RoomTypeId; //房间类型id
            var defaultMemberType = memberTypeBusiness.SearchUMemberType(new TUMemberType() { SystemDefault = "0", HotelCode = hotel.HotelCode }, null).FirstOrDefault();
            reserveRoom.UnitAccNo = defaultMemberType.CheckinStandard;
            reserveRoom.CreateTime = ConvertUTCDateStr2DateTime(bookRQ.CreateTime);
            // The room state mirrors the reservation: "0" for 600001 and "1" otherwise.
            reserveRoom.State = (actionType == "600001" ? "0" : "1");
            reserveRoom.IsHandPrice = 1;

            #endregion
        }

        /// <summary>
        /// Parses a time string with the current culture. If it contains the text UTC, that marker
        /// is removed and eight hours are added, so a value ending in 06:00:00 UTC becomes 14:00 on
        /// the same day. A string without the marker is taken as already local. A null string
        /// throws on Contains.
        /// </summary>
        private static DateTime ConvertUTCDateStr2DateTime(string dtStr)
        {
            DateTime dt = DateTime.Now;
            if (dtStr.Contains("UTC"))
            {
                dtStr = dtStr.Replace("UTC", "");
                dt = Convert.ToDateTime(dtStr).AddHours(8);//这是UTC时间，要加8个小时才是中国标准时间
            }
            else
            {
                dt = Convert.ToDateTime(dtStr);
            }
            return dt;
        }

        // 解析XML消息体
        private void ParseOrderInfo(XmlDocument doc, _OrderGuest _orderGuest, OrderRoom _orderRoom)
        {
            try
            {
                // Single-room variant of ParseOrderInfo_New. It reads the void children of the
                // orderGuest bean and of one orderRoom bean, so rooms held in an orderRooms list
                // are not matched by these paths.
                XmlNodeList guestNodes = doc.SelectNodes("//void[@property='orderGuest']/object/void");
                XmlNodeListToObj(_orderGuest, guestNodes);
                XmlNodeList roomNodes = doc.SelectNodes("//void[@property='orderRoom']/object/void");
                XmlNodeListToObj(_orderRoom, roomNodes);
            }
            catch (Exception)
            {
                throw;
            }
        }

        //2015-9-18 新增orderGuest订单
        private void NewReserve(_OrderGuest _orderGuest, OrderRoom _orderRoom, IMessage message)
        {
            // Single-room save path. It builds the reservation and one room row and saves both,
            // then notifies and acknowledges only when both saves succeed. A failed save leaves
            // the message pending, and exceptions propagate unchanged.
            try
            {
                string actionType = (string)(message.Properties["transCode"]);
                HHotelBusiness hotelBus = SpringContextHolder<HHotelBusiness>.GetObject("HHotelBusiness");
                UReserveBusiness reserveBus = SpringContextHolder<UReserveBusiness>.GetObject("UReserveBusiness");
                UReserveRoomBusiness reserveRoomBus = SpringContextHolder<UReserveRoomBusiness>.GetObject("UReserveRoomBusiness");
                THHotel hotel = hotelBus.SearchHHotel(new THHotel { QlyHotelCode = _orderGuest.hotelCode }).FirstOrDefault();
                if (hotel != null)
                {
                    // BuildReserveModel is given the room bean, so the stay dates and night count
                    // come from it. Its KeepTime, however, is based on the order time.
                    TUReserve reserve = BuildReserveModel(_orderGuest, _orderRoom, hotel.HotelCode);
                    TUReserveRoom reserveRoom = BuildReserveRoomModel(_orderRoom, hotel.HotelCode);
                    bool reserveSave = reserveBus.SaveUReserve(reserve);
                    if (reserveSave)
                    {
                        bool roomSave = reserveRoomBus.SaveUReserveRoom(reserveRoom);
                        if (roomSave)
                        {
                            ChannelManager.Instance.PushNotificationMsg("微订房新预订，预订单号：" + reserve.OrderNo + ",预定人:" + reserve.Name, MsgType.Reserve, new List<Module>() { Module.Reserve }, "System", reserve.Hotelcode, "无动作");
                            message.Acknowledge();
                        }
                    }

                }
                else
                {
                    message.Acknowledge();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        //2015-9-18 新增会员
        private void MemberAction(MemberModel mm, IMessage message)
        {
            // Applies member messages by transCode: 300002 updates a stored guest and member, and
            // 300003 inserts both. Any exception acknowledges the message before rethrowing, so a
            // failing member message is not kept pending.
            try
            {
                HHotelBusiness hotelBus = SpringContextHolder<HHotelBusiness>.GetObject("HHotelBusiness");
                THHotel hotel = hotelBus.SearchHHotel(new THHotel { QlyHotelCode = mm.hotelCode }).FirstOrDefault();
                if (hotel != null)
                {
                    UMemberBusiness memberBus = SpringContextHolder<UMemberBusiness>.GetObject("UMemberBusiness");
                    UGuestBusiness guestBus = SpringContextHolder<UGuestBusiness>.GetObject("UGuestBusiness");

                    var serialNoBusiness = SpringContextHolder<ISerialNoBusiness>.GetObject("SerialNoBusiness");


                    string actionType = (string)(message.Properties["transCode"]);
                    switch (actionType)
                    {
                        // 300001 has no handling and is not acknowledged.
                        case "300001":
                            #region 修改会员密码
                            break;
                        #endregion
                        case "300002":
                            #region 编辑会员信息
                            // The guest is found by mobile number across all hotels, and the
                            // member by account number within this hotel. If either is missing,
                            // the next lines throw NullReferenceException, and the catch
                            // acknowledges the message.
                            TUGuest queryUguest = guestBus.SearchUGuest(new TUGuest { Mobile = mm.memberTelPhone }).FirstOrDefault();
                            // New models are built from the message and given the stored ids and
                            // archive number. UpdateUGuest and UpdateUMember therefore receive the
                            // message values keyed to the existing rows.
                            TUGuest guest = BuildGuestModel(mm, hotel.HotelCode);
                            guest.ArchivesNo = queryUguest.ArchivesNo;
                            guest.Id = queryUguest.Id;

                            TUMember queryUMember = memberBus.SearchUMember(new TUMember { AccNo = mm.memberCode, HotelCode = hotel.HotelCode }).FirstOrDefault();
                            TUMember member = BuildMemberModel(mm, hotel.HotelCode);
                            // The member takes the guest's archive number, which keeps the two
                            // rows linked through ArchivesNo.
                            member.ArchivesNo = queryUguest.ArchivesNo;
                            member.Id = queryUMember.Id;

                            // The guest update runs first. If the member update then fails, the
                            // guest change stays and the message is left pending.
                            bool b = guestBus.UpdateUGuest(guest);
                            if (!b) break;
                            bool r = memberBus.UpdateUMember(member);
                            if (!r) break;
                            message.Acknowledge();
                            #endregion
                            break;
                        case "300003":
                            #region 新增会员信息 两个表都insert 没有update操作
                            // One new archive number from the UGUEST serial links the inserted
                            // guest row and member row.
                            string ArchivesNo = serialNoBusiness.GetSerialNo(Constants.UGUEST);
                            TUGuest uGuset = BuildGuestModel(mm, hotel.HotelCode);
                            uGuset.ArchivesNo = ArchivesNo;
                            TUMember uMember = BuildMemberModel(mm, hotel.HotelCode);
                            uMember.ArchivesNo = ArchivesNo;
                            long r2 = guestBus.SaveUGuest(uGuset);
                            // A save result of -1 or lower counts as failure and leaves the
                            // message pending. A guest saved before a failing member insert stays.
                            if (r2 <= -1) break;
                            long r3 = memberBus.SaveUMember(uMember);
                            if (r3 <= -1) break;
                            message.Acknowledge();
                            break;
                        #endregion
                    }
                }
                else
                {
                    message.Acknowledge();
                }
            }
            catch (Exception)
            {
                message.Acknowledge();
                throw;
            }
        }

        /// <summary>
        /// Maps member message fields onto a guest row. A missing ID number is stored as "0", and
        /// sex is always 1.
        /// </summary>
        private TUGuest BuildGuestModel(MemberModel mm, string hotelCode)
        {
            TUGuest meberGuest = new TUGuest()
            {
                Name = mm.name,
                Spell = mm.namePinyin,
                CertNo = string.IsNullOrEmpty(mm.idNumber) ? "0" : mm.idNumber,
                Mobile = mm.memberTelPhone,
                Weixin = mm.microLetterNo,
                CreateTime = mm.createTime,
                Sex = 1
            };
            return meberGuest;
        }

        /// <summary>
        /// Copies the exchange message into a log row field by field. The caller sets the hotel
        /// name and code from the matched hotel.
        /// </summary>
        private THEventPointExchRoomLog BuildPointLogModel(PointExchRoom exchRoom, string hotelCode)
        {
            THEventPointExchRoomLog exchRoomLog = new THEventPointExchRoomLog()
            {
                EventCode = exchRoom.AactivitiesId,
                UsePoints = exchRoom.NeedAllPoint,
                RoomTypeTitle = exchRoom.RoomTypeName,
                ExchRoomNum = exchRoom.ExchangeNum,
                DayNum = exchRoom.ExchangeDay,
                Operator = exchRoom.Operator,
                RoomTypeCode = exchRoom.RroomTypeCode,
                EventName = exchRoom.ActivitiesName,
                CheckInType = exchRoom.Checkintype,
                ExchTime = exchRoom.EexchTime,
                AccNo = exchRoom.MemberCode,
                VipName = exchRoom.MemberName
            };
            return exchRoomLog;
        }

        /// <summary>
        /// Builds a member row from the message. The type is looked up by the message's type code
        /// and falls back to the default type (SystemDefault "0"), both without a hotel filter. If
        /// neither exists, reading TypeCode throws.
        /// </summary>
        private TUMember BuildMemberModel(MemberModel mm, string hotelCode)
        {
            UMemberTypeBusiness memberTypeBus = SpringContextHolder<UMemberTypeBusiness>.GetObject("UMemberTypeBusiness");
            TUMember member = new TUMember() { AccNo = mm.memberCode, CardNo = mm.cardNumber, Password = mm.password, TotalScore = mm.totalScore, TotalConsume = mm.totalConsume, TotalRecharge = mm.totalRecharge };
            var type = memberTypeBus.SearchUMemberType(new TUMemberType { TypeCode = mm.memberTypeCode }, null).FirstOrDefault();
            if (type == null)
            {
                type = memberTypeBus.SearchUMemberType(new TUMemberType { SystemDefault = "0" }, null).FirstOrDefault();
            }
            member.MemberType = type.TypeCode;
            member.MemberState = Convert.ToInt16(mm.memberStateCode);
            member.Tel = mm.memberTelPhone;
            member.Source = mm.memberSource;
            member.Weixin = mm.microLetterNo;
            member.Overage = mm.overage;
            member.Present = mm.present;
            member.InvalidDate = mm.invalidDate;
            member.GrantDate = mm.grantDate;
            member.Salesman = mm.salesman;
            member.LastModTime = mm.lasttime;
            member.RemainPoint = mm.overpluspoint;
            member.FreezeMoney = mm.freezeUp;
            member.ConsumeMoney = mm.consumeMoney;
            member.HotelCode = hotelCode;
            member.Remark = mm.remark;
            member.CreateTime = mm.createTime;
            return member;
        }

        //2015-9-18 新增预订房间信息
        private void ReserveRoomAction(OrderRoom rr, IMessage message)
        {
            // Handles single OrderRoom beans: 100001 saves a new room row and 100002 confirms one.
            // Any other transCode builds the row but does nothing with it and does not
            // acknowledge.
            try
            {
                HHotelBusiness hotelBus = SpringContextHolder<HHotelBusiness>.GetObject("HHotelBusiness");
                UReserveRoomBusiness reserveRoomBus = SpringContextHolder<UReserveRoomBusiness>.GetObject("UReserveRoomBusiness");
                THHotel hotel = hotelBus.SearchHHotel(new THHotel { QlyHotelCode = rr.hotelCode }).FirstOrDefault();
                if (hotel != null)
                {
                    TUReserveRoom reserveRoom = BuildReserveRoomModel(rr, hotel.HotelCode);
                    string actionType = (string)(message.Properties["transCode"]);
                    switch (actionType)
                    {
                        case "100001":
                            #region 微订房预订在线
                            // Acknowledged only when the save reports success; a failed insert
                            // stays pending.
                            bool saveReserveRoom = reserveRoomBus.SaveUReserveRoom(reserveRoom);
                            if (saveReserveRoom)
                            {
                                message.Acknowledge();
                            }
                            #endregion
                            break;
                        case "100002":
                            #region  微订房预订确认
                            // flag "2" marks a repeated message. Both outcomes of the lookup
                            // acknowledge without saving, so the query result does not change what
                            // happens.
                            if (rr.flag == "2")
                            {
                                //重复发消息   childnumber对应预订房间的WO   存放在味聚会的OrderNo中
                                var queryReserveRoom = reserveRoomBus.SearchUReserveRoom(new TUReserveRoom { OrderNo = rr.childNumber }).FirstOrDefault();
                                if (queryReserveRoom != null)
                                {
                                    message.Acknowledge();
                                    break;//已经微订房入住成功
                                }
                                message.Acknowledge();
                                break;
                            }
                            // Confirmation replaces a placeholder. The first row of the main order
                            // with an empty RoomCode is deleted by Id, and the incoming row, which
                            // carries roomNo as its RoomCode, is saved in its place. If every row
                            // already has a room, the message is acknowledged with nothing saved.
                            var content = reserveRoomBus.QueryUReserveRoomJob(new TUReserveRoom { MainOrderNo = reserveRoom.MainOrderNo });
                            var __reserveRoom = content.Where(cc => string.IsNullOrEmpty(cc.RoomCode)).FirstOrDefault();
                            if (__reserveRoom != null)
                            {
                                reserveRoomBus.DeleteUReserveRoom(new TUReserveRoom { Id = __reserveRoom.Id });//这里只能用ID做条件
                                bool saveReserveRoom2 = reserveRoomBus.SaveUReserveRoom(reserveRoom);
                                if (saveReserveRoom2)
                                {
                                    message.Acknowledge();
                                }
                            }
                            else
                            {
                                message.Acknowledge();
                            }
                            #endregion
                            break;
                    }
                }
                else
                {
                    message.Acknowledge();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        //2015-11-20 解析房间状态
        private TUReserveRoom BuildReserveRoomModel(OrderRoom rr, string hotelCode)
        {
            // Maps one OrderRoom onto a room row. The order numbers come straight from the
            // message, and the unit standard comes from the default member type without a hotel
            // filter. Price and room count must convert to numbers, or the conversion throws.
            try
            {
                UMemberTypeBusiness memberTypeBus = SpringContextHolder<UMemberTypeBusiness>.GetObject("UMemberTypeBusiness");
                RRoomBusiness rRoomBus = SpringContextHolder<RRoomBusiness>.GetObject("RRoomBusiness");
                var reserveRoom = new TUReserveRoom();
                reserveRoom.OrderNo = rr.childNumber;   //子订单号
                reserveRoom.MainOrderNo = rr.orderNumber;   //总订单号
                reserveRoom.Hotelcode = hotelCode; //门店编码 ====
                reserveRoom.Price = Convert.ToSingle(rr.price);  //房间价格
                reserveRoom.Amount = Convert.ToInt32(rr.roomCount);   // 房间单位数量
                reserveRoom.RoomtypeCode = rr.roomTypeCode; //房间类型

                var defaultMemberType = memberTypeBus.SearchUMemberType(new TUMemberType { SystemDefault = "0" }, null).FirstOrDefault();
                reserveRoom.UnitAccNo = defaultMemberType.CheckinStandard;
                reserveRoom.CreateTime = DateTime.Now;
                // The incoming room state is translated by ParseReserveRoomState, which has its
                // own code table.
                reserveRoom.State = ParseReserveRoomState(rr.roomState);
                reserveRoom.IsHandPrice = 1;
                reserveRoom.RoomCode = rr.roomNo;
                return reserveRoom;
            }
            catch (Exception)
            {
                throw;
            }
        }

        //2015-11-20 解析房间状态
        private string ParseReserveRoomState(string p)
        {
            // Translates the sender's room state code. "1" gives "2", "2" gives "1", and "5" stays
            // "5". Everything else gives the initial "0", including "0", "4", "8", "9", unlisted
            // codes and null.
            string state = "0";
            switch (p)
            {
                case "0":
                    state = "0";
                    break;
                case "4":
                    state = "0";
                    break;
                case "1":
                    state = "2";
                    break;
                case "2":
                    state = "1";
                    break;
                case "5":
                    state = "5";    //3已退房 4已取消 5已入住
                    break;
                case "8":
                    state = "0";
                    break;
                case "9":
                    state = "0";
                    break;
            }
            return state;
        }

        //2015-9-18 新增订单信息
        private void ReserveAction(_OrderGuest og, IMessage message)
        {
            // Updates a reservation from an OrderGuest bean. With no order number, the reservation
            // is built from the message; otherwise the stored one is loaded. A missing stored row
            // throws NullReferenceException, which the catch acknowledges before rethrowing.
            try
            {
                string actionType = (string)(message.Properties["transCode"]);
                HHotelBusiness hotelBus = SpringContextHolder<HHotelBusiness>.GetObject("HHotelBusiness");
                UReserveBusiness reserveBus = SpringContextHolder<UReserveBusiness>.GetObject("UReserveBusiness");
                UReserveRoomBusiness reserveRoomBus = SpringContextHolder<UReserveRoomBusiness>.GetObject("UReserveRoomBusiness");
                THHotel hotel = hotelBus.SearchHHotel(new THHotel { QlyHotelCode = og.hotelCode }).FirstOrDefault();
                if (hotel != null)
                {
                    TUReserve reserve = new TUReserve();
                    if (string.IsNullOrEmpty(og.orderNumber))
                    {
                        reserve = BuildReserveModel(og, null, hotel.HotelCode);
                    }
                    else
                    {
                        reserve = reserveBus.SearchUReserve(new TUReserve { OrderNo = og.orderNumber }).FirstOrDefault();
                    }
                    // The stored row is reloaded by order number, and First throws if none exists.
                    // For 100003 and 100004 it becomes the working model, so only the fields
                    // changed here differ from what is stored.
                    var oldReserve = reserveBus.SearchUReserve(new TUReserve { OrderNo = reserve.OrderNo }).First();
                    // 100004 cancels. State "1" makes CancelReserveRoomWithReserve cancel every
                    // room row of the order as well.
                    if (actionType.Equals("100004"))
                    {
                        oldReserve.State = "1";
                        reserve = oldReserve;
                    }
                    // 100003 confirms. The state becomes "0" and the prepayment entry is written
                    // through Saveaccount. CancelReserveRoomWithReserve then only acknowledges,
                    // because the state is not "1".
                    if (actionType.Equals("100003"))
                    {
                        oldReserve.MenberNo = reserve.MenberNo;
                        oldReserve.State = "0";
                        og.orderTime = oldReserve.CreateTime.ToString();
                        Saveaccount(og);
                        reserve = oldReserve;
                    }
                    // For any other transCode, the model is saved as built or loaded. A false
                    // result leaves the message pending.
                    bool saveReserve = reserveBus.UpdateUReserve_wd(reserve);
                    if (saveReserve)
                    {
                        CancelReserveRoomWithReserve(message, reserveRoomBus, reserve);
                    }
                }
                else
                {
                    message.Acknowledge();
                }
            }
            catch (Exception)
            {
                // Failures are acknowledged before rethrowing, so they are logged by
                // consumer_Listener but not kept pending.
                message.Acknowledge();
                throw;
            }
        }

        //通过订单 取消订单文档
        private static void CancelReserveRoomWithReserve(IMessage message, UReserveRoomBusiness reserveRoomBusiness, TUReserve reserve)
        {
            // Room rows are cancelled only when the reservation state is "1". Any other state, or
            // an order with no room rows, is acknowledged at once.
            if (reserve.State == "1")
            {
                var reserveRooms = reserveRoomBusiness.SearchUReserveRoom(new TUReserveRoom { MainOrderNo = reserve.OrderNo });
                if (reserveRooms != null && reserveRooms.Count > 0)
                {
                    // allCanceled ends true only when every update succeeded, because the loop
                    // stops at the first failure. A failure leaves the earlier rooms cancelled and
                    // the message unacknowledged.
                    bool allCanceled = false;//是否所有订单均成功取消
                    foreach (var rr in reserveRooms)
                    {
                        // Rows are read through a string indexer, so the search result must carry
                        // an id column. The update model sets only Id and State.
                        bool reserveRoomCanceled = reserveRoomBusiness.UpdateUReserveRoom(new TUReserveRoom
                        {
                            Id = Convert.ToInt64(rr["id"]),
                            State = "1"
                        });
                        if (reserveRoomCanceled)
                        {
                            allCanceled = true; //全部取消
                        }
                        else
                        {
                            allCanceled = false;
                            break;
                        }
                    }
                    if (allCanceled)
                    {
                        string source = "";
                        // OrderSource "6" picks the first label; every other source uses the
                        // second.
                        if (reserve.OrderSource == "6")
                            source = "阿里";
                        else
                            source = "微订房";
                        ChannelManager.Instance.PushNotificationMsg(source + "取消预订，预订单号：" + reserve.OrderNo, MsgType.Reserve, new List<Module>() { Module.Reserve }, "System", reserve.Hotelcode, "无动作");
                        message.Acknowledge();
                    }
                }
                else
                {
                    message.Acknowledge();
                }
            }
            else
            {
                message.Acknowledge();
            }
        }

        private TUReserve BuildReserveModel(_OrderGuest og, OrderRoom _orderRoom, string hotelCode)
        {
            try
            {
                // Builds a reservation from the guest bean for the single-room and update paths.
                // OrderSource takes the raw channel value. The member is matched by account number
                // across all hotels. The standard comes from the default member type, without a
                // hotel filter.
                UMemberTypeBusiness memberTypeBus = SpringContextHolder<UMemberTypeBusiness>.GetObject("UMemberTypeBusiness");
                UMemberBusiness memberBus = SpringContextHolder<UMemberBusiness>.GetObject("UMemberBusiness");

                var reserve = new TUReserve();
                reserve.OrderSource = og.channel;
                reserve.Channel = "微订房";
                reserve.MarketType = "散客";
                reserve.Hotelcode = hotelCode;
                reserve.CredNo = og.idNumber;
                var member = memberBus.SearchUMember(new TUMember { AccNo = og.memberCode }).FirstOrDefault();
                reserve.MenberNo = member == null ? "" : member.AccNo;
                reserve.Name = og.name;
                reserve.OrderNo = og.orderNumber;
                reserve.State = og.orderState;
                reserve.CreateTime = !string.IsNullOrWhiteSpace(og.orderTime) ? Convert.ToDateTime(og.orderTime) : (DateTime?)null;

                reserve.Mobile = og.telephone;
                reserve.StandardType = "1";
                var defaultMemberType = memberTypeBus.SearchUMemberType(new TUMemberType { SystemDefault = "0" }, null).FirstOrDefault();
                reserve.Standard = defaultMemberType.CheckinStandard;
                // KeepTime here is based on the order time, not on check-in: 23:59 on the day
                // after the order was placed, or null when there is no order time.
                reserve.KeepTime = !string.IsNullOrWhiteSpace(og.orderTime) ? Convert.ToDateTime(og.orderTime).Date.AddDays(2).AddMinutes(-1) : (DateTime?)null;
                reserve.Isgroup = 0;

                // A null orderPrice gives 0. Any other text must parse as a float in the current
                // culture.
                reserve.RoomCreditLimit = og.orderPrice == null ? 0 : float.Parse(og.orderPrice);
                // Stay dates and the night count are filled only when a room bean is given.
                // ReserveAction passes null.
                if (_orderRoom != null)
                {
                    reserve.InTime = Convert.ToDateTime(_orderRoom.indate);
                    reserve.OutTime = Convert.ToDateTime(_orderRoom.outdate);
                    reserve.Daynum = Convert.ToInt32(_orderRoom.checkinDay);
                }
                return reserve;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void AssemblyObj(XmlDocument doc, object obj)
        {
            try
            {
                // Selects every void element at any depth, so properties of nested beans are
                // applied too. When names repeat, the last one in document order wins.
                XmlNodeList guestNodes = doc.SelectNodes("descendant::void");
                XmlNodeListToObj(obj, guestNodes);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Copies XMLEncoder property values onto obj by reflection. Each node must carry a
        /// property attribute, or GetNamedItem returns null and reading it throws. Names are
        /// matched case-sensitively against public properties, and names with no match are ignored.
        /// </summary>
        private void XmlNodeListToObj(object obj, XmlNodeList nodes)
        {
            foreach (XmlNode node in nodes)
            {
                string attrName = node.Attributes.GetNamedItem("property").InnerText;//javabean 属性列表名称
                // The value is the node's combined inner text, so a price void wrapping a float
                // element with 12.5 yields "12.5".
                string value = node.InnerText;
                var guestProp = obj.GetType().GetProperty(attrName); //获取映射类的属性，执行赋值操作
                if (guestProp != null)
                {
                    // Strings are assigned as they are. Other property types go through
                    // ConvertToAppropriateType, which handles only Int64, Int32, Single and
                    // DateTime.
                    if (guestProp.PropertyType.FullName != "System.String")
                    {
                        //依映射类的属性类型转换参数类型
                        var newValue = ConvertToAppropriateType(guestProp.PropertyType, value);
                        //赋值                     
                        guestProp.SetValue(obj, newValue, null);
                    }
                    else
                    {
                        //赋值                     
                        guestProp.SetValue(obj, value, null);
                    }
                }
            }
        }

        /// <summary>
        /// Converts text for the four supported types, reading DateTime text as Java milliseconds.
        /// Any other type, nullable types included, returns a plain object, which SetValue then
        /// rejects with ArgumentException. Empty or non-numeric text throws FormatException.
        /// </summary>
        private object ConvertToAppropriateType(Type type, string fieldValue)
        {
            try
            {
                object rsObj = new object();
                switch (type.FullName)
                {
                    case "System.Int64":
                        rsObj = Convert.ToInt64(fieldValue);
                        break;
                    case "System.Int32":
                        rsObj = Convert.ToInt32(fieldValue);
                        break;
                    case "System.Single":
                        rsObj = Convert.ToSingle(fieldValue);
                        break;
                    case "System.DateTime":
                        rsObj = JavaLongDateToDateTime(Convert.ToInt64(fieldValue));
                        break;
                }
                return rsObj;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 解釋從android、ios客戶端傳來的毫秒數，在服務器端的表現形式
        /// </summary>
        /// <param name="time_JAVA_Long"></param>
        /// <returns></returns>
        private DateTime JavaLongDateToDateTime(long time_JAVA_Long)
        {
            DateTime time_DB_DATETIME1 = new DateTime(1970, 1, 1, 0, 0, 0);//一月1日，1970年的DateTime时间
            long time_DB_Long = time_DB_DATETIME1.Ticks;
            // Milliseconds are added to the Unix epoch at 10,000 ticks each, and eight hours are
            // then added. An input of 1500 gives the epoch plus 1.5 seconds plus 8 hours; 86400000
            // gives one day later at 08:00.
            long sumTime = time_DB_Long + time_JAVA_Long * 10000;
            DateTime newTime = new DateTime(sumTime).AddHours(8);//直接使用 加上8小时了

            return newTime;
        }

        #region 新订单流程 处理多个子订单方法

        private void ParseOrderInfo_New(XmlDocument doc, _OrderGuest _orderGuest, List<OrderRoom> _orderRoomList)
        {
            try
            {
                // The guest part comes from the void children of the orderGuest bean.
                XmlNodeList guestNodes = doc.SelectNodes("//void[@property='orderGuest']/object/void");
                XmlNodeListToObj(_orderGuest, guestNodes);
                // Rooms are the OrderRoom beans inside the java.util.ArrayList held by the
                // orderRooms property. Each room's child nodes are copied on their own, so every
                // room keeps its own values.
                XmlNodeList roomNodes = doc.SelectNodes("//void[@property='orderRooms']/object[@class='java.util.ArrayList']/void/object[@class='com.melrevio.sysmanage.model.OrderRoom']");
                foreach (XmlNode roomNode in roomNodes)
                {
                    var _orderRoom = new OrderRoom();
                    XmlNodeListToObj(_orderRoom, roomNode.ChildNodes);
                    _orderRoomList.Add(_orderRoom);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void NewReserve_New(_OrderGuest _orderGuest, List<OrderRoom> _orderRoomList, IMessage message)
        {
            try
            {
                // Saves a multi-room order. It builds the reservation and all room rows first,
                // saves the reservation, then saves each row.
                string actionType = (string)(message.Properties["transCode"]);
                HHotelBusiness hotelBus = SpringContextHolder<HHotelBusiness>.GetObject("HHotelBusiness");
                UReserveBusiness reserveBus = SpringContextHolder<UReserveBusiness>.GetObject("UReserveBusiness");
                UReserveRoomBusiness reserveRoomBus = SpringContextHolder<UReserveRoomBusiness>.GetObject("UReserveRoomBusiness");
                THHotel hotel = hotelBus.SearchHHotel(new THHotel { QlyHotelCode = _orderGuest.hotelCode }).FirstOrDefault();
                if (hotel != null)
                {
                    TUReserve reserve = BuildReserveModel_New(_orderGuest, _orderRoomList, hotel.HotelCode);
                    List<TUReserveRoom> reserveRooms = BuildReserveRoomModel_New(_orderGuest, _orderRoomList, hotel.HotelCode);
                    bool reserveSave = reserveBus.SaveUReserve(reserve);
                    if (reserveSave)
                    {
                        bool roomSave = false;
                        // Only the last save's result is kept, so an earlier failed row does not
                        // stop the acknowledgement. An order with no rows leaves roomSave false
                        // and the message unacknowledged.
                        foreach (var reserveRoom in reserveRooms)
                        {
                            roomSave = reserveRoomBus.SaveUReserveRoom(reserveRoom);
                        }
                        //判断是否线上支付
                        if (!string.IsNullOrEmpty(_orderGuest.prepayment))
                        {
                            // The prepayment entry is written after the rooms, whatever their
                            // result, and Saveaccount swallows its own errors.
                            Saveaccount(_orderGuest);
                        }
                        if (roomSave)
                        {
                            // Channels "1" and "7" get a notification with their own label. Other
                            // channels are acknowledged without one.
                            if (_orderGuest.channel == "1")
                            {
                                ChannelManager.Instance.PushNotificationMsg("微订房新预订，预订单号：" + reserve.OrderNo + ",预定人:" + reserve.Name, MsgType.Reserve, new List<Module>() { Module.Reserve }, "System", reserve.Hotelcode, "无动作");
                            }
                            else if (_orderGuest.channel == "7")
                            {
                                ChannelManager.Instance.PushNotificationMsg("官网新预订，预订单号：" + reserve.OrderNo + ",预定人:" + reserve.Name, MsgType.Reserve, new List<Module>() { Module.Reserve }, "System", reserve.Hotelcode, "无动作");
                            }
                            message.Acknowledge();
                        }
                    }
                }
                else
                {
                    message.Acknowledge();
                }
            }
            catch (Exception e)
            {
                log.Error(e.Message, e);
                // Errors are logged and acknowledged before rethrowing, so a failing order is not
                // kept pending; consumer_Listener logs it a second time.
                message.Acknowledge();
                throw;
            }
        }

        private TUReserve BuildReserveModel_New(_OrderGuest og, List<OrderRoom> _orderRoomList, string hotelCode)
        {
            try
            {
                // Builds the reservation for the multi-room path. Only channels "1" and "7" set
                // OrderSource and Channel, and only "7" copies orderType. Any other channel leaves
                // these fields null.
                UMemberTypeBusiness memberTypeBus = SpringContextHolder<UMemberTypeBusiness>.GetObject("UMemberTypeBusiness");
                UMemberBusiness memberBus = SpringContextHolder<UMemberBusiness>.GetObject("UMemberBusiness");

                var reserve = new TUReserve();
                if (og.channel == "1")
                {
                    reserve.OrderSource = og.channel;
                    reserve.Channel = "微订房";
                }
                else if (og.channel == "7")
                {
                    reserve.OrderSource = og.channel;
                    //官网订单字段类型改前台自踢类型
                    reserve.OrderType = og.orderType;
                    reserve.Channel = "官网";
                }
                reserve.MarketType = "散客";
                reserve.Hotelcode = hotelCode;
                reserve.CredNo = og.idNumber;
                // The member is matched by account number across all hotels. A missing member
                // leaves MenberNo empty and falls through to the hotel's default member type.
                var member = memberBus.SearchUMember(new TUMember { AccNo = og.memberCode }).FirstOrDefault();
                reserve.MenberNo = member == null ? "" : member.AccNo;
                reserve.Name = og.name;
                reserve.OrderNo = og.orderNumber;
                reserve.State = og.orderState;
                reserve.CreateTime = !string.IsNullOrWhiteSpace(og.orderTime) ? Convert.ToDateTime(og.orderTime) : (DateTime?)null;

                reserve.Mobile = og.telephone;
                reserve.StandardType = "1";
                // Each call takes one number from the hotel's daily batch counter through GetPch,
                // even if a later save fails.
                reserve.BatchNo = GetPch(hotelCode);
                TUMemberType memberType = new TUMemberType();
                if (member != null)
                {
                    memberType = memberTypeBus.SearchUMemberType(new TUMemberType() { TypeCode = member.MemberType, HotelCode = hotelCode }, null).FirstOrDefault();
                }
                // Falls back to the hotel default when the member's type is missing or has no
                // check-in standard. If the default is missing too, the next line throws.
                if (memberType == null || string.IsNullOrEmpty(memberType.CheckinStandard))
                {
                    memberType = memberTypeBus.SearchUMemberType(new TUMemberType { HotelCode = hotelCode, SystemDefault = "0" }, null).FirstOrDefault();
                }
                reserve.Standard = memberType.CheckinStandard;

                reserve.Isgroup = 0;

                // Stay dates and the night count come from the first room only. KeepTime below
                // becomes 23:59 on the check-in day itself (the date plus one day, minus one
                // minute), and stays null when there are no rooms.
                if (_orderRoomList.Count > 0)
                {
                    reserve.InTime = Convert.ToDateTime(_orderRoomList[0].indate);
                    reserve.OutTime = Convert.ToDateTime(_orderRoomList[0].outdate);
                    reserve.Daynum = Convert.ToInt32(_orderRoomList[0].checkinDay);
                }

                //12月29号根据微订房提供新方式保留时间处理
                reserve.KeepTime = reserve.InTime.HasValue ? reserve.InTime.Value.Date.AddDays(1).AddMinutes(-1) : (DateTime?)null;

                return reserve;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private List<TUReserveRoom> BuildReserveRoomModel_New(_OrderGuest og, List<OrderRoom> _orderRoomList, string hotelCode)
        {
            try
            {
                // Expands each OrderRoom into roomCount rows with Amount 1. For example, roomCount
                // "3" yields the childNumber row plus two rows with new YDPF serials, all sharing
                // the main order number. A roomCount of 0 adds nothing. The member and member-type
                // lookups repeat for every row.
                UMemberTypeBusiness memberTypeBus = SpringContextHolder<UMemberTypeBusiness>.GetObject("UMemberTypeBusiness");
                RRoomBusiness rRoomBus = SpringContextHolder<RRoomBusiness>.GetObject("RRoomBusiness");
                UMemberBusiness memberBus = SpringContextHolder<UMemberBusiness>.GetObject("UMemberBusiness");
                var serialNoBusiness = SpringContextHolder<ISerialNoBusiness>.GetObject("SerialNoBusiness");
                var reserveRooms = new List<TUReserveRoom>();

                foreach (var _orderRoom in _orderRoomList)
                {
                    for (int i = 1; i <= Convert.ToInt32(_orderRoom.roomCount); i++)
                    {
                        var reserveRoom = new TUReserveRoom();
                        reserveRoom.OrderNo = i == 1 ? _orderRoom.childNumber : serialNoBusiness.GetSerialNo("YDPF"); //子订单号
                        reserveRoom.MainOrderNo = _orderRoom.orderNumber;   //总订单号
                        reserveRoom.Hotelcode = hotelCode; //门店编码 ====
                        reserveRoom.Price = Convert.ToSingle(_orderRoom.price);  //房间价格
                        reserveRoom.Amount = 1;//修改为1
                        reserveRoom.RoomtypeCode = _orderRoom.roomTypeCode; //房间类型

                        var member = memberBus.SearchUMember(new TUMember { AccNo = og.memberCode }).FirstOrDefault();
                        TUMemberType memberType = new TUMemberType();
                        if (member != null)
                        {
                            memberType = memberTypeBus.SearchUMemberType(new TUMemberType() { TypeCode = member.MemberType, HotelCode = hotelCode }, null).FirstOrDefault();
                        }
                        if (memberType == null || string.IsNullOrEmpty(memberType.CheckinStandard))
                        {
                            memberType = memberTypeBus.SearchUMemberType(new TUMemberType { SystemDefault = "0", HotelCode = hotelCode }, null).FirstOrDefault();
                        }
                        reserveRoom.UnitAccNo = memberType.CheckinStandard;
                        reserveRoom.CreateTime = DateTime.Now;
                        // The room state comes from ParseReserveRoomState, so only "1", "2" and
                        // "5" differ from "0".
                        reserveRoom.State = ParseReserveRoomState(_orderRoom.roomState);
                        reserveRoom.IsHandPrice = 1;
                        reserveRoom.RoomCode = _orderRoom.roomNo;
                        reserveRooms.Add(reserveRoom);
                    }
                }
                return reserveRooms;
            }
            catch (Exception e)
            {
                log.Error(e.Message, e);
                throw;
            }
        }
        #endregion




        /// <summary>
        /// 修改积分兑换房间状态。
        /// </summary>
        /// <param name="strMsg"></param>
        /// <param name="actionType"></param>
        /// <param name="message"></param>
        public void PointExchRoomAction(string strMsg, string actionType, IMessage message)
        {
            try
            {
                // Records a points-for-room exchange for transCode 800001. It deserializes a
                // PointExchRoom, saves the log row, then subtracts the used points from the
                // member's remaining points and adds them to the member's total exchanged.
                HHotelBusiness hotelBus = SpringContextHolder<HHotelBusiness>.GetObject("HHotelBusiness");
                UReserveRoomBusiness reserveRoomBus = SpringContextHolder<UReserveRoomBusiness>.GetObject("UReserveRoomBusiness");
                UReserveBusiness reserveBusiness = SpringContextHolder<UReserveBusiness>.GetObject("UReserveBusiness");
                UMemberBusiness uMemberBusiness = SpringContextHolder<UMemberBusiness>.GetObject("UMemberBusiness");
                UGuestBusiness uGuestBus = SpringContextHolder<UGuestBusiness>.GetObject("UGuestBusiness");
                XmlSerializer xs = new XmlSerializer(typeof(PointExchRoom));
                StringReader reader = new StringReader(strMsg);
                PointExchRoom exchRoom = (PointExchRoom)xs.Deserialize(reader);

                THHotel hotel = hotelBus.SearchHHotel(new THHotel { QlyHotelCode = exchRoom.HotelCode }).FirstOrDefault();
                if (hotel != null)
                {
                    HEventPointExchRoomLogBusiness eventPointExchRoomLogBus = SpringContextHolder<HEventPointExchRoomLogBusiness>.GetObject("HEventPointExchRoomLogBusiness");
                    THEventPointExchRoomLog exchRoomLog = BuildPointLogModel(exchRoom, hotel.HotelCode);
                    exchRoomLog.HotelName = hotel.Name;
                    exchRoomLog.HotelCode = hotel.HotelCode;
                    bool eventLog = eventPointExchRoomLogBus.SaveTHEventPointExchRoomLog(exchRoomLog);
                    // A failed log save leaves the message pending, and no points are moved.
                    if (eventLog)
                    {
                        TUMember member = new TUMember();
                        // The member is found by account number within the hotel. A missing member
                        // throws on the next lines, and like any exception here it is acknowledged
                        // before rethrowing.
                        member = uMemberBusiness.SearchUMember(new TUMember() { AccNo = exchRoomLog.AccNo, HotelCode = hotel.HotelCode }).FirstOrDefault();
                        TUGuest guest = new TUGuest();
                        guest = uGuestBus.SearchUGuest(new TUGuest() { ArchivesNo = member.ArchivesNo }).FirstOrDefault();
                        member.RemainPoint = member.RemainPoint - exchRoomLog.UsePoints;
                        member.TotalExchange = member.TotalExchange + exchRoomLog.UsePoints;
                        // The result of the member update is not read; the message is acknowledged
                        // either way.
                        uMemberBusiness.UpdateUMember(member);
                        message.Acknowledge();
                    }
                }
                else
                {
                    message.Acknowledge();
                }
            }
            catch (Exception)
            {
                message.Acknowledge();
                throw;
            }
        }

        // 从众荟过来的消息 - 传入Zhszbookrq实体

        public void ZhongHuiZhifuAcction(string strMsg, string actionType, IMessage message)
        {
            #region ZhongHui

            // Handles T400004. The JSON object is wrapped in brackets so that JesonHandle reads it
            // as a one-element list. The hotel is required, because First throws otherwise, and
            // the work goes to ZhonghuiNewReserveModeByUpdate. There is no try block here, so
            // exceptions reach consumer_Listener.
            HHotelBusiness hotelBus = SpringContextHolder<HHotelBusiness>.GetObject("HHotelBusiness");
            UReserveBusiness reserveBus = SpringContextHolder<UReserveBusiness>.GetObject("UReserveBusiness");
            UReserveRoomBusiness reserveRoomBus = SpringContextHolder<UReserveRoomBusiness>.GetObject("UReserveRoomBusiness");

            TUReserve resrve = new TUReserve();
            List<THAccounts> lt_Accounts = new List<THAccounts>();

            Zhszbookrq zhbookRq = null;
            List<Zhszbookrq> lt_zhbookRq = new List<Zhszbookrq>();
            lt_zhbookRq = JesonHandle.JSONStringToList<Zhszbookrq>("[" + strMsg + "]");
            zhbookRq = lt_zhbookRq.First();
            THHotel hotelgz = hotelBus.SearchHHotel(new THHotel { QlyHotelCode = zhbookRq.hotelCode }).First();
            string hotelCode = hotelgz.HotelCode;
            // A matched hotel with an empty HotelCode is acknowledged and dropped.
            if (!string.IsNullOrEmpty(hotelCode))
            {
                ZhonghuiNewReserveModeByUpdate(zhbookRq, resrve, message, hotelCode);

            }
            else
            {
                message.Acknowledge();
            }
            #endregion
        }
        public void ZhongHuiAction(string strMsg, string actionType, IMessage message)
        {
            #region ZhongHui
            try
            {
                // Handles T400001 to T400003 from the same JSON feed. Exceptions are logged
                // without the stack and swallowed with no acknowledgement, so a failing message
                // stays pending and consumer_Listener sees no error.
                HHotelBusiness hotelBus = SpringContextHolder<HHotelBusiness>.GetObject("HHotelBusiness");
                UReserveBusiness reserveBus = SpringContextHolder<UReserveBusiness>.GetObject("UReserveBusiness");
                UReserveRoomBusiness reserveRoomBus = SpringContextHolder<UReserveRoomBusiness>.GetObject("UReserveRoomBusiness");

                TUReserve resrve = new TUReserve();
                List<TUReserveRoom> resrveRooms = new List<TUReserveRoom>();

                ZhBookrq zhbookRq = null;
                List<ZhBookrq> lt_zhbookRq = new List<ZhBookrq>();
                lt_zhbookRq = JesonHandle.JSONStringToList<ZhBookrq>("[" + strMsg + "]");
                zhbookRq = lt_zhbookRq.First();
                THHotel hotelgz = hotelBus.SearchHHotel(new THHotel { QlyHotelCode = zhbookRq.hotelCode }).First();
                string hotelCode = hotelgz.HotelCode;
                // The first message for a hotel fills its empty Zhhotelcode from zhHotelCode.
                // Later values do not overwrite it.
                if (string.IsNullOrEmpty(hotelgz.Zhhotelcode))
                {
                    hotelgz.Zhhotelcode = zhbookRq.zhHotelCode;
                    hotelBus.UpdateHHotel(hotelgz);
                }
                // T400001 and T400002 both rebuild the full order and replace any stored copy.
                // T400003 changes status only and has no empty-hotel-code check.
                switch (actionType)
                {
                    case "T400001"://众荟下单
                        if (!string.IsNullOrEmpty(hotelCode))
                        {
                            {

                                // The builder fills resrve and resrveRooms in place before
                                // ZhonghuiNewReserve saves them.
                                ZhonghuiReserveMode(zhbookRq, resrve, resrveRooms, message, hotelCode);
                                ZhonghuiNewReserve(resrve, resrveRooms, message, hotelCode);

                            }
                        }
                        else
                        {
                            message.Acknowledge();
                        }
                        break;
                    case "T400002"://众荟取消订单标记:订单改变
                        if (string.IsNullOrEmpty(hotelCode))
                        {
                            message.Acknowledge();
                            break;
                        }
                        ZhonghuiReserveMode(zhbookRq, resrve, resrveRooms, message, hotelCode);
                        ZhonghuiNewReserve(resrve, resrveRooms, message, hotelCode);

                        break;
                    case "T400003":
                        ZhonghuiUpdateReserve(zhbookRq, message, hotelCode);
                        break;
                }
            }
            catch (Exception e)
            {
                log.Error("众荟订单下行错误:" + e.Message);
            }
            #endregion
        }


        /// <summary>
        /// Replaces a stored order with the newly built one. An existing reservation with this
        /// order number at this hotel is deleted together with its room rows and its YSQ deposit
        /// entry, and then the reservation and rooms are saved. Exceptions are logged and
        /// acknowledged.
        /// </summary>
        private void ZhonghuiNewReserve(TUReserve reserve, List<TUReserveRoom> reserveRooms, IMessage message, string hotelcode)
        {
            try
            {
                UReserveBusiness reserveBus = SpringContextHolder<UReserveBusiness>.GetObject("UReserveBusiness");
                UReserveRoomBusiness reserveRoomBus = SpringContextHolder<UReserveRoomBusiness>.GetObject("UReserveRoomBusiness");
                HAccountsBusiness HAccountsBusiness = SpringContextHolder<HAccountsBusiness>.GetObject("HAccountsBusiness");
                var HShiftBusiness = SpringContextHolder<IHShiftBusiness>.GetObject("HShiftBusiness");

                var existsReserve = reserveBus.SearchUReserve(new TUReserve { Hotelcode = hotelcode, OrderNo = reserve.OrderNo });
                if (existsReserve.Count > 0)
                {
                    reserveBus.DeleteUReserve(existsReserve[0]);
                    reserveRoomBus.DeleteUReserveRoom(new TUReserveRoom { Hotelcode = reserve.Hotelcode, MainOrderNo = reserve.OrderNo });
                    HAccountsBusiness.DeleteHAccounts(new THAccounts()    //删除交易记录
                    {
                        HotelCode = hotelcode,
                        No = reserve.OrderNo,
                        BusinessType = "YW-JS-DJ-YSQ"
                    });
                }


                bool reserveSave = reserveBus.SaveUReserve(reserve);

                // A failed reservation save is only logged, and the message stays pending.
                if (reserveSave)
                {
                    string source = string.Empty;
                    // The label for the deposit entry and the notification comes from OrderSource
                    // "2", "3" or "4". Any other source leaves it empty.
                    if (reserve.OrderSource == "2")
                    {
                        source = "携程";
                    }
                    if (reserve.OrderSource == "3")
                    {
                        source = "艺龙";
                    }
                    if (reserve.OrderSource == "4")
                    {
                        source = "去哪儿";
                    }
                    // Room save results are ignored; the reservation save alone decides the
                    // outcome.
                    foreach (var reserveRoom in reserveRooms)
                    {

                        reserveRoomBus.SaveUReserveRoom(reserveRoom);
                    }
                    // OrderType "1" comes from payType "501", which also set CreditLimit to the
                    // order's total after tax.
                    if (reserve.State == "0" && reserve.OrderType == "1")
                    {
                        THAccounts hAccounts = new THAccounts();    //添加交易记录
                        hAccounts.HotelCode = hotelcode;
                        hAccounts.No = reserve.OrderNo;
                        hAccounts.ConsumeTime = reserve.CreateTime;
                        hAccounts.BusinessType = "YW-JS-DJ-YSQ";
                        hAccounts.BusinessDetail = source + "直连预订金";
                        hAccounts.Money = reserve.CreditLimit;
                        hAccounts.Num = 1;
                        var HClassNo = HShiftBusiness.SearchHShift(new THShift() { Whether = 0, Hotelcode = hotelcode }, null).FirstOrDefault().No;
                        hAccounts.ClassNo = HClassNo;
                        hAccounts.Creater = "System";
                        hAccounts.CreateTime = DateTime.Now;
                        hAccounts.PaymentMethod = "ZFFS-YSQ";
                        HAccountsBusiness.SaveHAccounts(hAccounts);
                    }

                    // The message is acknowledged before the notification is pushed. A
                    // notification failure lands in the catch, which logs it and acknowledges a
                    // second time.
                    message.Acknowledge();
                    ChannelManager.Instance.PushNotificationMsg(source + "未确认新预订，请及时确认，预订单号：" + reserve.ThirdOrderNo + ",预定人:" + reserve.Name, MsgType.Reserve, new List<Module>() { Module.Reserve }, "System", reserve.Hotelcode, "无动作");
                }
                else
                    log.Error("---保存众荟预订订单失败,订单号:---" + reserve.OrderNo);

            }
            catch (Exception e)
            {
                log.Error(e.Message, e);
                message.Acknowledge();
            }

        }
        /// <summary>
        /// Fills the reservation and one room row per booked room from a full order message. The
        /// rows are added to the caller's list.
        /// </summary>
        private void ZhonghuiReserveMode(ZhBookrq bookrq, TUReserve reserve, List<TUReserveRoom> reserveRooms, IMessage message, string hotelcode)
        {
            var serialNoBusiness = SpringContextHolder<ISerialNoBusiness>.GetObject("SerialNoBusiness");

            reserve.OrderNo = bookrq.orderId;
            reserve.ThirdOrderNo = bookrq.zhOrderId;//MJ4300113426
            reserve.InTime = bookrq.checkIn;//入住时间
            reserve.OutTime = bookrq.checkOut;//离店时间
            reserve.Mobile = bookrq.telephone;//联系电话
            // Nights are counted in whole 24-hour periods. Check-in at 14:00 and check-out at
            // 12:00 two days later is 1 day 22 hours, so Daynum is 1. This differs from the
            // calendar-date count in the JSON dictionary builder, and there is no minimum of 1.
            TimeSpan span = bookrq.checkOut - bookrq.checkIn;
            reserve.Daynum = span.Days;      //预订天数
            reserve.CreateTime = bookrq.createTime;//预订日期

            #region 设置KeepTime
            // checkIn is a DateTime, so its text is never blank. KeepTime is therefore always
            // 23:59 on the day after check-in, after a round trip through current-culture text.
            reserve.KeepTime = string.IsNullOrWhiteSpace(bookrq.checkIn.ToString()) ? (DateTime?)null : Convert.ToDateTime(bookrq.checkIn.ToString()).Date.AddDays(2).AddMinutes(-1);
            // When that time is later than check-out, KeepTime moves to before check-out. Check-in
            // at 10:00 and check-out at 12:30 the next day give 23:59 on the next day, which is
            // past 12:30. KeepTime then becomes check-out's midnight minus 30 minutes minus one
            // minute: 23:29 on the check-in day.
            if (reserve.KeepTime > bookrq.checkOut)
            {
                if (reserve.KeepTime.HasValue)
                {
                    reserve.KeepTime = bookrq.checkOut.Date.AddMinutes(-bookrq.checkOut.Minute).AddMinutes(-1);
                }
            }
            #endregion
            if (bookrq.zhBookrqPersons != null)
            {
                // The booker's name joins the surname and given name of the first person. A null
                // list leaves Name unset, and an empty list throws.
                reserve.Name = bookrq.zhBookrqPersons[0].surname + bookrq.zhBookrqPersons[0].givenName;//预订人姓名
            }
            reserve.Hotelcode = hotelcode;
            reserve.BatchNo = GetPch(hotelcode);
            string status = bookrq.status;
            // Reservation state: Commit, Confirmed and Modify give "0", Cancel and Cancelled give
            // "1", NoShow gives "3", and anything else gives "0".
            switch (status)
            {
                case "Commit":
                case "Confirmed":
                case "Modify":
                    reserve.State = "0";    //已下单
                    break;
                case "Cancel":
                case "Cancelled":
                    reserve.State = "1";    //已下单已取消
                    break;
                case "NoShow":
                    reserve.State = "3";    //已退房
                    break;
                default:
                    reserve.State = "0";    //已下单
                    break;
            }
            // OrderSource defaults to "3" with its label, and the two channel values tested below
            // change it to "2" or "4". The label is used for Channel and in the remarks.
            string Ota = "艺龙";
            reserve.OrderSource = "3";
            if (bookrq.channel == "CTRIP")
            {
                reserve.OrderSource = "2";
                Ota = "携程";

            }
            if (bookrq.channel == "Qunar")
            {
                reserve.OrderSource = "4";
                Ota = "去哪儿";
            }
            reserve.Channel = Ota;
            // payType "16" gives OrderType "5", and "501" gives "1" with CreditLimit from
            // amountAfterTax. Any other payType leaves OrderType null, so no deposit entry is
            // written and the medi lookup receives a null type.
            if (bookrq.payType == "16")
            {
                reserve.OrderType = "5";
            }
            if (bookrq.payType == "501")
            {
                reserve.OrderType = "1";
                reserve.CreditLimit = Convert.ToSingle(bookrq.amountAfterTax);//预付金额
            }
            // Only None and GuaranteeRequired are mapped, to "0" and "5". Any other guarantee type
            // leaves the field null.
            if (bookrq.guaranteeType == "None")
            {
                reserve.GuaranteeTpye = "0";
            }
            else if (bookrq.guaranteeType == "GuaranteeRequired")
            {
                reserve.GuaranteeTpye = "5";
            }
            long? breakfastNum = 0;

            TUMemberType defaultType = new TUMemberType();
            // A medi record for this source and type supplies the market code, the standards and
            // the breakfast count. Without one, the hotel's default member type sets the standard
            // and breakfast stays 0.
            var medi = OTA.Instance.GetMedi(reserve.OrderSource, reserve.OrderType, hotelcode);
            if (medi != null)
            {
                reserve.MarketType = "中介";
                reserve.MediCode = medi.MediCode;
                reserve.StandardType = medi.StandardType;
                reserve.Standard = medi.Standard;
                breakfastNum = (long?)medi.BreakfastNum;
            }
            else
            {
                reserve.MarketType = "散客";
                reserve.StandardType = "1";
                UMemberTypeBusiness memberTypeBus = SpringContextHolder<UMemberTypeBusiness>.GetObject("UMemberTypeBusiness");
                defaultType = memberTypeBus.SearchUMemberType(new TUMemberType { SystemDefault = "0", HotelCode = hotelcode }, null).FirstOrDefault();
                reserve.Standard = defaultType.CheckinStandard;

            }
            reserve.Isgroup = 0;
            // The remark stores the order's total after tax, while each room row carries the
            // per-day amounts.
            reserve.Remark = Ota + "订单直连,当前总订单价格为:" + bookrq.amountAfterTax;

            #region ctorReserveRoom
            //保存总体信息
            for (int i = 1; i <= bookrq.roomNum; i++)
            {
                var reserveRoom = new TUReserveRoom();
                reserveRoom.OrderNo = serialNoBusiness.GetSerialNo("YDPF"); //子订单号
                // Every room row takes the first day's after-tax amount as its price, plus a
                // remark listing each day's amount. roomNum 2 gives two rows that differ only in
                // their YDPF serials.
                reserveRoom.Price = bookrq.zhOrderDetailses.Count > 0 ? (float?)Convert.ToSingle(bookrq.zhOrderDetailses[0].amountAfterTax) : null;

                if (bookrq.zhOrderDetailses.Count > 0)
                {
                    string info = Ota + "线上订单,";
                    for (int j = 0; j < bookrq.zhOrderDetailses.Count; j++)
                    {
                        info += "第" + (j + 1) + "天" + "房价:" + bookrq.zhOrderDetailses[j].amountAfterTax + ";";

                    }
                    reserveRoom.Remark = info;
                }
                reserveRoom.MainOrderNo = reserve.OrderNo;   //总订单号
                reserveRoom.Hotelcode = hotelcode; //门店编码 ====
                reserveRoom.Amount = 1;   // 房间单位数量
                reserveRoom.RoomtypeCode = bookrq.roomTypeCode; //房间类型
                reserveRoom.BreakFast = breakfastNum;//早餐份数
                if (medi != null)
                {
                    reserveRoom.UnitAccNo = medi.Standard;
                }
                else
                {
                    reserveRoom.UnitAccNo = defaultType.CheckinStandard;
                }
                reserveRoom.CreateTime = reserve.CreateTime;

                // The room mapping also covers InHouse, CheckedOut and NoShow, giving "2", "3" and
                // "4". The reservation mapping sends InHouse and CheckedOut to "0".
                switch (status)
                {
                    case "Confirmed":
                    case "Commit":
                    case "Modify":
                        reserveRoom.State = "0";    //已下单
                        break;
                    case "Cancel":
                    case "Cancelled":
                        reserveRoom.State = "1";    //已下单已取消
                        break;
                    case "InHouse":
                        reserveRoom.State = "2";    //已入住
                        break;
                    case "CheckedOut":
                        reserveRoom.State = "3";    //已退房
                        break;
                    case "NoShow":
                        reserveRoom.State = "4";    //未到店
                        break;
                    default:
                        reserveRoom.State = "0";    //已下单
                        break;
                }
                reserveRoom.IsHandPrice = 1;
                reserveRooms.Add(reserveRoom);
            }
            #endregion
        }
        /// <summary>
        /// Overload for the payment message shape. It sets a fixed OrderSource "3" and OrderType
        /// "7", the deposit, room and coupon amounts, and a single room row. It does not set the
        /// reservation state, dates or name.
        /// </summary>
        private void ZhonghuiReserveMode(Zhszbookrq bookrq, TUReserve reserve, List<TUReserveRoom> reserveRooms, IMessage message, string hotelcode)
        {
            var serialNoBusiness = SpringContextHolder<ISerialNoBusiness>.GetObject("SerialNoBusiness");

            reserve.OrderNo = bookrq.orderId;
            reserve.ThirdOrderNo = bookrq.zhOrderId;//MJ4300113426
            reserve.Hotelcode = hotelcode;
            reserve.BatchNo = GetPch(hotelcode);
            // status is the literal "0", which matches no case label below, so the room state
            // always ends as "0" through the default branch.
            string status = "0";
            reserve.OrderSource = "3";
            reserve.Channel = "携程";
            reserve.OrderType = "7";
            // The three amounts are converted with Convert.ToSingle; null converts to 0, and text
            // must parse in the current culture.
            reserve.CreditLimit = Convert.ToSingle(bookrq.depositAmount);//预付金额
            reserve.RoomCreditLimit = Convert.ToSingle(bookrq.roomAmount);//房间
            reserve.Gift_flash_limit = Convert.ToSingle(bookrq.ticketAmount);//优惠券

            long? breakfastNum = 0;
            TUMemberType defaultType = new TUMemberType();
            var medi = OTA.Instance.GetMedi(reserve.OrderSource, reserve.OrderType, hotelcode);
            if (medi != null)
            {
                reserve.MarketType = "中介";
                reserve.MediCode = medi.MediCode;
                reserve.StandardType = medi.StandardType;
                reserve.Standard = medi.Standard;
                breakfastNum = (long?)medi.BreakfastNum;
            }
            else
            {
                reserve.MarketType = "散客";
                reserve.StandardType = "1";
                UMemberTypeBusiness memberTypeBus = SpringContextHolder<UMemberTypeBusiness>.GetObject("UMemberTypeBusiness");
                defaultType = memberTypeBus.SearchUMemberType(new TUMemberType { SystemDefault = "0", HotelCode = hotelcode }, null).FirstOrDefault();
                reserve.Standard = defaultType.CheckinStandard;

            }
            reserve.Isgroup = 0;
            #region ctorReserveRoom
            //保存总体信息


            var reserveRoom = new TUReserveRoom();
            reserveRoom.OrderNo = serialNoBusiness.GetSerialNo("YDPF"); //子订单号


            reserveRoom.MainOrderNo = reserve.OrderNo;   //总订单号
            reserveRoom.Hotelcode = hotelcode; //门店编码 ====
            reserveRoom.Amount = 1;   // 房间单位数量
            reserveRoom.BreakFast = breakfastNum;//早餐份数
            if (medi != null)
            {
                reserveRoom.UnitAccNo = medi.Standard;
            }
            else
            {
                reserveRoom.UnitAccNo = defaultType.CheckinStandard;
            }
            reserveRoom.CreateTime = reserve.CreateTime;
            switch (status)
            {
                case "Confirmed":
                case "Commit":
                case "Modify":
                    reserveRoom.State = "0";    //已下单
                    break;
                case "Cancel":
                case "Cancelled":
                    reserveRoom.State = "1";    //已下单已取消
                    break;
                case "InHouse":
                    reserveRoom.State = "2";    //已入住
                    break;
                case "CheckedOut":
                    reserveRoom.State = "3";    //已退房
                    break;
                case "NoShow":
                    reserveRoom.State = "4";    //未到店
                    break;
                default:
                    reserveRoom.State = "0";    //已下单
                    break;
            }
            reserveRoom.IsHandPrice = 1;
            reserveRooms.Add(reserveRoom);
            #endregion
        }



        /// <summary>
        /// Switches a stored order to OrderType "7" and stores the deposit, room and coupon amounts
        /// from the payment message. The reserve argument is replaced by the stored row, found by
        /// hotel, order number and third-party number, and First throws if there is none.
        /// </summary>
        private void ZhonghuiNewReserveModeByUpdate(Zhszbookrq zhbookrq, TUReserve reserve, IMessage message, string hotelcode)
        {
            UReserveBusiness reserveBus = SpringContextHolder<UReserveBusiness>.GetObject("UReserveBusiness");
            HAccountsBusiness HAccountsBusiness = SpringContextHolder<HAccountsBusiness>.GetObject("HAccountsBusiness");
            reserve = reserveBus.BusinessFacade.UReserveBusiness.SearchUReserve(new TUReserve { Hotelcode = hotelcode, OrderNo = zhbookrq.orderId, ThirdOrderNo = zhbookrq.zhOrderId }).First();
            // Orders of type "1" first lose their YSQ deposit entry, and the update runs only if
            // that deletion reports success. Other types are updated directly. In both cases a
            // failed update is logged and left unacknowledged.
            if (reserve != null)
            {
                //如果是预订订单
                if (reserve.OrderType == "1")
                {
                    //先 删除交易记录
                    bool delHAccounts = HAccountsBusiness.DeleteHAccounts(new THAccounts() { No = reserve.OrderNo, HotelCode = hotelcode, BusinessType = "YW-JS-DJ-YSQ" });
                    //然后修改 结算类型信息、以及进行的修改
                    if (delHAccounts)
                    {

                        reserve.OrderType = "7";
                        reserve.CreditLimit = Convert.ToSingle(zhbookrq.depositAmount);//订金
                        reserve.RoomCreditLimit = Convert.ToSingle(zhbookrq.roomAmount);//房间
                        reserve.Gift_flash_limit = Convert.ToSingle(zhbookrq.ticketAmount);//优惠券

                        bool reserveUpdate = reserveBus.UpdateUReserve(reserve);
                        if (!reserveUpdate)
                        {
                            log.Error("闪住入住支付失败:" + reserve.OrderNo);
                        }
                        else
                        {
                            message.Acknowledge();
                        }
                    }
                }
                else
                {
                    reserve.OrderType = "7";
                    reserve.CreditLimit = Convert.ToSingle(zhbookrq.depositAmount);//订金
                    reserve.RoomCreditLimit = Convert.ToSingle(zhbookrq.roomAmount);//房间
                    reserve.Gift_flash_limit = Convert.ToSingle(zhbookrq.ticketAmount);//优惠券

                    bool reserveUpdate = reserveBus.UpdateUReserve(reserve);


                    if (!reserveUpdate)
                    {
                        log.Error("闪住入住支付失败:" + reserve.OrderNo);
                    }
                    else
                    {
                        message.Acknowledge();
                    }
                }
            }
        }
        /// <summary>
        /// Applies a status change to a stored order and its room rows. An order that is not found
        /// is acknowledged and dropped.
        /// </summary>
        private void ZhonghuiUpdateReserve(ZhBookrq bookrq, IMessage message, string hotelcode)
        {

            var hotelBus = SpringContextHolder<HHotelBusiness>.GetObject("HHotelBusiness");
            var reserveBus = SpringContextHolder<UReserveBusiness>.GetObject("UReserveBusiness");
            var reserveRoomBus = SpringContextHolder<UReserveRoomBusiness>.GetObject("UReserveRoomBusiness");
            HAccountsBusiness HAccountsBusiness = SpringContextHolder<HAccountsBusiness>.GetObject("HAccountsBusiness");
            var HShiftBusiness = SpringContextHolder<IHShiftBusiness>.GetObject("HShiftBusiness");
            var status = bookrq.status;
            var orderNo = bookrq.orderId;

            var searchReserve = reserveBus.SearchUReserve(new TUReserve { OrderNo = orderNo, Hotelcode = hotelcode });

            if (searchReserve.Count > 0)
            {
                var reserve = searchReserve.First();
                // The deposit entry is deleted by order number and business type without a hotel
                // filter. It is written again below only if the order ends placed and prepaid,
                // even when a room update failed.
                HAccountsBusiness.DeleteHAccounts(new THAccounts()    //删除交易记录
                {
                    No = reserve.OrderNo,
                    BusinessType = "YW-JS-DJ-YSQ",
                });
                // Same reservation mapping as the builder: NoShow gives "3", and InHouse and
                // CheckedOut fall to "0".
                switch (status)
                {
                    case "Commit":
                    case "Modify":
                    case "Confirmed":
                        reserve.State = "0";    //已下单
                        break;
                    case "Cancelled":
                    case "Cancel":
                        reserve.State = "1";    //已下单已取消
                        break;
                    case "NoShow":
                        reserve.State = "3";    //未到店
                        break;
                    default:
                        reserve.State = "0";    //已下单
                        break;
                }

                // Daynum is recomputed from the message dates in whole 24-hour periods, as in the
                // builder.
                TimeSpan span = bookrq.checkOut - bookrq.checkIn;
                reserve.Daynum = span.Days;      //预订天数
                bool reserveUpdate = reserveBus.UpdateUReserve(reserve);

                if (reserveUpdate)
                {
                    bool success = true;
                    var rooms = reserveRoomBus.QueryUReserveRoomJob(new TUReserveRoom { Hotelcode = reserve.Hotelcode, MainOrderNo = reserve.OrderNo });
                    //修改房间状态 以子订单为准
                    string source = string.Empty;
                    if (reserve.OrderSource == "2")
                    {
                        source = "携程";
                    }
                    if (reserve.OrderSource == "3")
                    {
                        source = "艺龙";
                    }
                    if (reserve.OrderSource == "4")
                    {
                        source = "去哪儿";
                    }
                    foreach (var room in rooms)
                    {
                        switch (status)
                        {
                            case "Commit":
                            case "Modify":
                            case "Confirmed":
                                room.State = "0";    //已下单
                                break;
                            case "Cancel":
                            case "Cancelled":
                                room.State = "1";    //已下单已取消
                                break;
                            case "InHouse":
                                room.State = "2";    //已入住
                                break;
                            case "CheckedOut":
                                room.State = "3";    //已退房
                                break;
                            case "NoShow":
                                room.State = "4";    //未到店
                                break;
                            default:
                                room.State = "0";    //已下单
                                break;
                        }

                        // The loop stops at the first room that fails; earlier rooms keep their
                        // new state.
                        if (!reserveRoomBus.UpdateUReserveRoom(room))
                        {
                            success = false;
                            break;
                        }
                    }
                    if (reserve.State == "0" && reserve.OrderType == "1")
                    {
                        THAccounts hAccounts = new THAccounts();    //添加交易记录
                        hAccounts.HotelCode = reserve.Hotelcode;
                        hAccounts.No = reserve.OrderNo;
                        hAccounts.ConsumeTime = reserve.CreateTime;
                        hAccounts.BusinessType = "YW-JS-DJ-YSQ";
                        hAccounts.BusinessDetail = source + "直连预订金";
                        hAccounts.Money = reserve.CreditLimit;
                        hAccounts.Num = 1;
                        var HClassNo = HShiftBusiness.SearchHShift(new THShift() { Whether = 0, Hotelcode = reserve.Hotelcode }, null).FirstOrDefault().No;
                        hAccounts.ClassNo = HClassNo;
                        hAccounts.Creater = "System";
                        hAccounts.CreateTime = DateTime.Now;
                        hAccounts.PaymentMethod = "ZFFS-YSQ";
                        HAccountsBusiness.SaveHAccounts(hAccounts);
                    }
                    // Acknowledged only when every room updated, so a partial failure stays
                    // pending.
                    if (success)
                    {
                        message.Acknowledge();
                    }
                }

            }
            else
            {
                message.Acknowledge();
            }
        }

        /// <summary>
        /// Returns the hotel's batch number for today and advances the stored counter. SerialFactor
        /// holds yyyyMMdd followed by a counter, and the result is its characters 6 to 10: the two
        /// day digits plus three counter digits. The serial row must exist, and the factor must
        /// have at least 11 digits, or Substring throws.
        /// </summary>
        private string GetPch(string hotelCode)
        {
            string words = string.Empty;
            ISerialNoBusiness serialNoBusiness = SpringContextHolder<ISerialNoBusiness>.GetObject("SerialNoBusiness");
            THSerial __serial = new THSerial() { SerialCode = Constants.YDPCH, Id = null, HotelCode = hotelCode };
            THSerial _serial = serialNoBusiness.SearchSerial(__serial).FirstOrDefault();
            long? bigcode = _serial.SerialFactor;
            string strcode = bigcode.ToString();
            var strLastCode = strcode.Substring(6, 5);
            var dateNow = DateTime.Now;//记录日期，记在ACTSERIAL中用来判断是否跨天
            string year_day = dateNow.ToString("yyyyMMdd");
            string year_day_orig = strcode.Substring(0, 8);
            // Same day: a stored factor ending in 042 returns the day digits followed by 042, and
            // the counter is stored as 043.
            if (year_day == year_day_orig)
            {
                words = strLastCode;
            }
            else
            {
                // New day: the factor is reset to today's digits plus 001 and saved, then 001 is
                // returned. The increment below saves again, so the stored counter becomes 002.
                _serial.SerialFactor = Convert.ToInt64(year_day + "001");
                serialNoBusiness.UpdateSerial(_serial);
                words = _serial.SerialFactor.ToString().Substring(6, 5);
            }

            // Every call advances the counter by one, whichever branch ran, so the next call on
            // the same day gets the following number.
            _serial.SerialFactor = _serial.SerialFactor + 1;
            serialNoBusiness.UpdateSerial(_serial);
            return words;
        }


    }
}
