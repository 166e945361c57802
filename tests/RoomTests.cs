using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using Common;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Model;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserService;
using RoomManager.Bussiness;
using RoomManager.ViewModel;
using Xunit;

namespace Hotel.Tests
{
    // Room types and rooms through RoomConnect, as the room manager's view-models (088) save and search them.
    [Collection("Server")]
    public class RoomTests
    {
        public RoomTests(ServerFixture server)
        {
        }

        internal static string Unique(string prefix)
        {
            return prefix + DateTime.Now.Ticks.ToString().Substring(9);
        }

        // a new vacant-clean room of the shipped type, as AddRoomViewModel saves it
        internal static TRRoom NewRoom(string type = "RT01")
        {
            string code = WareHouseConnect.GetSerialNo(Constants.RFJ);
            Assert.Equal(Constants.SUCCESS, RoomConnect.UpdateorAddRRoom(new TRRoom { _room_code = code, _room_no = Unique("6"), _room_type_code = type, _building = "B01", _floor = "F03", _room_state_code = Constants.VC, _publish = 1 }));
            return RoomConnect.SearchRRoom(new TRRoom { _room_code = code }).Single();
        }

        [Fact]
        public void RoomTypeIsSavedFoundAndATakenTitleIsRefused()
        {
            // AddRoomTypeViewModel.Save: a new type's code from the RFX serial rule
            string code = WareHouseConnect.GetSerialNo(Constants.RFX);
            string title = Unique("大床房");
            var type = new TRRoomType { _room_type_code = code, _room_type_title = title, _check_in_num = 2, _market_price = 399, _individual_price = 359, _first_deposit = 200 };
            Assert.Equal(Constants.SUCCESS, RoomConnect.UpdateorAddRRoomType(type));

            var found = RoomConnect.SearchRRoomType(new TRRoomType { _room_type_code = code }).Single();
            Assert.Equal(title, found._room_type_title);
            Assert.Equal("H0001", found._hotel_code);
            Assert.Equal(359f, found._individual_price);

            // a second type with the same title is refused; editing the type itself keeps its title
            Assert.Equal(Constants.ERROR2, RoomConnect.UpdateorAddRRoomType(new TRRoomType { _room_type_code = WareHouseConnect.GetSerialNo(Constants.RFX), _room_type_title = title, _check_in_num = 1 }));
            Assert.Equal(Constants.SUCCESS, RoomConnect.UpdateorAddRRoomType(new TRRoomType { _id = found._id, _room_type_title = title, _market_price = 420 }));
            Assert.Equal(420f, RoomConnect.SearchRRoomType(new TRRoomType { _room_type_code = code }).Single()._market_price);
        }

        [Fact]
        public void RoomIsSavedVacantAndATakenRoomNumberIsRefused()
        {
            // AddRoomViewModel.Save: a new room is vacant-clean, its code from the RFJ serial rule
            string roomNo = Unique("8");
            string code = WareHouseConnect.GetSerialNo(Constants.RFJ);
            var room = new TRRoom { _room_code = code, _room_no = roomNo, _room_type_code = "RT01", _building = "B01", _floor = "F03", _room_state_code = Constants.VC, _publish = 1 };
            Assert.Equal(Constants.SUCCESS, RoomConnect.UpdateorAddRRoom(room));

            var found = RoomConnect.SearchRRoom(new TRRoom { _room_no = roomNo }).Single();
            Assert.Equal(code, found._room_code);
            Assert.Equal("RT01", found._room_type_code);
            Assert.Equal(Constants.VC, found._room_state_code);

            Assert.Equal(Constants.ERROR2, RoomConnect.UpdateorAddRRoom(new TRRoom { _room_code = WareHouseConnect.GetSerialNo(Constants.RFJ), _room_no = roomNo, _room_type_code = "RT01" }));
        }

        [Fact]
        public void ChangedRoomStateIsSavedAndLogged()
        {
            // RoomStateViewModel.ChangedRoomState: id, room code and the new state
            var room = NewRoom();
            string code = room._room_code, roomNo = room._room_no;

            Assert.Equal(Constants.SUCCESS, RoomConnect.UpdateorAddRRoom(new TRRoom { _id = room._id, _room_state_code = Constants.VD, _room_code = code }));

            var changed = RoomConnect.SearchRRoom(new TRRoom { _room_code = code }).Single();
            Assert.Equal(Constants.VD, changed._room_state_code);
            Assert.Equal(roomNo, changed._room_no);
            var log = RoomConnect.SearchRRoomStateLog(new TRRoomStateLog { _room_num = roomNo }).Single();
            Assert.Equal(Constants.VC, log._old_state);
            Assert.Equal(Constants.VD, log._new_state);
            Assert.Equal("管理员", log._creater);
        }

        [Fact]
        public void WalkInsNewRoomIsPricedByTheDefaultMemberType()
        {
            // ChangeRoomWindow, a walk-in changing room: the default member type's price, here the room type's walk-in price
            var price = AutoChargingConnect.GetSKRoomPrice(new Model.AutoChargingService.TUOrder { _hotelcode = "H0001", _room_type_code = "RT01" });
            Assert.Equal(268f, price._discount_price);
        }

        [Fact]
        public void OccupiedRoomShowsItsGuestOnTheBoard()
        {
            // RoomStateViewModel.Refresh_Implement: QueryRoomOrder's row of an occupied room, read off the wire (the client model holds WPF types)
            var room = NewRoom();
            string orderNo = AccountTests.CheckInAndFirstNight(room);

            var row = ServiceChannel.Call<IRRoomService, Dictionary<object, object>[]>("RoomService", c => c.QueryRoomOrder(new TRRoom { _room_code = room._room_code })).Single();
            Assert.Equal(orderNo, row["order_no"]);
            Assert.Equal(UserConnect.SearchUOrder(new TUOrder { _order_no = orderNo }).Single()._name, row["name"]);
            Assert.Equal(UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = orderNo }).Single()._rela_code, row["rela_code"]);
            Assert.NotNull(row["check_in_time"]);
            Assert.Equal(Constants.YEZT3, row["yu_e"]);
        }

        [Fact]
        public void ReservedRoomShowsItsReservationOnTheBoardUntilCheckedIn()
        {
            // RoomStateViewModel.RefreshMedium, the view-model made by the container as the shell's tab makes it: a room arranged to a
            // reservation opens its panel with the guest; checked in from it, the panel is hidden
            var room = NewRoom();
            var reserve = UserConnect.SearchUReserve(new TUReserve { _order_no = ReservationTests.SaveReserve(room._room_code) }).Single();
            var container = new UnityContainer();
            container.RegisterInstance<IRegionManager>(new RegionManager());
            var board = new RoomMinStateModel { _room_code = room._room_code, _room_state_code = room._room_state_code };
            container.Resolve<RoomStateViewModel>().RefreshMedium(board);
            var item = board.MediumStateModel;
            Assert.Equal(new[] { reserve._name, "13800000000" }, new[] { item._name, item._mobile });

            var reserved = UserConnect.SelectDestineRoom(new TUReserve { _order_no = reserve._order_no }).Single()._ReserveRoom;
            Assert.True(UserConnect.CheckInNew(CheckIntype.RESERVESINGLECHECKIN, reserve, null, new[] { reserved }, new[] { CheckInTests.WalkIn(room, 268) }).IsSuccess);
            Assert.Null(RoomConnect.QueryRoomReserveInfo(new TRRoom { _room_code = room._room_code })._name);
        }

        [Fact]
        public void BoardsWardTabsListTheRoomsComingDays()
        {
            // RoomStateView's 房务 tabs on the medium and large panels (RefreshMediumFWardRoomState / RefreshMaxFWardRoomState) fill the panel's list
            var container = new UnityContainer();
            container.RegisterInstance<IRegionManager>(new RegionManager());
            var board = new RoomMinStateModel { _room_code = NewRoom()._room_code, MediumStateModel = new RoomMediumStateModel(), MaxStateModel = new RoomMaxStateModel() };
            var vm = container.Resolve<RoomStateViewModel>();
            vm.RefreshMediumFWardRoomState(board);
            vm.RefreshMaxFWardRoomState(board);
            Assert.Equal(new[] { 15, 15 }, new[] { board.MediumStateModel._WardRoomStates.Count, board.MaxStateModel._WardRoomStates.Count });
        }

        [Fact]
        public void LeaseItemIsAddedListedAndDeleted()
        {
            // AddLeaseViewModel.Save, then LeaseManagerViewModel.DelItemHandle on the listed item
            string title = Unique("熨斗");
            Assert.Equal(Constants.SUCCESS, RoomConnect.UpdateorAddULeaseManger(new TULeaseManger { _title = title, _lease_price = 12.3f, _inde_price = 80.5f, _items_code = WareHouseConnect.GetSerialNo(Constants.UZLWP) }));
            var item = RoomConnect.SearchULeaseManger(new TULeaseManger { _title = title }).Single();
            Assert.Equal(Constants.SUCCESS, RoomConnect.DeleteULeaseManger(item));
            Assert.Empty(RoomConnect.SearchULeaseManger(new TULeaseManger { _title = title }));
        }

        [Fact]
        public void FloorHoldingARoomIsNotDeleted()
        {
            // RoomAndLockViewModel: a new floor of the shipped building, a room on it, then the floor's delete
            var floor = new TRBuilding { _code = WareHouseConnect.GetSerialNo(Constants.RLD), _title = Unique("层"), _hotel_code = "H0001", _parent_code = "B01" };
            Assert.Equal(Constants.SUCCESS, RoomConnect.UpdateorAddRBuilding(floor));
            Assert.Equal(Constants.SUCCESS, RoomConnect.UpdateorAddRRoom(new TRRoom { _room_code = WareHouseConnect.GetSerialNo(Constants.RFJ), _room_no = Unique("7"), _room_type_code = "RT01", _building = "B01", _floor = floor._code, _room_state_code = Constants.VC }));
            long? id = RoomConnect.SearchRBuilding(new TRBuilding { _code = floor._code }).Single()._id;
            Assert.Equal(Constants.ERROR2, RoomConnect.DeleteRBuilding(new TRBuilding { _id = id, _code = floor._code, _title = floor._title, _parent_code = "B01" }));
        }

        [Fact]
        public void HourStandardGetsACodeAndIsPricedByIt()
        {
            // AddHourVm.Save (IsAdd): no code from the client; HourSettingVm then prices the standard by its code
            string name = Unique("钟点房");
            Assert.Equal(Constants.SUCCESS, RoomConnect.SaveRHourRoom(new TRHourRoom { _z_name = name, _time_length = 4, _limit_logo = "0" }));
            string code = RoomConnect.SearchRHourRoom(new TRHourRoom { _z_name = name }).Single()._z_code;
            Assert.StartsWith("HSTAND", code);
            Assert.Equal(Constants.SUCCESS, RoomConnect.SaveRHourRoomPrice(new[] { new Model.RoomModels.RoomPriceModel { Code = code, RoomTypeCode = "RT01", FullPrice = 88, StartPrice = 60 } }));
            Assert.Equal(88f, RoomConnect.SearchRHourRoomPrice(new TRHourRoomPrice { _z_code = code, _room_code = "RT01" }).Single()._price);
            Assert.Equal(Constants.ERROR2, RoomConnect.SaveRHourRoom(new TRHourRoom { _z_name = name, _time_length = 3, _limit_logo = "0" }));
        }

        [Fact]
        public void HourStandardScreenAddsAStandardThroughItsWindow()
        {
            // 钟点房标准 as CheckInStandardModule shows it: the container makes HourStandardVm; its window's AddHourVm is the named shared one
            var container = new Microsoft.Practices.Unity.UnityContainer();
            container.RegisterInstance<Microsoft.Practices.Prism.Regions.IRegionManager>(new Microsoft.Practices.Prism.Regions.RegionManager());
            container.RegisterType<CheckInStandard.ViewModel.AddHourVm, CheckInStandard.ViewModel.AddHourVm>("AddHourVm", new Microsoft.Practices.Unity.ContainerControlledLifetimeManager());
            var screen = container.Resolve<CheckInStandard.ViewModel.HourStandardVm>();
            string window = null, prompt = null;
            screen.CloseWindowEvent += (s, e) => window = null;
            screen.OpenWindowEvent += (s, e) => window = e.Message;
            var show = Common.Event.CustomShowMessage.ShowMessage;
            Common.Event.CustomShowMessage.ShowMessage = (s, e) => prompt = e.Message;
            try
            {
                screen.AddHourCommand.Execute(null);
                var add = container.Resolve<CheckInStandard.ViewModel.AddHourVm>("AddHourVm");
                string name = Unique("钟点房");
                add.TrHourRoom._z_name = name;
                add.TrHourRoom._time_length = 4;
                add.IsLimit = true;
                add.StartHour = "20"; add.StartMin = "00"; add.EndHour = "23";
                add.SaveCommand.Execute(null);
                Assert.Equal(new[] { "hour", Constants.ADDZDFENDMINNOTNULL }, new[] { window, prompt });
                Assert.Empty(RoomConnect.SearchRHourRoom(new TRHourRoom { _z_name = name }));
                add.EndMin = "30";
                add.SaveCommand.Execute(null);
                Assert.Equal(new[] { null, Constants.SUCCESS }, new[] { window, prompt });
                var row = screen.HourRoomsColl.Single(h => h._z_name == name);
                Assert.Equal(new[] { "1", "20:00", "23:30" }, new[] { row._limit_logo, row._start_time.Value.ToString("HH:mm"), row._end_time.Value.ToString("HH:mm") });
            }
            finally
            {
                Common.Event.CustomShowMessage.ShowMessage = show;
            }
        }

        [Fact]
        public void RoomStatePanelShowsTheLastLogRowsAndEndsARepair()
        {
            // RoomStateViewModel: the panel's last-10 log, newest first
            var room = NewRoom();
            RoomConnect.UpdateorAddRRoom(new TRRoom { _id = room._id, _room_state_code = Constants.VD, _room_code = room._room_code });
            var log = RoomConnect.SearchRRoomStateLog(new TRRoomStateLog { _room_num = room._room_no, _top_count = 10 });
            Assert.Equal(Constants.VD, log.Single()._new_state);

            // BatchRepairRoomWndViewModel: a repair from today puts the room out of order; AvailableRoom then ends it
            Assert.Equal(Constants.SUCCESS, RoomConnect.SaveRRepairPlan(new TRRepairPlan { _room_id = (int)room._id, _room_code = room._room_code, _start_time = DateTime.Now, _end_time = DateTime.Today.AddDays(1).AddSeconds(-1), _content = "漏水", _type = 1, _begin_op = "admin", _state = 3, _is_set_dirty = 0 }));
            Assert.Equal(Constants.OO, RoomConnect.SearchRRoom(new TRRoom { _room_code = room._room_code }).Single()._room_state_code);
            var plan = RoomConnect.SearchRRepairPlan(new TRRepairPlan { _room_code = room._room_code, _not_state = 3 }).Single();
            Assert.Single(RoomConnect.SearchRRepairPlan(new TRRepairPlan { _where_time = DateTime.Now, _room_code = room._room_code }));
            plan._state = 1;
            plan._end_op = "admin";
            plan._end_time = DateTime.Now;
            Assert.Equal(Constants.SUCCESS, RoomConnect.UpdateRRepairPlan(plan));
            Assert.Equal(Constants.VC, RoomConnect.SearchRRoom(new TRRoom { _room_code = room._room_code }).Single()._room_state_code);
        }

        // 维修记录 of one room, 开始日期 2001-01-01 to 2001-01-01: the one repair begun that day is on page 1 and counted alone,
        // though a page's worth of later repairs of the room come before it
        [Fact]
        public void RepairRecordDateRangeIsQueriedBeforePaging()
        {
            var room = NewRoom();
            for (int i = 0; i <= Constants.Pagesize; i++)
            {
                DateTime start = i == 0 ? new DateTime(2001, 1, 1, 9, 0, 0) : new DateTime(2002, 1, 1).AddDays(i);
                Assert.Equal(Constants.SUCCESS, RoomConnect.SaveRRepairPlan(new TRRepairPlan { _room_id = (int)room._id, _room_code = room._room_code, _start_time = start, _end_time = start.AddHours(8), _content = "漏水", _type = 1, _begin_op = "admin", _state = 1, _is_set_dirty = 0 }));
            }
            var vm = new RepairRecordViewModel { RoomNoContion = room._room_no, BeginDate = new DateTime(2001, 1, 1), EndDate = new DateTime(2001, 1, 1) };
            vm.QueryCommand.Execute(null);
            Assert.Equal(new DateTime(2001, 1, 1, 9, 0, 0), vm.RepairList.List.Single()._start_time);
            Assert.Equal(1, vm.RepairList.PageUtil._totalCount);
        }

        [Fact]
        public void RoomTypeCountsItsRooms()
        {
            // AddRoomTypeViewModel, then two rooms of the type as AddRoomViewModel saves them
            string code = WareHouseConnect.GetSerialNo(Constants.RFX);
            Assert.Equal(Constants.SUCCESS, RoomConnect.UpdateorAddRRoomType(new TRRoomType { _room_type_code = code, _room_type_title = Unique("套房"), _check_in_num = 2, _individual_price = 500 }));
            for (int i = 0; i < 2; i++)
            {
                RoomConnect.UpdateorAddRRoom(new TRRoom { _room_code = WareHouseConnect.GetSerialNo(Constants.RFJ), _room_no = Unique("9"), _room_type_code = code, _building = "B01", _floor = "F03", _room_state_code = Constants.VC });
            }
            Assert.Equal(2, RoomConnect.SearchRRoomType(new TRRoomType { _room_type_code = code }).Single()._room_num);
        }

        [Fact]
        public void RoomStatePrintListsATickedFloorsRoomsByState()
        {
            // 房态打印 as RoomManagerModule opens it (the container makes RoomStatePrintViewModel): a new floor, a vacant-clean
            // and a vacant-dirty room on it; ticking the floor lists one line per state; ticking 维修 too lists nothing
            var floor = new TRBuilding { _code = WareHouseConnect.GetSerialNo(Constants.RLD), _title = Unique("层"), _hotel_code = "H0001", _parent_code = "B01" };
            Assert.Equal(Constants.SUCCESS, RoomConnect.UpdateorAddRBuilding(floor));
            string clean = Unique("5"), dirty = Unique("4");
            Assert.Equal(Constants.SUCCESS, RoomConnect.UpdateorAddRRoom(new TRRoom { _room_code = WareHouseConnect.GetSerialNo(Constants.RFJ), _room_no = clean, _room_type_code = "RT01", _building = "B01", _floor = floor._code, _room_state_code = Constants.VC, _publish = 1 }));
            Assert.Equal(Constants.SUCCESS, RoomConnect.UpdateorAddRRoom(new TRRoom { _room_code = WareHouseConnect.GetSerialNo(Constants.RFJ), _room_no = dirty, _room_type_code = "RT01", _building = "B01", _floor = floor._code, _room_state_code = Constants.VD, _publish = 1 }));

            var vm = new RoomStatePrintViewModel();
            vm.FloorList.Single(f => f._ConditionTitile == floor._title)._IsChecked = true;
            vm.QueryCommand.Execute(null);
            Assert.Equal(new[] { "主楼 " + floor._title + " 空净 1 " + clean, "主楼 " + floor._title + " 空脏 1 " + dirty },
                vm.RoomStateModelList.Select(m => string.Join(" ", m.BuildingTitle, m.FloorTitle, m.RoomStateTitle, m.RoomCount, string.Join(",", m.RoomNoList))).OrderBy(l => l));

            vm.RoomStateList.Single(s => s._ConditionCode == Constants.OO)._IsChecked = true;
            vm.QueryCommand.Execute(null);
            Assert.Empty(vm.RoomStateModelList);
        }
    

        [Fact]
        public void RoomStateBoardAnnouncesItsOtherCountsUnderTheirOwnName()
        {
            // RoomStateViewModel._OtherConditions (今日预订房数 …), which the board's 条件 pane shows: each new list is announced under its name
            var container = new UnityContainer();
            container.RegisterInstance<IRegionManager>(new RegionManager());
            var vm = container.Resolve<RoomStateViewModel>();
            var announced = new List<string>();
            vm.PropertyChanged += (s, e) => announced.Add(e.PropertyName);
            vm._OtherConditions = new ObservableCollection<ConditionsModel>();
            Assert.Contains("_OtherConditions", announced);
        }

        [Fact]
        public void TeamSearchFindsTheTeamWithoutTouchingTheShownListFromItsLoader()
        {
            // 团队管理 (TeamManagerView): the name typed into the filter finds the checked-in team; the search loads in the background, so the
            // list the grid shows (_TeamList) is replaced, never changed from that thread (WPF refuses a bound list changed off its own thread)
            var team = new TUTeam { _team_name = Unique("团"), _channel = "前台", _male_code = UserConnect.SearchUMaleModel(new TUMaleModel()).First()._code, _market_type = Constants.KYSK, _isgroup = 1, _standard_type = "1", _standard = "HSTAND150117000001", _daynum = 1 };
            Assert.True(UserConnect.CheckInNew(CheckIntype.GROUPCHECKIN, null, team, null, new[] { CheckInTests.WalkIn(NewRoom(), 200) }).IsSuccess);

            var vm = new TeamManagerViewModel(null, null) { _TeamName = team._team_name };
            int changedOn = Thread.CurrentThread.ManagedThreadId, testThread = changedOn;
            vm._TeamList.CollectionChanged += (s, e) => changedOn = Thread.CurrentThread.ManagedThreadId;
            vm.Refresh(Constants.PageIndex, Constants.Pagesize);
            for (int i = 0; i < 300 && vm.IsBusy; i++)
            {
                Thread.Sleep(100);
            }
            Assert.Equal(testThread, changedOn);
            Assert.Equal(team._team_name, vm._TeamList.Single()._uTeam._team_name);
        }

        // the room's row of QueryRoomOrder (the call the board makes) filled into the board's model as Rows.To fills it, each column into
        // the member "_" + column; read off the wire, since Rows.To also reads the model's WPF-typed members, which Mono cannot load
        static RoomMinStateModel BoardRow(TRRoom room)
        {
            var board = new RoomMinStateModel();
            foreach (var column in ServiceChannel.Call<IRRoomService, Dictionary<object, object>[]>("RoomService", c => c.QueryRoomOrder(new TRRoom { _room_code = room._room_code })).Single())
            {
                var member = typeof(RoomMinStateModel).GetProperty("_" + column.Key);
                if (member != null && member.PropertyType == typeof(string) && column.Value is string)
                {
                    member.SetValue(board, column.Value, null);
                }
            }
            return board;
        }

        [Fact]
        public void BoardMarksAStayBelowTheWarningValueOrInDebt()
        {
            // RoomStateViewModel's 警告/欠费 marks and 催押/欠款 filters read _Balance; the shipped warning value QJ-CY is 100,
            // so a first night of 268 with 300 paid (32 left) is below it and one with nothing paid is in debt
            TRRoom low = NewRoom(), debt = NewRoom();
            AccountTests.CollectCash(AccountTests.CheckInAndFirstNight(low), low, 300);
            AccountTests.CheckInAndFirstNight(debt);
            Assert.Equal(new[] { Constants.YEZT2, Constants.YEZT3 }, new[] { BoardRow(low)._Balance, BoardRow(debt)._Balance });
        }

        [Fact]
        public void BoardRowCarriesTheRoomManageRemark()
        {
            // RoomManagerWindow.BtnOk_Click sets the stay's 房管 mark and remark; 净房 (RoomStateView.Btn_Neat_Click) shows the board row's remark
            var room = NewRoom();
            var order = UserConnect.SearchUOrder(new TUOrder { _order_no = CheckInTests.CheckIn(room, 268) }).Single();
            string remark = Unique("空调待修");
            Assert.Equal(Constants.SUCCESS, UserConnect.UpdateUOrder(new TUOrder { _id = order._id, _room_manage_state = "1", _room_manage_remark = remark }));
            Assert.Equal(remark, BoardRow(room)._room_manage_remark);
        }

        [Fact]
        public void ChangeRoomRefusedForATargetTakenMeanwhileTellsNoPassengerControl()
        {
            // ChangeRoomViewModel's 换房 with the passenger control (Passengercontrol.Config: Feierde at a local host) on: the chosen room,
            // read before another desk checked a guest into it, is refused, and the passenger control is told of no room change
            var origin = NewRoom();
            string orderNo = CheckInTests.CheckIn(origin, 268);
            var target = NewRoom();
            CheckInTests.CheckIn(target, 268);
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            string address = "http://127.0.0.1:" + ((System.Net.IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            var host = new System.Net.HttpListener();
            host.Prefixes.Add(address);
            host.Start();
            int posts = 0;
            host.BeginGetContext(ar => { posts++; host.EndGetContext(ar).Response.Close(); }, null);
            string config = "<configuration><add key=\"isopen\" value=\"1\" /><add key=\"processtype\" value=\"Feierde\" /><add key=\"ipaddress\" value=\"" + address + "\" /></configuration>";
            string[] files = { Environment.CurrentDirectory + "\\Passengercontrol.Config", System.IO.Path.Combine(Environment.CurrentDirectory, "Passengercontrol.Config") };
            try
            {
                Array.ForEach(files, f => System.IO.File.WriteAllText(f, config));
                var refused = Assert.ThrowsAny<System.ServiceModel.FaultException>(() => RoomConnect.ChangeRoom(orderNo, RoomConnect.SearchRRoom(new TRRoom { _room_code = origin._room_code }).Single(), target, 268, 0, ""));
                Assert.Equal("换入的房间状态发生变化,换房失败", refused.Message);
                Assert.Equal(0, posts);
            }
            finally
            {
                Array.ForEach(files, System.IO.File.Delete);
                host.Close();
            }
        }

        [Fact]
        public void CleanQueryPicksTheWholeMonth()
        {
            // 房扫查询 (RoomCleanQueryViewModel): picking 本月 puts the month, from its first day up to the next month's first day, in
            // the date fields that the query and the pager read
            var vm = new RoomCleanQueryViewModel();
            vm.SelectCleanDateCommand.Execute("本月");
            DateTime first = DateTime.Today.AddDays(1 - DateTime.Today.Day);
            Assert.Equal(new DateTime?[] { first, first.AddMonths(1) }, new[] { vm.BeginDate, vm.EndDate });
        }

        [Fact]
        public void BatchAddedRoomsKeepTheStartNumbersLeadingZero()
        {
            // AddRoomView's 新增房间 on floor F03 with 批量新增 (AddRoomViewModel.Save): 08 to 10 after one prefix saves 08, 09 and 10
            string prefix = Unique("R") + "-";
            var vm = new AddRoomViewModel(new BuildingCategory { _code = "F03", _parent_code = "B01" }) { IsBatchAdd = true, RoomNo = prefix + "08", RoomNoTo = prefix + "10" };
            var show = Common.Event.CustomShowMessage.ShowMessage;
            Common.Event.CustomShowMessage.ShowMessage = (s, e) => { };
            try
            {
                Assert.True(vm.Save());
            }
            finally
            {
                Common.Event.CustomShowMessage.ShowMessage = show;
            }
            Assert.Equal(new[] { 1, 1, 1 }, new[] { "08", "09", "10" }.Select(n => RoomConnect.SearchRRoom(new TRRoom { _room_no = prefix + n }).Count()));
        }

        [Fact]
        public void LockRowsAreNotReportedSavedWhenALaterRoomFails()
        {
            // EditByRow's 确定 (EditByRowVm.BatchSaveByRow): the first room's lock row is saved, the next (a room no longer stored) is not
            var vm = new EditByRowVm();
            vm.SelectedLockRoomList.Clear();
            vm.SelectedLockRoomList.Add(new RoomModel { Room = NewRoom() });
            vm.SelectedLockRoomList.Add(new RoomModel { Room = new TRRoom { _id = -1, _room_no = Unique("6") } });
            Assert.False(vm.BatchSaveByRow());
        }

        [Fact]
        public void CleanQueryListsTheMonthsCleaningOfTheRoomsNumberAndType()
        {
            // 房扫查询 (RoomCleanQueryViewModel) after 置净 (BatchMakeCleanViewModel): 本月 with the room's number and type lists its VD→VC cleaning
            var room = NewRoom();
            RoomConnect.UpdateorAddRRoom(new TRRoom { _id = room._id, _room_state_code = Constants.VD, _room_code = room._room_code });
            Assert.Equal(Constants.SUCCESS, RoomConnect.MakeCleanRoom(new TRRoom { _id = room._id, _room_code = room._room_code, _room_state_code = Constants.VC }, "张三"));
            var vm = new RoomCleanQueryViewModel { RoomNoContion = room._room_no, RoomTypeConditon = new TRRoomType { _room_type_code = "RT01" } };
            vm.SelectCleanDateCommand.Execute("本月");
            var row = vm.RoomCleanModelList.List.Single();
            Assert.Equal(new[] { Constants.VD, Constants.VC, "张三" }, new[] { row._old_state, row._new_state, row._clean_person });
        }
    }
}
