/*
 * Server-backed tests of check-in. WalkIn builds a one-guest day stay on a room, and CheckIn sends
 * it through UserConnect.CheckInNew and returns its single order number. The tests then read
 * orders, relations, logs, room states and companions back through the service connections.
 * NewActivity saves a one-price room activity, which several tests use to check which activities
 * the check-in window offers and how it prices a stay. All the tests share the running server of
 * the "Server" collection and work on newly created rooms and unique names.
 */
using System;
using System.Linq;
using System.ServiceModel;
using Common;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserService;
using Xunit;

namespace Hotel.Tests
{
    // Walk-in check-in through UserConnect.CheckInNew, as the check-in window's view-model (002 CheckInNewVM) sends it.
    [Collection("Server")]
    public class CheckInTests
    {
        /// <summary>
        /// Taking the fixture ties the class to the collection's shared server; the value itself is
        /// not used.
        /// </summary>
        public CheckInTests(ServerFixture server)
        {
        }

        // CheckInNewVM.CtorCheckInList: the main guest, the order (day stay, standard, price) and the chosen room
        internal static TUCheckIn WalkIn(TRRoom room, float price)
        {
            // Name and certificate come from RoomTests.Unique; the certificate is "3101" followed
            // by the unique part padded with zeros to at least 14 characters.
            var guest = new TUGuest { _name = RoomTests.Unique("李"), _cert_no = "3101" + RoomTests.Unique("1").PadLeft(14, '0'), _cert_type = "1", _sex = 1, _mobile = "13900000000" };
            // The order copies the guest's name and certificate and the room's number and type. It
            // is a one-day stay due out at noon tomorrow, at the price passed in.
            var order = new TUOrder
            {
                _name = guest._name, _cred_type_code = guest._cert_type, _cred_no = guest._cert_no, _room_no = room._room_no, _room_type_code = room._room_type_code,
                _standard_type = 1, _standard = "HSTAND150117000001", _is_handprice = 0, _market_type = Constants.KYSK, _channel = "前台",
                _due_check_out_time = DateTime.Now.Date.AddDays(1).AddHours(12), _days = 1, _call_level = 0, _account_to = 0, _free_talk = 0,
                _order_source = "0", _price = price, _breakfast = "0"
            };
            // No companion guests, given as an empty array; TogetherGuestIsSavedWithTheOrder
            // replaces it with one guest.
            return new TUCheckIn { _tuGestField = guest, _tuOrderField = order, _trRoomField = room, _Tutogethers = new TUGuest[0] };
        }

        /// <summary>
        /// Used by other test classes as well: it checks a new walk-in into the room at the price
        /// and returns the order number.
        /// </summary>
        internal static string CheckIn(TRRoom room, float price)
        {
            return CheckIn(WalkIn(room, price));
        }

        static string CheckIn(TUCheckIn stay)
        {
            // The group test passes a team as the second argument; here all three middle arguments
            // are null and there is one stay.
            CheckInResponse response = UserConnect.CheckInNew(CheckIntype.NORMALCHECKIN, null, null, null, new[] { stay });
            // The response's Result is the assertion message, so a refused check-in shows the
            // server's text.
            Assert.True(response.IsSuccess, response.Result);
            // Single fails unless exactly one order number came back for the one stay.
            return response.OrderNoList.Single();
        }

        [Fact]
        public void WalkInCheckInOpensTheOrderAndOccupiesTheRoom()
        {
            TRRoom room = RoomTests.NewRoom();
            string orderNo = CheckIn(room, 268);

            // The order is read back by its number, so the checks see what the server stored
            // rather than what was sent.
            var order = UserConnect.SearchUOrder(new TUOrder { _order_no = orderNo }).Single();
            Assert.Equal(room._room_code, order._room_code);
            Assert.Equal(268f, order._price);
            Assert.NotNull(order._check_in_time);
            // _in_class_no and the relation's _rela_code are filled by the server; they are only
            // checked for being non-empty.
            Assert.False(string.IsNullOrEmpty(order._in_class_no));
            Assert.False(string.IsNullOrEmpty(UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = orderNo }).Single()._rela_code));
            // After the check-in the room's state code is Constants.OC.
            Assert.Equal(Constants.OC, RoomConnect.SearchRRoom(new TRRoom { _room_code = room._room_code }).Single()._room_state_code);
        }

        [Fact]
        public void CheckInToAnOccupiedRoomIsRefused()
        {
            TRRoom room = RoomTests.NewRoom();
            CheckIn(room, 268);

            // The second check-in is refused with a FaultException whose message contains
            // Constants.RZTSOCOD, not with a failed response.
            var fault = Assert.ThrowsAny<FaultException>(() => UserConnect.CheckInNew(CheckIntype.NORMALCHECKIN, null, null, null, new[] { WalkIn(room, 268) }));
            Assert.Contains(Constants.RZTSOCOD, fault.Message);
            // Only the first order exists for the room, so the refused attempt left no order
            // behind.
            Assert.Single(UserConnect.SearchUOrder(new TUOrder { _room_code = room._room_code }));
        }

        [Fact]
        public void TeamCheckInOpensTheTeamAndLogsEachRoom()
        {
            // CheckInNewVM.CtorTeamReserveReserveRoomCheckInTypeModel: the team names a public-pay template (SearchUMaleModel)
            var team = new TUTeam { _team_name = RoomTests.Unique("团"), _channel = "前台", _male_code = UserConnect.SearchUMaleModel(new TUMaleModel()).First()._code, _market_type = Constants.KYSK, _isgroup = 1, _standard_type = "1", _standard = "HSTAND150117000001", _daynum = 1 };
            // GROUPCHECKIN carries the team as the second argument and two stays in two new rooms,
            // at 200 and 210.
            CheckInResponse response = UserConnect.CheckInNew(CheckIntype.GROUPCHECKIN, null, team, null, new[] { WalkIn(RoomTests.NewRoom(), 200), WalkIn(RoomTests.NewRoom(), 210) });
            Assert.True(response.IsSuccess, response.Result);

            // The team, found by the relation code the response returns, is in state "2".
            Assert.Equal("2", UserConnect.SearchUTeam(new TUTeam { _rela_code = response.RelaCode }).Single()._state);
            // One order number comes back for each of the two stays.
            Assert.Equal(2, response.OrderNoList.Length);
            foreach (string orderNo in response.OrderNoList)
            {
                // Each order has exactly one check-in log, and its business type is "Y2-1".
                Assert.Equal("Y2-1", UserConnect.SearchUCheckInLog(new TUCheckInLog { _order_no = orderNo }, null).List.Single()._business_type);
            }
        }

        [Fact]
        public void TogetherGuestIsSavedWithTheOrder()
        {
            TUCheckIn checkIn = WalkIn(RoomTests.NewRoom(), 268);
            // The companion gets prefix "3102" and a different Unique seed, so its certificate
            // differs from the main guest's.
            var together = new TUGuest { _name = RoomTests.Unique("王"), _cert_no = "3102" + RoomTests.Unique("2").PadLeft(14, '0'), _cert_type = "1", _sex = 1 };
            checkIn._Tutogethers = new[] { together };
            CheckInResponse response = UserConnect.CheckInNew(CheckIntype.NORMALCHECKIN, null, null, null, new[] { checkIn });
            Assert.True(response.IsSuccess, response.Result);

            // The companion is found by _checkinno holding the order number, and its certificate
            // comes back in _idnumber.
            var saved = UserConnect.SearchUTogether(new TUTogether { _checkinno = response.OrderNoList.Single() }).Single();
            Assert.Equal(together._name, saved._name);
            Assert.Equal(together._cert_no, saved._idnumber);
        }

        [Fact]
        public void RoomPickerListsAVacantRoomAndTakesTheCheckedOne()
        {
            // SelectRoom: 选择 lists the vacant rooms by building and floor (SelectRoomType "1"); checking one chooses it
            var room = RoomTests.NewRoom();
            // Rooms are listed for hotel H0001 with SelectRoomType "1"; the list is read straight
            // after construction.
            var vm = new CheckIn.ViewModel.SelectRoomViewModel(new Model.UserModels.SelectRoomPar { HotelCode = "H0001", SelectRoomType = "1" });
            // Rooms are grouped, so SelectMany flattens the groups first; SingleOrDefault also
            // fails if the room were listed twice.
            var listed = vm.RoomByTypeList.SelectMany(x => x.RoomList).SingleOrDefault(x => x.Room._room_code == room._room_code);
            Assert.NotNull(listed);
            // Checking the row is what selects it: it becomes the only selected room, the count
            // becomes 1 and OK is enabled.
            listed.IsCheck = true;
            Assert.Same(listed, vm.SelectRoomClientObc.Single());
            Assert.Equal(1, vm.SumCount);
            Assert.True(vm.CanOk);
        }

        // OrderInquiryVm's 押金单 (打印押金, PrintBillCommand) on a stay's row as the enquiry lists it (QueryAllTUOrderRelaPage): 中介, 单位 and 入住标准 from the row's UOrder
        [Fact]
        public void OrderEnquiryRowNamesTheStaysIntermediaryUnitAndStandard()
        {
            // Serial numbers give fresh codes for a new intermediary and a new unit, and the stay
            // then names both.
            string mediCode = Model.WareHouseConnect.GetSerialNo("MEDI"), archivesNo = Model.WareHouseConnect.GetSerialNo("UNIT");
            Assert.Equal("成功", UserConnect.UpdateorAddUMedi(new TUMedi { _medi_code = mediCode, _medi_name = "押金中介" + mediCode, _custom_type = 1, _is_disable = 0 }, null));
            Assert.Equal("成功", UserConnect.UpdateorAddUProtocolUnit(new TUProtocolUnit { _archives_no = archivesNo, _name = "押金单位" + archivesNo, _is_disable = 0 }));
            TUCheckIn stay = WalkIn(RoomTests.NewRoom(), 268);
            // The stay is marked with market type Constants.KYDW and carries the unit's archives
            // number and the intermediary's code.
            stay._tuOrderField._market_type = Constants.KYDW;
            stay._tuOrderField._unit_acc_no = archivesNo;
            stay._tuOrderField._medi_code = mediCode;
            string orderNo = UserConnect.CheckInNew(CheckIntype.NORMALCHECKIN, null, null, null, new[] { stay }).OrderNoList.Single();
            // The enquiry's paged query, page 1 at Constants.Pagesize, filtered to this one order.
            var row = UserConnect.QueryAllTUOrderRelaPage(new TUOrderRela { _order_no = orderNo }, new Model.HotelService.PageUtil { _pageIndex = 1, _pagesize = Constants.Pagesize }).List.Single();
            // All three names are read from the row's UOrder: the intermediary and unit saved
            // above, and "标准" for the standard WalkIn uses.
            Assert.Equal(new[] { "押金中介" + mediCode, "押金单位" + archivesNo, "标准" }, new[] { row.UOrder.MediName, row.UOrder.UnitName, row.UOrder.StandardName });
        }

        // 改房价 and the 押金单 read a stay's price from its row's UOrder: a price with cents (a 折扣率 activity's) keeps them
        [Fact]
        public void StaysRowKeepsThePricesCents()
        {
            // 253.3 has cents, and the row's price must still read back as 253.3.
            string orderNo = CheckIn(RoomTests.NewRoom(), 253.3f);
            Assert.Equal<float?>(253.3f, UserConnect.SearchAllOrderRela(new TUOrder { _order_no = orderNo }).Single().UOrder._price);
        }

        // 改房价 (ChangeRatesViewModel): a stay saved at an activity's price (UpdateorAddUOrder, 活动房价) and listed again (Refresh, SearchAllOrderRela's
        // in-house rows): NewAgreementAndPrice shows the row's UOrder.event_name as the current activity
        [Fact]
        public void ChangeRatesRowNamesTheStaysActivity()
        {
            TRRoom room = RoomTests.NewRoom();
            string eventName = RoomTests.Unique("改价活动");
            string orderNo = CheckIn(room, 268);
            // The stay's order is read from its row and cast to TUOrder so it can be changed and
            // saved again.
            var order = (TUOrder)UserConnect.SearchAllOrderRela(new TUOrder { _order_no = orderNo }).Single().UOrder;
            // _is_handprice 2 together with an activity code marks the price as an activity's.
            order._is_handprice = 2;
            order._activity_code = NewActivity(room, eventName);
            order._price = 158;
            Assert.Equal(Constants.SUCCESS, UserConnect.UpdateorAddUOrder(order));

            // Only the row with _in_state "3" is taken.
            var row = UserConnect.SearchAllOrderRela(new TUOrder { _order_no = orderNo }).Single(x => x._in_state == "3");
            Assert.Equal(2, row.UOrder._is_handprice);
            // event_name on that row is the name of the activity the order now names.
            Assert.Equal(eventName, row.UOrder.event_name);
        }

        // a 一口价 158 房价活动 on the room's type for all members (4) or every guest (7) (营销管理's 房价活动 save); its code
        static string NewActivity(TRRoom room, string eventName, int targetType = 4, string targetCode = null, short checkInType = 1)
        {
            // Saves an enabled activity of type "2" valid for a week from today, with one target
            // and one room price: pattern 1 at 158 for the room's type and the given check-in
            // type.
            Assert.True(HotelConnect.SaveTHEventMainByRoomPice(new Model.HotelService.THEventMain
            {
                _event_name = eventName, _event_type = "2", _start_date = DateTime.Today, _end_date = DateTime.Today.AddDays(7), _is_enable = 1, _valid_days = 127,
                htEventTarget = new[] { new Model.HotelService.THEventTarget { _target_type = targetType, _target_code = targetCode } },
                thEventRoomPrice = new[] { new Model.HotelService.THEventRoomPrice { _room_type_code = room._room_type_code, _event_pattern = 1, _value = 158, _check_in_type = checkInType } }
            }));
            // The save answers only true or false, so the code is found through the unique event
            // name.
            return HotelConnect.SearchTHEventMain(new Model.HotelService.THEventMain { _event_name = eventName }).Single()._event_code;
        }

        // CheckInNewVM.CommonInit/ResetRoomEvent/ResetRoomPrice: a member (4) is offered the members' activity on the room's type, and choosing it prices the day stay at 158
        [Fact]
        public void CheckInWindowOffersAMembersActivityAndPricesTheStayByIt()
        {
            TRRoom room = RoomTests.NewRoom();
            string eventCode = NewActivity(room, RoomTests.Unique("会员活动"));
            var events = new CheckIn.CommEventMain();
            // GetInUseEventMain loads the activities in use at this time; each test calls it
            // before GetEventMain and GetRoomPrice read from it.
            events.GetInUseEventMain(DateTime.Now);
            // Asking as target "4" with "targetcode" must list the new members' activity.
            Assert.Contains(events.GetEventMain(room._room_type_code, "4", "targetcode"), e => e._event_code == eventCode);
            // With check-in type 1 and the activity's code, the room price is the activity's one
            // price, 158.
            Assert.Equal(158m, events.GetRoomPrice(room._room_type_code, 1, "1", "targetcode", "HSTAND150117000001", eventCode, "H0001").RoomPrice);
        }

        // CheckInNewVM.ResetRoomEvent for a 散客 (0, "targetcode"): an activity for every guest (7) is offered
        [Fact]
        public void CheckInWindowOffersAnActivityForEveryGuestToAWalkIn()
        {
            TRRoom room = RoomTests.NewRoom();
            string eventCode = NewActivity(room, RoomTests.Unique("全部活动"), 7);
            var events = new CheckIn.CommEventMain();
            events.GetInUseEventMain(DateTime.Now);
            // A walk-in asks as "0", and an activity aimed at target 7 is still offered to it.
            Assert.Contains(events.GetEventMain(room._room_type_code, "0", "targetcode"), e => e._event_code == eventCode);
        }

        // CheckInNewVM with a 房价活动 chosen (is_handprice 2 and the activity's code): the stay is checked in and its 房价活动日志 names the activity
        [Fact]
        public void CheckInAtAnActivityPriceIsLoggedWithTheActivity()
        {
            TRRoom room = RoomTests.NewRoom();
            string eventName = RoomTests.Unique("入住活动");
            TUCheckIn stay = WalkIn(room, 158);
            // The order itself carries the activity: _is_handprice 2, the new activity's code, and
            // its price of 158.
            stay._tuOrderField._is_handprice = 2;
            stay._tuOrderField._activity_code = NewActivity(room, eventName);
            string orderNo = CheckIn(stay);
            // One of the order's check-in logs has the activity's name after "/活动名称:" in its
            // detail.
            Assert.Contains(UserConnect.SearchUCheckInLog(new TUCheckInLog { _order_no = orderNo }, null).List, l => l._business_detail.Contains("/活动名称:" + eventName));
        }

        // CheckInNewVM.ResetRoomEvent for a unit's guest (5, the unit's archives_no): an activity for that chosen unit (对象 2, its code) is offered
        [Fact]
        public void CheckInWindowOffersAChosenUnitsActivityToItsGuest()
        {
            TRRoom room = RoomTests.NewRoom();
            string archivesNo = Model.WareHouseConnect.GetSerialNo("UNIT");
            Assert.Equal("成功", UserConnect.UpdateorAddUProtocolUnit(new TUProtocolUnit { _archives_no = archivesNo, _name = "活动单位" + archivesNo, _is_disable = 0 }));
            // The activity targets type 2, with the unit's archives number as the target code.
            string eventCode = NewActivity(room, RoomTests.Unique("单位活动"), 2, archivesNo);
            var events = new CheckIn.CommEventMain();
            events.GetInUseEventMain(DateTime.Now);
            // Asking as "5" with the same archives number finds that activity.
            Assert.Contains(events.GetEventMain(room._room_type_code, "5", archivesNo), e => e._event_code == eventCode);
        }

        // CheckInNewVM.ResetRoomEvent lists activities at a 按天 check-in only: a 钟点 (2) activity is not offered there, yet prices a 钟点 stay
        [Fact]
        public void CheckInWindowOffersNoHourlyActivityAtADayCheckIn()
        {
            TRRoom room = RoomTests.NewRoom();
            // The activity's room price is for check-in type 2 and is aimed at target 7.
            string eventCode = NewActivity(room, RoomTests.Unique("钟点活动"), 7, null, 2);
            var events = new CheckIn.CommEventMain();
            events.GetInUseEventMain(DateTime.Now);
            // A day-stay query leaves the hourly activity out of what is offered.
            Assert.DoesNotContain(events.GetEventMain(room._room_type_code, "0", "targetcode"), e => e._event_code == eventCode);
            // GetRoomPrice with check-in type 2 and no target still prices a stay by it at 158.
            Assert.Equal(158m, events.GetRoomPrice(room._room_type_code, 2, null, null, "HSTAND150117000001", eventCode, "H0001").RoomPrice);
        }

        // 早餐券回收 (BreakfastRecycleVM.GetBreakfastInfo): a room read after an in-house room, itself not in the house, has no vouchers left to recycle
        [Fact]
        public void BreakfastRecycleKeepsNoVouchersOfTheRoomReadBefore()
        {
            TRRoom room = RoomTests.NewRoom();
            string orderNo = CheckIn(room, 268);
            // Two vouchers for today, in state Constants.FFANG, on the stay's order and room.
            Assert.True(UserConnect.SaveBreakfastVoucher(new TUBreakfastVoucher { _orderNo = orderNo, _roomNo = room._room_no, _state = Constants.FFANG, _num = 2, _valid_date2 = DateTime.Now.Date, _createTime = DateTime.Now }));
            var show = Common.Event.CustomShowMessage.ShowMessage;
            // ShowMessage is replaced by a handler that does nothing while the view-model runs,
            // and is restored in finally so later tests see the original.
            Common.Event.CustomShowMessage.ShowMessage = (sender, e) => { };
            try
            {
                var vm = new CheckIn.ViewModel.BreakfastRecycleVM { Roomno = room._room_no };
                vm.GetBreakfastInfo();
                // The in-house room shows its 2 vouchers left.
                Assert.Equal(2, vm.ResidueCount);
                // The same view-model is then pointed at a new room that has no stay.
                vm.Roomno = RoomTests.NewRoom()._room_no;
                vm.GetBreakfastInfo();
                // The count must drop to 0 rather than keep the 2 from the room read before.
                Assert.Equal(0, vm.ResidueCount);
            }
            finally
            {
                Common.Event.CustomShowMessage.ShowMessage = show;
            }
        }
    }
}
