using System;
using System.Linq;
using MELREVIO.Server.Service.BusinessReport;
using Model.HotelService;
using Model.ServiceConnect;
using Xunit;

namespace Hotel.Tests
{
    // The day's business report (营业日报): generated from the accounts posted that day, then read as the reports (087) read it.
    [Collection("Server")]
    public class ReportTests
    {
        /// <summary>
        /// The fixture parameter ties these tests to the shared server of the "Server" collection.
        /// Nothing from it is kept.
        /// </summary>
        public ReportTests(ServerFixture server)
        {
        }

        /// <summary>
        /// Sums every unit posting of the type since midnight, not just this test's. Other tests
        /// post on the same day, and the report covers them all. A null amount counts as 0.
        /// </summary>
        static float Posted(string businessType)
        {
            return HotelConnect.SearchHUnitAccount(new THUnitAccount { _business_type = businessType })
                .Where(a => a._time >= DateTime.Today).Sum(a => a._money ?? 0);
        }

        static void Generate()
        {
            // The window runs from midnight to one minute ahead, so postings stamped DateTime.Now
            // a moment ago fall inside it.
            ServiceChannel.Call<IGenerateBusinessReptSer>("GenerateBusinessReptSer", c => c.ProcessData(DateTime.Today, DateTime.Now.AddMinutes(1), "H0001"));
        }

        // 销售员-单位业绩明细表 (UnitSalesDetailReport.load_data): a unit's checked-out stay, its row carrying the unit and its salesman
        [Fact]
        public void UnitSalesDetailRowCarriesTheUnitAndItsSalesman()
        {
            string archivesNo = Unit("admin");
            StayOut(archivesNo, 0);

            // the 销售员 box left empty, as the report opens
            var row = Feat("").Single(r => r.ArchivesNo == archivesNo);
            // The salesman comes back as the user's display name, "管理员" for user id "admin", not
            // the id itself.
            Assert.Equal(new[] { "业绩单位" + archivesNo, "管理员" }, new[] { row.Unit, row.SalesMan });
            Assert.Equal(300f, row.RoomFee);
        }

        // a unit saved as the unit form saves it (UnitMaintenenceViewModel: in use, its contract from today for 20 years)
        static string Unit(string userId)
        {
            // A fresh serial number for each call keeps this unit apart from rows left by earlier
            // runs. The name embeds it, so rows can be matched on it.
            string archivesNo = Model.WareHouseConnect.GetSerialNo("UNIT");
            Assert.Equal("成功", UserConnect.UpdateorAddUProtocolUnit(new Model.UserService.TUProtocolUnit { _archives_no = archivesNo, _name = "业绩单位" + archivesNo, _user_id = userId, _is_disable = 0, _contract_begin = DateTime.Today, _contract_end = DateTime.Today.AddYears(20) }));
            return archivesNo;
        }

        // the unit's stay checked out today, with its 餐饮 line if it has one
        static void StayOut(string archivesNo, float dining)
        {
            // Cash of 300 + dining settles the stay before SaveOut. With dining 30 that is 330,
            // matching _roomcharge 300 and _other 30.
            var room = RoomTests.NewRoom();
            var checkIn = CheckInTests.WalkIn(room, 300);
            checkIn._tuOrderField._unit_acc_no = archivesNo;
            string orderNo = AccountTests.FirstNight(UserConnect.CheckInNew(Model.UserService.CheckIntype.NORMALCHECKIN, null, null, null, new[] { checkIn }).OrderNoList.Single());
            if (dining > 0)
                Assert.True(HotelConnect.SaveHAccounts(new THAccounts { _no = orderNo, _room_code = room._room_code, _room_no = room._room_no, _money = dining, _num = 1, _class_no = HotelConnect.SearchHShiftNo(), _creater = "admin", _business_type = Common.Constants.YYXM_SR_XF_CY, _business_detail = "收入-消费-餐饮" }));
            AccountTests.CollectCash(orderNo, room, 300 + dining);
            var order = UserConnect.SearchUOrder(new Model.UserService.TUOrder { _order_no = orderNo }).Single();
            var rela = UserConnect.SearchUOrderRela(new Model.UserService.TUOrderRela { _order_no = orderNo }).Single();
            // The checkout must report "退房成功". Otherwise the report rows asserted later never
            // appear.
            Assert.Equal("退房成功", HotelConnect.SaveOut(new Model.UserService.TUOrderRela { _rela_code = rela._rela_code, _group_mark = rela._group_mark },
                new Model.UserService.TUOrder { _order_no = orderNo, _room_no = room._room_no, _room_code = room._room_code, _name = order._name, _price = order._price, _check_in_time = order._check_in_time, _due_check_out_time = order._due_check_out_time, _standard = order._standard },
                new Model.RoomService.TRRoom { _room_state_code = Common.Constants.OC }, new Model.UserService.TUHistoryOrder { _roomcharge = 300, _other = dining }));
        }

        static System.Collections.Generic.IList<Model.UserModels.UnitFateModel> Feat(string salesName)
        {
            // _name carries the salesman filter here, not a unit name. The contract dates are the
            // report's window: today to tomorrow.
            return UserConnect.SearchUProtocolUnitFeat(new Model.UserService.TUProtocolUnit { _name = salesName, _contract_begin = DateTime.Today, _contract_end = DateTime.Today.AddDays(1), _hotel_code = "H0001" });
        }

        // the 销售员 box left empty lists a unit without a salesman (the report files it under 未分组)
        [Fact]
        public void UnitSalesDetailEmptyBoxListsAUnitWithoutSalesman()
        {
            // A null user id saves the unit with no salesman.
            string archivesNo = Unit(null);
            StayOut(archivesNo, 0);
            Assert.Null(Feat("").Single(r => r.ArchivesNo == archivesNo).SalesMan);
        }

        // the report's unit list (for the zero rows) holds a unit whose contract covers the chosen dates
        [Fact]
        public void UnitSalesDetailUnitListHoldsAUnitWithoutStays()
        {
            string archivesNo = Unit("admin");
            // The unit has no stay yet. It must still be listed, because the report builds its
            // zero rows from this list.
            var page = UserConnect.SearchUProtocolUnitPage(new Model.UserService.TUProtocolUnit { _is_disable = 0, _contract_begin = DateTime.Today, _contract_end = DateTime.Today.AddDays(1) }, null, false);
            Assert.Contains(archivesNo, page.List.Select(u => u._archives_no));
        }

        // 餐饮 is the stay's YW-SR-XF-CY lines, 其他 the rest of its consumption
        [Fact]
        public void UnitSalesRowSplitsDiningFromOther()
        {
            string archivesNo = Unit("admin");
            StayOut(archivesNo, 30);
            var row = Feat("管理员").Single(r => r.ArchivesNo == archivesNo);
            // The order is CanYing, Yule, Other. The only consumption is the 30 dining line, so
            // the other two are 0.
            Assert.Equal(new float?[] { 30, 0, 0 }, new[] { row.CanYing, row.Yule, row.Other });
        }

        [Fact]
        public void DayReportSumsTheAccountsPostedThatDay()
        {
            string archivesNo = Model.WareHouseConnect.GetSerialNo("UNIT");
            Assert.Equal("成功", UserConnect.UpdateorAddUProtocolUnit(new Model.UserService.TUProtocolUnit { _archives_no = archivesNo, _name = "报表单位" + archivesNo }));
            Assert.StartsWith("成功", HotelConnect.UpdateorAddHUnitAccount(new THUnitAccount { _custom_type = 0, _custom_acc = archivesNo, _time = DateTime.Now, _money = 260, _business_type = "YW-DWYSK-XJ", _business_detail = "预收款-现金" }));
            Assert.StartsWith("成功", HotelConnect.UpdateorAddHUnitAccount(new THUnitAccount { _custom_type = 0, _custom_acc = archivesNo, _time = DateTime.Now, _money = 90, _business_type = "YW-DWYSK-YHK", _business_detail = "预收款-银行卡" }));

            // The generation runs twice on purpose. Single() below then proves a second run does
            // not add a second day row.
            Generate();
            // generating the day again replaces its report rather than adding a second one
            Generate();
            var day = HotelConnect.SearchHBusiness(new THBusiness { _business_date = DateTime.Today, _hotel_code = "H0001" }).Single().TuBusiness;
            // The expected value is everything posted today, since other tests also post unit
            // prepayments on this day.
            Assert.Equal(Posted("YW-DWYSK-XJ"), day._unit_medi_cash);
            Assert.Equal(Posted("YW-DWYSK-YHK"), day._unit_medi_card);
            // every room of the hotel counts in the day's room total
            Assert.Equal((float)RoomConnect.SearchRRoom(new Model.RoomService.TRRoom()).Length, day._all_room_total);
            // This test's own 260 cash must be part of that total.
            Assert.True(day._unit_medi_cash >= 260);

            // the sum over a period that holds only this day equals the day
            var sum = HotelConnect.QuerySumBusinessReport(new THBusiness { _business_start_datetime = DateTime.Today, _business_end_datetime = DateTime.Today }).ThSumBusiness;
            Assert.Equal(day._unit_medi_cash, sum._unit_medi_cash);
            Assert.Equal(day._unit_medi_card, sum._unit_medi_card);
            Assert.Equal(day._we_chat_pay, sum._we_chat_pay);
            Assert.Equal(day._all_room_total, sum._all_room_total);
        }

        // the member's consumption list (MemberRulesAndConsumeVms.SearchPage): the stays of the member in the period with their room fee
        [Fact]
        public void MemberConsumptionListsTheMembersStay()
        {
            Model.UserService.TUGuest guest;
            var member = MemberTests.NewMember(out guest);
            long id = UserConnect.SaveUMemberAndUGuest(member, guest);
            var checkIn = CheckInTests.WalkIn(RoomTests.NewRoom(), 300);
            // The member is linked by account number, which is read back by the id that
            // SaveUMemberAndUGuest returned.
            checkIn._tuOrderField._member_acc_no = UserConnect.SearchUMember(new Model.UserService.TUMember { _id = id }).Single()._acc_no;
            string orderNo = AccountTests.FirstNight(UserConnect.CheckInNew(Model.UserService.CheckIntype.NORMALCHECKIN, null, null, null, new[] { checkIn }).OrderNoList.Single());

            // Single() relies on the new card having no other stay in the window. A page of 20 is
            // enough for that.
            var stay = MemberConnect.SearchMemberCousume(new Model.UserService.TUMember { _card_no = member._card_no, _where_begintime = DateTime.Today, _where_endtime = DateTime.Today.AddDays(1) },
                new PageUtil { _pageIndex = 1, _pagesize = 20 }).List.Single();
            Assert.Equal(orderNo, stay._order_no);
            Assert.Equal(300d, stay._room_consume);
        }

        // the reversal report (AccountRedReport): a consumption line partly reversed at the front desk (RichVM, flag "2") is listed by its item's name
        [Fact]
        public void ReversalReportNamesAPartlyReversedConsumptionLine()
        {
            var room = RoomTests.NewRoom();
            string orderNo = CheckInTests.CheckIn(room, 268);
            // One second back, so the reversal window starts before this test's postings. The end
            // is one minute ahead for the same reason.
            DateTime from = DateTime.Now.AddSeconds(-1);
            // The line is 60 for 3 units. Below, 1 unit worth 20 is taken back.
            Assert.True(HotelConnect.SaveHAccounts(new THAccounts { _no = orderNo, _room_code = room._room_code, _room_no = room._room_no, _money = 60, _num = 3, _class_no = HotelConnect.SearchHShiftNo(), _creater = "admin", _business_type = Common.Constants.YYXM_SR_XF_QT, _business_detail = "收入-消费-其他" }));
            var line = HotelConnect.SearchHAccounts(new THAccounts { _no = orderNo, _business_type = Common.Constants.YYXM_SR_XF_QT }).Single();
            // Flag "2" is the partial reversal. It is sent both on the entity and as an argument.
            Assert.Equal(Common.Constants.SUCCESS, HotelConnect.RichHAccounts(new THAccounts { _id = line._id, _business_detail = "部分冲调-" + line._business_detail, _business_type = line._business_type, _class_no = HotelConnect.SearchHShiftNo(), _creater = "admin", _no = orderNo, _num = 1, _money = 20, _red = 1, _room_no = room._room_no, _flag = "2", _info = "录错" }, "2", "录错"));

            // the line taken back and the reversing line are both marked red
            var red = HotelConnect.SelectRedHaccounts(new THAccounts { _hotel_code = "H0001", _consume_time = from, _consume_time2 = DateTime.Now.AddMinutes(1) });
            // Sorted before comparing, because the order the report returns rows in is not fixed.
            // 20 is the reversing line and 60 the original.
            Assert.Equal(new float?[] { 20, 60 }, red.Select(r => r.money).OrderBy(m => m));
            Assert.All(red, r => Assert.Equal("其他消费", r.business_name));
        }

        // the reversal report over a reservation's cash deposit (PayReservationVM) taken back in full (DepositRichVm)
        [Fact]
        public void ReversalReportNamesAReversedReservationDeposit()
        {
            string orderNo = ReservationTests.SaveReserve(null);
            DateTime from = DateTime.Now.AddSeconds(-1);
            // The deposit takes its serial number from the DJ series.
            Assert.Equal(Common.Constants.SUCCESS, HotelConnect.SaveDjAccounts(new THAccounts { _no = orderNo, _money = 100, _business_type = "YW-JS-DJ-XJ", _business_detail = "现金订金", _payment_method = Common.Constants.ZFFS_XJ,
                _class_no = HotelConnect.SearchHShiftNo(), _creater = "admin", _serial_no = Model.WareHouseConnect.GetSerialNo(Common.Constants.DJ), _num = 1 }));
            var deposit = HotelConnect.SearchHAccounts(new THAccounts { _no = orderNo }).Single();
            // A full reversal: same amount, _rich_id pointing at the deposit, flag "1".
            Assert.Equal(Common.Constants.SUCCESS, HotelConnect.RichHAccounts(new THAccounts { _id = deposit._id, _no = orderNo, _business_type = deposit._business_type, _business_detail = "预订金完全冲调:" + deposit._business_detail,
                _money = deposit._money, _red = 1, _num = deposit._num, _class_no = HotelConnect.SearchHShiftNo(), _creater = "admin", _payment_method = deposit._payment_method, _rich_id = deposit._id, _flag = "1", _info = "录错" }, "1", "录错"));

            // the deposit taken back and the reversing line, under the reservation's name
            string name = UserConnect.SearchUReserve(new Model.UserService.TUReserve { _order_no = orderNo }).Single()._name;
            // Filtered by the reservation's name, because other tests' red lines share the same
            // time window.
            var red = HotelConnect.SelectRedHaccounts(new THAccounts { _hotel_code = "H0001", _consume_time = from, _consume_time2 = DateTime.Now.AddMinutes(1) }).Where(r => r.name == name).ToList();
            // Both the deposit and its reversal show the full 100.
            Assert.Equal(new float?[] { 100, 100 }, red.Select(r => r.money));
            Assert.All(red, r => Assert.Equal("现金订金", r.business_name));
        }

        // the reversal report over a member-card payment collected at the front desk (CollectionVM) and reversed in full (RichVM), the second
        // reversal refused: the card's own posting is listed once, under the member's name and the operator's
        [Fact]
        public void ReversalReportNamesAReversedCardPaymentOnce()
        {
            var card = MemberTests.RechargedMember(300);
            var room = RoomTests.NewRoom();
            string orderNo = CheckInTests.CheckIn(room, 268);
            DateTime from = DateTime.Now.AddSeconds(-1);
            Assert.Equal(Common.Constants.SUCCESS, HotelConnect.CollectionHAccounts(new THAccounts { _no = orderNo, _room_no = room._room_no, _room_code = room._room_code, _money = 80, _business_type = "YW-JS-SK-HYK",
                _business_detail = "会员卡收款", _payment_method = "ZFFS-HYK", _class_no = HotelConnect.SearchHShiftNo(), _custom_acc_no = card._acc_no, _creater = "admin", _num = 1 }, new Model.UserService.TUMember { _acc_no = card._acc_no }));
            var line = HotelConnect.SearchHAccounts(new THAccounts { _no = orderNo, _business_type = "YW-JS-SK-HYK" }).Single();
            // A lambda, so the same reversal request can be sent a second time below.
            Func<string> reverse = () => HotelConnect.RichHAccounts(new THAccounts { _id = line._id, _business_detail = "完全冲调-" + line._business_detail, _business_type = line._business_type, _class_no = HotelConnect.SearchHShiftNo(),
                _creater = "admin", _custom_acc_no = line._custom_acc_no, _no = orderNo, _num = line._num, _payment_method = line._payment_method, _red = 1, _money = line._money, _room_no = room._room_no, _flag = "1", _info = "录错" }, "1", "录错");
            Assert.Equal(Common.Constants.SUCCESS, reverse());
            // Reversing the same card line again must be refused with a service fault, not
            // accepted.
            Assert.ThrowsAny<System.ServiceModel.FaultException>(reverse);

            // Single() checks that the card's posting appears once despite two reversal attempts.
            var red = HotelConnect.SelectRedHaccounts(new THAccounts { _hotel_code = "H0001", _consume_time = from, _consume_time2 = DateTime.Now.AddMinutes(1) }).Single(r => r.name == card._name);
            Assert.Equal("会员卡", red.business_name);
            Assert.Equal(80f, red.money);
            // The operator is shown by display name, not as "admin".
            Assert.Equal("管理员", red.optator);
        }

        // the unit consume summary's drill-down (UnitConsumeSummaryReport.load_dataDetails, room fee): the unit's room-fee lines of the period
        [Fact]
        public void UnitConsumeDrillDownListsTheUnitsRoomFeeLines()
        {
            string archivesNo = Model.WareHouseConnect.GetSerialNo("UNIT");
            Assert.Equal("成功", UserConnect.UpdateorAddUProtocolUnit(new Model.UserService.TUProtocolUnit { _archives_no = archivesNo, _name = "钻取单位" + archivesNo }));
            var room = RoomTests.NewRoom();
            var checkIn = CheckInTests.WalkIn(room, 300);
            checkIn._tuOrderField._unit_acc_no = archivesNo;
            AccountTests.FirstNight(UserConnect.CheckInNew(Model.UserService.CheckIntype.NORMALCHECKIN, null, null, null, new[] { checkIn }).OrderNoList.Single());

            // The window runs from the first of the month to the last second of today. The
            // business type is a prefix covering the room-fee types. This file uses
            // ChildReportType "1" for units and "2" for intermediaries.
            var line = HotelConnect.SelectCommChildReport(new ReportInPutPar { HotelCode = "H0001", StartTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
                EndTime = DateTime.Now.Date.AddDays(1).AddSeconds(-1), UnitCode = archivesNo, BusinessType = "YW-SR-FF-", ChildReportType = "1" }).Single();
            Assert.Equal(room._room_no, line._room_no);
            Assert.Equal(checkIn._tuOrderField._name, line._name);
            Assert.Equal(300f, line._money);
        }

        // the unit and intermediary consume summaries run again with the PAR their drill-down (load_dataDetails) left its UnitCode in: every partner is listed
        [Fact]
        public void ConsumeSummariesAfterADrillDownListEveryPartner()
        {
            var units = new[] { Model.WareHouseConnect.GetSerialNo("UNIT"), Model.WareHouseConnect.GetSerialNo("UNIT") };
            var medis = new[] { Model.WareHouseConnect.GetSerialNo("MEDI"), Model.WareHouseConnect.GetSerialNo("MEDI") };
            for (int i = 0; i < 2; i++)
            {
                Assert.Equal("成功", UserConnect.UpdateorAddUProtocolUnit(new Model.UserService.TUProtocolUnit { _archives_no = units[i], _name = "汇总单位" + units[i] }));
                Assert.Equal("成功", UserConnect.UpdateorAddUMedi(new Model.UserService.TUMedi { _medi_code = medis[i], _medi_name = "汇总中介" + medis[i], _custom_type = 1, _is_disable = 0 }, null));
                var checkIn = CheckInTests.WalkIn(RoomTests.NewRoom(), 300);
                checkIn._tuOrderField._unit_acc_no = units[i];
                checkIn._tuOrderField._medi_code = medis[i];
                AccountTests.FirstNight(UserConnect.CheckInNew(Model.UserService.CheckIntype.NORMALCHECKIN, null, null, null, new[] { checkIn }).OrderNoList.Single());
            }

            // The PAR still holds the first unit's code, as a drill-down leaves it. Both summaries
            // must ignore it and list every partner.
            var par = new ReportInPutPar { HotelCode = "H0001", StartTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1), EndTime = DateTime.Now.Date.AddDays(1).AddSeconds(-1),
                UnitCode = units[0], BusinessType = "YW-SR-FF-", ChildReportType = "1" };
            // Equal compares in order, so the summary must list the two units in the order they
            // were created. Where keeps only this test's codes.
            Assert.Equal(units, HotelConnect.SelectUnitConsumeSummary(par).Select(s => s._unit_code).Where(units.Contains));
            par.UnitCode = medis[0];
            par.ChildReportType = "2";
            Assert.Equal(medis, HotelConnect.SelectMediConsumeSummary(par).Select(s => s._unit_code).Where(medis.Contains));
        }

        // AccountsProcessVm.CheckOut of a stay with its first night (280) and an other-consumption line (30), paid in cash
        static string LeftStay()
        {
            var room = RoomTests.NewRoom();
            // The room rate 280 is the first night the check-in feature row asserts.
            string orderNo = AccountTests.FirstNight(CheckInTests.CheckIn(room, 280));
            Assert.True(HotelConnect.SaveHAccounts(new THAccounts { _no = orderNo, _room_code = room._room_code, _room_no = room._room_no, _money = 30, _num = 1, _class_no = HotelConnect.SearchHShiftNo(),
                _creater = "admin", _business_type = Common.Constants.YYXM_SR_XF_QT, _business_detail = "收入-消费-其他" }));
            // 310 = 280 first night + 30 other consumption, so the stay is settled before
            // checkout.
            AccountTests.CollectCash(orderNo, room, 310);
            var rela = UserConnect.SearchUOrderRela(new Model.UserService.TUOrderRela { _order_no = orderNo }).Single();
            var order = UserConnect.SearchUOrder(new Model.UserService.TUOrder { _order_no = orderNo }).Single();
            HotelConnect.SaveOut(new Model.UserService.TUOrderRela { _rela_code = rela._rela_code, _group_mark = rela._group_mark },
                new Model.UserService.TUOrder { _order_no = orderNo, _room_no = room._room_no, _room_code = room._room_code, _name = order._name, _price = order._price, _check_in_time = order._check_in_time, _due_check_out_time = order._due_check_out_time, _standard = order._standard },
                new Model.RoomService.TRRoom { _room_state_code = Common.Constants.OC }, new Model.UserService.TUHistoryOrder { _roomcharge = 280, _other = 30 });
            return orderNo;
        }

        // 应收日报 (DailyReceiveableDetailReport): the day's row of a checked-out stay carries its room fee, other consumption, standard, 入住, 离店 and 结账状态;
        // a day without its postings does not list it
        [Fact]
        public void DailyReceivableGivesAStaysRoomFeeAndOtherConsumption()
        {
            DateTime from = DateTime.Now.AddSeconds(-1);
            string orderNo = LeftStay();

            var row = HotelConnect.QueryDailyAccounts(new THBusiness { _business_start_datetime = from, _business_end_datetime = DateTime.Now.AddMinutes(1), _hotel_code = "H0001" }).Single(r => r._order_no == orderNo);
            // Ff is the room fee and Sp the other consumption.
            Assert.Equal(new float?[] { 280, 30 }, new[] { row.UOrder.Ff, row.UOrder.Sp });
            Assert.Equal("标准", row.UOrder.StandardName);
            Assert.Equal("已结", row.Invoicname);
            // ShowOutTime is text, so it is parsed back before comparing with the history order's
            // out time.
            Assert.Equal(UserConnect.SearchUHistoryOrder(new Model.UserService.TUHistoryOrder { _checkinno = orderNo }).Single()._out_time, DateTime.Parse(row.ShowOutTime));
            Assert.Equal(UserConnect.SearchUHistoryOrder(new Model.UserService.TUHistoryOrder { _checkinno = orderNo }).Single()._checkintime, row.UOrder._check_in_time);
            // A two-day window long before the stay must not list its row.
            Assert.DoesNotContain(HotelConnect.QueryDailyAccounts(new THBusiness { _business_start_datetime = new DateTime(2000, 1, 1), _business_end_datetime = new DateTime(2000, 1, 2), _hotel_code = "H0001" }), r => r._order_no == orderNo);
        }

        // 应收日报's 房号 (re.RoomNumber): an in-house stay's row carries its room
        [Fact]
        public void DailyReceivableGivesAStaysRoomNumber()
        {
            DateTime from = DateTime.Now.AddSeconds(-1);
            var room = RoomTests.NewRoom();
            string orderNo = AccountTests.CheckInAndFirstNight(room);

            var row = HotelConnect.QueryDailyAccounts(new THBusiness { _business_start_datetime = from, _business_end_datetime = DateTime.Now.AddMinutes(1), _hotel_code = "H0001" }).Single(r => r._order_no == orderNo);
            Assert.Equal(room._room_no, row.RoomNumber);
        }

        // 应收日报's 入住 (re.UOrder._check_in_time): a team's row, for a posting on the team's own account (FreeVM: _no = RelaCode), carries the team's check-in time
        [Fact]
        public void DailyReceivableGivesATeamRowItsCheckInTime()
        {
            DateTime from = DateTime.Now.AddSeconds(-1);
            var team = CheckInTeam();
            // Posted on the team's rela code rather than a room's order, as a team-account charge
            // is.
            Assert.True(HotelConnect.SaveHAccounts(new THAccounts { _no = team._rela_code, _money = 20, _num = 1, _class_no = HotelConnect.SearchHShiftNo(), _creater = "admin", _business_type = Common.Constants.YYXM_SR_XF_QT, _business_detail = "收入-消费-其他" }));

            // For a team posting, the row's order number is the rela code and its name the team
            // name.
            var row = HotelConnect.QueryDailyAccounts(new THBusiness { _business_start_datetime = from, _business_end_datetime = DateTime.Now.AddMinutes(1), _hotel_code = "H0001" }).Single(r => r._order_no == team._rela_code);
            Assert.Equal(team._team_name, row.UOrder._name);
            Assert.Equal(UserConnect.SearchUOrderRela(new Model.UserService.TUOrderRela { _order_no = team._rela_code }).Single()._create_time, row.UOrder._check_in_time);
        }

        // a 临客's lines as TemporaryVM and FCheckOutVM send them: a cash payment (CollectionVM flag "1") and goods at 15 from the 客房吧 (MinibarsVm)
        internal static THAccounts[] GoodsPaidInCash(string orderNo, string warehouse, string goods, int num)
        {
            string shift = HotelConnect.SearchHShiftNo();
            // Both lines are 15 × num, so the cash payment balances the goods. With num 2, each is
            // 30.
            return new[] { new THAccounts { _no = orderNo, _money = 15 * num, _num = 1, _business_type = Common.Constants.YYXM_JS_SK_XJ, _business_detail = "现金收款", _payment_method = Common.Constants.ZFFS_XJ, _class_no = shift, _creater = "admin" },
                new THAccounts { _no = orderNo, _money = 15 * num, _num = num, _business_type = Common.Constants.YYXM_SR_XF_KFB, _business_detail = "矿泉水" + goods, _payment_method = goods, _warehousecode = warehouse, _class_no = shift, _creater = "admin" } };
        }

        // 应收日报 on the day of a 临客's 反结账 (TemporaryAcc's 反结账: FCheckOutVM.SaveHandle("1")): the 临客 (TemporaryVM.SaveHandle("1"), goods 2×15) and
        // its 反结账 (goods 15) are both listed as 临客 rows, each with the 临客's 入住
        [Fact]
        public void DailyReceivableListsATemporaryGuestAndItsReversal()
        {
            DateTime from = DateTime.Now.AddSeconds(-1);
            string warehouse = WarehouseTests.MinibarWarehouse();
            string goods = WarehouseTests.NewGoods(warehouse, 3);
            // The second '-'-separated part of SaveTemporary's reply is the temporary order
            // number.
            string temporary = HotelConnect.SaveTemporary(GoodsPaidInCash(null, warehouse, goods, 2), "1", new Model.UserService.TUOrderRela()).Split('-')[1];
            var rela = UserConnect.SearchUOrderRela(new Model.UserService.TUOrderRela { _order_no = temporary }).Single();
            Assert.StartsWith(Common.Constants.SUCCESS, HotelConnect.SaveFCheckOut(GoodsPaidInCash(temporary, warehouse, goods, 1), rela._rela_code, null, temporary));
            // The reversal's order is found through its link back to the temporary order.
            string reversal = UserConnect.SearchUOrderRela(new Model.UserService.TUOrderRela { _related_order_no = temporary }).Single()._order_no;

            var rows = HotelConnect.QueryDailyAccounts(new THBusiness { _business_start_datetime = from, _business_end_datetime = DateTime.Now.AddMinutes(1), _hotel_code = "H0001" })
                .Where(r => r._order_no == temporary || r._order_no == reversal).OrderBy(r => r._order_no == reversal);
            Assert.Equal(new[] { "临客 30", "临客 15" }, rows.Select(r => r.UOrder._name + " " + r.UOrder.Sp));
            // Without this, the check below would also pass when both sides are null.
            Assert.NotNull(rela._create_time);
            Assert.All(rows, r => Assert.Equal(rela._create_time, r.UOrder._check_in_time));
        }

        // 前台业绩明细表/汇总表 (CheckinFeatDetailReport, CheckinFeatSummaryReport ask for in_state '3','4'): a checked-out stay is listed with its
        // guest, room type, operator, and the nights and room fee of its own room-fee postings (here the check-in's first night)
        [Fact]
        public void CheckinFeatListsALeftStayWithItsNightsAndFees()
        {
            DateTime from = DateTime.Now.AddSeconds(-1);
            string orderNo = LeftStay();

            // _in_state is a list of quoted values, passed as the reports pass it.
            var row = UserConnect.QueryCheckinFeatPage(new Model.UserService.TUOrderRela { _where_begintime = from, _where_endtime = DateTime.Now.AddMinutes(1), _hotelcode = "H0001", _in_state = "'3','4'" }, null)
                .List.Single(r => r._order_no == orderNo);
            string name = UserConnect.SearchUHistoryOrder(new Model.UserService.TUHistoryOrder { _checkinno = orderNo }).Single()._name;
            Assert.Equal(new[] { name, "标准间", "admin" }, new[] { row._guest_name, row._room_type, row._cashier });
            // One night, 280 room fee, and 30 consumption, all from this stay's own postings.
            Assert.Equal(new float?[] { 1, 280, 30 }, new[] { row._jys, row._roomfee, row._consume });
        }

        static Model.UserModels.CheckinFeatModel FeatRow(DateTime from, string orderNo)
        {
            return UserConnect.QueryCheckinFeatPage(new Model.UserService.TUOrderRela { _where_begintime = from, _where_endtime = DateTime.Now.AddMinutes(1), _hotelcode = "H0001", _in_state = "'3','4'" }, null)
                .List.Single(r => r._order_no == orderNo);
        }

        // 前台业绩: an in-house stay's 消费 is its other-consumption postings (45)
        [Fact]
        public void CheckinFeatGivesAnInHouseStaysConsumption()
        {
            // A minute back, as in FeatRow's own window end, to tolerate clock differences between
            // this process and the server.
            DateTime from = DateTime.Now.AddMinutes(-1);
            var room = RoomTests.NewRoom();
            string orderNo = AccountTests.FirstNight(CheckInTests.CheckIn(room, 280));
            Assert.True(HotelConnect.SaveHAccounts(new THAccounts { _no = orderNo, _room_code = room._room_code, _room_no = room._room_no, _money = 45, _num = 1, _class_no = HotelConnect.SearchHShiftNo(),
                _creater = "admin", _business_type = Common.Constants.YYXM_SR_XF_QT, _business_detail = "收入-消费-其他" }));

            // FeatRow runs the query once for each field.
            Assert.Equal(new float?[] { 280, 45 }, new[] { FeatRow(from, orderNo)._roomfee, FeatRow(from, orderNo)._consume });
        }

        // a team of two rooms checked in by admin (CheckInNew GROUPCHECKIN); its master row (order_no = the team's rela code) as the reports read it
        static Model.UserModels.CheckinFeatModel TeamMasterRow(out Model.UserService.TUTeam team)
        {
            // Taken before the team checks in, so its master row falls inside FeatRow's window.
            DateTime from = DateTime.Now.AddMinutes(-1);
            team = CheckInTeam();
            return FeatRow(from, team._rela_code);
        }

        // a team of two rooms (200, 210) checked in with GROUPCHECKIN; the team as saved
        static Model.UserService.TUTeam CheckInTeam()
        {
            var team = new Model.UserService.TUTeam { _team_name = RoomTests.Unique("团"), _channel = "前台", _male_code = UserConnect.SearchUMaleModel(new Model.UserService.TUMaleModel()).First()._code,
                _market_type = Common.Constants.KYSK, _isgroup = 1, _standard_type = "1", _standard = "HSTAND150117000001", _daynum = 1 };
            var response = UserConnect.CheckInNew(Model.UserService.CheckIntype.GROUPCHECKIN, null, team, null, new[] { CheckInTests.WalkIn(RoomTests.NewRoom(), 200), CheckInTests.WalkIn(RoomTests.NewRoom(), 210) });
            // On failure, the service's Result text becomes the assertion message.
            Assert.True(response.IsSuccess, response.Result);
            return UserConnect.SearchUTeam(new Model.UserService.TUTeam { _rela_code = response.RelaCode }).Single();
        }

        // 收银员 box (CheckinFeatDetailReport filters the master rows by _cashier): the team's master row carries its operator
        [Fact]
        public void CheckinFeatTeamRowCarriesTheTeamsOperator()
        {
            Model.UserService.TUTeam team;
            Assert.Equal("admin", TeamMasterRow(out team)._cashier);
        }

        // 前台业绩明细's team row prints 客人, 入住, 离店 from the master row's team name and times
        [Fact]
        public void CheckinFeatTeamRowCarriesTheTeamsNameAndTimes()
        {
            Model.UserService.TUTeam team;
            var row = TeamMasterRow(out team);
            Assert.Equal(team._team_name, row._team_name);
            Assert.Equal(team._in_time, row._team_in_time);

            // 退团 (AccountsProcessVm.CheckOutTeam) once the team's two first nights are paid gives the row its 离店
            AccountTests.CollectCash(team._rela_code, new Model.RoomService.TRRoom(), 410);
            // Group mark "2" with no order, room or history is the team checkout.
            Assert.Equal("退团成功", HotelConnect.SaveOut(new Model.UserService.TUOrderRela { _rela_code = team._rela_code, _group_mark = "2" }, null, null, null));
            var left = UserConnect.SearchUTeam(new Model.UserService.TUTeam { _rela_code = team._rela_code }).Single();
            Assert.NotNull(left._out_time);
            Assert.Equal(left._out_time, FeatRow(DateTime.Now.AddMinutes(-1), team._rela_code)._team_out_time);
        }

        // 改变公付模板 (ChangeMalePayViewModel.ExecOk) changes its own team only: another team on the same template keeps its code
        [Fact]
        public void ChangingATeamsPayTemplateLeavesOtherTeams()
        {
            Model.UserService.TUTeam first, second;
            TeamMasterRow(out first);
            TeamMasterRow(out second);
            // First is given second's template code. The check is that second's own row is left
            // unchanged.
            Assert.Equal(Common.Constants.SUCCESS, UserConnect.ChangeMalePay(new Model.UserService.TUTeam { _rela_code = first._rela_code, _male_code = second._male_code }));
            Assert.Equal(second._male_code, UserConnect.SearchUTeam(new Model.UserService.TUTeam { _rela_code = second._rela_code }).Single()._male_code);
        }

        // 营业年报 (BusinessByCompute.Refsher): the 去年 column sums last year only, 1 January of the chosen year falls in its 1月 column
        [Fact]
        public void YearReportLastYearStopsAtTheEndOfLastYear()
        {
            // A fixed new-year day far from today, so this posting and its generated report stay
            // apart from the current day's data.
            var newYear = new DateTime(2011, 1, 1);
            string archivesNo = Model.WareHouseConnect.GetSerialNo("UNIT");
            Assert.Equal("成功", UserConnect.UpdateorAddUProtocolUnit(new Model.UserService.TUProtocolUnit { _archives_no = archivesNo, _name = "年报单位" + archivesNo }));
            Assert.StartsWith("成功", HotelConnect.UpdateorAddHUnitAccount(new THUnitAccount { _custom_type = 0, _custom_acc = archivesNo, _time = newYear.AddHours(10), _money = 260, _business_type = "YW-DWYSK-XJ", _business_detail = "预收款-现金" }));
            // The window is that whole day, from midnight to its last second.
            ServiceChannel.Call<IGenerateBusinessReptSer>("GenerateBusinessReptSer", c => c.ProcessData(newYear, newYear.AddDays(1).AddSeconds(-1), "H0001"));

            var year = new Reports.Common.BusinessByCompute();
            year.Refsher("2011");
            // At least 260, because earlier runs may have posted on the same day.
            Assert.True(year.HBusinessReports1Month.ThSumBusiness._unit_medi_cash >= 260);
            // The previous year has nothing, so a missing sum counts as 0. The new-year posting
            // must not leak into it.
            Assert.Equal(0f, year.HBusinessReportsLastYearByYear.ThSumBusiness._unit_medi_cash ?? 0);
        }
    }
}
