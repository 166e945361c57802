/*
 * Tests the guest-information screens at two levels. GuestGoodsManagementVM's query building and
 * the service-page conversion run without a server. The classes in the "Server" collection check
 * guests in through CheckInTests, then drive the view-models and UserConnect calls against the
 * running service. That service holds other tests' data too, so each check is narrowed to the
 * orders, archives, ids or names the test made itself. Some view-models load as they are built, so
 * tests either wait on IsBusy or read their lists straight away.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Common;
using Common.Event;
using GuestInformation.ViewModel;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using Xunit;

namespace Hotel.Tests
{
    // 客人物品：查询条件（类型 → 领取状态/物品类型，日期选项 → 寄存时间区间）与分页结果转成界面模型
    public class GuestInformationRuleTests
    {
        [Fact]
        public void GoodsQueryTurnsTypeIntoStateOrKindAndDateIntoStorageRange()
        {
            // A fixed now makes every date range below exact instead of depending on when the test
            // runs.
            var now = new DateTime(2024, 3, 15, 10, 30, 0);
            // Not-received maps to _is_receive 0 with no goods type, and Orderdate2 gives the
            // whole previous day, from midnight to 23:59:59.
            var query = GuestGoodsManagementVM.BuildQuery(GuestGoodsManagementVM.TypeNotReceived, Constants.Orderdate2, now);
            Assert.Equal(0, query._is_receive);
            Assert.Null(query._googs_type);
            Assert.Equal(new DateTime(2024, 3, 14), query._where_begintime);
            Assert.Equal(new DateTime(2024, 3, 14, 23, 59, 59), query._where_endtime);

            // The valuables type sets only the goods type code and leaves the receive state open;
            // Orderdate6 spans the whole previous month up to its real last day, here a 29th.
            query = GuestGoodsManagementVM.BuildQuery(GuestGoodsManagementVM.TypeValuable, Constants.Orderdate6, now);
            Assert.Null(query._is_receive);
            Assert.Equal("WPLX-GZ", query._googs_type);
            Assert.Equal(new DateTime(2024, 2, 1), query._where_begintime);
            Assert.Equal(new DateTime(2024, 2, 29, 23, 59, 59), query._where_endtime);

            // Orderdate3 starts three days before now at midnight and runs to the end of today.
            query = GuestGoodsManagementVM.BuildQuery(GuestGoodsManagementVM.TypeReceived, Constants.Orderdate3, now);
            Assert.Equal(1, query._is_receive);
            Assert.Equal(new DateTime(2024, 3, 12), query._where_begintime);
            Assert.Equal(new DateTime(2024, 3, 15, 23, 59, 59), query._where_endtime);

            // TypeAll with Orderdate7 leaves all four fields null, so the query has no state, type
            // or time filter.
            query = GuestGoodsManagementVM.BuildQuery(GuestGoodsManagementVM.TypeAll, Constants.Orderdate7, now);
            Assert.Null(query._is_receive);
            Assert.Null(query._googs_type);
            Assert.Null(query._where_begintime);
            Assert.Null(query._where_endtime);
        }

        [Fact]
        public void ServicePageBecomesGoodsModels()
        {
            // DataPage.From turns the service's page type into a page of the screen's goods model;
            // the paging numbers and each field must carry over unchanged.
            var page = DataPage<GuestsGoodsManagementModel>.From(new PageOfTUGuestsGoodsManagementn3ZdZiqW
            {
                List = new[] { new TUGuestsGoodsManagement { _googs_name = "雨伞", _room_no = "8101", _is_receive = 1, _storage_time = new DateTime(2024, 3, 1, 9, 0, 0) } },
                PageUtil = new Model.HotelService.PageUtil { _pageIndex = 2, _pagesize = 10, _totalCount = 11 }
            });
            Assert.Equal(2, page.PageUtil._pageIndex);
            Assert.Equal(11, page.PageUtil._totalCount);
            // Assert.Single returns the one item, so the field checks below read the converted
            // model.
            var goods = Assert.Single(page.List);
            Assert.Equal("雨伞", goods._googs_name);
            Assert.Equal("8101", goods._room_no);
            Assert.Equal(1, goods._is_receive);
            Assert.Equal(new DateTime(2024, 3, 1, 9, 0, 0), goods._storage_time);
        }
    }

    // 物品寄存 of a guest in house (as StoreGuestGoodsVM.SaveGoodsInfo saves a valuable item) and 领取 as guestGoodsManagement.BtnGet_Click sends the clicked row
    [Collection("Server")]
    public class GuestGoodsTests
    {
        /// <summary>
        /// The parameter lets xUnit hand over the collection's ServerFixture; the body needs
        /// nothing from it.
        /// </summary>
        public GuestGoodsTests(ServerFixture server)
        {
        }

        [Fact]
        public void TakingBackOneStoredItemLeavesTheOtherAsItWas()
        {
            // A fresh room and check-in give an order number that no other test's goods share.
            string orderNo = CheckInTests.CheckIn(RoomTests.NewRoom(), 268);
            foreach (string name in new[] { "电脑", "相机" })
            {
                // Both items are stored as not received, and each has its own remark, so the final
                // check can tell whether the update touched the wrong row.
                Assert.True(UserConnect.SaveGuestsGoodsInfo(new TUGuestsGoodsManagement { _googs_type = "WPLX-GZ", _googs_name = name, _reference_price = "", _order_no = orderNo, _room_no = "8101",
                    _guest_name = "李四", _mobile = "", _remark = name + "包", _storage_time = DateTime.Now, _store_operator = "admin", _is_receive = 0 }));
            }

            var vm = new GuestGoodsManagementVM();
            // The view-model's list already holds the stored goods once it is built; the
            // order-number filter skips goods left by other tests.
            var camera = vm.GoodsList.Single(g => g._order_no == orderNo && g._googs_name == "相机");
            camera._is_receive = 1;
            camera._receive_time = DateTime.Now;
            camera._receive_operator = "admin";
            // The changed row is sent as the second argument with an empty TUGuestsGoodsManagement
            // as the first.
            Assert.True(UserConnect.UpdateUGuestsGoods(new TUGuestsGoodsManagement(), camera));
            // Re-querying with the last type and the first date option, page 1 of 100, reloads
            // GoodsList from the server, so the check reads stored values and not the edited
            // object.
            vm.QueryGoodsBySelect(vm.TypeList.Last(), vm.DateList[0], 1, 100, false);
            // Sorting makes the check independent of server order: only the camera turned to 1,
            // and the computer kept its remark and 0.
            Assert.Equal(new[] { "电脑/电脑包/0", "相机/相机包/1" }, vm.GoodsList.Where(g => g._order_no == orderNo).Select(g => g._googs_name + "/" + g._remark + "/" + g._is_receive).OrderBy(g => g));
        }
    }

    // 客人档案 as GuestInformationModule's screen makes MainGuestViewModel, over guests filed by check-in
    [Collection("Server")]
    public class GuestFileTests
    {
        public GuestFileTests(ServerFixture server)
        {
        }

        [Fact]
        public void BlacklistedGuestsAreTakenOffTheBlacklistFromTheGuestFile()
        {
            var messages = new List<string>();
            // The static message handler is swapped for one that records messages, so the
            // view-models' pop-ups become strings the test can check; the finally block restores
            // the old handler even when an assertion fails.
            CustomShowMessage.ShowMessageEventHandler shown = CustomShowMessage.ShowMessage;
            CustomShowMessage.ShowMessage = (sender, e) => messages.Add(e.Message);
            try
            {
                // two walk-in stays file two guests; the blacklist window (BlackViewModel) puts each on the blacklist
                var ids = new List<long?>();
                for (int i = 0; i < 2; i++)
                {
                    // Each walk-in check-in files its guest under an archive number, which is read
                    // back from the order.
                    string archivesNo = UserConnect.SearchUOrder(new TUOrder { _order_no = CheckInTests.CheckIn(RoomTests.NewRoom(), 200) }).Single()._archives_no;
                    var black = new BlackViewModel();
                    black.Init(UserConnect.SearchUGuest(new TUGuest { _archives_no = archivesNo }).Single());
                    black._SelectRemark = "逃单";
                    Assert.True(black.UpdateGuestInfo());
                    // The id is read after the save so the later search can find each guest's row
                    // by id.
                    ids.Add(UserConnect.SearchUGuest(new TUGuest { _archives_no = archivesNo }).Single()._id);
                }

                var vm = new MainGuestViewModel();
                // SpinUntil returns false after 30 seconds, so a view-model that never stops
                // loading fails here rather than hanging.
                Assert.True(SpinWait.SpinUntil(() => !vm.IsBusy, 30000));
                vm.SearchPage(Constants.PageIndex, Constants.Pagesize);
                foreach (long? id in ids)
                {
                    // the row's 解除黑名单, then the row is read again
                    GuestModel row = vm.GuestInfoObc.Single(g => g.TuGuest._id == id);
                    // Packing both fields into one array checks the short flag and the reason in a
                    // single assertion.
                    Assert.Equal(new object[] { (short)1, "逃单" }, new object[] { row.TuGuest._black, row.TuGuest._black_reason });
                    Assert.True(vm.UpdateGuestInfoB(row.TuGuest));
                    // The row is reloaded from the server, so the next assertion sees what was
                    // stored and not just what UpdateGuestInfoB set locally.
                    vm.RefreshSpecifiyGuest(row);
                    Assert.Equal(new object[] { (short)0, "" }, new object[] { row.TuGuest._black, row.TuGuest._black_reason });
                }
                // Exactly two entries mean each un-blacklisting showed one success and nothing
                // else in the loop showed a message.
                Assert.Equal(new[] { Constants.SUCCESS, Constants.SUCCESS }, messages);

                // a guest no longer on file: nothing is saved and the view-model says so
                Assert.False(vm.UpdateGuestInfoB(new TUGuest { _id = -1 }));
                Assert.Equal(Constants.NOTFINDGUEST, messages.Last());
            }
            finally
            {
                CustomShowMessage.ShowMessage = shown;
            }
        }

        // 查询 with a checked-out guest's name in the 姓名/拼音 box finds the guest, whose row lists the stay (GetRoomConsume);
        // a name nobody has finds nobody
        [Fact]
        public void GuestFileFindsAGuestByNameWithTheGuestsStays()
        {
            Model.RoomService.TRRoom room = RoomTests.NewRoom();
            // The stay is checked in with its first night posted and paid in cash before SaveOut,
            // which must answer with the check-out success text.
            string orderNo = AccountTests.CheckInAndFirstNight(room);
            var order = UserConnect.SearchUOrder(new TUOrder { _order_no = orderNo }).Single();
            var rela = UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = orderNo }).Single();
            AccountTests.CollectCash(orderNo, room, 268);
            Assert.Equal("退房成功", HotelConnect.SaveOut(new TUOrderRela { _rela_code = rela._rela_code, _group_mark = rela._group_mark },
                new TUOrder { _order_no = orderNo, _room_no = room._room_no, _room_code = room._room_code, _name = order._name, _price = order._price, _check_in_time = order._check_in_time, _due_check_out_time = order._due_check_out_time, _standard = order._standard },
                new Model.RoomService.TRRoom { _room_state_code = Constants.OC }, new TUHistoryOrder { _roomcharge = 268, _other = 0 }));

            var vm = new MainGuestViewModel();
            Assert.True(SpinWait.SpinUntil(() => !vm.IsBusy, 30000));
            vm.SearchText = order._name;
            vm.SearchPage(Constants.PageIndex, Constants.Pagesize);
            // The name search must give exactly one guest; GetRoomConsume then fills
            // HistoryOrderObc with that guest's stays, here the single order in its room.
            vm.GetRoomConsume(vm.GuestInfoObc.Single());
            Assert.Equal(new[] { orderNo + " " + room._room_no }, vm.HistoryOrderObc.Select(h => h._checkinno + " " + h._roomno));
            // Prefixing "无" turns the name into one no guest has, so the search must come back
            // empty.
            vm.SearchText = "无" + order._name;
            vm.SearchPage(Constants.PageIndex, Constants.Pagesize);
            Assert.Empty(vm.GuestInfoObc);
        }

        // 在住客人 (GuestInfoVM) with a guest's name typed in the search box while more guests are in house than a page of 20:
        // the guest checked in before the other 20 is found, and the pages count only the match
        [Fact]
        public void InHouseGuestsSearchFindsAGuestBeyondTheFirstPage()
        {
            string orderNo = CheckInTests.CheckIn(RoomTests.NewRoom(), 268);
            // Sleeping just over a second makes the first guest's check-in time fall clearly
            // earlier than the next twenty.
            Thread.Sleep(1100);
            // Twenty more stays put at least 21 guests in house, more than the page of 20 set
            // below.
            for (int i = 0; i < 20; i++)
                CheckInTests.CheckIn(RoomTests.NewRoom(), 268);

            var vm = new GuestInfoVM("在住客人", new Model.HotelService.PageUtil { _pagesize = 20, _pageIndex = 1 });
            // The test reads GuestList straight after setting SearchText, so setting the text is
            // what runs the search.
            vm.SearchText = UserConnect.SearchUOrder(new TUOrder { _order_no = orderNo }).Single()._name;
            Assert.Equal(new[] { orderNo }, vm.GuestList.Select(g => g._order_no));
            // The total counts only the match, so the pager shows one page rather than every guest
            // in house.
            Assert.Equal(1, vm.Page.PageUtil._totalCount);
        }

        // MoreGuestInfoViewModel.UpdateGuestInfo for a stay, its guest typed with the name and ID of a guest on file but no archive
        // number: the stay takes the filed guest
        [Fact]
        public void StaysGuestTypedLikeAFiledGuestTakesThatGuestsFile()
        {
            string orderNo = CheckInTests.CheckIn(RoomTests.NewRoom(), 268);
            var order = UserConnect.SearchUOrder(new TUOrder { _order_no = orderNo }).Single();
            var filed = UserConnect.SearchUGuest(new TUGuest { _name = order._name, _cert_no = order._cred_no }).Single();
            // The typed guest has the filed guest's name and certificate number but no archive
            // number; the check below shows the order takes the filed archive number instead of
            // getting a new one.
            Assert.True(UserConnect.UpdateUGuest(new TUGuest { _name = order._name, _cert_no = order._cred_no, _cert_type = "1", _sex = 1 }, orderNo, false));
            Assert.Equal(filed._archives_no, UserConnect.SearchUOrder(new TUOrder { _order_no = orderNo }).Single()._archives_no);
        }
    }
}
