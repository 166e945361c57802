/*
 * Drives a channel partner's calls against the running ThirdpartyService over a WCF basic HTTP
 * channel and checks each effect through UserConnect. Every request is an XML string built by
 * concatenation, and every reply is checked by substring or regex. The constructor gives hotel
 * H0001 the channel code QLY0001, which is the code the booking, payment and cancel requests use
 * for the hotel. Book and Cancel wrap the two requests that repeat, and Book returns the order
 * number taken from the reply. The tests share one server through the "Server" collection, so each
 * one makes its own member, room or order number.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Text.RegularExpressions;
using Common;
using MELREVIO.Server.Service.Common;
using Model.ServiceConnect;
using Model.UserService;
using Xunit;

namespace Hotel.Tests
{
    // A channel partner (微网, key Melrevio_wx) books, finds, arranges, pays and cancels through ThirdpartyService, as it sends its XML;
    // the front desk sees the reservation through UserConnect.
    [Collection("Server")]
    public class ThirdpartyTests
    {
        /// <summary>
        /// Goes inside the request element of every call, alongside the request's own fields.
        /// </summary>
        const string Key = "<key>Melrevio_wx</key>";

        /// <summary>
        /// xUnit builds a new instance for each test, so this save runs before every test. It
        /// writes the same code each time, so repeating it changes nothing.
        /// </summary>
        public ThirdpartyTests(ServerFixture server)
        {
            // HotelInfoMaintenanceVM.Save: the hotel's channel code
            var hotel = HotelConnect.SearchHHotelList(new Model.HotelService.THHotel { _hotel_code = "H0001" }).Single();
            // The partner requests name the hotel as QLY0001 rather than H0001, so H0001 must
            // carry this code before any of them is sent.
            hotel._qlyhotelcode = "QLY0001";
            Assert.Equal(Constants.SUCCESS, Model.WareHouseConnect.UpdateorAddHHotel(hotel));
        }

        /// <summary>
        /// One static channel serves every test, on the port ServiceChannel.Port exposes.
        /// MaxReceivedMessageSize is raised from the binding's 64 KB default so long replies are
        /// not rejected.
        /// </summary>
        static readonly IThirdpartyService Partner = new ChannelFactory<IThirdpartyService>(new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue },
            "http://127.0.0.1:" + ServiceChannel.Port + "/ThirdpartyService/IThirdpartyService").CreateChannel();

        static string Book(string memberCode)
        {
            string answer = Partner.createBookrq("<request><bookrq><hotelCode>QLY0001</hotelCode><inDate>" + DateTime.Today.ToString("yyyy-MM-dd") + "</inDate><outDate>" +
                DateTime.Today.AddDays(1).ToString("yyyy-MM-dd") + "</outDate><roomTypeCode>RT01</roomTypeCode><orderNum>1</orderNum><name>渠道客</name><mobile>13800000001</mobile>" +
                "<orderSource>1</orderSource><roomCreditLimit>268</roomCreditLimit><orderPrice>268</orderPrice><orderType>0</orderType><memberCode>" + memberCode + "</memberCode>" + Key + "</bookrq></request>");
            Assert.Contains("<result>0</result>", answer);
            // The reply was asserted successful just above, so the captured orderId is expected to
            // be present.
            return Regex.Match(answer, "<orderId>(.*)</orderId>").Groups[1].Value;
        }

        /// <summary>
        /// Returns the raw reply so each caller can check for success (result 0), failure (result
        /// 1) or a refusal message.
        /// </summary>
        static string Cancel(string orderNo)
        {
            return Partner.CancelBookrq("<request><cancelBookrq><orderId>" + orderNo + "</orderId><hotelCode>QLY0001</hotelCode>" + Key + "</cancelBookrq></request>");
        }

        [Fact]
        public void ChannelReservationIsFoundArrangedPaidAndCancelled()
        {
            // Drops the first eight digits of the tick count and keeps the faster-changing rest.
            // That keeps the card, certificate and mobile numbers below distinct from earlier
            // runs.
            string stamp = DateTime.Now.Ticks.ToString().Substring(8);
            // Saves the member and its guest in one call and returns the new member's id.
            long memberId = UserConnect.SaveUMemberAndUGuest(new TUMember { _name = "会员" + stamp, _card_no = "VIP" + stamp, _member_type = "UHYLX150114000001", _password = "123", _overage = 0 },
                new TUGuest { _name = "会员" + stamp, _cert_type = "01", _cert_no = "3101" + stamp, _sex = 1, _mobile = "139" + stamp });
            // The member's _acc_no is the memberCode the partner sends in both bookrq and
            // queryOrderInfo.
            string memberCode = UserConnect.SearchUMember(new TUMember { _id = memberId }).Single()._acc_no;
            string orderNo = Book(memberCode);

            Assert.Equal("0", UserConnect.SearchUReserve(new TUReserve { _order_no = orderNo }).Single()._state);
            // orderNum was 1, so exactly one room row hangs off the main order. Its own _order_no
            // is what setReserveroom needs, next to the main one.
            string roomOrderNo = UserConnect.SearchUReserveRoom(new TUReserveRoom { _main_order_no = orderNo }).Single()._ReserveRoom._order_no;
            // GetReserve takes the hotel's own code H0001 and an XML shape different from bookrq.
            // Filters the test does not use are sent as empty elements.
            Assert.Contains("<order_no>" + orderNo + "</order_no>", Partner.GetReserve("<SUVERLS><SUVERL><hotel_code>H0001</hotel_code><order_no>" + orderNo +
                "</order_no><in_time>" + DateTime.Today.ToString("yyyy-MM-dd") + "</in_time><cred_no /><order_type /><order_source /><Mobile />" + Key + "</SUVERL></SUVERLS>"));
            // Asks for the member's orders from row 0, ten at a time. The new order must be among
            // them.
            Assert.Contains("<orderNumber>" + orderNo + "</orderNumber>", Partner.getOrderInfo("<request><queryOrderInfo><memberCode>" + memberCode +
                "</memberCode><startCount>0</startCount><number>10</number><hotelCode>QLY0001</hotelCode>" + Key + "</queryOrderInfo></request>"));

            // the partner arranges a free room for the booked room
            var room = RoomTests.NewRoom();
            // The request carries the room number, the room-level order number and the main order
            // number.
            Assert.Contains("<result>0</result>", Partner.setReserveroom("<request><reserveRoom><flag>0</flag><hotelcode>H0001</hotelcode><roomno>" + room._room_no +
                "</roomno><orderno>" + roomOrderNo + "</orderno><mainorderno>" + orderNo + "</mainorderno>" + Key + "</reserveRoom></request>"));
            // The request sent a room number, but the stored arrangement is checked by the room's
            // code.
            Assert.Equal(room._room_code, UserConnect.SearchUReserveRoom(new TUReserveRoom { _order_no = roomOrderNo }).Single()._ReserveRoom._room_code);

            // paid: a deposit line; a paid reservation is not cancelled
            Assert.Contains("<result>0</result>", Partner.payBookGold("<request><payBookGold><orderId>" + orderNo + "</orderId><hotelCode>QLY0001</hotelCode><money>100</money>" + Key + "</payBookGold></request>"));
            // After paying 100, the reservation's _credit_limit reads 100, not the 268 sent with
            // the booking.
            Assert.Equal(100f, UserConnect.SearchUReserve(new TUReserve { _order_no = orderNo }).Single()._credit_limit);
            // Once there is a deposit, the cancel reply carries the refusal text instead of a
            // success result.
            Assert.Contains("有预订金不能取消", Cancel(orderNo));

            // A second booking, made without a member and never paid, goes through the successful
            // cancel path.
            string unpaid = Book("");
            Assert.Contains("<result>0</result>", Cancel(unpaid));
            Assert.Equal("1", UserConnect.SearchUReserve(new TUReserve { _order_no = unpaid }).Single()._state);
        }

        // a partner cancelling an order the hotel holds no reservation for is told the cancel failed: nothing was cancelled
        [Fact]
        public void CancellingAnOrderTheHotelDoesNotHoldIsNotReportedDone()
        {
            // The tick suffix makes an order number that no reservation can hold.
            Assert.Contains("<result>1</result>", Cancel("NOORDER" + DateTime.Now.Ticks));
        }

        // a room whose remark holds an ampersand is still read from the partner's room-state reply
        [Fact]
        public void RoomStateReplyCarriesARemarkWithAnAmpersand()
        {
            var room = RoomTests.NewRoom();
            // Saves by the room's id with a remark holding an ampersand, which the reply's XML
            // must escape.
            Assert.Equal(Constants.SUCCESS, RoomConnect.UpdateorAddRRoom(new Model.RoomService.TRRoom { _id = room._id, _room_code = room._room_code, _remark = "海景&阳台" }));
            // Building and floor are sent with the room number, in a Context root rather than
            // request.
            string answer = Partner.GetStateByRoom("<Context><SUVERL><hotel_code>H0001</hotel_code><room_no>" + room._room_no + "</room_no><building>B01</building><floor>F03</floor>" + Key + "</SUVERL></Context>");
            // XDocument.Parse throws on a bare ampersand. Value returns the unescaped text, so
            // this only passes if the reply was well-formed.
            Assert.Equal("海景&阳台", System.Xml.Linq.XDocument.Parse(answer).Descendants("remark").Single().Value);
        }

        [Fact]
        public void ChannelReservationArrivingAfternoonAndLeavingNextNoonCountsOneNight()
        {
            // 14:00 today to 12:00 tomorrow is 22 hours, less than a full day, yet it must count
            // as one night.
            string answer = Partner.createBookrq("<request><bookrq><hotelCode>QLY0001</hotelCode><inDate>" + DateTime.Today.ToString("yyyy-MM-dd") + " 14:00:00</inDate><outDate>" +
                DateTime.Today.AddDays(1).ToString("yyyy-MM-dd") + " 12:00:00</outDate><roomTypeCode>RT01</roomTypeCode><orderNum>1</orderNum><name>渠道客</name><mobile>13800000001</mobile>" +
                "<orderSource>1</orderSource><roomCreditLimit>268</roomCreditLimit><orderPrice>268</orderPrice><orderType>0</orderType><memberCode></memberCode>" + Key + "</bookrq></request>");
            Assert.Contains("<result>0</result>", answer);
            string orderNo = Regex.Match(answer, "<orderId>(.*)</orderId>").Groups[1].Value;
            Assert.Equal(1, UserConnect.SearchUReserve(new TUReserve { _order_no = orderNo }).Single()._daynum);
            // Cancels the booking so it does not stay open on the shared server.
            Assert.Contains("<result>0</result>", Cancel(orderNo));
        }
    }
}
