/*
 * Tests for the room manager's rules. The first class builds stays in memory and checks which
 * price plans a stay offers, how choosing the manual plan unlocks the price, which owner a team
 * order gets, and that changing rates leaves the plans alone. The second class runs in the Server
 * collection. It writes a one-row room sheet to an .xls file, imports it, and reads the room back
 * from the service.
 */
using Common;
using Model.UserModels;
using RoomManager.Bussiness;
using RoomManager.ViewModel;
using System.Linq;
using Xunit;

namespace Hotel.Tests
{
    public class RoomManagerRuleTests
    {
        /// <summary>
        /// Builds a stay whose order carries only the standard type and the member, unit and agent
        /// accounts; the other order fields keep their defaults.
        /// </summary>
        private static ProlongLivedModel Prolong(short standardType, string member = null, string unit = null, string medi = null)
        {
            var order = new AccountsOrder { _standard_type = standardType, _member_acc_no = member, _unit_acc_no = unit, _medi_code = medi };
            return new ProlongLivedModel { _UOrderRela = new OrderRelaModel { UOrder = order } };
        }

        // 续住/改价的房价方案（ProlongLivedModel.HousePlanObc）：正常标准按客源（会员 > 单位 > 中介 > 散客）给出客源房价，
        // 钟点、特殊、免费标准给出各自房价；其后总是手工房价、活动房价
        [Fact]
        public void HousePlansFollowStandardTypeAndGuestSource()
        {
            Assert.Equal(new[] { Constants.FJFAHY, Constants.FJFASGFJ, Constants.FJFAHDFJ }, Prolong(1, "M1", "U1", "Z1").HousePlanObc);
            Assert.Equal(Constants.FJFADW, Prolong(1, null, "U1", "Z1").HousePlanObc[0]);
            // A member account of a single space counts as absent, so with no unit the agent's
            // plan comes first.
            Assert.Equal(Constants.FJFAZJ, Prolong(1, " ", null, "Z1").HousePlanObc[0]);
            Assert.Equal(Constants.FJFASK, Prolong(1).HousePlanObc[0]);
            Assert.Equal(new[] { Constants.FJFAZD, Constants.FJFASGFJ, Constants.FJFAHDFJ }, Prolong(2, "M1").HousePlanObc);
            Assert.Equal(Constants.FJFATS, Prolong(3).HousePlanObc[0]);
            Assert.Equal(Constants.FJFAMF, Prolong(4).HousePlanObc[0]);
        }

        // 选手工房价时房价可改、活动只剩“无”；续住天数为 0 时取 1
        [Fact]
        public void ManualPlanUnlocksPriceAndStayIsAtLeastOneDay()
        {
            var model = Prolong(1);
            model._NewAgreement = Constants.FJFASGFJ;
            Assert.True(model._IsAlter);
            // Only one activity is left, the one with pattern id 5, and it also becomes the
            // selected activity.
            Assert.Equal(5, Assert.Single(model.EventRoomPriceTypeList).Event_pattern_id);
            Assert.Same(model.EventRoomPriceTypeList[0], model.SelectActivitytype);
            // Setting a stay of 0 days reads back as 1.
            model._PLiveCount = 0;
            Assert.Equal(1, model._PLiveCount);
        }

        // 团队订单所属（TeamBusModel._OrderBelongs）：有会员号为会员，否则有单位账号为协议单位
        [Fact]
        public void TeamOrderBelongsToMemberBeforeUnit()
        {
            Assert.Equal("会员", new TeamBusModel { _uTeam = new TUTeamModel { _menber_no = "M1", _unit_acc_no = "U1" } }._OrderBelongs);
            Assert.Equal("协议单位", new TeamBusModel { _uTeam = new TUTeamModel { _unit_acc_no = "U1" } }._OrderBelongs);
        }

        // 改价 (ChangeRatesViewModel.ChangedCust, run for each stay on the loading thread) only notes the guest source for the events:
        // a unit's hour-standard stay keeps its own plans, and the window's shared plan list is not rebuilt
        [Fact]
        public void ChangeRatesKeepsAStaysPlansAndTheSharedList()
        {
            var vm = new ChangeRatesViewModel(null, null);
            // The list is copied with ToArray before ChangedCust runs, so the later comparison
            // checks against its earlier contents.
            var shared = vm.HousePlanObc.ToArray();
            var stay = Prolong(2, unit: "U1");
            vm.ChangedCust(stay);
            Assert.Equal(new[] { Constants.FJFAZD, Constants.FJFASGFJ, Constants.FJFAHDFJ }, stay.HousePlanObc);
            Assert.Equal(shared, vm.HousePlanObc);
        }
    }

    [Collection("Server")]
    public class RoomManagerImportTests
    {
        /// <summary>
        /// The unused parameter makes xUnit pass in the Server collection's shared fixture.
        /// </summary>
        public RoomManagerImportTests(ServerFixture server)
        {
        }

        // 房间导入（RoomAndLockViewModel.ImportExcelToRoom）：一行的电话分机、电话外线各存其位
        [Fact]
        public void ImportedRoomKeepsExtensionAndOutsideLine()
        {
            // A unique room number keeps repeated runs from clashing with rooms imported earlier;
            // the file in the temp folder is named after it.
            string roomNo = RoomTests.Unique("5");
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), roomNo + ".xls");
            var book = new NPOI.HSSF.UserModel.HSSFWorkbook();
            var sheet = book.CreateSheet("房间");
            string[][] rows = { new[] { "楼栋", "楼层", "房号", "房型", "电话分机", "电话外线", "朝向", "是否无烟房", "是否靠马路", "是否有窗", "是否发布" },
                                new[] { "主楼", "3层", roomNo, "标准间", "8301", "01088886666", "南", "1", "0", "1", "1" } };
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < rows[r].Length; c++)
                    (sheet.GetRow(r) ?? sheet.CreateRow(r)).CreateCell(c).SetCellValue(rows[r][c]);
            using (var stream = System.IO.File.Create(file))
                book.Write(stream);

            // The view-model is made without running its constructor, so the import runs with all
            // of its fields at their defaults.
            var vm = (RoomAndLockViewModel)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(RoomAndLockViewModel));
            Assert.True(vm.ImportExcelToRoom(file));
            // Single also asserts that the import stored exactly one room with this number.
            var room = Model.ServiceConnect.RoomConnect.SearchRRoom(new Model.RoomService.TRRoom { _room_no = roomNo }).Single();
            Assert.Equal(new[] { "8301", "01088886666" }, new[] { room._tel_ext, room._outside_line });
        }
    }
}
