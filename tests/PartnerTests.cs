/*
 * Tests the server's partner-facing and channel operations end to end. Each test builds a request
 * with Suverl and sends it through a WCF proxy from Channel<T>. It then checks the reply's OK or
 * ERR message and reads the resulting state back through UserConnect or HotelConnect. Several
 * tests first sign in and pass the result to SetServerCommandUser before calling the partner
 * service. The last test hooks an Inbox into the push channel manager and unhooks it afterwards.
 */
using System;
using System.Linq;
using System.ServiceModel;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Service.Hotel;
using Model.ServiceConnect;
using Model.UserService;
using Xunit;

namespace Hotel.Tests
{
    // Channel (携程/艺龙) orders as the reservation module reports them to 众荟, and the partner operations of ThirdpartyService.
    [Collection("Server")]
    public class PartnerTests
    {
        /// <summary>
        /// xUnit supplies the Server collection's shared fixture here; the body does not use it.
        /// </summary>
        public PartnerTests(ServerFixture server)
        {
        }

        private static T Channel<T>(string service)
        {
            return new ChannelFactory<T>(new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, "http://127.0.0.1:" + ServiceChannel.Port + "/" + service + "/" + typeof(T).Name).CreateChannel();
        }

        // the partner's request: one SUVERL row, every element the operation reads
        private static string Suverl(params string[] pairs)
        {
            // Each "name=value" pair is split on '=' into an element name and its text, and only
            // the first two pieces are used, so text after a second '=' is dropped. "name=" yields
            // an empty element. For example, Suverl("a=1", "b=") gives
            // <Context><SUVERL><a>1</a><b></b></SUVERL></Context>.
            return "<Context><SUVERL>" + string.Concat(pairs.Select(p => p.Split('=')).Select(kv => "<" + kv[0] + ">" + kv[1] + "</" + kv[0] + ">")) + "</SUVERL></Context>";
        }

        [Fact]
        public void ZhongHuiAuditOfAChannelOrderReachesTheServer()
        {
            // DestineOrderManagementVM: 接单 of a 携程 order sends DAIQUEREN; with no ThirdParty.Config the platform is not reached
            string orderNo = ReservationTests.SaveReserve("RM301");
            var reserve = UserConnect.SearchUReserve(new TUReserve { _order_no = orderNo }).Single();
            // The source is changed only on the copy passed to the audit call; it is never saved.
            reserve._order_source = "2";
            var rooms = UserConnect.SearchUReserveRoom(new TUReserveRoom { _main_order_no = orderNo }).Select(r => r._ReserveRoom);
            // An empty order array is enough here, because the call fails on the missing
            // configuration before reaching any orders.
            Assert.Equal("失败众荟接口地址未配置", UserConnect.ZhongHuiOrderAuditing(new TUOrder[0], reserve, rooms, "14", Orderstatus.DAIQUEREN));
        }

        [Fact]
        public void PartnerChecksAGuestInAndOutOfARoom()
        {
            // calls without a session run as the server terminal's signed-in operator (HotelService.SetServerCommandUser)
            Channel<IHotelService>("HotelService").SetServerCommandUser(Channel<MELREVIO.Server.Service.User.IUUserService>("UserService").VerifySuccess("7030", "admin", "123456"));
            var partner = Channel<IThirdpartyService>("ThirdpartyService");
            var room = RoomTests.NewRoom();
            // The fixed pairs are joined by every optional element from the space-separated list,
            // each sent empty. The credential number pads a unique suffix to 14 characters with
            // leading zeros. The leave time is tomorrow at 12:00.
            string answer = partner.CheckInRoom(Suverl(new[] { "hotel_code=H0001", "name=" + RoomTests.Unique("周"), "mobile=13800000005", "credtype=0", "credno=3101" + RoomTests.Unique("1").PadLeft(14, '0'),
                "room_no=" + room._room_no, "standard=HSTAND150117000001", "roomproject=UHYLX150114000001", "room_price=0", "out_time=" + DateTime.Today.AddDays(1).AddHours(12),
                "checkinmode=1", "marktype=KYSK", "key=Melrevio_wx", "sex=1" }.Concat("paid free_mobile breakfastcont breakfast isecredit reserveno bornin email native weixin qq nationality hoppy company address plate".Split(' ').Select(n => n + "=")).ToArray()));
            // The reply is passed as the failure message, so a rejected call shows the server's
            // answer.
            Assert.True(answer.Contains("<Msg ID=\"OK\">"), answer);

            // Single proves the check-in made exactly one order on the new room, found through the
            // room's code.
            var order = UserConnect.SearchUOrder(new TUOrder { _room_code = room._room_code }).Single();
            Assert.Equal("RT01", order._room_type_code);
            // The check-out names the room and the order just found and settles with zero money.
            answer = partner.SaveOutByroom(Suverl("hotel_code=H0001", "room_no=" + room._room_no, "key=Melrevio_wx", "paymethod=YW-JS-SK-XJ", "money=0", "orderno=" + order._order_no));
            Assert.True(answer.Contains("<Msg ID=\"OK\">"), answer);
            // Once checked out, the order is no longer returned when searched by its number.
            Assert.Empty(UserConnect.SearchUOrder(new TUOrder { _order_no = order._order_no }));
        }

        [Fact]
        public void PartnerCancelsAMembersCard()
        {
            TUGuest guest;
            var member = MemberTests.NewMember(out guest);
            UserConnect.SaveUMemberAndUGuest(member, guest);
            // The card number travels in the acc_no element; state 3 is requested and then read
            // back below.
            string answer = Channel<IThirdpartyService>("ThirdpartyService").SetExchangeMemberCancel(Suverl("acc_no=" + member._card_no, "hotel_code=H0001", "Remark=注销", "Memberstate=3", "Source=Melrevio_wx"));
            Assert.True(answer.Contains("<Msg ID=\"OK\">"), answer);
            Assert.Equal((short)3, UserConnect.SearchUMember(new TUMember { _card_no = member._card_no }).Single()._member_state);
        }

        [Fact]
        public void PartnerLooksUpAMemberAndAUnitLeavingOtherElementsEmpty()
        {
            // an element sent empty does not filter: a member by card alone, a unit and an intermediary by code alone
            TUGuest guest;
            var member = MemberTests.NewMember(out guest);
            UserConnect.SaveUMemberAndUGuest(member, guest);
            var partner = Channel<IThirdpartyService>("ThirdpartyService");
            // Mode 1 with only the card number filled must still return that member.
            Assert.Contains("<card_no>" + member._card_no + "</card_no>", partner.GetMember(Suverl("mode=1", "card_no=" + member._card_no, "acc_no=", "tel=", "hotel_code=H0001")));
            // any other mode reads the card as CardNos: the card's member alone, though the hotel has another
            UserConnect.SaveUMemberAndUGuest(MemberTests.NewMember(out guest), guest);
            string byCard = partner.GetMember(Suverl("mode=2", "card_no=" + member._card_no, "acc_no=", "tel=", "hotel_code=H0001"));
            // Every card_no element in the reply is collected. Equality with a one-item array
            // proves that only the searched card came back, even though a second member was just
            // saved.
            Assert.Equal(new[] { member._card_no }, System.Text.RegularExpressions.Regex.Matches(byCard, "<card_no>(.*?)</card_no>").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value));

            Channel<IHotelService>("HotelService").SetServerCommandUser(Channel<MELREVIO.Server.Service.User.IUUserService>("UserService").VerifySuccess("7030", "admin", "123456"));
            // A fresh serial number serves as the unit's archives number, keeping each run's unit
            // distinct.
            string archivesNo = Model.WareHouseConnect.GetSerialNo("UNIT");
            Assert.Equal("成功", UserConnect.UpdateorAddUProtocolUnit(new TUProtocolUnit { _archives_no = archivesNo, _name = "伙伴单位" + archivesNo, _is_disable = 0 }));
            // With CustomType 0 the unit's archives number comes back inside a medi_code element;
            // CustomType 1 below does the same for the intermediary's code.
            Assert.Contains("<medi_code>" + archivesNo + "</medi_code>", partner.GetUnitAccount(Suverl("CustomType=0", "MediCode=" + archivesNo, "UnitName=", "TypeCode=")));
            string mediCode = Model.WareHouseConnect.GetSerialNo("MEDI");
            Assert.Equal("成功", UserConnect.UpdateorAddUMedi(new TUMedi { _medi_code = mediCode, _medi_name = "伙伴中介" + mediCode, _custom_type = 1, _is_disable = 0 }, null));
            Assert.Contains("<medi_code>" + mediCode + "</medi_code>", partner.GetUnitAccount(Suverl("CustomType=1", "MediCode=" + mediCode, "UnitName=", "TypeCode=")));
        }

        // a partner's points activity (by hotel amount) keeps the points each step awards
        [Fact]
        public void PartnersPointsActivityKeepsItsPoints()
        {
            Channel<IHotelService>("HotelService").SetServerCommandUser(Channel<MELREVIO.Server.Service.User.IUUserService>("UserService").VerifySuccess("7030", "admin", "123456"));
            string name = RoomTests.Unique("积分活动");
            // The rule asks for 5 points per 100 of hotel amount (accruletype 3). The card id and
            // activity name are unique, so the rule can be picked out below.
            string answer = Channel<IThirdpartyService>("ThirdpartyService").SetActive(Suverl("accruletype=3", "daymoney=100", "point=5", "hotel_code=H0001", "accrulename=活动积分", "cardid=" + RoomTests.Unique("9"),
                "activities_name=" + name, "begin_time=" + DateTime.Today.ToString("yyyy-MM-dd"), "end_time=" + DateTime.Today.AddMonths(1).ToString("yyyy-MM-dd"), "operator=admin"));
            Assert.True(answer.Contains("<Msg ID=\"OK\">"), answer);
            // The rules come back as untyped dictionaries, so the one for this activity is chosen
            // by name and its point value is converted before comparing.
            var rule = ServiceChannel.Call<Model.MemberService.ITMActivitiesService, System.Collections.Generic.Dictionary<object, object>[]>("MemberService",
                c => c.QueryTMPointAccrule(new Model.MemberService.TMActivities { _activity_type = 3 })).Single(r => name.Equals(r["activities_name"]));
            Assert.Equal(5f, Convert.ToSingle(rule["point"]));
        }

        [Fact]
        public void PartnersConsumptionBatchWithAWrongPasswordChargesNoCard()
        {
            // members the partner (易当家-餐饮) registered, each with money on its card; the batch's second card gives a wrong password
            var cards = Enumerable.Range(0, 2).Select(i =>
            {
                TUGuest guest;
                var member = MemberTests.NewMember(out guest);
                member._card_no += i;
                guest._cert_no += i;
                member._source = "易当家-餐饮";
                long id = UserConnect.SaveUMemberAndUGuest(member, guest);
                // Each card is recharged with 100 after being read back, so both have money to
                // spend.
                UserConnect.SaveRecharge(UserConnect.SearchUMember(new TUMember { _id = id }).Single(), 100, 0, true);
                return member._card_no;
            }).ToArray();
            // Stripping the first request's closing tag and the second's opening tag merges the
            // two SUVERL rows under one Context. Only the second row carries the wrong password.
            string answer = Channel<IThirdpartyService>("ThirdpartyService").SetMemberCoustomer(Suverl("acc_no=" + cards[0], "hotel_code=H0001", "ConstumeMoney=30", "Source=YiDangJia_Canying", "password=123", "third_order=T" + cards[0]).Replace("</Context>", "")
                + Suverl("acc_no=" + cards[1], "hotel_code=H0001", "ConstumeMoney=30", "Source=YiDangJia_Canying", "password=999", "third_order=T" + cards[1]).Replace("<Context>", ""));
            Assert.Contains("<Msg ID=\"ERR\">", answer);
            // The first card, whose own password was right, still holds its 100, so the refused
            // row stopped the whole batch.
            Assert.Equal(100f, UserConnect.SearchUMember(new TUMember { _card_no = cards[0] }).Single()._consume_money);
        }

        // a partner registers a protocol unit leaving the optional contract date and breakfast count empty
        [Fact]
        public void PartnerRegistersAUnitWithoutContractDateOrBreakfast()
        {
            Channel<IHotelService>("HotelService").SetServerCommandUser(Channel<MELREVIO.Server.Service.User.IUUserService>("UserService").VerifySuccess("7030", "admin", "123456"));
            string name = RoomTests.Unique("伙伴单位");
            // ContractDate is sent empty and no breakfast element is sent at all.
            string answer = Channel<IThirdpartyService>("ThirdpartyService").SetUnitPotoCol(Suverl("name=" + name, "link_man=李", "mobile=13800000006", "AttachItem=1000", "Tel=", "ContractNo=",
                "Fax=", "Email=", "Address=", "ContractDate=", "CheckInStand=HSTAND150117000001", "BankCard=", "Ticket=", "SalesMan=", "Remark=", "Source=Melrevio_wx", "hotel_code=H0001", "Is_diabled=0"));
            Assert.True(answer.Contains("<Msg ID=\"OK\">"), answer);
            // The empty contract date leaves the saved unit's contract end null rather than
            // failing the save.
            Assert.Null(UserConnect.SearchUProtocolUnit(new TUProtocolUnit { _name = name }).Single()._contract_end);
        }

        // a partner registers an intermediary leaving the optional contract date and breakfast count empty
        [Fact]
        public void PartnerRegistersAnIntermediaryWithoutContractDateOrBreakfast()
        {
            Channel<IHotelService>("HotelService").SetServerCommandUser(Channel<MELREVIO.Server.Service.User.IUUserService>("UserService").VerifySuccess("7030", "admin", "123456"));
            string name = RoomTests.Unique("伙伴中介");
            // The same request as for a unit, minus the Address element.
            string answer = Channel<IThirdpartyService>("ThirdpartyService").SetMediPotolCol(Suverl("name=" + name, "link_man=李", "mobile=13800000007", "AttachItem=1000", "Tel=", "ContractNo=",
                "Fax=", "Email=", "ContractDate=", "CheckInStand=HSTAND150117000001", "BankCard=", "Ticket=", "SalesMan=", "Remark=", "Source=Melrevio_wx", "hotel_code=H0001", "Is_diabled=0"));
            Assert.True(answer.Contains("<Msg ID=\"OK\">"), answer);
            Assert.Null(UserConnect.SearchUMedi(new TUMedi { _medi_name = name }).Single()._breakfast_num);
        }

        // the data exchange's reply is XML the partner can read: its serial number attribute quoted
        [Fact]
        public void DataExchangeReplyIsReadableXml()
        {
            // XDocument.Parse throws on malformed XML, so reading the attribute proves the reply
            // parses and keeps the serial number.
            string reply = new DataDownLink().GetDownXml("<swaps Serialnumber=\"20240101001\"></swaps>");
            Assert.Equal("20240101001", System.Xml.Linq.XDocument.Parse(reply).Root.Attribute("Serialnumber").Value);
        }

        /// <summary>
        /// Receives push callbacks on the server's thread and queues them in a thread-safe
        /// collection the test thread can count.
        /// </summary>
        class Inbox : MsgPush.Contract.IMsgPushCallback
        {
            public readonly System.Collections.Concurrent.BlockingCollection<MsgPush.Contract.PushMsgBase> Messages = new System.Collections.Concurrent.BlockingCollection<MsgPush.Contract.PushMsgBase>();

            public void ReceiveMessage(MsgPush.Contract.PushMsgBase msg)
            {
                Messages.Add(msg);
            }
        }

        // the sign-in notice for the sessions of an account signed in again reaches each client once, however many sessions it ends
        [Fact]
        public void SignInNoticeForSeveralSessionsIsPushedOnce()
        {
            var inbox = new Inbox();
            var channels = MELREVIO.Server.Service.MsgPush.ChannelManager.Instance;
            // The inbox is registered under the fixture's session; removing it in finally keeps
            // later tests from receiving into it.
            channels.Add(inbox, ServerFixture.SessionId);
            try
            {
                string body = RoomTests.Unique("登录");
                // Two unique session keys are named, neither belonging to the inbox. The body is
                // unique, so other traffic is not counted.
                channels.PushBusinessMsg(new System.Collections.Generic.Dictionary<string, object> { { RoomTests.Unique("旧会话"), null }, { RoomTests.Unique("旧会话") + "b", null } },
                    "admin", MsgPush.Contract.Enums.MsgType.SYSTEM_MSG, body, "登录提示", "H0001");
                // The push is awaited by a fixed pause before counting, allowing for asynchronous
                // delivery.
                System.Threading.Thread.Sleep(2000);
                Assert.Equal(1, inbox.Messages.Count(m => m.Body == body));
            }
            finally
            {
                channels.Remove(inbox, ServerFixture.SessionId);
            }
        }
    }
}
