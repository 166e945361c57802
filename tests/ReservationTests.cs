using System;
using System.Linq;
using Common;
using DestineManagement.ViewModel;
using Model;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserService;
using Xunit;

namespace Hotel.Tests
{
    // Reservations through UserConnect, as the reservation module's view-models (006) save, find and cancel them.
    [Collection("Server")]
    public class ReservationTests
    {
        public ReservationTests(ServerFixture server)
        {
        }

        // DestineBussinessViewModel.SaveDestine: the order (state 0, order number from the YD rule) and one reserved room
        internal static string SaveReserve(string roomCode, string type = "RT01", int inDay = 0, string orderSource = null, int days = 1, string standardType = "0", string memberNo = "", string activityCode = null, float? handPrice = null)
        {
            DateTime inTime = DateTime.Now.Date.AddDays(inDay);
            var reserve = new TUReserve
            {
                _order_source = orderSource,
                _order_no = WareHouseConnect.GetSerialNo(Constants.YD), _state = "0", _name = RoomTests.Unique("张"), _mobile = "13800000000",
                _in_time = inTime, _out_time = inTime.AddDays(days), _keep_time = inTime.AddHours(23).AddMinutes(59), _daynum = days,
                _standard_type = standardType, _standard = "HSTAND150117000001", _isgroup = 0, _menber_no = memberNo, _unit_acc_no = "", _medi_code = "", _hotelcode = "H0001"
            };
            var room = new TUReserveRoom
            {
                _unit_acc_no = "HSTAND150117000001", _price = handPrice ?? 268, _roomtype_code = type, _is_handprice = handPrice != null ? 1 : activityCode == null ? 0 : 2, _activity_code = activityCode, _room_code = roomCode,
                _amount = 1, _state = "0", _main_order_no = reserve._order_no, _hotelcode = "H0001"
            };
            Assert.Equal(Constants.SUCCESS, UserConnect.UpdateorAddUReserve_new(reserve, new[] { room }, new TUReserveRoom[0]));
            return reserve._order_no;
        }

        // a room type of two guests (客房管理's 房型 save); its code
        static string NewRoomType()
        {
            string type = WareHouseConnect.GetSerialNo(Constants.RFX);
            Assert.Equal(Constants.SUCCESS, RoomConnect.UpdateorAddRRoomType(new TRRoomType { _room_type_code = type, _room_type_title = RoomTests.Unique("套房"), _check_in_num = 2 }));
            return type;
        }

        // 预订订单管理 (DestineOrderManagementVM, on 今天's 正常 reservations) searched by the reservation's 预订人 typed in its box: the reservation's row
        static Model.UserModels.DestineManagementBusModel OrderManagementRow(DestineOrderManagementVM vm, string orderNo)
        {
            Action settle = () => { do { System.Threading.Thread.Sleep(100); } while (vm.IsBusy); };
            settle();
            vm.DestinePerson = UserConnect.SearchUReserve(new TUReserve { _order_no = orderNo }).Single()._name;
            vm.SearchRerserve();
            settle();
            return vm.ReserveBusList.Single(r => r._Reserve._order_no == orderNo);
        }

        [Fact]
        public void ReserveIsSavedWithItsRoomAndFound()
        {
            string orderNo = SaveReserve("RM302");

            var found = UserConnect.SearchUReserve(new TUReserve { _order_no = orderNo }).Single();
            Assert.Equal("0", found._state);
            Assert.Equal("13800000000", found._mobile);
            Assert.Equal(1, found._daynum);
            Assert.False(string.IsNullOrEmpty(found._batch_no));

            var room = UserConnect.SearchUReserveRoom(new TUReserveRoom { _main_order_no = orderNo }).Single()._ReserveRoom;
            Assert.Equal("RM302", room._room_code);
            Assert.Equal("RT01", room._roomtype_code);
            Assert.Equal(268f, room._price);
            Assert.Equal("0", room._state);
            Assert.StartsWith("YDPF", room._order_no);
        }

        [Fact]
        public void ReserveIsCancelledWithItsRoomsUnlessItHoldsADeposit()
        {
            // DestineOrderManagementVM.CanCelDestine: state 1 cancels the order and frees its rooms
            string orderNo = SaveReserve("RM303");
            Assert.Equal(Constants.SUCCESS, UserConnect.UpdateCancelReserve(orderNo, "1"));
            Assert.Equal("1", UserConnect.SearchUReserve(new TUReserve { _order_no = orderNo }).Single()._state);
            var room = UserConnect.SearchUReserveRoom(new TUReserveRoom { _main_order_no = orderNo }).Single()._ReserveRoom;
            Assert.Equal("1", room._state);
            Assert.True(string.IsNullOrEmpty(room._room_code));

            // PayReservationVM.OkClick: a cash deposit on the order; an order holding one is not cancelled
            string paid = SaveReserve("RM301");
            var deposit = new Model.HotelService.THAccounts
            {
                _no = paid, _money = 100, _business_type = "YW-JS-DJ-XJ", _business_detail = "现金订金", _payment_method = Constants.ZFFS_XJ,
                _class_no = HotelConnect.SearchHShiftNo(), _creater = "admin", _serial_no = WareHouseConnect.GetSerialNo(Constants.DJ), _num = 1
            };
            Assert.Equal(Constants.SUCCESS, HotelConnect.SaveDjAccounts(deposit));
            Assert.Equal("有预订金不能取消！", UserConnect.UpdateCancelReserve(paid, "1"));
            Assert.Equal("0", UserConnect.SearchUReserve(new TUReserve { _order_no = paid }).Single()._state);
        }

        [Fact]
        public void ReservedRoomIsListedAndCheckedInFromTheReservation()
        {
            // DestineManagementViewModel.Refresh lists the reservation's rooms; CheckInNewVM.InitWithDestine checks them in
            TRRoom room = RoomTests.NewRoom();
            string orderNo = SaveReserve(room._room_code);
            var reserved = UserConnect.SelectDestineRoom(new TUReserve { _order_no = orderNo }).Single()._ReserveRoom;
            Assert.Equal(room._room_code, reserved._room_code);
            Assert.Equal("0", reserved._state);

            var reserve = UserConnect.SearchUReserve(new TUReserve { _order_no = orderNo }).Single();
            CheckInResponse response = UserConnect.CheckInNew(CheckIntype.RESERVESINGLECHECKIN, reserve, null, new[] { reserved }, new[] { CheckInTests.WalkIn(room, 268) });
            Assert.True(response.IsSuccess, response.Result);
            Assert.Equal(reserved._order_no, response.OrderNoList.Single());
            Assert.Equal("Y2-2", UserConnect.SearchUCheckInLog(new TUCheckInLog { _order_no = reserved._order_no }, null).List.Single()._business_type);
            Assert.Equal("2", UserConnect.SelectDestineRoom(new TUReserve { _order_no = orderNo }).Single()._ReserveRoom._state);
        }

        [Fact]
        public void ReservationDepositIsListedAndBecomesTheStaysDepositAtCheckIn()
        {
            TRRoom room = RoomTests.NewRoom();
            string orderNo = SaveReserve(room._room_code);
            Assert.Equal(Constants.SUCCESS, HotelConnect.SaveDjAccounts(new Model.HotelService.THAccounts
            {
                _no = orderNo, _money = 100, _business_type = "YW-JS-DJ-XJ", _business_detail = "现金订金", _payment_method = Constants.ZFFS_XJ,
                _class_no = HotelConnect.SearchHShiftNo(), _creater = "admin", _serial_no = WareHouseConnect.GetSerialNo(Constants.DJ), _num = 1
            }));
            // DestineManagementViewModel.Refresh: the list's 预订金 sums the reservation's lines of the 订金 prefix
            Assert.Equal(100f, HotelConnect.SearchHAccounts(new Model.HotelService.THAccounts { _no = orderNo, _business_type_like = "YW-JS-DJ" }).Sum(a => a._money ?? 0));

            // CheckInNewVM.InitWithDestine: at check-in the deposit moves to the stay as its 押金
            var reserved = UserConnect.SelectDestineRoom(new TUReserve { _order_no = orderNo }).Single()._ReserveRoom;
            var reserve = UserConnect.SearchUReserve(new TUReserve { _order_no = orderNo }).Single();
            CheckInResponse response = UserConnect.CheckInNew(CheckIntype.RESERVESINGLECHECKIN, reserve, null, new[] { reserved }, new[] { CheckInTests.WalkIn(room, 268) });
            Assert.True(response.IsSuccess, response.Result);
            Assert.Equal(100f, HotelConnect.SearchHAccounts(new Model.HotelService.THAccounts { _no = response.OrderNoList.Single(), _business_type = "YW-JS-YJ-XJ" }).Single()._money);
        }

        // 预订订单管理 (DestineOrderManagementVM.SelectReseveOrderList, searched by arrival day; 全部 sends "" as the source, type and
        // state, and 高级's cleared 团队名 and 批次 boxes send ""): each row's 预订金 is its 定金 lines' sum
        [Fact]
        public void ReservationListShowsEachReservationsDeposit()
        {
            DateTime day = DateTime.Now.Date.AddDays(200);
            var orders = new[] { 150f, 300f, 0f }.Select(money =>
            {
                string orderNo = SaveReserve(RoomTests.NewRoom()._room_code, inDay: 200);
                Assert.Equal(Constants.SUCCESS, money == 0 ? Constants.SUCCESS : HotelConnect.SaveDjAccounts(new Model.HotelService.THAccounts
                {
                    _no = orderNo, _money = money, _business_type = "YW-JS-DJ-XJ", _business_detail = "现金订金", _payment_method = Constants.ZFFS_XJ,
                    _class_no = HotelConnect.SearchHShiftNo(), _creater = "admin", _serial_no = WareHouseConnect.GetSerialNo(Constants.DJ), _num = 1
                }));
                return orderNo;
            }).ToArray();
            System.Collections.Generic.Dictionary<object, object>[] rooms = null;
            var page = UserConnect.QueryUReservePage(new TUReserve { _in_time = day, _in_time1 = day, _order_source = "", _order_type = "", _state = "", _groupname = "", _batch_no = "", _hotelcode = "H0001" }, new Model.HotelService.PageUtil { _pageIndex = 1, _pagesize = 20 }, ref rooms);
            Assert.Equal(new[] { 150f, 300f, 0f }, orders.Select(no => page.List.Single(r => r._Reserve._order_no == no).Reservation));
        }

        // 预订订单管理's 预订 (DestineBussinessViewModel with no reservation): 间数 1 typed on a room type's row adds a line of that type
        // whose 房价方案 list ends with 手工房价, its first plan chosen
        [Fact]
        public void ReservationWindowAddsALineForTheRoomsTyped()
        {
            var vm = new DestineBussinessViewModel(null, "H0001");
            DestineRoomState type = vm.DestinRoomLeft.First(r => r.Roomtype != "全部房型");
            type.Makeroomnum = 1;
            Model.UserModels.ResserveRoomModel line = vm._StandardDestineRoomList.Single();
            Assert.Equal(type.Trroomtype._room_type_code, line._ReserveRoom._roomtype_code);
            Assert.Equal(new[] { line._SelectHousePlan, Constants.FJFASGFJ }, line.HousePlanObc);
        }

        // 查预订入住's 入住 opens CheckInNew(row): CheckInNewVM.InitWithDestine checks in each of the row's rooms that names its room
        // number (_RoomNumber, titled _RoomTypeTitle) and is still reserved; a room already checked in is left out
        [Fact]
        public void CheckInFromTheCheckBookTakesTheReservedRoomsByNumber()
        {
            TRRoom room = RoomTests.NewRoom();
            string orderNo = SaveReserve(room._room_code, standardType: "1");
            var vm = new CheckBookWindowViewModel();
            vm.QueryCheckBook(vm.SelectOrderDate, Constants.PageIndex, 100);
            var row = vm.ReserveList.Single(r => r._Reserve._order_no == orderNo);
            Func<TUCheckIn[]> initWithDestine = () =>
            {
                vm.GetReserveRoomList(row);
                return row._ReserveRoomList.Where(r => !string.IsNullOrEmpty(r._RoomNumber) && r._ReserveRoom._state == "0").Select(r => CheckInTests.WalkIn(
                    new TRRoom { _room_no = r._RoomNumber, _room_code = r._ReserveRoom._room_code, _room_type_code = r._ReserveRoom._roomtype_code }, 268)).ToArray();
            };
            TUCheckIn[] checkIns = initWithDestine();
            Assert.Equal(new[] { room._room_no + " 标准间" }, row._ReserveRoomList.Select(r => r._RoomNumber + " " + r._RoomTypeTitle));
            CheckInResponse response = UserConnect.CheckInNew(CheckIntype.RESERVESINGLECHECKIN, row._Reserve, null, row._ReserveRoomList.Select(r => r._ReserveRoom).ToArray(), checkIns);
            Assert.True(response.IsSuccess, response.Result);
            Assert.Equal(room._room_code, UserConnect.SearchUOrder(new TUOrder { _order_no = response.OrderNoList.Single() }).Single()._room_code);
            Assert.Empty(initWithDestine());
        }

        [Fact]
        public void ArrangedReservationsDueTodayAreCheckedInFromTheCheckBookList()
        {
            // 查预订入住 as DestineManagementModule opens it (今日预抵): two reservations on the normal standard with a room each, the second
            // a member's, and one without a room
            TUGuest guest;
            TUMember member = MemberTests.NewMember(out guest);
            member._member_type = "UHYLX150114000001";
            string memberNo = UserConnect.SearchUMember(new TUMember { _id = UserConnect.SaveUMemberAndUGuest(member, guest) }).Single()._acc_no;
            string[] arranged = { SaveReserve(RoomTests.NewRoom()._room_code, standardType: "1"), SaveReserve(RoomTests.NewRoom()._room_code, standardType: "1", memberNo: memberNo) };
            string unarranged = SaveReserve(null);
            var vm = new CheckBookWindowViewModel();
            vm.QueryCheckBook(vm.SelectOrderDate, Constants.PageIndex, 100);
            // no room arranged: the row's 入住 stays off
            Assert.False(vm.ReserveList.Single(r => r._Reserve._order_no == unarranged).Rzbtn);

            foreach (string orderNo in arranged)
            {
                // the row's 入住 lists its rooms and opens CheckInNew(row), whose view-model checks them in with the reservation
                var row = vm.ReserveList.Single(r => r._Reserve._order_no == orderNo);
                Assert.True(row.Rzbtn);
                vm.GetReserveRoomList(row);
                TUReserveRoom reserved = row._ReserveRoomList.Single()._ReserveRoom;
                TRRoom room = RoomConnect.SearchRRoom(new TRRoom { _room_code = reserved._room_code }).Single();
                CheckInResponse response = UserConnect.CheckInNew(CheckIntype.RESERVESINGLECHECKIN, row._Reserve, null, new[] { reserved }, new[] { CheckInTests.WalkIn(room, 268) });
                Assert.True(response.IsSuccess, response.Result);
                Assert.Equal("2", UserConnect.SelectDestineRoom(new TUReserve { _order_no = orderNo }).Single()._ReserveRoom._state);
            }
            vm.QueryCheckBook(vm.SelectOrderDate, Constants.PageIndex, 100);
            Assert.DoesNotContain(vm.ReserveList, r => arranged.Contains(r._Reserve._order_no));
        }

        [Fact]
        public void ForwardRoomStateShowsInHouseAndArrangedRooms()
        {
            // ForWardRommStateViewModel / ForwardRoomStateVM on a type of two rooms: one occupied, one arranged from today for two nights
            string type = NewRoomType();
            TRRoom occupied = RoomTests.NewRoom(type), arranged = RoomTests.NewRoom(type);
            CheckInTests.CheckIn(occupied, 300);
            SaveReserve(arranged._room_code, type, days: 2);

            var rooms = UserConnect.SelectFwardRoomStates(DateTime.Now.AddDays(1), new TRRoomType { _room_type_code = type });
            Assert.Equal(new[] { "在住", "排房" }, new[] { occupied, arranged }.Select(r => rooms[1].Content[Array.IndexOf(rooms[0].Content, r._room_code)]));

            // ForWardRommStateViewModel's room-type view: total|available today, both rooms taken
            var types = UserConnect.SelectFwardRoomTypeStates(DateTime.Now.AddDays(1));
            Assert.Equal("2|0", types[1].Content[Array.IndexOf(types[0].Content, type)]);

            // today's row: sellable, reserved, then each room
            var days = UserConnect.GetForwardRoomStateData(DateTime.Now.Date, new TRRoomType { _room_type_code = type, _room_type_title = "套房" });
            Assert.Equal(new[] { "0", "1" }, days[2].Content.Skip(2).Take(2));
            Assert.Equal(new[] { "0", "1" }, days[3].Content.Skip(2).Take(2)); // the reservation's second night
            Assert.Equal(new[] { "在住", "预订且排房" }, new[] { occupied, arranged }.Select(r => days[2].Content[Array.IndexOf(days[0].Content, "@" + r._room_code)]));
        }

        [Fact]
        public void DirectReserveNotArrivedByItsDepartureBecomesNoShowAtTheDailyJob()
        {
            // a Ctrip direct reservation (source "2") that left yesterday, and one that leaves tomorrow
            string past = SaveReserve(RoomTests.NewRoom()._room_code, inDay: -2, orderSource: "2");
            string current = SaveReserve(RoomTests.NewRoom()._room_code, orderSource: "2");

            // the daily job as the scheduler runs it at midnight, on a thread of its own (the fixture's thread holds the ambient transaction Mono's ServiceHost.Open leaves)
            var job = new System.Threading.Thread(() => new MELREVIO.Server.Service.Jobs.Impl.EveryDayJobImpl().Execute(new Quartz.JobExecutionContext(null, new Quartz.JobDetail("EveryDayJob", null, typeof(MELREVIO.Server.Service.Jobs.Impl.EveryDayJobImpl)), null)));
            job.Start();
            job.Join();

            Assert.Equal("3", UserConnect.SearchUReserve(new TUReserve { _order_no = past }).Single()._state);
            Assert.Equal("4", UserConnect.SearchUReserveRoom(new TUReserveRoom { _main_order_no = past }).Single()._ReserveRoom._state);
            Assert.Equal("0", UserConnect.SearchUReserve(new TUReserve { _order_no = current }).Single()._state);
        }

        // 预订订单管理 searched by the 预订人: a reservation with its
        // room arranged lists 房数 1/1 and the room's number, and its log
        [Fact]
        public void OrderManagementListsTodaysReservationWithItsRoom()
        {
            TRRoom room = RoomTests.NewRoom();
            string orderNo = SaveReserve(room._room_code);
            var vm = new DestineOrderManagementVM();
            var row = OrderManagementRow(vm, orderNo);
            Assert.Equal("1/1", row._StrDestineRoomCount);
            Assert.Equal(new[] { room._room_no }, row._ReserveRoomList.Select(r => r._RoomNumber));
            // chosen in the list, its 操作日志 tab (QueryInfo 1) lists the reservation's log
            vm._SelectReserveBusItem = row;
            vm.QueryInfo(1, row);
            Assert.Equal("预订", row._CheckInLogList.Single()._business_type);
        }

        // 预订订单管理's 修改 restores a line's 活动房价 (DestineBussinessViewModel reads the line's activity and is_handprice 2 from the list row)
        [Fact]
        public void OrderManagementRowKeepsEachLinesActivity()
        {
            string orderNo = SaveReserve(RoomTests.NewRoom()._room_code, activityCode: "EVENT000001");
            var line = OrderManagementRow(new DestineOrderManagementVM(), orderNo)._ReserveRoomList.Single()._ReserveRoom;
            Assert.Equal("EVENT000001 2", line._activity_code + " " + line._is_handprice);
        }

        // 修改 (ShowModifyCommand) on a hand-priced line: the line keeps its price, 手工房价 chosen, and its 房价方案 list holds the
        // 手工房价 that 改价 (ExecChangePriceCommand, after its WPF dialog) picks as HousePlanObc[1]
        [Fact]
        public void OrderManagementChangeKeepsAHandPricedLinesPlans()
        {
            var list = new DestineOrderManagementVM();
            var row = OrderManagementRow(list, SaveReserve(RoomTests.NewRoom()._room_code, handPrice: 188.8f));
            list.GetReserveRoomListNew(row);
            var line = new DestineBussinessViewModel(row.Copy(), "H0001")._StandardDestineRoomList.Single();
            Assert.Equal(new[] { Constants.FJFASGFJ, Constants.FJFASGFJ }, new[] { line._SelectHousePlan, line.HousePlanObc.ElementAtOrDefault(1) });
            Assert.Equal(188.8f, line._ReserveRoom._price);
        }

        // 查预订入住 (今日预抵) on reservations whose unarranged line is saved as the reservation window saves it (room_code ''):
        // two lines with one room arranged show 部分排房 with 入住 on, a reservation with no room 未排房 with 入住 off
        [Fact]
        public void CheckBookCountsOnlyArrangedRooms()
        {
            string partial = SaveReserve(RoomTests.NewRoom()._room_code, standardType: "1"), none = SaveReserve("", standardType: "1");
            var reserve = UserConnect.SearchUReserve(new TUReserve { _order_no = partial }).Single();
            var line = new TUReserveRoom { _unit_acc_no = "HSTAND150117000001", _price = 268, _roomtype_code = "RT01", _is_handprice = 0, _room_code = "", _amount = 1, _state = "0", _main_order_no = partial, _hotelcode = "H0001" };
            Assert.Equal(Constants.SUCCESS, UserConnect.UpdateorAddUReserve_new(reserve, new[] { line }, new TUReserveRoom[0]));
            var vm = new CheckBookWindowViewModel();
            vm.QueryCheckBook(vm.SelectOrderDate, Constants.PageIndex, 100);
            Assert.Equal(new[] { "部分排房 True", "未排房 False" }, new[] { partial, none }.Select(no => vm.ReserveList.Single(r => r._Reserve._order_no == no)).Select(r => r._Reserve._state + " " + r.Rzbtn));
        }

        // the reservation window's room-type list (DestineBussinessViewModel.GetRoooms, today to tomorrow): a new type of two free rooms is listed once, with 2
        [Fact]
        public void DestineRoomStateListsEachTypeOnceWithItsFreeCount()
        {
            string type = NewRoomType();
            RoomTests.NewRoom(type);
            RoomTests.NewRoom(type);
            var list = UserConnect.SelectDestineRoomState(DateTime.Now, DateTime.Now.AddDays(1), null, "H0001");
            Assert.Equal(2, list.Single(x => x.Trroomtype._room_type_code == type).Canroomnum);
        }

        // 修改 on a reservation (GetRoooms with its order number): the reservation's own room counts as free again
        [Fact]
        public void DestineRoomStateForAChangeFreesTheReservationsOwnRoom()
        {
            string type = NewRoomType();
            string orderNo = SaveReserve(RoomTests.NewRoom(type)._room_code, type);
            var list = UserConnect.SelectDestineRoomState(DateTime.Now, DateTime.Now.AddDays(1), orderNo, "H0001");
            Assert.Equal(1, list.Single(x => x.Trroomtype._room_type_code == type).Canroomnum);
        }

        // the reservation window's room-type list over the stay's nights (GetRoooms): a type's one room reserved ten days ahead is free tonight;
        // reserved for tomorrow night, the type has nothing left over tonight and tomorrow night
        [Fact]
        public void DestineRoomStateCountsOnlyTheReservationsOfTheStaysNights()
        {
            string type = NewRoomType();
            RoomTests.NewRoom(type);
            SaveReserve("", type, inDay: 10);
            Assert.Equal(1, UserConnect.SelectDestineRoomState(DateTime.Now, DateTime.Now.AddDays(1), null, "H0001").Single(x => x.Trroomtype._room_type_code == type).Canroomnum);
            SaveReserve("", type, inDay: 1);
            Assert.DoesNotContain(UserConnect.SelectDestineRoomState(DateTime.Now, DateTime.Now.AddDays(2), null, "H0001"), x => x.Trroomtype._room_type_code == type);
        }

        // ForWardRommStateViewModel three days ahead on a type of one room arranged for the night after tomorrow only: each day's row
        // (room-type view total|available, room view) takes only the reservations of its own night
        [Fact]
        public void ForwardRoomStateRowsTakeEachDaysOwnReservations()
        {
            string type = NewRoomType();
            TRRoom room = RoomTests.NewRoom(type);
            SaveReserve(room._room_code, type, inDay: 2);

            var types = UserConnect.SelectFwardRoomTypeStates(DateTime.Now.AddDays(3));
            Assert.Equal(new[] { "1|1", "1|1", "1|0" }, types.Skip(1).Take(3).Select(r => r.Content[Array.IndexOf(types[0].Content, type)]));
            var rooms = UserConnect.SelectFwardRoomStates(DateTime.Now.AddDays(3), new TRRoomType { _room_type_code = type });
            Assert.Equal(new[] { "空", "空", "排房" }, rooms.Skip(1).Take(3).Select(r => r.Content[Array.IndexOf(rooms[0].Content, room._room_code)]));
        }

        // ForWardRommStateViewModel's room-type view on a type of one room whose reservation for tonight was cancelled: the room is available again
        [Fact]
        public void ForwardRoomTypeStateLeavesOutACancelledReservation()
        {
            string type = NewRoomType();
            RoomTests.NewRoom(type);
            Assert.Equal(Constants.SUCCESS, UserConnect.UpdateCancelReserve(SaveReserve(null, type), "1"));

            var types = UserConnect.SelectFwardRoomTypeStates(DateTime.Now.AddDays(1));
            Assert.Equal("1|1", types[1].Content[Array.IndexOf(types[0].Content, type)]);
        }

        // 预订订单管理's 详情/修改 (GetReserveRoomListNew) on a member's reservation: the chosen customer is a member (type 1) with the member's code
        [Fact]
        public void OrderManagementTakesAMembersReservationAsAMembers()
        {
            TUGuest guest;
            TUMember member = MemberTests.NewMember(out guest);
            member._member_type = "UHYLX150114000001";
            string memberNo = UserConnect.SearchUMember(new TUMember { _id = UserConnect.SaveUMemberAndUGuest(member, guest) }).Single()._acc_no;
            var list = new DestineOrderManagementVM();
            var row = OrderManagementRow(list, SaveReserve(RoomTests.NewRoom()._room_code, memberNo: memberNo));
            list.GetReserveRoomListNew(row);
            Assert.Equal("1 " + memberNo, row._SelectCustomer.CustomerType + " " + row._SelectCustomer.CustomerCode);
        }

        // 查预订入住's 入住 on a member's reservation whose member card has since been cancelled (state 3): the row's rooms are still listed
        [Fact]
        public void CheckBookListsTheRoomsOfAReservationWhoseMemberWasCancelled()
        {
            TUGuest guest;
            TUMember member = MemberTests.NewMember(out guest);
            member._member_type = "UHYLX150114000001";
            TUMember saved = UserConnect.SearchUMember(new TUMember { _id = UserConnect.SaveUMemberAndUGuest(member, guest) }).Single();
            TRRoom room = RoomTests.NewRoom();
            string orderNo = SaveReserve(room._room_code, standardType: "1", memberNo: saved._acc_no);
            Assert.True(UserConnect.UpdateUMember(new TUMember { _id = saved._id, _member_state = 3 }));
            var vm = new CheckBookWindowViewModel();
            vm.QueryCheckBook(vm.SelectOrderDate, Constants.PageIndex, 100);
            var row = vm.ReserveList.Single(r => r._Reserve._order_no == orderNo);
            vm.GetReserveRoomList(row);
            Assert.Equal(new[] { room._room_code }, row._ReserveRoomList.Select(r => r._ReserveRoom._room_code));
        }

        // 远期房态 on 所有房型 (ForwardRoomStateVM): a type of two rooms, one occupied, has one room to sell today
        [Fact]
        public void ForwardRoomStateOfAllTypesCountsTheOccupiedRoom()
        {
            string type = NewRoomType();
            CheckInTests.CheckIn(RoomTests.NewRoom(type), 300);
            RoomTests.NewRoom(type);
            var days = UserConnect.GetForwardRoomStateData(DateTime.Now.Date, new TRRoomType { _room_type_title = "所有房型" });
            Assert.Equal("1", days[2].Content[Array.FindIndex(days[0].Content, c => c.EndsWith("@" + type))]);
        }
    }
}
