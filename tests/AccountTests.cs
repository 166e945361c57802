/*
 * Drives the front desk's account flows against a running server. Orders come from CheckInTests
 * and rooms from RoomTests. The helpers below post charges and cash on those orders, join rooms
 * into one relation and check them out. Each test then reads the results back through HotelConnect
 * and UserConnect, or drives a view-model's save directly. Many tests start from
 * CheckInAndFirstNight, so their sums include 268 of first-night rent. Refusals from the service
 * arrive as a FaultException whose Message is the server's prompt, and view-model refusals are
 * caught by swapping the shared ShowMessage handler for one that records the prompt.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Common;
using Model.HotelService;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using Reception.ViewModel;
using Xunit;

namespace Hotel.Tests
{
    // The order's accounts through HotelConnect, as the front desk's view-models (086) post, reverse and settle them.
    [Collection("Server")]
    public class AccountTests
    {
        /// <summary>
        /// The fixture is taken only so xUnit builds the "Server" collection's shared ServerFixture
        /// before these tests run. Tests in one collection run one after another, which the tests
        /// below rely on when they replace the process-wide ShowMessage handler.
        /// </summary>
        public AccountTests(ServerFixture server)
        {
        }

        // the first night is charged by the auto-charging job that the check-in schedules for its own time
        internal static string CheckInAndFirstNight(TRRoom room)
        {
            // Checks in at 268 and then waits for the first-night line, so callers get an order
            // whose account already holds 268 of room fee.
            return FirstNight(CheckInTests.CheckIn(room, 268));
        }

        internal static string FirstNight(string orderNo)
        {
            // Polls the order's lines until one of type YYXM_SR_FF_QRZ exists: at most 100 tries,
            // 100 ms apart, about ten seconds in all. The order number is returned whether or not
            // the line appeared, so a slow job shows up as a wrong sum in the calling test.
            for (int i = 0; i < 100 && !HotelConnect.SearchHAccounts(new THAccounts { _no = orderNo }).Any(a => a._business_type == Constants.YYXM_SR_FF_QRZ); i++)
            {
                Thread.Sleep(100);
            }
            return orderNo;
        }

        // RoomChargeVm.OkClick (IsHalf): a half-day room fee posted to the order
        static void PostHalfDayFee(string orderNo, TRRoom room, float money)
        {
            // The half-day fee carries _room_night_no 0.5 and the shift number read at the moment
            // of posting. SaveHAccounts returns a bool, which is asserted true so that a refused
            // post fails the test at once.
            Assert.True(HotelConnect.SaveHAccounts(new THAccounts
            {
                _no = orderNo, _room_code = room._room_code, _room_no = room._room_no, _money = money, _class_no = HotelConnect.SearchHShiftNo(),
                _creater = "admin", _num = 1, _business_type = Constants.YYXM_SR_FF_BRZ, _business_detail = "收入-房费-半日租", _room_night_no = 0.5f
            }));
        }

        // CollectionVM (flag "#"): a cash payment collected on the order
        internal static void CollectCash(string orderNo, TRRoom room, float money)
        {
            // The line names both the business item YYXM_JS_SK_XJ and the payment method ZFFS_XJ;
            // its money is what the balance's Xj sum shows afterwards.
            var payment = new THAccounts
            {
                _no = orderNo, _room_no = room._room_no, _room_code = room._room_code, _money = money, _business_type = Constants.YYXM_JS_SK_XJ,
                _business_detail = "现金收款", _payment_method = Constants.ZFFS_XJ, _class_no = HotelConnect.SearchHShiftNo(), _creater = "admin", _num = 1
            };
            // An empty TUMember is passed alongside the line; any result but Constants.SUCCESS
            // fails the test.
            Assert.Equal(Constants.SUCCESS, HotelConnect.CollectionHAccounts(payment, new TUMember()));
        }

        static OrderAccount Balance(string orderNo)
        {
            // Only the OrderAccount sums are handed back (the tests read Ff, Xj, Sp, Zxf, Zsk and
            // Ye); the line list is dropped.
            return HotelConnect.SearchHAccountsAndBalance(new THAccounts { _no = orderNo }).OrderAccount;
        }

        // AllianceRoomViewModel: the second room joins the first one's relation as a 联房 (group mark "1"); the relation's code
        static string JoinRooms(string firstNo, string secondNo)
        {
            // Single() requires each order to have exactly one relation row. The main row is
            // marked and saved before the second row copies its code, so both end with the same
            // _rela_code and group mark "1".
            var main = UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = firstNo }).Single();
            main._group_mark = "1";
            Assert.Equal(Constants.SUCCESS, UserConnect.UpdateUOrderRela(main));
            var joined = UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = secondNo }).Single();
            joined._rela_code = main._rela_code;
            joined._group_mark = "1";
            Assert.Equal(Constants.SUCCESS, UserConnect.UpdateUOrderRela(joined));
            // Tests pass this code to SearchHAccountsAndBalance and to CheckOut to address the
            // pair as one account.
            return main._rela_code;
        }

        // AccountsProcessVm.CheckOut: the relation as the row carries it, the order, the room's state and the history's charges
        static string CheckOut(string relaCode, string groupMark, string orderNo, TRRoom room)
        {
            // The stored order supplies the name, price, times and standard sent with the
            // check-out; the room's number and code come from the caller's TRRoom.
            var order = UserConnect.SearchUOrder(new TUOrder { _order_no = orderNo }).Single();
            // The room is sent with only the state Constants.OC, and the history always claims 268
            // of room fee and 0 other, whatever the stay holds. SaveOut's message is returned; a
            // refusal surfaces as a FaultException.
            return HotelConnect.SaveOut(new TUOrderRela { _rela_code = relaCode, _group_mark = groupMark },
                new TUOrder { _order_no = orderNo, _room_no = room._room_no, _room_code = room._room_code, _name = order._name, _price = order._price, _check_in_time = order._check_in_time, _due_check_out_time = order._due_check_out_time, _standard = order._standard },
                new TRRoom { _room_state_code = Constants.OC }, new TUHistoryOrder { _roomcharge = 268, _other = 0 });
        }

        [Fact]
        public void ChargeAndPaymentArePostedAndTheBalanceSumsThem()
        {
            TRRoom room = RoomTests.NewRoom();
            string orderNo = CheckInAndFirstNight(room);
            PostHalfDayFee(orderNo, room, 134);
            CollectCash(orderNo, room, 500);

            // Rows without an id are left out so only posted lines are compared; sorting by type
            // code makes the server's row order irrelevant.
            var accounts = HotelConnect.SearchHAccountsAndBalance(new THAccounts { _no = orderNo });
            // the first night (full-day rent), the half-day fee and the cash payment
            Assert.Equal(new[] { Constants.YYXM_JS_SK_XJ, Constants.YYXM_SR_FF_BRZ, Constants.YYXM_SR_FF_QRZ },
                accounts.List.Where(a => a._id != null).Select(a => a._business_type).OrderBy(t => t).ToArray());
            // Ff sums the room fees: 268 for the first night plus 134 for the half day gives 402.
            // Xj holds only the 500 in cash.
            Assert.Equal(402f, accounts.OrderAccount.Ff);
            Assert.Equal(500f, accounts.OrderAccount.Xj);
        }

        [Fact]
        public void ReversalOfTheNightlyRoomFeeIsRefusedAndAPaymentIsReversedOnce()
        {
            TRRoom room = RoomTests.NewRoom();
            string orderNo = CheckInAndFirstNight(room);
            CollectCash(orderNo, room, 300);
            // The lines are read once, after the payment, so both reversals below start from the
            // lines as they stood before either one.
            var lines = HotelConnect.SearchHAccounts(new THAccounts { _no = orderNo });

            // RichVM: full reversal ("1") of a line, its detail prefixed with the kind of reversal
            Func<THAccounts, string> reverse = a => HotelConnect.RichHAccounts(new THAccounts
            {
                _id = a._id, _business_detail = "完全冲调-" + a._business_detail, _business_type = a._business_type, _class_no = HotelConnect.SearchHShiftNo(),
                _creater = "admin", _no = a._no, _num = a._num, _payment_method = a._payment_method, _red = 1, _money = a._money,
                _room_night_no = a._room_night_no, _room_no = a._room_no, _flag = "1", _info = "录错"
            }, "1", "录错");

            var nightly = lines.Single(a => a._business_type == Constants.YYXM_SR_FF_QRZ);
            // The first-night line is refused outright, with the server's prompt as the fault's
            // message.
            Assert.Equal("该条账务不能冲调", Assert.ThrowsAny<FaultException>(() => reverse(nightly)).Message);

            var cash = lines.Single(a => a._business_type == Constants.YYXM_JS_SK_XJ);
            // Reversing the 300 collected brings the cash sum back to 0.
            Assert.Equal(Constants.SUCCESS, reverse(cash));
            Assert.Equal(0f, Balance(orderNo).Xj);
            // The same cash line is refused a second full reversal because it has already been
            // reversed once.
            Assert.Equal("被冲调过的数据不能再进行完全冲调", Assert.ThrowsAny<FaultException>(() => reverse(cash)).Message);
        }

        [Fact]
        public void ConsumptionLineIsPartlyReversedByNumberUpToWhatItHolds()
        {
            TRRoom room = RoomTests.NewRoom();
            // No wait for the first night here; the test only reads the consumption line by its
            // type.
            string orderNo = CheckInTests.CheckIn(room, 268);
            // Three units for 60 in all, so one unit is worth 20.
            Assert.True(HotelConnect.SaveHAccounts(new THAccounts
            {
                _no = orderNo, _room_code = room._room_code, _room_no = room._room_no, _money = 60, _num = 3, _class_no = HotelConnect.SearchHShiftNo(),
                _creater = "admin", _business_type = Constants.YYXM_SR_XF_QT, _business_detail = "收入-消费-其他"
            }));
            var line = HotelConnect.SearchHAccounts(new THAccounts { _no = orderNo, _business_type = Constants.YYXM_SR_XF_QT }).Single();

            // RichVM (IsPart, flag "2"): the number to take back and its share of the money; the line's account code as it stands (none)
            Func<int, string> reverse = num => HotelConnect.RichHAccounts(new THAccounts
            {
                _id = line._id, _business_detail = "部分冲调-" + line._business_detail, _business_type = line._business_type, _class_no = HotelConnect.SearchHShiftNo(),
                _creater = "admin", _custom_acc_no = line._custom_acc_no, _no = line._no, _num = num, _money = line._money / line._num * num,
                _payment_method = line._payment_method, _red = 1, _room_no = line._room_no, _flag = "2", _info = "录错"
            }, "2", "录错");

            Assert.Equal(Constants.SUCCESS, reverse(1));
            // The red line is found through _rich_id, which points at the original line's id.
            var red = HotelConnect.SearchHAccounts(new THAccounts { _rich_id = line._id }).Single();
            Assert.Equal(-20f, red._money);
            Assert.Equal(1, red._num);
            // Sp drops from 60 to 40 once one unit of 20 is taken back.
            Assert.Equal(40f, Balance(orderNo).Sp);
            // With one of the three units already taken back, asking for three more is refused.
            Assert.Equal("冲调数不能大于总数", Assert.ThrowsAny<FaultException>(() => reverse(3)).Message);
            // The refused call wrote nothing: there is still exactly one red line.
            Assert.Single(HotelConnect.SearchHAccounts(new THAccounts { _rich_id = line._id }));
        }

        [Fact]
        public void JoinedRoomsAccountHoldsTheLinesAndSumsOfEveryRoom()
        {
            // Two rooms checked in separately, without waiting for either first night.
            TRRoom first = RoomTests.NewRoom(), second = RoomTests.NewRoom();
            string firstNo = CheckInTests.CheckIn(first, 268), secondNo = CheckInTests.CheckIn(second, 268);
            // After the join, lines posted on either order are counted in the relation's account.
            string relaCode = JoinRooms(firstNo, secondNo);
            PostHalfDayFee(firstNo, first, 100);
            PostHalfDayFee(secondNo, second, 50);
            CollectCash(secondNo, second, 30);

            // FCheckOutVM.Refresh for the relation's main room
            var accounts = HotelConnect.SearchHAccountsAndBalance(new THAccounts { _rela_code = relaCode }, "#");
            // The half-day fees of 100 and 50 and the 30 in cash, sorted by money. Other line
            // types are filtered out, so a first-night line posted meanwhile does not change the
            // comparison.
            Assert.Equal(new[] { 30f, 50f, 100f }, accounts.List.Where(a => a._business_type == Constants.YYXM_SR_FF_BRZ || a._business_type == Constants.YYXM_JS_SK_XJ).Select(a => a._money.Value).OrderBy(m => m));
            // Ff must equal the sum of every line whose type starts with "YW-SR-FF", whatever
            // room-fee lines the server has posted by then.
            Assert.Equal(accounts.List.Where(a => a._business_type.StartsWith("YW-SR-FF")).Sum(a => a._money.Value), accounts.OrderAccount.Ff);
            // Lines of both order numbers appear in the one listing.
            Assert.Equal(new[] { firstNo, secondNo }, accounts.List.Select(a => a._no).Distinct().OrderBy(n => n));
            // Only the second room paid, yet the pair's Xj shows the 30.
            Assert.Equal(30f, accounts.OrderAccount.Xj);
        }

        // AllianceRoomWindow's 房号 column (_UOrderRela.RoomNumber) on the 联房's rows as AllianceRoomViewModel lists them (SearchAllOrderRela)
        [Fact]
        public void AllianceWindowListsTheJoinedRoomsByNumber()
        {
            TRRoom first = RoomTests.NewRoom(), second = RoomTests.NewRoom();
            string firstNo = CheckInTests.CheckIn(first, 268);
            JoinRooms(firstNo, CheckInTests.CheckIn(second, 268));
            // The view-model is opened on the first order alone and lists every row of its
            // relation; room numbers are compared sorted because the test fixes no row order.
            var vm = new RoomManager.ViewModel.AllianceRoomViewModel(new Model.RoomMaxStateModel { _order_no = firstNo });
            Assert.Equal(new[] { first._room_no, second._room_no }.OrderBy(n => n), vm._uOrderList.Select(r => r._UOrderRela.RoomNumber).OrderBy(n => n));
        }

        // a 联房 checked out room by room (AccountsProcessVm.CheckOut with the relation's group mark "1"): the last room is refused while the
        // pair owes and checks out once the pair is settled, whatever another stay in the hotel owes
        [Fact]
        public void JoinedRoomsLastRoomChecksOutOnThePairsOwnBalance()
        {
            // The third room is not joined; it keeps an unpaid 100 half-day fee on its own order.
            TRRoom owing = RoomTests.NewRoom(), first = RoomTests.NewRoom(), second = RoomTests.NewRoom();
            PostHalfDayFee(CheckInTests.CheckIn(owing, 268), owing, 100);
            // Each joined room gets its first night, so the pair owes 268 + 268 = 536.
            string firstNo = CheckInAndFirstNight(first), secondNo = CheckInAndFirstNight(second);
            string relaCode = JoinRooms(firstNo, secondNo);

            // The first room leaves while the pair still owes; no exception is expected for it.
            CheckOut(relaCode, "1", firstNo, first);
            // The last room is refused on the pair's unpaid 536; the other room's separate 100
            // plays no part in either refusal or success.
            Assert.Equal("账务未平不能退房", Assert.ThrowsAny<FaultException>(() => CheckOut(relaCode, "1", secondNo, second)).Message);
            // 536 pays both first nights exactly, bringing the pair's balance to 0.
            CollectCash(secondNo, second, 536);
            CheckOut(relaCode, "1", secondNo, second);
            // Both relation rows end with invoice state "3" once the last room is out.
            Assert.Equal(new[] { "3", "3" }, new[] { firstNo, secondNo }.Select(no => UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = no }).Single()._invoic_state));
        }

        // AccountsProcessVm.Refresh lists a 联房's orders and CheckOut sends the chosen row's relation: the first room leaves (in_state 4) with
        // the pair's account open (invoic_state 1) for the last one, though the pair's money was paid at the other room
        [Fact]
        public void JoinedRoomsRowsCarryTheirRelationToTheCheckOut()
        {
            TRRoom first = RoomTests.NewRoom(), second = RoomTests.NewRoom();
            // Only the first room waits for its first night; the 268 in cash paid at the second
            // room covers it.
            string firstNo = CheckInAndFirstNight(first), secondNo = CheckInTests.CheckIn(second, 268);
            string relaCode = JoinRooms(firstNo, secondNo);
            CollectCash(secondNo, second, 268);

            // QueryUOrder by relation lists both orders; the first order's row is picked.
            var row = UserConnect.QueryUOrder(new TUOrder { _rela_code = relaCode }).Single(o => o._order_no == firstNo);
            // The row carries the relation code and group mark that JoinRooms set.
            Assert.Equal(relaCode, row.RelaCode);
            Assert.Equal("1", row.GroupMark);
            // The check-out gets the row's own relation and mark, not values read elsewhere.
            CheckOut(row.RelaCode, row.GroupMark, firstNo, first);
            var left = UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = firstNo }).Single();
            // The room that left has in_state "4"; invoic_state "1" keeps the pair's account open
            // for the second room.
            Assert.Equal(new[] { "4", "1" }, new[] { left._in_state, left._invoic_state });
        }

        // AccountsProcessVm.CheckOut (086 miveren): the history's room fee and other consumption from the stay's SelectHAccountsYuee row
        [Fact]
        public void CheckOutKeepsTheStaysOtherConsumptionInTheHistory()
        {
            TRRoom room = RoomTests.NewRoom();
            string orderNo = CheckInAndFirstNight(room);
            // 50 of other consumption on top of the 268 first night.
            Assert.True(HotelConnect.SaveHAccounts(new THAccounts
            {
                _no = orderNo, _room_code = room._room_code, _room_no = room._room_no, _money = 50, _num = 1, _class_no = HotelConnect.SearchHShiftNo(),
                _creater = "admin", _business_type = Constants.YYXM_SR_XF_QT, _business_detail = "收入-消费-其他"
            }));
            // 318 = 268 + 50 settles the stay, so the check-out is not refused.
            CollectCash(orderNo, room, 318);
            // The row's Zxf is the stay's whole consumption, 318, and its Ff the room fee, 268.
            var yuee = HotelConnect.SelectHAccountsYuee(new THAccounts { _no = orderNo, _room_no = room._room_no }).Single();
            var rela = UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = orderNo }).Single();
            var order = UserConnect.SearchUOrder(new TUOrder { _order_no = orderNo }).Single();
            // Unlike the CheckOut helper, the history's charges come from the row: room charge 268
            // and other 318 - 268 = 50.
            HotelConnect.SaveOut(new TUOrderRela { _rela_code = rela._rela_code, _group_mark = rela._group_mark },
                new TUOrder { _order_no = orderNo, _room_no = room._room_no, _room_code = room._room_code, _name = order._name, _price = order._price, _check_in_time = order._check_in_time, _due_check_out_time = order._due_check_out_time, _standard = order._standard },
                new TRRoom { _room_state_code = Constants.OC }, new TUHistoryOrder { _roomcharge = yuee.Ff, _other = yuee.Zxf - yuee.Ff });
            var history = UserConnect.SearchUHistoryOrder(new TUHistoryOrder { _checkinno = orderNo }).Single();
            // The history keeps both figures as they were sent.
            Assert.Equal(new double?[] { 268, 50 }, new double?[] { history._roomcharge, history._other });
        }

        [Fact]
        public void SettledOrderIsCheckedOutToHistoryUnlessItsAccountIsOpen()
        {
            TRRoom room = RoomTests.NewRoom();
            string orderNo = CheckInAndFirstNight(room);
            // The order and relation are read before the check-out, since a successful check-out
            // removes the order from the live orders.
            var order = UserConnect.SearchUOrder(new TUOrder { _order_no = orderNo }).Single();
            var rela = UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = orderNo }).Single();
            // AccountsProcessVm.CheckOut: the relation, the order, the room's state and the history's charges
            Func<string> checkOut = () => HotelConnect.SaveOut(new TUOrderRela { _rela_code = rela._rela_code, _group_mark = rela._group_mark },
                new TUOrder { _order_no = orderNo, _room_no = room._room_no, _room_code = room._room_code, _name = order._name, _price = order._price, _check_in_time = order._check_in_time, _due_check_out_time = order._due_check_out_time, _standard = order._standard },
                new TRRoom { _room_state_code = Constants.OC }, new TUHistoryOrder { _roomcharge = 268, _other = 0 });

            // With the first night unpaid, the check-out is refused and the order stays where it
            // was.
            Assert.Equal("账务未平不能退房", Assert.ThrowsAny<FaultException>(checkOut).Message);
            Assert.Single(UserConnect.SearchUOrder(new TUOrder { _order_no = orderNo }));

            // 268 pays the first night exactly, bringing the balance to 0.
            CollectCash(orderNo, room, 268);
            checkOut();
            // A successful check-out removes the live order and writes one history row with the
            // price, room charge and out time.
            Assert.Empty(UserConnect.SearchUOrder(new TUOrder { _order_no = orderNo }));
            var history = UserConnect.SearchUHistoryOrder(new TUHistoryOrder { _checkinno = orderNo }).Single();
            Assert.Equal(268f, history._price);
            Assert.Equal(268d, history._roomcharge);
            Assert.NotNull(history._out_time);
            // The relation row ends with invoice state "3".
            Assert.Equal("3", UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = orderNo }).Single()._invoic_state);
            // The stored room state is Constants.VD, not the Constants.OC the check-out sent.
            Assert.Equal(Constants.VD, RoomConnect.SearchRRoom(new TRRoom { _room_code = room._room_code }).Single()._room_state_code);
        }

        // the front desk's windows name a new line from the business item of its code: CollectionVM (member card), PayDepositCheckinVm
        // (cash deposit), RefundVM (cash, bank), OtherVM (cheque, voucher)
        [Fact]
        public void PaymentWindowsFindTheItemOfEachPaymentKind()
        {
            // The codes are listed in the same order as the expected names. FirstOrDefault yields
            // null for a code with no settlement item, which fails the comparison.
            var codes = new[] { Constants.YYXM_JS_SK_HYK, Constants.YYXM_JS_YJ_XJ, Constants.YYXM_JS_TK_XJ, Constants.YYXM_JS_TK_YHK, Constants.YYXM_JS_ZP, Constants.YYXM_JS_DJJ };
            Assert.Equal(new[] { "会员卡", "现金押金", "现金退款", "银行卡退款", "支票", "代金券" },
                codes.Select(code => HotelConnect.SearchHSettlement(new THSettlement { _code = code }).Select(s => s._name).FirstOrDefault()));
        }

        // OtherVM (积分券): the points go off the member's card on the member platform and the line is posted under the 积分支付 item;
        // more than the points hold is refused first
        [Fact]
        public void PointsPaymentInTheOtherWindowIsPostedUnderItsItem()
        {
            TRRoom room = RoomTests.NewRoom();
            string orderNo = CheckInTests.CheckIn(room, 268);
            // The card number is unique to this run; the store file is taken from BIGMEMBER_STORE,
            // or a file in the temp folder when that is unset.
            string cardNo = RoomTests.Unique("JF"), store = Environment.GetEnvironmentVariable("BIGMEMBER_STORE");
            // Appends one tab-separated line for the new card, with the fields written here, to
            // that store file.
            File.AppendAllText(string.IsNullOrEmpty(store) ? Path.Combine(Path.GetTempPath(), "bigmember.cards") : store, "\n" + cardNo + "\t0\t10000\n");
            // The window is told the card has 100 points remaining and the stay 268 of
            // consumption; IsCheck and IsIntegrafailure are set as shown before any save.
            var other = new OtherVM(new AccountsOrder { _order_no = orderNo, _room_no = room._room_no, _room_code = room._room_code, CardNo = cardNo, RemainPoint = 100, Zxf = 268 },
                null, new ObservableCollection<Model.HotelModels.Accounts>()) { IsCheck = false, IsIntegrafailure = true };
            string prompt = null;
            // The shared prompt handler is swapped for one that records the last message, and the
            // finally block restores the old one so later tests keep it.
            var show = Common.Event.CustomShowMessage.ShowMessage;
            Common.Event.CustomShowMessage.ShowMessage = (sender, e) => prompt = e.Message;
            try
            {
                other.AddHAccounts._money = 150;
                // 150 is more than the 100 points held, so the save fails with its prompt.
                Assert.False(other.SaveHandle(""));
                Assert.Equal("积分支付余额不足", prompt);
                other.AddHAccounts._money = 50;
                // 50 fits within the 100 points and is saved.
                Assert.True(other.SaveHandle(""));
            }
            finally
            {
                Common.Event.CustomShowMessage.ShowMessage = show;
            }

            // Exactly one points-payment line, of 50, exists on the order, so the refused 150
            // posted nothing.
            Assert.Equal(50f, HotelConnect.SearchHAccounts(new THAccounts { _no = orderNo, _business_type = Constants.YYXM_JS_JFZF }).Single()._money);
            // The card reads back "5000" points after the payment.
            Assert.Equal("5000", HotelConnect.GetMemCard(cardNo).Point);
        }

        // RichVM (完全冲调) on a collected payment as the accounts window lists it: taken back, and the line taken back is refused the second time
        [Fact]
        public void ReversalWindowTakesBackACollectedPaymentOnce()
        {
            TRRoom room = RoomTests.NewRoom();
            string orderNo = CheckInTests.CheckIn(room, 268);
            CollectCash(orderNo, room, 300);
            // The payment's id picks the same line out of each fresh listing.
            long? id = HotelConnect.SearchHAccounts(new THAccounts { _no = orderNo, _business_type = Constants.YYXM_JS_SK_XJ }).Single()._id;
            // Each call opens a new window on the line as SearchHAccountsAndBalance lists it at
            // that moment, so the second window sees the line after its reversal.
            Func<RichVM> window = () => new RichVM(new AccountsOrder { _order_no = orderNo }, null,
                HotelConnect.SearchHAccountsAndBalance(new THAccounts { _no = orderNo }).List.Single(a => a._id == id), new ObservableCollection<Model.HotelModels.Accounts>()) { _SelectRemark = "录错" };

            string prompt = null;
            var show = Common.Event.CustomShowMessage.ShowMessage;
            Common.Event.CustomShowMessage.ShowMessage = (sender, e) => prompt = e.Message;
            try
            {
                // The first save takes back the 300 in cash, bringing Xj to 0.
                Assert.True(window().SaveHandle(""));
                Assert.Equal(0f, Balance(orderNo).Xj);
                // The second window refuses by returning false with a prompt, not by a
                // FaultException.
                Assert.False(window().SaveHandle(""));
                Assert.Equal("该数据不能冲调", prompt);
            }
            finally
            {
                Common.Event.CustomShowMessage.ShowMessage = show;
            }
            // Only one red line points at the payment.
            Assert.Single(HotelConnect.SearchHAccounts(new THAccounts { _rich_id = id }));
        }

        [Fact]
        public void CheckedOutStayIsRolledBackInHouseWithItsShiftAndBreakfast()
        {
            TRRoom room = RoomTests.NewRoom();
            string orderNo = CheckInAndFirstNight(room);
            var order = UserConnect.SearchUOrder(new TUOrder { _order_no = orderNo }).Single();
            var rela = UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = orderNo }).Single();
            // 268 pays the first night so the check-out goes through.
            CollectCash(orderNo, room, 268);
            HotelConnect.SaveOut(new TUOrderRela { _rela_code = rela._rela_code, _group_mark = rela._group_mark },
                new TUOrder { _order_no = orderNo, _room_no = room._room_no, _room_code = room._room_code, _name = order._name, _price = order._price, _check_in_time = order._check_in_time, _due_check_out_time = order._due_check_out_time, _standard = order._standard },
                new TRRoom { _room_state_code = Constants.OC }, new TUHistoryOrder { _roomcharge = 268, _other = 0 });

            // OrderInquiry's 撤销退房 button: the stay's row, checked by OrderInquiryVm.RoolBackCheckOut (room, shift) and sent back as the order
            var row = UserConnect.QueryUOrderRelaPage(new TUOrderRela { _order_no = orderNo }).List.Single();
            Assert.Equal(room._room_no, row.RoomNumber);
            // Outorder must equal the number of the first shift found with _whether 0.
            Assert.Equal(HotelConnect.SearchHShift(new THShift { _whether = 0 }).First()._no, row.Outorder);
            // The row's UOrder is cast to TUOrder and given the row's _hotelcode before it is sent
            // back.
            var back = (TUOrder)row.UOrder;
            back._hotelcode = row._hotelcode;
            // The rollback is asked for with the row's relation code and group mark.
            Assert.True(HotelConnect.RoolBackCheckOutService(row._rela_code, back, row._group_mark));

            var reopened = UserConnect.SearchUOrder(new TUOrder { _order_no = orderNo }).Single();
            // The reopened order keeps the shift and breakfast it had before the check-out.
            Assert.Equal(order._in_class_no, reopened._in_class_no);
            Assert.Equal(order._breakfast, reopened._breakfast);
            // The relation row is back to in_state "3".
            Assert.Equal("3", UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = orderNo }).Single()._in_state);
        }

        [Fact]
        public void OrderEnquiryBillTabListsTheLinesOfTheRow()
        {
            // OrderInquiry's row details, 账单 tab (OrderInquiryVm.QueryInfo 1): the row as the enquiry lists it gets its account lines
            TRRoom room = RoomTests.NewRoom();
            string orderNo = CheckInAndFirstNight(room);
            // The enquiry's query, with null page settings, yields one row for the order.
            var row = UserConnect.QueryAllTUOrderRelaPage(new TUOrderRela { _order_no = orderNo }, null).List.Single();
            // QueryInfo(1, row) fills row.ThAccountsList; a view-model built with nulls is enough
            // for this call.
            new OrderInquiryVm(null, null).QueryInfo(1, row);
            // The first-night line must be among them, which is why this test waits for it.
            Assert.Contains(row.ThAccountsList, a => a._business_type == Constants.YYXM_SR_FF_QRZ);
        }

        [Fact]
        public void AccountsWindowListsTheOrdersOfItsRelation()
        {
            // AccountsProcessVm.Refresh: the orders of the relation the window is opened on
            TRRoom room = RoomTests.NewRoom();
            string orderNo = CheckInTests.CheckIn(room, 268);
            // The order's single relation row gives its code.
            string relaCode = UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = orderNo }).Single()._rela_code;
            // A lone check-in is the only order in its relation, so exactly one row comes back.
            Assert.Equal(orderNo, UserConnect.QueryUOrder(new TUOrder { _rela_code = relaCode }).Single()._order_no);
        }

        [Fact]
        public void PaymentMethodGetsACodeAndIsDeletedByIt()
        {
            // AddPayMethodWindow: a new payment method as PayMethodMaintenance's add button makes it
            string name = RoomTests.Unique("储值卡");
            // The fields are those the add window fills; no code is given.
            Assert.Equal(Constants.SUCCESS, HotelConnect.UpdateorAddHSettlement(new THSettlement { _name = name, _ischarge = 1, _isrefund = 0, _isjf = 0, _system_default = "1" }));
            var pay = HotelConnect.SearchHSettlement(new THSettlement()).Single(p => p._name == name);
            // The server assigns a code starting with "UZFFS".
            Assert.StartsWith("UZFFS", pay._code);
            // Deleting the item just read removes it from the full list.
            Assert.Equal(Constants.SUCCESS, HotelConnect.DeleteHSettlement(pay));
            Assert.DoesNotContain(HotelConnect.SearchHSettlement(new THSettlement()), p => p._name == name);
        }

        [Fact]
        public void GuestBalanceEnquiryPagesInHouseOrdersWithTheirSums()
        {
            // GuestBalanceInquiryVm.QueryAccoutsOrder: in-house orders by room number, the last row carrying the sums
            var room = RoomTests.NewRoom();
            string orderNo = CheckInTests.CheckIn(room, 268);
            CollectCash(orderNo, room, 500);
            // The first page of 10, filtered by the new room's number.
            var page = UserConnect.QueryUGuestBalanceInquiry(new TUOrder { _room_no = room._room_no }, new PageUtil { _pageIndex = 1, _pagesize = 10 });
            Assert.Equal(orderNo, page.List.First()._order_no);
            // The last row carries the sums; SumXj shows the 500 collected.
            Assert.Equal(500f, page.List.Last().SumXj);
        }

        // the NoShow window's 退款 (RefundWindow, flag "1") on a reservation holding a 100.5 cash 订金: NoShowVM's 现金 from the order's
        // SelectHAccountsYuee row lets RefundVM take back the 100.5, and not a cent more
        [Fact]
        public void NoShowRefundTakesBackTheCashPaidToTheCent()
        {
            // A reservation made without arguments; its order number holds the deposit.
            string orderNo = ReservationTests.SaveReserve(null);
            // A 100.5 cash deposit, with a serial number from GetSerialNo(Constants.DJ).
            Assert.Equal(Constants.SUCCESS, HotelConnect.SaveDjAccounts(new THAccounts
            {
                _no = orderNo, _money = 100.5f, _business_type = "YW-JS-DJ-XJ", _business_detail = "现金订金", _payment_method = Constants.ZFFS_XJ,
                _class_no = HotelConnect.SearchHShiftNo(), _creater = "admin", _serial_no = Model.WareHouseConnect.GetSerialNo(Constants.DJ), _num = 1
            }));
            // NoShowVM is built on the reservation as read back; its Statistical is what RefundVM
            // checks the refund against.
            var noShow = new NoShowVM(new DestineManagementBusModel { _Reserve = UserConnect.SearchUReserve(new TUReserve { _order_no = orderNo }).Single() });
            // Each refund opens a new RefundVM on the same Statistical and AddAccountsList, so
            // whatever one window adds stays in the shared list.
            Func<float, bool> refund = money =>
            {
                var window = new RefundVM(noShow.Statistical, new THAccounts(), noShow.AddAccountsList);
                window.AddHAccounts._money = money;
                string result = "";
                // Flag "1" and a result string passed by ref, as RefundWindow calls it.
                return window.SaveHandle("1", ref result);
            };

            string prompt = null;
            var show = Common.Event.CustomShowMessage.ShowMessage;
            Common.Event.CustomShowMessage.ShowMessage = (sender, e) => prompt = e.Message;
            try
            {
                // 100.51 is one cent over the 100.5 paid and is refused with its prompt.
                Assert.False(refund(100.51f));
                Assert.Equal("退款现金金额不能大于现金可退额", prompt);
                Assert.True(refund(100.5f));
            }
            finally
            {
                Common.Event.CustomShowMessage.ShowMessage = show;
            }
            // Only the accepted 100.5 line is in the list; the refused try added none.
            Assert.Equal(100.5f, noShow.AddAccountsList.Single()._money);
        }

        // InvoicingWindow as 订单查询 opens it (InvoicingVM.Init): the 余额 is 总收款 less 总消费 and 其他应收, its 支付宝 part from the stay's row
        [Fact]
        public void InvoicingWindowShowsWhatTheStayOwes()
        {
            TRRoom room = RoomTests.NewRoom();
            string orderNo = CheckInAndFirstNight(room);
            // 50.5 in cash on top of the 268 first night.
            CollectCash(orderNo, room, 50.5f);
            // A further 50 posted under YYXM_JS_SK_AliPay, with its payment method.
            Assert.True(HotelConnect.SaveHAccounts(new THAccounts
            {
                _no = orderNo, _room_code = room._room_code, _room_no = room._room_no, _money = 50, _num = 1, _class_no = HotelConnect.SearchHShiftNo(),
                _creater = "admin", _business_type = Constants.YYXM_JS_SK_AliPay, _business_detail = "支付宝收款", _payment_method = Constants.ZFFS_AliPay
            }));
            // The window is opened on the order's row as QueryUOrderRelaPage lists it.
            var invoicing = new InvoicingVM(UserConnect.QueryUOrderRelaPage(new TUOrderRela { _order_no = orderNo }).List.Single());
            // Receipts 50.5 + 50 = 100.5, less the 268 first night, gives -167.5.
            Assert.Equal(-167.5f, invoicing.SelectOrders.UOrder.Ye);
            // ZfbPay is a decimal holding the 50 posted under that item.
            Assert.Equal(50m, invoicing.SelectOrders.UOrder.ZfbPay);
        }

        // the 临客 window (临客账务: TemporaryWindow(null)): 商品 (MinibarsVm "2") and 收款 (CollectionVM "1") post on its SelectOrders.UOrder,
        // and 确定 with that 余额 at 0 saves the 临客 (TemporaryVM.SaveHandle("1"), whose 成功 prompt after the save is a WPF message box)
        [Fact]
        public void TemporaryWindowSavesGoodsAndTheirCashPayment()
        {
            string warehouse = WarehouseTests.MinibarWarehouse();
            // A warehouse stocked with 3 units of a new good.
            string goods = WarehouseTests.NewGoods(warehouse, 3);
            var vm = new TemporaryVM(null);
            // Each row is copied to Model.HotelModels.Accounts, the row type the view-model's
            // lists hold; index 1 goes to the goods list and index 0 to the accounts list.
            var lines = ReportTests.GoodsPaidInCash(null, warehouse, goods, 2).Select(Rows.Copy<Model.HotelModels.Accounts>).ToList();
            vm.GoodAccountsList.Add(lines[1]);
            // Ye is set to -30 with the goods and raised by 30 with the payment, as the two
            // windows would, leaving the 0 that the save needs.
            vm.SelectOrders.UOrder.Ye = -30;
            vm.AddAccountsList.Add(lines[0]);
            vm.SelectOrders.UOrder.Ye += 30;
            // A FileNotFoundException from SaveHandle is swallowed; what the save posted is
            // checked below.
            try { vm.SaveHandle("1"); } catch (FileNotFoundException) { }

            // The order is found through the goods line, whose _payment_method holds the goods
            // code, and its balance is read.
            var order = Balance(HotelConnect.SearchHAccounts(new THAccounts { _payment_method = goods }).Single()._no);
            // 30 consumed, 30 received and a balance of 0.
            Assert.Equal(new float?[] { 30, 30, 0 }, new[] { order.Zxf, order.Zsk, order.Ye });
        }

        // the 免单 window (FreeWindow, flag ""): a negative amount is refused with its prompt and nothing is posted
        [Fact]
        public void FreeWindowRefusesANegativeAmount()
        {
            TRRoom room = RoomTests.NewRoom();
            string orderNo = CheckInTests.CheckIn(room, 268);
            var free = new FreeVM(new AccountsOrder { _order_no = orderNo, _room_no = room._room_no, _room_code = room._room_code, Zxf = 268 },
                null, new ObservableCollection<Model.HotelModels.Accounts>());
            string prompt = null;
            var show = Common.Event.CustomShowMessage.ShowMessage;
            Common.Event.CustomShowMessage.ShowMessage = (sender, e) => prompt = e.Message;
            try
            {
                // A negative amount; the window must refuse it before posting.
                free.AddHAccounts._money = -50;
                Assert.False(free.SaveHandle(""));
                Assert.Equal("金额要大于0", prompt);
            }
            finally
            {
                Common.Event.CustomShowMessage.ShowMessage = show;
            }
            // No free line was posted on the order.
            Assert.Empty(HotelConnect.SearchHAccounts(new THAccounts { _no = orderNo, _business_type = Constants.YYXM_JS_MD }));
        }

        // RichVM 部分冲调 of a goods line: the number asked is held against the line's units, not its money (2 of 3 units worth 1.5 in all)
        [Fact]
        public void PartialReversalOfGoodsIsCheckedAgainstTheUnits()
        {
            TRRoom room = RoomTests.NewRoom();
            string orderNo = CheckInTests.CheckIn(room, 268);
            // Three units for 1.5 in all, so 0.5 a unit.
            Assert.True(HotelConnect.SaveHAccounts(new THAccounts
            {
                _no = orderNo, _room_code = room._room_code, _room_no = room._room_no, _money = 1.5f, _num = 3, _class_no = HotelConnect.SearchHShiftNo(),
                _creater = "admin", _business_type = Constants.YYXM_SR_XF_QT, _business_detail = "收入-消费-其他"
            }));
            // The line as the balance listing gives it; rows without an id are skipped.
            var line = HotelConnect.SearchHAccountsAndBalance(new THAccounts { _no = orderNo }).List.Single(a => a._business_type == Constants.YYXM_SR_XF_QT && a._id != null);
            // Partial mode: IsCompletely false and IsPart true.
            var rich = new RichVM(new AccountsOrder { _order_no = orderNo }, null, line, new ObservableCollection<Model.HotelModels.Accounts>()) { IsCompletely = false, IsPart = true, _SelectRemark = "录错" };
            // In partial mode _money holds the number of units asked: 2 of the 3 units, allowed
            // even though 2 is more than the line's 1.5 of money.
            rich.AddHAccounts._money = 2;

            string prompt = null;
            var show = Common.Event.CustomShowMessage.ShowMessage;
            Common.Event.CustomShowMessage.ShowMessage = (sender, e) => prompt = e.Message;
            try
            {
                // The recorded prompt is the assertion's message, so a refusal shows its reason.
                Assert.True(rich.SaveHandle(""), prompt);
            }
            finally
            {
                Common.Event.CustomShowMessage.ShowMessage = show;
            }
            // The red line's money is 1.5 / 3 * 2 = 1, written as -1.
            Assert.Equal(-1f, HotelConnect.SearchHAccounts(new THAccounts { _rich_id = line._id }).Single()._money);
        }

        // PayCashVm (the goods window's 现金结账): a payment the server refuses (the goods are short) leaves the list as it was, so 确定 once more
        // does not send a second cash line with the goods
        [Fact]
        public void RefusedCashPaymentOfGoodsLeavesTheListAsItWas()
        {
            TRRoom room = RoomTests.NewRoom();
            string orderNo = CheckInTests.CheckIn(room, 268);
            string warehouse = WarehouseTests.MinibarWarehouse();
            // Only one unit in stock.
            string goods = WarehouseTests.NewGoods(warehouse, 1);
            // The goods line for 2 units, more than the one unit the warehouse holds.
            var list = new ObservableCollection<Model.HotelModels.Accounts> { Rows.Copy<Model.HotelModels.Accounts>(ReportTests.GoodsPaidInCash(orderNo, warehouse, goods, 2)[1]) };
            var pay = new PayCashVm(new AccountsOrder { _order_no = orderNo, _room_no = room._room_no, _room_code = room._room_code, PayDeposit = 30 }, list);

            var show = Common.Event.CustomShowMessage.ShowMessage;
            // A handler that drops every prompt; only the results and the list are checked.
            Common.Event.CustomShowMessage.ShowMessage = (sender, e) => { };
            try
            {
                // The server refuses the payment, and the second OkClick is refused the same way.
                Assert.False(pay.OkClick());
                Assert.False(pay.OkClick());
            }
            finally
            {
                Common.Event.CustomShowMessage.ShowMessage = show;
            }
            // The list still holds only the goods line, with no cash line added by either try.
            Assert.Single(list);
        }

        // the 订单 rows of 交班账务查询 (ShiftAccountsQueryVm.QueryBybusiness for 本班), read off the wire
        static PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj OrderRows(THAccounts uo, PageUtil pageUtil)
        {
            // The current shift number is set as both the shift and _no_for_team filters before
            // the call.
            string shift = HotelConnect.SearchHShiftNo();
            uo._class_no = shift;
            uo._no_for_team = shift;
            // The call goes straight through ServiceChannel to the IHAccounts contract of
            // "HotelService".
            return ServiceChannel.Call<IHAccounts, PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj>("HotelService", c => c.QueryHAccountsByOrderPage(uo, pageUtil));
        }

        // with a guest's name typed, one row a page: page 1 holds that guest's stay, counted alone, though other stays of the shift come before it
        [Fact]
        public void ShiftAccountsByOrderPagesTheNamedGuestsStaysOnly()
        {
            TRRoom first = RoomTests.NewRoom(), second = RoomTests.NewRoom();
            // Both stays get a 134 half-day line in the current shift; the first one is posted
            // before the named guest's.
            PostHalfDayFee(CheckInTests.CheckIn(first, 268), first, 134);
            string orderNo = CheckInTests.CheckIn(second, 268);
            PostHalfDayFee(orderNo, second, 134);

            // Filtered by the second guest's name, one row per page.
            var page = OrderRows(new THAccounts { _name = UserConnect.SearchUOrder(new TUOrder { _order_no = orderNo }).Single()._name }, new PageUtil { _pageIndex = 1, _pagesize = 1 });
            // Page 1 holds only the named guest's order, and the total count is 1.
            Assert.Equal(orderNo, page.List.Single()["no"]);
            Assert.Equal(1, page.PageUtil._totalCount);
        }

        // a 反结账 (FCheckOutVM.SaveHandle) of a stay that was then taken back in house (撤销退房) and joined to another room is left alone in its
        // relation: the shift's 订单 rows still list it
        [Fact]
        public void ShiftAccountsByOrderListsAReversalLeftAloneInItsRelation()
        {
            TRRoom room = RoomTests.NewRoom(), other = RoomTests.NewRoom();
            string orderNo = CheckInAndFirstNight(room);
            CollectCash(orderNo, room, 268);
            var rela = UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = orderNo }).Single();
            // The check-out's returned message must be "退房成功".
            Assert.Equal("退房成功", CheckOut(rela._rela_code, rela._group_mark, orderNo, room));
            // The history row is read for the reversal below.
            var history = UserConnect.SearchUHistoryOrder(new TUHistoryOrder { _checkinno = orderNo }).Single();
            // A 10 cash line sent with the reversal.
            var cash = new THAccounts { _no = orderNo, _room_no = room._room_no, _money = 10, _num = 1, _business_type = Constants.YYXM_JS_SK_XJ, _business_detail = "现金收款", _payment_method = Constants.ZFFS_XJ, _class_no = HotelConnect.SearchHShiftNo(), _creater = "admin" };
            // The reversal's result starts with Constants.SUCCESS.
            Assert.StartsWith(Constants.SUCCESS, HotelConnect.SaveFCheckOut(new[] { cash }, rela._rela_code, history, orderNo));
            // The reversal makes a new order whose relation row has _related_order_no set to the
            // original order.
            string reversal = UserConnect.SearchUOrderRela(new TUOrderRela { _related_order_no = orderNo }).Single()._order_no;

            var row = UserConnect.QueryUOrderRelaPage(new TUOrderRela { _order_no = orderNo }).List.Single();
            // As in the rollback test, the row's UOrder gets the row's _hotelcode before it is
            // sent back.
            var back = (TUOrder)row.UOrder;
            back._hotelcode = row._hotelcode;
            Assert.True(HotelConnect.RoolBackCheckOutService(row._rela_code, back, row._group_mark));
            // The rolled-back order joins the new room's relation as its second room.
            JoinRooms(CheckInTests.CheckIn(other, 268), orderNo);

            // With an empty filter and null paging, the shift's order rows still include the
            // reversal's order number.
            Assert.Contains(OrderRows(new THAccounts(), null).List, r => reversal.Equals(r["no"]));
        }
    }
}
