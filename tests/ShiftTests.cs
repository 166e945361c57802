using System.Linq;
using Model.HotelService;
using Model.ServiceConnect;
using Xunit;

namespace Hotel.Tests
{
    // Shifts (班次) and serial numbers through the front desk's HotelConnect / SerialNoConnect members.
    [Collection("Server")]
    public class ShiftTests
    {
        public ShiftTests(ServerFixture server)
        {
        }

        [Fact]
        public void OpenShiftIsCreatedOnceWithASerialNumberFromRuleBC()
        {
            // no shift open on a fresh hotel: the search opens one, numbered by rule BC
            string no = HotelConnect.SearchHShiftNo();
            Assert.StartsWith("BC", no);
            // _whether 0 selects open shifts and 1 selects handed-over ones.
            var open = HotelConnect.SearchHShift(new THShift { _whether = 0 });
            Assert.Single(open);
            Assert.Equal("H0001", open[0]._hotelcode);
            Assert.NotNull(open[0]._starttime);
            // a second look finds the same shift instead of opening another
            Assert.Equal(no, HotelConnect.SearchHShiftNo());
            Assert.Single(HotelConnect.SearchHShift(new THShift { _whether = 0 }));
        }

        [Fact]
        public void HandingOverClosesTheShiftAndOpensTheNextOne()
        {
            string no = HotelConnect.SearchHShiftNo();
            // SaveHShiftReport is given the first value of system constant C_MS as its _model.
            var model = HotelConnect.SearchHSysConstant(new THSysConstant { _code = "C_MS" }).First()._first_value;
            Assert.Equal("成功", HotelConnect.SaveHShiftReport(new THAccounts { _class_no = no, _model = model }));

            var closed = HotelConnect.SearchHShiftObject(new THShift { _no = no });
            Assert.Equal(1, closed._whether);
            Assert.NotNull(closed._endtime);
            Assert.Equal("管理员", closed._creator);
            string next = HotelConnect.SearchHShiftNo();
            // Handing over opens a new shift, so the open shift's number changes.
            Assert.NotEqual(no, next);
            Assert.StartsWith("BC", next);
            Assert.Contains(HotelConnect.SearchHShift(new THShift { _whether = 1 }), s => s._no == no);
        }

        [Fact]
        public void SerialNumbersCountUpPerCode()
        {
            string first = Model.WareHouseConnect.GetSerialNo("RKD");
            string second = Model.WareHouseConnect.GetSerialNo("RKD");
            Assert.StartsWith("RKD", first);
            // Substring(3) strips the three-letter code and leaves the running count, so if first
            // ends in 41, second ends in 42.
            Assert.Equal(long.Parse(first.Substring(3)) + 1, long.Parse(second.Substring(3)));
            // another code keeps its own count; bill numbers come from the same rules
            string bill = SerialNoConnect.GetBillNo("HYCZD");
            Assert.StartsWith("HYCZD", bill);
            // HYCZD is five letters, hence Substring(5); its count runs apart from RKD's.
            Assert.Equal(long.Parse(bill.Substring(5)) + 1, long.Parse(SerialNoConnect.GetBillNo("HYCZD").Substring(5)));
            // a code with no rule gives no number
            Assert.Null(Model.WareHouseConnect.GetSerialNo("NOSUCHRULE"));
        }

        // the 营业项目 rows of 交班账务查询, read off the wire
        static System.Collections.Generic.Dictionary<object, object>[] BusinessTypeRows(THAccounts uo)
        {
            // Only the first page is read. Each row is a dictionary keyed by column name:
            // businessTypeCode, shiftNo and money.
            return ServiceChannel.Call<IHAccounts, PageOfArrayOfKeyValueOfanyTypeanyTypeuHEDJ7Dj>("HotelService", c => c.QueryHAccountsByBusinessTypePage(uo, new PageUtil { _pageIndex = Common.Constants.PageIndex, _pagesize = Common.Constants.Pagesize })).List;
        }

        // 交班账务查询 by 营业项目 (ShiftAccountsQueryVm.QueryBybusiness for 本班, then a row opened: QueryHAccountsDetailByBusiness with the row's
        // BusinessTypeCode and ShiftNo). The rows are read off the wire (QueryShiftByBusinessModel holds WPF types): the columns those two are
        // filled from name the stay's other-consumption line's type and the shift asked for, and its details list that line
        [Fact]
        public void ShiftAccountsByBusinessTypeRowOpensWithItsLines()
        {
            var room = RoomTests.NewRoom();
            string orderNo = CheckInTests.CheckIn(room, 268);
            Assert.True(HotelConnect.SaveHAccounts(new THAccounts { _no = orderNo, _room_code = room._room_code, _room_no = room._room_no, _money = 45, _num = 1, _class_no = HotelConnect.SearchHShiftNo(), _creater = "admin", _business_type = Common.Constants.YYXM_SR_XF_QT, _business_detail = "收入-消费-其他" }));

            // The VM's default date range and selected shift are used; the assertion below expects
            // that shift to be the open one.
            var vm = new Reception.ViewModel.ShiftAccountsQueryVm(null, null);
            // The same shift as both ends of the range means a range of one shift.
            var uo = new THAccounts { _consume_time = vm.BeginDateTime, _consume_time2 = vm.EndDateTime, _class_no = vm.SelectShift._no, _no_for_team = vm.SelectShift._no };
            var rows = BusinessTypeRows(uo);
            // With a one-shift range there is exactly one row for this business type.
            var row = rows.Single(r => r.ContainsKey("businessTypeCode") && Common.Constants.YYXM_SR_XF_QT.Equals(r["businessTypeCode"]));
            Assert.Equal(HotelConnect.SearchHShiftNo(), row["shiftNo"]);

            uo._business_type = (string)row["businessTypeCode"];
            uo._class_no = (string)row["shiftNo"];
            // With _no_for_team cleared, the detail query covers only the row's shift in
            // _class_no.
            uo._no_for_team = null;
            Assert.Contains(HotelConnect.QueryHAccountsPage(uo, null).List, a => a._no == orderNo && a._money == 45);
        }

        // a 会员充值 row (YW-CZ-SR-…) opens through MemberConnect.QueryTuMembeCardConsume with the row's code as _project_name and its shift:
        // it lists that type's recharges of the shift, the member's cash recharge among them
        [Fact]
        public void ShiftAccountsMemberRechargeRowOpensWithItsRecharges()
        {
            var card = MemberTests.RechargedMember(300);
            string shift = HotelConnect.SearchHShiftNo();
            var uo = new THAccounts { _class_no = shift, _no_for_team = shift };
            var rows = BusinessTypeRows(uo);
            // The member's recharge shows up under the YWCZCODE business type.
            var row = rows.Single(r => r.ContainsKey("businessTypeCode") && Common.Constants.YWCZCODE.Equals(r["businessTypeCode"]));

            var recharges = MemberConnect.QueryTuMembeCardConsume(new Model.UserService.TUMember { _project_name = (string)row["businessTypeCode"], _classNo = (string)row["shiftNo"] }, null).List;
            Assert.Contains(recharges, r => r._card_no == card._card_no && r._money == 300);
            // The row's money comes back as an object, hence Convert.ToSingle. It must equal the
            // sum of the recharges the row opens to.
            Assert.Equal(System.Convert.ToSingle(row["money"]), recharges.Sum(r => r._money.Value));
        }

        // over a shift range (ClassNameBegin..ClassNameEnd as _class_no.._no_for_team) a type's postings come one row per shift, each opened on its own shift
        [Fact]
        public void ShiftAccountsByBusinessTypeOverAShiftRangeOpensEachShiftsLines()
        {
            var room = RoomTests.NewRoom();
            string orderNo = CheckInTests.CheckIn(room, 268);
            // Each call posts under the shift open at that moment and returns that shift's number.
            System.Func<float, string> post = money =>
            {
                string no = HotelConnect.SearchHShiftNo();
                Assert.True(HotelConnect.SaveHAccounts(new THAccounts { _no = orderNo, _room_code = room._room_code, _room_no = room._room_no, _money = money, _num = 1, _class_no = no, _creater = "admin", _business_type = Common.Constants.YYXM_SR_XF_QT, _business_detail = "收入-消费-其他" }));
                return no;
            };
            string first = post(45);
            var model = HotelConnect.SearchHSysConstant(new THSysConstant { _code = "C_MS" }).First()._first_value;
            // Handing over between the two posts puts 45 and 46 in different shifts.
            Assert.Equal("成功", HotelConnect.SaveHShiftReport(new THAccounts { _class_no = first, _model = model }));
            string second = post(46);

            var vm = new Reception.ViewModel.ShiftAccountsQueryVm(null, null);
            var uo = new THAccounts { _consume_time = vm.BeginDateTime, _consume_time2 = vm.EndDateTime, _class_no = first, _no_for_team = second };
            var rows = BusinessTypeRows(uo);
            foreach (var shift in new[] { first, second })
            {
                // One row per shift, told apart by shiftNo.
                var row = rows.Single(r => r.ContainsKey("businessTypeCode") && Common.Constants.YYXM_SR_XF_QT.Equals(r["businessTypeCode"]) && shift.Equals(r["shiftNo"]));
                uo._business_type = (string)row["businessTypeCode"];
                uo._class_no = (string)row["shiftNo"];
                uo._no_for_team = null;
                Assert.Contains(HotelConnect.QueryHAccountsPage(uo, null).List, a => a._no == orderNo && a._money == (shift == first ? 45 : 46));
            }
        }

        // 交班统计 (ShiftSumWindow → ShiftSumVM) of a handed-over shift holding a cheque (支票, OtherVM): its 结算 counts each kind once
        [Fact]
        public void ShiftSummaryCountsTheChequeOnce()
        {
            var room = RoomTests.NewRoom();
            string orderNo = CheckInTests.CheckIn(room, 268);
            string no = HotelConnect.SearchHShiftNo();
            // The cheque is posted through OtherHAccounts with the cheque business type and
            // payment method ZFFS_QT.
            Assert.Equal(Common.Constants.SUCCESS, HotelConnect.OtherHAccounts(new THAccounts { _no = orderNo, _room_code = room._room_code, _room_no = room._room_no, _money = 40, _num = 1, _class_no = no, _creater = "admin", _business_type = Common.Constants.YYXM_JS_ZP, _business_detail = "支票号：ZP1", _payment_method = Common.Constants.ZFFS_QT }));
            var model = HotelConnect.SearchHSysConstant(new THSysConstant { _code = "C_MS" }).First()._first_value;
            Assert.Equal("成功", HotelConnect.SaveHShiftReport(new THAccounts { _class_no = no, _model = model }));

            var s = HotelConnect.SearchHShiftObject(new THShift { _no = no });
            // At least 40, not exactly 40: the shift is server state shared with other tests in
            // the collection.
            Assert.True(s._acc_check >= 40);
            // 结算 is every kind summed once, with other and cheque added together, rounded to 2
            // places. Cash 100 plus cheque 40 gives 140.
            float settled = (float)System.Math.Round(s._acc_cash_sum.GetValueOrDefault() + s._acc_bank_sum.GetValueOrDefault() + s._acc_member.GetValueOrDefault() + s._acc_gua_sum.GetValueOrDefault() + s._acc_free.GetValueOrDefault() + s._acc_securities.GetValueOrDefault() + (s._acc_other.GetValueOrDefault() + s._acc_check.GetValueOrDefault()), 2);
            // AccSum starts with the label, its padding, the sum, then "(".
            Assert.StartsWith("结算：      " + settled + "(", new Reception.ViewModel.ShiftSumVM(no).AccSum);
        }
    }
}
