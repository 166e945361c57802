/*
 * Exercises protocol units, intermediaries and their postings against the shared server. Units and
 * intermediaries are saved through UserConnect, and postings are written through
 * HotelConnect.UpdateorAddHUnitAccount. The results are read back either by service searches or by
 * building the client view-models and driving them as their windows do. Each test takes new codes
 * from GetSerialNo, so rows left by other tests or runs do not disturb its Single and Count
 * checks. Settle posts a hang posting and clears it against a cash line, which creates an account
 * book; several book tests build on it. View-models that load in the background are polled with
 * SpinWait until IsBusy clears before their lists are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using CustomerManagement.ViewModel;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserService;
using Xunit;

namespace Hotel.Tests
{
    // Protocol units, intermediaries and the unit accounts posted to them (customer management 004).
    [Collection("Server")]
    public class UnitAccountTests
    {
        /// <summary>
        /// The parameter only makes xUnit supply the Server collection fixture. The class does no
        /// setup of its own.
        /// </summary>
        public UnitAccountTests(ServerFixture server)
        {
        }

        [Fact]
        public void ProtocolUnitIsSavedWithItsPriceAndRefusedTwice()
        {
            // Each call gives a new archive number, so the unit is new and the duplicate checks
            // below have exactly one earlier row to hit.
            string archivesNo = Model.WareHouseConnect.GetSerialNo("UNIT");
            var unit = new TUProtocolUnit { _archives_no = archivesNo, _name = "测试单位" + archivesNo, _standard_type = "1", _standard = "HSTAND150117000001", _is_disable = 0, _creater = "admin", _create_time = DateTime.Now };
            var price = new TUProtocolPrice { _archives_no = archivesNo, _room_type_code = "RT01", _price = 199 };
            // A new unit and its price list are saved in one call, and success is reported as
            // "成功".
            Assert.Equal("成功", UserConnect.UpdateorAddUProtocolUnit(unit, new[] { price }));

            var saved = UserConnect.SearchUProtocolUnit(new TUProtocolUnit { _archives_no = archivesNo }).Single();
            Assert.Equal("测试单位" + archivesNo, saved._name);
            // The unit was sent without a hotel code, yet the saved row carries H0001.
            Assert.Equal("H0001", saved._hotel_code);
            Assert.Equal(199f, UserConnect.SearchUProtocolPrice(new TUProtocolPrice { _archives_no = archivesNo }).Single()._price);
            // the same archives number again, without an id, is refused
            Assert.Equal("已存在", UserConnect.UpdateorAddUProtocolUnit(new TUProtocolUnit { _archives_no = archivesNo, _name = "重复" }));
            // an id that does not exist is refused too
            Assert.Equal("不存在", UserConnect.UpdateorAddUProtocolUnit(new TUProtocolUnit { _id = 987654321, _archives_no = archivesNo, _name = "无此单位" }));
        }

        // 选择客户 on 单位 (SelectDWVm): the box finds the units whose spell holds what is typed
        [Fact]
        public void UnitPickerFindsAUnitByPartOfItsSpell()
        {
            string archivesNo = Model.WareHouseConnect.GetSerialNo("UNIT");
            // The spell is "pydw" plus the lower-cased archive number. The search text below drops
            // the leading "py", so only a match inside the spell can find the unit.
            Assert.Equal("成功", UserConnect.UpdateorAddUProtocolUnit(new TUProtocolUnit { _archives_no = archivesNo, _name = "拼音单位" + archivesNo, _spell = "pydw" + archivesNo.ToLower(), _is_disable = 0 }));
            // Both the spell and the search text are lower-cased, so the match does not depend on
            // the case GetSerialNo returns.
            var vm = new Common.CommonViewModel.SelectDWVm("H0001") { SearchText = "dw" + archivesNo.ToLower() };
            vm.SearchCommand.Execute(null);
            // Single proves that exactly this unit matched the fragment.
            Assert.Equal(archivesNo, vm.CustomerObc.Single().CustomerCode);
        }

        [Fact]
        public void PrepaymentIsPostedToTheUnitAndFoundOnItsAccount()
        {
            string archivesNo = Model.WareHouseConnect.GetSerialNo("UNIT");
            // The unit starts with a zero balance so the final balance can be checked as exactly
            // 500.
            Assert.Equal("成功", UserConnect.UpdateorAddUProtocolUnit(new TUProtocolUnit { _archives_no = archivesNo, _name = "预收单位" + archivesNo, _balance = 0 }));

            // as BeforehandReceivablesViewModel posts a cash prepayment and then raises the unit's balance
            string result = HotelConnect.UpdateorAddHUnitAccount(new THUnitAccount
            {
                _custom_type = 0, _custom_acc = archivesNo, _time = DateTime.Now, _money = 500,
                _business_type = "YW-DWYSK-XJ", _business_detail = "预收款-现金", _remark = "测试"
            });
            // A successful posting answers "成功," followed by the new row's id, which is parsed
            // after the comma.
            Assert.StartsWith("成功,", result);
            long id = long.Parse(result.Split(',')[1]);
            var unitmodel = UserConnect.SearchUProtocolUnit(new TUProtocolUnit { _archives_no = archivesNo }).Single();
            unitmodel._balance = unitmodel._balance + 500;
            Assert.Equal("成功", UserConnect.UpdateorAddUProtocolUnit(unitmodel));

            var account = HotelConnect.SearchHUnitAccount(new THUnitAccount { _custom_acc = archivesNo }).Single();
            Assert.Equal(id, account._id);
            // The posting's amount, type, id, creator and hotel are all read back from the single
            // account row.
            Assert.Equal(500f, account._money);
            Assert.Equal("YW-DWYSK-XJ", account._business_type);
            // _creater and _hotel_code were not sent with the posting, yet it is stored under
            // admin and H0001.
            Assert.Equal("admin", account._creater);
            Assert.Equal("H0001", account._hotel_code);
            Assert.Equal(500f, UserConnect.SearchUProtocolUnit(new TUProtocolUnit { _archives_no = archivesNo }).Single()._balance);
        }

        // 协议单位账务处理 lists a unit disabled in the unit window (DisableHandle) with its code and name, beside an enabled unit with its 预收款余额
        [Fact]
        public void UnitAccountListHoldsADisabledUnitBesideAnEnabledOne()
        {
            // Two new units: the first gets a prepayment and stays enabled, and the second is
            // disabled.
            var codes = new[] { Model.WareHouseConnect.GetSerialNo("UNIT"), Model.WareHouseConnect.GetSerialNo("UNIT") };
            foreach (string code in codes)
            {
                Assert.Equal("成功", UserConnect.UpdateorAddUProtocolUnit(new TUProtocolUnit { _archives_no = code, _name = "账务单位" + code, _is_disable = 0 }));
            }
            // Only the first unit gets a 200 cash prepayment. That 200 is the _yskye expected for
            // its row.
            Assert.StartsWith("成功,", HotelConnect.UpdateorAddHUnitAccount(new THUnitAccount { _custom_type = 0, _custom_acc = codes[0], _time = DateTime.Now, _money = 200, _business_type = "YW-DWYSK-XJ", _business_detail = "预收款-现金" }));
            var disabled = UserConnect.SearchUProtocolUnit(new TUProtocolUnit { _archives_no = codes[1] }).Single();
            // The disabled unit is read back and saved again with _is_disable 1 and a null price
            // list.
            disabled._is_disable = 1;
            Assert.Equal("成功", UserConnect.UpdateorAddUProtocolUnit(disabled, null));

            // Constructed with no arguments for its two parameters. Refresh(1, 10000) asks for one
            // page large enough to hold both new units among all others.
            var vm = new UnitAccountPrcessViewModel(null, null);
            vm.Refresh(1, 10000);
            // Selects each unit's row by archive number. Single fails if the disabled unit is
            // missing or listed twice.
            var rows = codes.Select(c => vm.UnitAccountList.Single(r => r._archives_no == c)).ToList();
            // The expected values are compared as one object array, with the balance as decimal
            // 200m.
            Assert.Equal(new object[] { "账务单位" + codes[0], 200m, "账务单位" + codes[1] }, new object[] { rows[0]._unit_name, rows[0]._yskye, rows[1]._unit_name });
        }

        [Fact]
        public void IntermediaryIsSavedFoundAndRefusedTwice()
        {
            // Intermediaries take their codes from the MEDI series, separate from units.
            string mediCode = Model.WareHouseConnect.GetSerialNo("MEDI");
            // _custom_type 1 marks the intermediary. The second argument is null, as in the other
            // intermediary saves here.
            Assert.Equal("成功", UserConnect.UpdateorAddUMedi(new TUMedi { _medi_code = mediCode, _medi_name = "测试中介" + mediCode, _custom_type = 1, _is_disable = 0 }, null));

            var medi = UserConnect.SearchUMedi(new TUMedi { _medi_code = mediCode }).Single();
            Assert.Equal("测试中介" + mediCode, medi._medi_name);
            // As with units, the hotel code is filled in as H0001 without being sent.
            Assert.Equal("H0001", medi._hotel_code);
            // Saving again with the same code and no id is refused with "已存在".
            Assert.Equal("已存在", UserConnect.UpdateorAddUMedi(new TUMedi { _medi_code = mediCode, _medi_name = "重复" }, null));
        }

        // 中介信息维护 (IntermediaryView) with no type chosen (or 全部): IntermediaryViewModel pages the intermediaries by the typed name
        // and an empty type code
        [Fact]
        public void IntermediaryListWithoutATypeFindsTheTypedName()
        {
            string mediCode = Model.WareHouseConnect.GetSerialNo("MEDI");
            Assert.Equal("成功", UserConnect.UpdateorAddUMedi(new TUMedi { _medi_code = mediCode, _medi_name = "列表中介" + mediCode, _custom_type = 1, _is_disable = 0 }, null));
            // The name filter is combined with an empty type code; an empty type code stands for
            // 全部 or no type chosen. The page must still hold exactly the new intermediary.
            var page = UserConnect.SearchUMediPage(new TUMedi { _medi_name = "列表中介" + mediCode, _type_code = string.Empty }, new PageUtil { _pageIndex = 1, _pagesize = Common.Constants.Pagesize });
            Assert.Equal(mediCode, page.List.Single()._medi_code);
        }

        // 中介类别: AddIntermediaryViewModel offers the hotel's MEDI constants but 全部 and saves the chosen one's code; the intermediary
        // picker (SelectZJVm) names each intermediary's category from the same constants
        [Fact]
        public void IntermediaryTakesAShippedCategoryThatThePickerNames()
        {
            // The MEDI constants are read unfiltered by hotel, the same list the add window
            // offers.
            var types = HotelConnect.SearchHSysConstant(new THSysConstant { _type = "MEDI" });
            // The 全部 entry is taken out so the first remaining entry is a real category.
            types.Remove(types.FirstOrDefault(x => x._name == "全部"));
            string mediCode = Model.WareHouseConnect.GetSerialNo("MEDI");
            // The new intermediary takes the code of the first remaining category.
            Assert.Equal("成功", UserConnect.UpdateorAddUMedi(new TUMedi { _medi_code = mediCode, _medi_name = "类别中介" + mediCode, _type_code = types.First()._code, _custom_type = 1, _is_disable = 0 }, null));
            var medi = UserConnect.SearchUMediPage(new TUMedi { _medi_name = "类别中介" + mediCode, _is_disable = 0, _hotel_code = "H0001" }, new PageUtil { _pageIndex = 1, _pagesize = Common.Constants.Pagesize }).List.Single();
            // The picker maps the saved type code back through the hotel's MEDI constants. The
            // first category is expected to be named 网络中介.
            Assert.Equal("网络中介", HotelConnect.SearchHSysConstant(new THSysConstant { _type = "MEDI", _hotel_code = "H0001" }).FirstOrDefault(md => md._code == medi._type_code)._name);
        }

        [Fact]
        public void UnitPostingsAreFoundForClearingByDateAndByPage()
        {
            string archivesNo = Model.WareHouseConnect.GetSerialNo("UNIT");
            // The unit starts with a zero balance and gets three unsettled hang postings below.
            Assert.Equal("成功", UserConnect.UpdateorAddUProtocolUnit(new TUProtocolUnit { _archives_no = archivesNo, _name = "挂账单位" + archivesNo, _balance = 0 }));
            for (int i = 1; i <= 3; i++)
            {
                // Three postings of 100, 200 and 300 on the loop counter. They all share one type
                // and are unsettled.
                Assert.StartsWith("成功,", HotelConnect.UpdateorAddHUnitAccount(new THUnitAccount { _custom_type = 0, _custom_acc = archivesNo, _time = DateTime.Now, _money = 100 * i, _business_type = "YW-JS-GZ-DW", _business_detail = "挂账-单位", _is_settle = 0 }));
            }

            // AccountClearingViewModel: the unit's unsettled hang postings
            var clearing = HotelConnect.SelectUnitAccount(new THUnitAccount { _custom_acc = archivesNo, _business_type = "YW-JS-GZ-DW", _is_settle = 0, _hotel_code = "H0001" });
            // The clearing search returns all three postings: 100 + 200 + 300 = 600.
            Assert.Equal(600f, clearing.Sum(a => a._UnitAccount._money));
            // UnitReceivablesQueryViewModel: this hotel's postings from today to tomorrow
            Assert.Equal(3, HotelConnect.LS_SearchHUnitAccount(new THUnitAccount { _hotel_code = "H0001", _begin_date = DateTime.Today, _end_date = DateTime.Today.AddDays(1) }).Count(a => a._custom_acc == archivesNo));
            // UnitAccountQueryViewModel / IntermediaryAccountQueryViewModel: one page of the unit's postings
            var page = HotelConnect.QueryHUnitAccountPageForUnit(new Dictionary<object, object> { { "BusinessType", "YW-JS-GZ-DW" }, { "CustomAcc", archivesNo } }, new PageUtil { _pageIndex = 1, _pagesize = 10 });
            // The amounts are sorted before comparing, so the page's row order does not matter.
            Assert.Equal(new float?[] { 100, 200, 300 }, page.List.Select(r => r._UnitAccount._money).OrderBy(m => m));
        }

        // AccountClearingVM.Save (InvoiceType 1): the unit's unsettled hang postings settled in cash into a new account book
        static void Settle(string archivesNo, float money)
        {
            // Settle posts one hang posting of the given amount, then clears every unsettled hang
            // posting the unit has. The clear uses a single cash line of that same amount. A unit
            // settled earlier has no open postings left, so only the new posting is cleared.
            Assert.StartsWith("成功,", HotelConnect.UpdateorAddHUnitAccount(new THUnitAccount { _custom_type = 0, _custom_acc = archivesNo, _time = DateTime.Now, _money = money, _business_type = "YW-JS-GZ-DW", _business_detail = "挂账-单位", _is_settle = 0 }));
            // The pending list is every unsettled hang posting of the unit, read just as the
            // clearing window reads it.
            var pending = HotelConnect.SelectUnitAccount(new THUnitAccount { _custom_acc = archivesNo, _business_type = "YW-JS-GZ-DW", _is_settle = 0, _hotel_code = "H0001" }).Select(a => a._UnitAccount).ToList();
            // The cash line is sent already settled, stamped with the current shift number and
            // creator admin.
            var cash = new THUnitAccount { _custom_acc = archivesNo, _custom_type = 0, _business_type = "YW-DWJS-SK-XJ", _business_detail = "单位结算-现金", _money = money, _is_settle = 1, _creater = "admin", _class_no = HotelConnect.SearchHShiftNo() };
            // A successful clear answers with a string starting "成功". It creates the account book
            // that the book tests look up.
            Assert.StartsWith("成功", HotelConnect.AccountsClear(pending, new List<THUnitAccount> { cash }));
        }

        [Fact]
        public void UnitsSecondSettlementFillsItsOwnBookAndTheBookWindowListsBoth()
        {
            string archivesNo = Model.WareHouseConnect.GetSerialNo("UNIT");
            Assert.Equal("成功", UserConnect.UpdateorAddUProtocolUnit(new TUProtocolUnit { _archives_no = archivesNo, _name = "两结单位" + archivesNo, _balance = 0 }));
            // The first settlement is 300 and the second 200. The distinct amounts tell the two
            // books apart below.
            Settle(archivesNo, 300);
            System.Threading.Thread.Sleep(1100); // a book is named after the unit and the second it is settled in
            Settle(archivesNo, 200);

            // UnitAccountBookViewModel.QuerySelect (已结) with its unit and book-name boxes left empty lists both books,
            // each holding its own settlement: the hang posting and its cash line
            var books = HotelConnect.SearchHAccountBook(new THAccountBook { State = "1", HotelCode = "H0001", ArchivesNo = "", CustomeType = 1, AccountBookName = "" }, new PageUtil { _pageIndex = 1, _pagesize = 20 }).List.Where(b => b.ArchivesNo == archivesNo);
            // The search asks for settled books (State "1") with CustomeType 1 for units, although
            // postings mark units with _custom_type 0. Each book's lines are joined, giving
            // "200,200" and "300,300": the hang posting and its cash line. The joined strings are
            // sorted before comparing.
            Assert.Equal(new[] { "200,200", "300,300" }, books.Select(b => string.Join(",", HotelConnect.SelectUnitAccount(new THUnitAccount { _custom_acc = archivesNo, _hotel_code = "H0001", _account_book_code = b.AccountBookCode }).Select(l => l._UnitAccount._money))).OrderBy(m => m));
            // one book a page, newest first: page 1 the second settlement's, page 2 the first's, page 3 nothing
            Assert.Equal(new[] { "200", "300", "" }, new[] { 1, 2, 3 }.Select(p => string.Join(",", HotelConnect.SearchHAccountBook(new THAccountBook { ArchivesNo = archivesNo, HotelCode = "H0001" }, new PageUtil { _pageIndex = p, _pagesize = 1 }).List
                .Select(b => HotelConnect.SelectUnitAccount(new THUnitAccount { _custom_acc = archivesNo, _hotel_code = "H0001", _account_book_code = b.AccountBookCode, _business_type = "YW-JS-GZ-DW" }).Single()._UnitAccount._money))));
        }

        [Fact]
        public void UndoneBookSettlementReopensItsHangPostings()
        {
            string archivesNo = Model.WareHouseConnect.GetSerialNo("UNIT");
            Assert.Equal("成功", UserConnect.UpdateorAddUProtocolUnit(new TUProtocolUnit { _archives_no = archivesNo, _name = "撤结单位" + archivesNo, _balance = 0 }));
            // One settlement of 300 leaves exactly one settled book for the unit.
            Settle(archivesNo, 300);

            // UnitAccountBookViewModel.ExecUndo on the settled book: the book back to open, then its hang postings
            var book = HotelConnect.SearchHAccountBook(new THAccountBook { ArchivesNo = archivesNo, HotelCode = "H0001" }, null).List.Single();
            // Puts the book back to open state "0".
            book.State = "0";
            // Together with the next line, clears who settled the book and when, so it reads as
            // never settled.
            book.SettleMen = null;
            book.SettleTime = null;
            // The book's row is updated first, as the existing comment orders it.
            Assert.True(HotelConnect.UpdateHAccountBookNew(book));
            // Given the reopened book, this call marks the book's hang postings unsettled again.
            Assert.True(HotelConnect.UpdateHunitAccState(book));
            // The 300 hang posting is pending again, so the unit can be settled anew.
            Assert.Equal(300f, HotelConnect.SelectUnitAccount(new THUnitAccount { _custom_acc = archivesNo, _business_type = "YW-JS-GZ-DW", _is_settle = 0, _hotel_code = "H0001" }).Single()._UnitAccount._money);
        }

        [Fact]
        public void IntermediaryAccountQueryListsTheIntermediarysHangPostingsWithTheirStay()
        {
            // an intermediary's stay and two hang postings on it, as the settlement posts them
            string mediCode = Model.WareHouseConnect.GetSerialNo("MEDI");
            Assert.Equal("成功", UserConnect.UpdateorAddUMedi(new TUMedi { _medi_code = mediCode, _medi_name = "挂账中介" + mediCode, _custom_type = 1, _is_disable = 0 }, null));
            // A walk-in stay at 200. The intermediary is set on the order before check-in, which
            // ties the stay's postings to its room and guest.
            TUCheckIn stay = CheckInTests.WalkIn(RoomTests.NewRoom(), 200);
            stay._tuOrderField._medi_code = mediCode;
            // CheckInNew returns one order number per stay checked in. There is one stay here.
            string orderNo = UserConnect.CheckInNew(CheckIntype.NORMALCHECKIN, null, null, null, new[] { stay }).OrderNoList.Single();
            foreach (float money in new float[] { 120, 80 })
            {
                // Each posting carries the stay's order number, which lets the query show the room
                // and guest. _custom_type 1 marks the account as an intermediary.
                Assert.StartsWith("成功,", HotelConnect.UpdateorAddHUnitAccount(new THUnitAccount { _custom_type = 1, _custom_acc = mediCode, _order_no = orderNo, _time = DateTime.Now, _money = money, _business_type = "YW-JS-GZ-ZJ", _business_detail = "挂账-中介", _is_settle = 0 }));
            }

            // 中介账务查询 as CustomerManagementModule opens it (today's postings), then the intermediary picked under 更多
            var vm = new IntermediaryAccountQueryViewModel(null, null);
            // The view-model loads its intermediary list in the background, so the test waits up
            // to 30 seconds before reading _MediList.
            Assert.True(SpinWait.SpinUntil(() => !vm.IsBusy, 30000));
            // Chooses the new intermediary from the loaded list, as the 更多 picker would.
            vm._MediItem = vm._MediList.Single(m => m._medi_code == mediCode);
            vm.Refresh(Common.Constants.PageIndex, Common.Constants.Pagesize);
            Assert.True(SpinWait.SpinUntil(() => !vm.IsBusy, 30000));
            // Both postings are listed; their amounts are sorted so row order does not matter.
            Assert.Equal(new float?[] { 80, 120 }, vm._UnitAccountList.Select(r => r._UnitAccount._money).OrderBy(m => m));
            // Every row shows the intermediary's name, the stay's room number and the guest's
            // name.
            Assert.All(vm._UnitAccountList, r => Assert.Equal(new[] { "挂账中介" + mediCode, stay._tuOrderField._room_no, stay._tuGestField._name }, new[] { r._medi_name, r._room_no, r._name }));
            // Neither posting is settled, so the unsettled sum is 120 + 80 = 200 and the settled
            // sum is 0.
            Assert.Equal(new decimal?[] { 200, 0 }, new[] { vm.SumNotSettle, vm.SumSettle });
            // a room number the intermediary's guests never had finds nothing
            vm._RoomNo = "X" + stay._tuOrderField._room_no;
            // Runs the same query again with the unmatched room number.
            vm.Refresh(Common.Constants.PageIndex, Common.Constants.Pagesize);
            Assert.True(SpinWait.SpinUntil(() => !vm.IsBusy, 30000));
            Assert.Empty(vm._UnitAccountList);
        }

        [Fact]
        public void StayHungOnAUnitIsPendingOnTheUnitAndChecksOut()
        {
            string archivesNo = Model.WareHouseConnect.GetSerialNo("UNIT");
            // _balance starts at 0, with _attach_amount set to -1.
            Assert.Equal("成功", UserConnect.UpdateorAddUProtocolUnit(new TUProtocolUnit { _archives_no = archivesNo, _name = "挂账单位" + archivesNo, _balance = 0, _attach_amount = -1 }));
            var room = RoomTests.NewRoom();
            // Returns the order number of a checked-in stay that has its first night charged.
            string orderNo = AccountTests.CheckInAndFirstNight(room);

            // GuaVM (IsUnit, flag ""): the stay's 268 hung on the unit, with its unit posting
            var unitAccount = new THUnitAccount { _custom_acc = archivesNo, _order_no = orderNo, _money = 268, _creater = "admin", _class_no = HotelConnect.SearchHShiftNo(), _custom_type = 0, _business_type = Common.Constants.YYXM_JS_GZ_DW, _business_detail = "挂账单位" + archivesNo + "挂账" };
            // The paid row names the stay's order. It goes to GuaHAccounts both inside the account
            // row and as its own argument.
            var paid = new THAccounts { _custom_acc_no = orderNo, _num = 1 };
            // The 268 is hung on the unit: the account row, its unit posting and its paid row are
            // saved together.
            Assert.Equal(Common.Constants.SUCCESS, HotelConnect.GuaHAccounts(new THAccounts
            {
                _money = 268, _no = orderNo, _room_code = room._room_code, _room_no = room._room_no, _business_type = Common.Constants.YYXM_JS_GZ_DW, _business_detail = unitAccount._business_detail,
                _class_no = unitAccount._class_no, _payment_method = Common.Constants.ZFFS_QT, _custom_acc_no = archivesNo, _hAccounts_paid = paid, _hUnitAccount = unitAccount, _creater = "admin", _num = 1
            }, unitAccount, paid));

            // AccountClearingViewModel: the unit's pending posting is the stay's
            var pending = HotelConnect.SelectUnitAccount(new THUnitAccount { _custom_acc = archivesNo, _business_type = Common.Constants.YYXM_JS_GZ_DW, _is_settle = 0, _hotel_code = "H0001" }).Single()._UnitAccount;
            // The single pending hang posting on the unit carries the stay's 268.
            Assert.Equal(268f, pending._money);
            // The posting also names the stay's order, which ties it to the stay.
            Assert.Equal(orderNo, pending._order_no);
            // AccountsProcessVm.CheckOut: the settled stay checks out
            var order = UserConnect.SearchUOrder(new TUOrder { _order_no = orderNo }).Single();
            // The relation's code and group mark are what SaveOut needs to find the stay.
            var rela = UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = orderNo }).Single();
            // The order fields are copied from the stored order. The room is marked OC, and the
            // history takes 268 room charge and 0 other. A completed check-out answers "退房成功".
            Assert.Equal("退房成功", HotelConnect.SaveOut(new TUOrderRela { _rela_code = rela._rela_code, _group_mark = rela._group_mark },
                new TUOrder { _order_no = orderNo, _room_no = room._room_no, _room_code = room._room_code, _name = order._name, _price = order._price, _check_in_time = order._check_in_time, _due_check_out_time = order._due_check_out_time, _standard = order._standard },
                new Model.RoomService.TRRoom { _room_state_code = Common.Constants.OC }, new TUHistoryOrder { _roomcharge = 268, _other = 0 }));
        }

        // 选择客户 on 单位 (GuaWindow's 选择单位, UnitAccountBookViewModel's 单位): the list holds the unit, and GuaVM hangs on the row's code
        [Fact]
        public void CustomerPickerListsUnitsForHangingOnAUnit()
        {
            string archivesNo = Model.WareHouseConnect.GetSerialNo("UNIT");
            // A unit with a rate standard, which the picker row must carry as StandardCode.
            Assert.Equal("成功", UserConnect.UpdateorAddUProtocolUnit(new TUProtocolUnit { _archives_no = archivesNo, _name = "选择单位" + archivesNo, _standard = "HSTAND150117000001", _is_disable = 0, _attach_amount = -1 }));
            // Built with no hotel code, the picker's list still holds the new unit.
            var row = new Common.CommonViewModel.SelectDWVm(null).CustomerObc.Single(c => c.CustomerCode == archivesNo);
            // In this picker a unit's row has CustomerType "2".
            Assert.Equal(new[] { "2", "选择单位" + archivesNo, "HSTAND150117000001" }, new[] { row.CustomerType, row.CustormerName, row.StandardCode });
            // GuaVM is built on an empty order, an empty account and no account lines.
            var gua = new Reception.ViewModel.GuaVM(new Model.UserModels.AccountsOrder(), new THAccounts(), new System.Collections.ObjectModel.ObservableCollection<Model.HotelModels.Accounts>());
            // Setting the customer alone is not enough: Changed copies the row's code into
            // AddHAccounts and its name into Unitname.
            gua.SelectCustomer = row;
            gua.Changed();
            Assert.Equal(archivesNo, gua.AddHAccounts._custom_acc_no);
            Assert.Equal("选择单位" + archivesNo, gua.Unitname);
        }

        // GuaWindow opened on a unit stay's row as AccountsProcessVm.Refresh lists it (QueryUOrder by relation): the unit is filled in
        [Fact]
        public void HangWindowOnAUnitStayStartsOnTheStaysUnit()
        {
            string archivesNo = Model.WareHouseConnect.GetSerialNo("UNIT");
            Assert.Equal("成功", UserConnect.UpdateorAddUProtocolUnit(new TUProtocolUnit { _archives_no = archivesNo, _name = "入住单位" + archivesNo, _attach_amount = -1 }));
            var checkIn = CheckInTests.WalkIn(RoomTests.NewRoom(), 268);
            // Market type KYDW together with the unit's archive number marks the stay as a unit
            // stay.
            checkIn._tuOrderField._market_type = Common.Constants.KYDW;
            checkIn._tuOrderField._unit_acc_no = archivesNo;
            string orderNo = UserConnect.CheckInNew(CheckIntype.NORMALCHECKIN, null, null, null, new[] { checkIn }).OrderNoList.Single();
            // The row is fetched by the stay's relation code, which is how the accounts list loads
            // it.
            var row = UserConnect.QueryUOrder(new TUOrder { _rela_code = UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = orderNo }).Single()._rela_code }).Single();
            var gua = new Reception.ViewModel.GuaVM(row, new THAccounts(), new System.Collections.ObjectModel.ObservableCollection<Model.HotelModels.Accounts>());
            // Building GuaVM on that row fills the unit's name and code without any customer being
            // picked.
            Assert.Equal(new[] { "入住单位" + archivesNo, archivesNo }, new[] { gua.Unitname, gua.AddHAccounts._custom_acc_no });
        }

        [Fact]
        public void SettledUnitAccountBookIsReadBackWithItsLinesNamed()
        {
            string archivesNo = Model.WareHouseConnect.GetSerialNo("UNIT");
            Assert.Equal("成功", UserConnect.UpdateorAddUProtocolUnit(new TUProtocolUnit { _archives_no = archivesNo, _name = "结算单位" + archivesNo, _balance = 0 }));
            // One open hang posting of 300 is what the clearing below settles.
            Assert.StartsWith("成功,", HotelConnect.UpdateorAddHUnitAccount(new THUnitAccount { _custom_type = 0, _custom_acc = archivesNo, _time = DateTime.Now, _money = 300, _business_type = "YW-JS-GZ-DW", _business_detail = "挂账-单位", _is_settle = 0 }));
            // AccountClearingVM.Save (InvoiceType 1): the unit's hang postings settled in cash, which puts both into a new account book
            var pending = HotelConnect.SelectUnitAccount(new THUnitAccount { _custom_acc = archivesNo, _business_type = "YW-JS-GZ-DW", _is_settle = 0, _hotel_code = "H0001" }).Select(a => a._UnitAccount).ToList();
            // The cash line matches the hang posting's 300.
            var cash = new THUnitAccount { _custom_acc = archivesNo, _custom_type = 0, _business_type = "YW-DWJS-SK-XJ", _business_detail = "单位结算-现金", _money = 300, _is_settle = 1, _creater = "admin", _class_no = HotelConnect.SearchHShiftNo() };
            // After the clear, the book holds the hang posting and the cash line.
            Assert.StartsWith("成功", HotelConnect.AccountsClear(pending, new List<THUnitAccount> { cash }));

            // AccountClearingVM.GetAccount (InvoiceType 2) on that book: its postings, each named by its business type
            string bookCode = HotelConnect.SearchHAccountBook(new THAccountBook { ArchivesNo = archivesNo, HotelCode = "H0001" }, null).List.Single().AccountBookCode;
            var book = HotelConnect.SelectUnitAccount(new THUnitAccount { _custom_acc = archivesNo, _hotel_code = "H0001", _account_book_code = bookCode });
            // Reading by book code returns both lines: the 300 hang posting and the 300 cash line.
            Assert.Equal(2, book.Count);
            // The cash line's _business_name is its business type's name.
            Assert.Equal("单位结算-现金", book.Single(a => a._UnitAccount._business_type == "YW-DWJS-SK-XJ")._business_name);
        }

        // 新增账套 (AddAccountBookWindowVM, no book chosen): the unit's open hang posting picked in GuaAccount (GuaAccountVM) names the new book's unit
        [Fact]
        public void NewAccountBookIsListedUnderTheUnitOfItsPickedPostings()
        {
            string archivesNo = Model.WareHouseConnect.GetSerialNo("UNIT");
            Assert.Equal("成功", UserConnect.UpdateorAddUProtocolUnit(new TUProtocolUnit { _archives_no = archivesNo, _name = "账套单位" + archivesNo, _balance = 0 }));
            Assert.StartsWith("成功,", HotelConnect.UpdateorAddHUnitAccount(new THUnitAccount { _custom_type = 0, _custom_acc = archivesNo, _time = DateTime.Now, _money = 150, _business_type = "YW-JS-GZ-DW", _business_detail = "挂账-单位", _is_settle = 0 }));
            // GuaAccountVM lists the unit's open hang postings by unit name; Single picks the one
            // 150 posting.
            var picked = new GuaAccountVM("账套单位" + archivesNo, 1).GuaAccountList.Single();
            // The book code comes from the ZT serial. The book is unsettled (State "0"), takes its
            // unit from the picked posting, and GuaMoeny equals that posting's 150.
            var book = new THAccountBook { AccountBookCode = SerialNoConnect.GetSerialNo(Common.Constants.ZT), ArchivesNo = picked.CustomAcc, GuaMoeny = 150, HotelCode = "H0001", Creater = "admin", CreateTime = DateTime.Now, CustomeType = 1, State = "0", AccountBookName = "账套单位" + archivesNo };
            // The book row is inserted before the posting is stamped with its code.
            Assert.True(HotelConnect.InsertHAccountBook(book));
            // Stamps the picked posting with the new book's code.
            Assert.True(HotelConnect.UpdateUnitAccBookCode(new[] { picked }, book.AccountBookCode));
            // The book is found under the unit named by the posting, and the unit has only this
            // one book.
            Assert.Equal(book.AccountBookCode, HotelConnect.SearchHAccountBook(new THAccountBook { ArchivesNo = archivesNo, HotelCode = "H0001" }, null).List.Single().AccountBookCode);
        }

        // GuaVM (IsMedi): a stay's 238 hung on an intermediary, its posting made at that time; 中介账务查询 as it opens (today's postings) lists it
        [Fact]
        public void StayHungOnAnIntermediaryIsListedAmongTodaysPostings()
        {
            string mediCode = Model.WareHouseConnect.GetSerialNo("MEDI");
            // A new intermediary with _attach_amount -1, on which the stay's 238 is hung.
            Assert.Equal("成功", UserConnect.UpdateorAddUMedi(new TUMedi { _medi_code = mediCode, _medi_name = "挂账中介" + mediCode, _custom_type = 1, _is_disable = 0, _attach_amount = -1 }, null));
            var room = RoomTests.NewRoom();
            string orderNo = AccountTests.CheckInAndFirstNight(room);
            // A 238 posting on the intermediary (_custom_type 1), tied to the stay's order and
            // stamped with the current shift.
            var unitAccount = new THUnitAccount { _custom_acc = mediCode, _order_no = orderNo, _money = 238, _creater = "admin", _class_no = HotelConnect.SearchHShiftNo(), _custom_type = 1, _business_type = Common.Constants.YYXM_JS_GZ_ZJ, _business_detail = "挂账中介" + mediCode + "挂账" };
            var paid = new THAccounts { _custom_acc_no = orderNo, _num = 1 };
            // Saves the account row, the intermediary posting and the paid row together, as GuaVM
            // does when IsMedi.
            Assert.Equal(Common.Constants.SUCCESS, HotelConnect.GuaHAccounts(new THAccounts
            {
                _money = 238, _no = orderNo, _room_code = room._room_code, _room_no = room._room_no, _business_type = Common.Constants.YYXM_JS_GZ_ZJ, _business_detail = unitAccount._business_detail,
                _class_no = unitAccount._class_no, _payment_method = Common.Constants.ZFFS_QT, _custom_acc_no = mediCode, _hAccounts_paid = paid, _hUnitAccount = unitAccount, _creater = "admin", _num = 1
            }, unitAccount, paid));

            // Opened with no date chosen, the query lists today's postings. That includes the one
            // just made.
            var vm = new IntermediaryAccountQueryViewModel(null, null);
            Assert.True(SpinWait.SpinUntil(() => !vm.IsBusy, 30000));
            vm._MediItem = vm._MediList.Single(m => m._medi_code == mediCode);
            vm.Refresh(Common.Constants.PageIndex, Common.Constants.Pagesize);
            Assert.True(SpinWait.SpinUntil(() => !vm.IsBusy, 30000));
            // The 238 is the intermediary's only posting.
            Assert.Equal(new float?[] { 238 }, vm._UnitAccountList.Select(r => r._UnitAccount._money));
            // The unsettled sum is decimal?, so 238 is cast to match it.
            Assert.Equal((decimal?)238, vm.SumNotSettle);
        }

        // 中介返佣查询 as CustomerManagementModule opens it (today's postings, 全部): the 返佣 that check-out posts for a stay under a
        // fixed-commission intermediary, with the stay, the intermediary and what was hung on it, as the grid and the export name them
        [Fact]
        public void RakeBackQueryListsTheCommissionCheckOutPosted()
        {
            string mediCode = Model.WareHouseConnect.GetSerialNo("MEDI");
            // _arch_mode 3 with _ratio "30". The commission asserted below is 30 although 268 was
            // hung on the intermediary.
            Assert.Equal("成功", UserConnect.UpdateorAddUMedi(new TUMedi { _medi_code = mediCode, _medi_name = "返佣中介" + mediCode, _custom_type = 1, _is_disable = 0, _attach_amount = -1, _arch_mode = 3, _ratio = "30" }, null));
            var room = RoomTests.NewRoom();
            TUCheckIn stay = CheckInTests.WalkIn(room, 268);
            stay._tuOrderField._medi_code = mediCode;
            // The intermediary is set on the order before check-in, and FirstNight charges the
            // first night and returns the order number.
            string orderNo = AccountTests.FirstNight(UserConnect.CheckInNew(CheckIntype.NORMALCHECKIN, null, null, null, new[] { stay }).OrderNoList.Single());
            var unitAccount = new THUnitAccount { _custom_acc = mediCode, _order_no = orderNo, _money = 268, _creater = "admin", _class_no = HotelConnect.SearchHShiftNo(), _custom_type = 1, _business_type = Common.Constants.YYXM_JS_GZ_ZJ, _business_detail = "挂账" };
            var paid = new THAccounts { _custom_acc_no = orderNo, _num = 1 };
            // The stay's 268 is hung on the intermediary. It comes back as the row's _gzmoney.
            Assert.Equal(Common.Constants.SUCCESS, HotelConnect.GuaHAccounts(new THAccounts
            {
                _money = 268, _no = orderNo, _room_code = room._room_code, _room_no = room._room_no, _business_type = Common.Constants.YYXM_JS_GZ_ZJ, _business_detail = "挂账",
                _class_no = unitAccount._class_no, _payment_method = Common.Constants.ZFFS_QT, _custom_acc_no = mediCode, _hAccounts_paid = paid, _hUnitAccount = unitAccount, _creater = "admin", _num = 1
            }, unitAccount, paid));
            var rela = UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = orderNo }).Single();
            // The order sent to SaveOut carries _medi_code, and check-out then posts the
            // YW-DWJS-FY commission.
            Assert.Equal("退房成功", HotelConnect.SaveOut(new TUOrderRela { _rela_code = rela._rela_code, _group_mark = rela._group_mark },
                new TUOrder { _order_no = orderNo, _room_no = room._room_no, _room_code = room._room_code, _name = stay._tuGestField._name, _price = 268, _medi_code = mediCode },
                new Model.RoomService.TRRoom { _room_state_code = Common.Constants.OC }, new TUHistoryOrder { _roomcharge = 268, _other = 0 }));

            // The commission query loads in the background like the account query. It lists
            // today's postings once its intermediary is chosen.
            var vm = new IntermediaryRakeBackViewModel(null, null);
            Assert.True(SpinWait.SpinUntil(() => !vm.IsBusy, 30000));
            vm._MediItem = vm._MediList.Single(m => m._medi_code == mediCode);
            vm.Refresh(Common.Constants.PageIndex, Common.Constants.Pagesize);
            Assert.True(SpinWait.SpinUntil(() => !vm.IsBusy, 30000));
            // Single: check-out posted exactly one commission for this intermediary.
            var row = vm._MedRakeBackList.Single();
            // Compares the commission's type, order, amount, room, guest, intermediary name and
            // hung amount in one array.
            Assert.Equal(new object[] { "YW-DWJS-FY", orderNo, 30f, room._room_no, stay._tuGestField._name, "返佣中介" + mediCode, 268f },
                new object[] { row._uMedRakeBack._business_type, row._uMedRakeBack._order_no, row._uMedRakeBack._money, row._room_no, row._uHisOrder._name, row._medi_name, row._gzmoney });
        }

        // 中介返佣查询's and 中介账务查询's 导出 on one intermediary: each export's rows (CreateExportDataSoure), the state cell read by its
        // path and turned by DataTransformFunc as ExportToExcelByNPOI writes it; 批量审核 over the audited 返佣 is refused
        [Fact]
        public void IntermediaryExportsWriteEachRowsAuditAndSettleState()
        {
            string mediCode = Model.WareHouseConnect.GetSerialNo("MEDI");
            Assert.Equal("成功", UserConnect.UpdateorAddUMedi(new TUMedi { _medi_code = mediCode, _medi_name = "导出中介" + mediCode, _custom_type = 1, _is_disable = 0 }, null));
            // Two unsettled commissions of 30 and 20, one settled hang posting of 100 and one
            // unsettled of 60. Every amount differs, so each can key the dictionary built below.
            foreach (var line in new[] { Tuple.Create("YW-DWJS-FY", 30f, (short)0), Tuple.Create("YW-DWJS-FY", 20f, (short)0), Tuple.Create("YW-JS-GZ-ZJ", 100f, (short)1), Tuple.Create("YW-JS-GZ-ZJ", 60f, (short)0) })
            {
                Assert.StartsWith("成功,", HotelConnect.UpdateorAddHUnitAccount(new THUnitAccount { _custom_type = 1, _custom_acc = mediCode, _time = DateTime.Now, _business_type = line.Item1, _money = line.Item2, _is_settle = line.Item3, _business_detail = line.Item1 }));
            }
            // Calls the view-model's private CreateExportDataSoure by reflection and maps each row
            // to its posting. Each amount becomes a key whose value is DataTransformFunc applied
            // to the column path and the posting's _is_settle. ToDictionary throws if two rows
            // share an amount.
            Func<object, string, Func<object, THUnitAccount>, Dictionary<float?, object>> export = (vm, column, account) =>
            {
                var rows = (System.Collections.IEnumerable)vm.GetType().GetMethod("CreateExportDataSoure", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(vm, null);
                var transform = vm.GetType().GetMethod("DataTransformFunc", BindingFlags.NonPublic | BindingFlags.Instance);
                // InvokeMember with GetProperty reads _is_settle by name off the posting object.
                return rows.Cast<object>().Select(account).ToDictionary(a => a._money, a => transform.Invoke(vm, new[] { column, typeof(THUnitAccount).InvokeMember("_is_settle", BindingFlags.GetProperty, null, a, null) }));
            };
            string prompt = null;
            // The static message handler is kept here so the finally block can restore it for the
            // other tests.
            var show = Common.Event.CustomShowMessage.ShowMessage;
            // Catches the message text instead of showing it, so the refusal can be asserted.
            Common.Event.CustomShowMessage.ShowMessage = (sender, e) => prompt = e.Message;
            try
            {
                var rakeBack = new IntermediaryRakeBackViewModel(null, null);
                Assert.True(SpinWait.SpinUntil(() => !rakeBack.IsBusy, 30000));
                rakeBack._MediItem = rakeBack._MediList.Single(m => m._medi_code == mediCode);
                rakeBack.Refresh(Common.Constants.PageIndex, Common.Constants.Pagesize);
                Assert.True(SpinWait.SpinUntil(() => !rakeBack.IsBusy, 30000));
                // Audits only the 30 commission. Refresh reloads the list, so the export reads the
                // new state.
                rakeBack.AuditHandle(rakeBack._MedRakeBackList.Single(r => r._uMedRakeBack._money == 30));
                rakeBack.Refresh(Common.Constants.PageIndex, Common.Constants.Pagesize);
                Assert.True(SpinWait.SpinUntil(() => !rakeBack.IsBusy, 30000));
                // For commissions the _is_settle flag exports as 已审核 or 未审核: the audited 30 and
                // the unaudited 20.
                Assert.Equal(new Dictionary<float?, object> { { 30, "已审核" }, { 20, "未审核" } }, export(rakeBack, "_uMedRakeBack._is_settle", r => ((Model.UserModels.MedRakeBackModel)r)._uMedRakeBack));
                // The batch holds every listed commission, including the audited 30, so it is
                // refused with the prompt below.
                rakeBack.BatchAuditUpdate(rakeBack._MedRakeBackList);
                Assert.Equal("选中的待审核项不能包含已审核项", prompt);

                var account = new IntermediaryAccountQueryViewModel(null, null);
                Assert.True(SpinWait.SpinUntil(() => !account.IsBusy, 30000));
                account._MediItem = account._MediList.Single(m => m._medi_code == mediCode);
                account.Refresh(Common.Constants.PageIndex, Common.Constants.Pagesize);
                Assert.True(SpinWait.SpinUntil(() => !account.IsBusy, 30000));
                // On the account query the same flag exports as 已结 or 未结: the settled 100 and the
                // unsettled 60.
                Assert.Equal(new Dictionary<float?, object> { { 100, "已结" }, { 60, "未结" } }, export(account, "_UnitAccount._is_settle", r => ((Model.HotelModels.UnitAccountQueryModel)r)._UnitAccount));
            }
            finally
            {
                // Puts the original handler back even when an assertion above fails.
                Common.Event.CustomShowMessage.ShowMessage = show;
            }
        }

        // 中介收款查询 (收款类型 全部, 支付方式 全部, then 现金) on an intermediary with a 500 prepayment, a 62 hang posting and its 62 cash settlement:
        // the receipts are listed, the hang posting is not
        [Fact]
        public void IntermediaryReceiptsQueryListsReceiptsOnly()
        {
            string mediCode = Model.WareHouseConnect.GetSerialNo("MEDI");
            Assert.Equal("成功", UserConnect.UpdateorAddUMedi(new TUMedi { _medi_code = mediCode, _medi_name = "收款中介" + mediCode, _custom_type = 1, _is_disable = 0 }, null));
            // The prepayment and the cash settlement are saved settled, and the hang posting is
            // saved unsettled.
            foreach (var line in new[] { Tuple.Create("YW-DWYSK-XJ", 500f, 1), Tuple.Create("YW-JS-GZ-ZJ", 62f, 0), Tuple.Create("YW-DWJS-SK-XJ", 62f, 1) })
            {
                Assert.StartsWith("成功,", HotelConnect.UpdateorAddHUnitAccount(new THUnitAccount { _custom_type = 1, _custom_acc = mediCode, _time = DateTime.Now, _business_type = line.Item1, _money = line.Item2, _is_settle = (short)line.Item3, _business_detail = line.Item1 }));
            }
            var vm = new IntermediarReceivablesQueryViewModel();
            Assert.True(SpinWait.SpinUntil(() => !vm.IsBusy, 30000));
            vm.BillIntermediaryCondition = vm.BillIntermediaryList.Single(m => m._medi_code == mediCode);
            // Both payment choices must give the same result, since both receipts are cash types.
            foreach (string payment in new[] { "全部", "现金" })
            {
                vm.SelectedPaymentType = payment;
                vm.QueryCommand.Execute(null);
                Assert.True(SpinWait.SpinUntil(() => !vm.IsBusy, 30000));
                // The two receipt types are sorted and compared; the 62 hang posting never
                // appears.
                Assert.Equal(new[] { "YW-DWJS-SK-XJ", "YW-DWYSK-XJ" }, vm.ReceivablesModel.List.Select(a => a._business_type).OrderBy(b => b));
            }
        }

        // AccountClearingVM's 结算单 after a unit's settlement looks the unit up by its code alone (QueryUMedi); the unit window saves no 是否有效
        [Fact]
        public void SettledUnitIsFoundByItsCodeForTheStatement()
        {
            string archivesNo = Model.WareHouseConnect.GetSerialNo("UNIT");
            Assert.Equal("成功", UserConnect.UpdateorAddUProtocolUnit(new TUProtocolUnit { _archives_no = archivesNo, _name = "结算单单位" + archivesNo, _balance = 0 }));
            // A 500 cash prepayment, recorded as _yskxj.
            Assert.StartsWith("成功,", HotelConnect.UpdateorAddHUnitAccount(new THUnitAccount { _custom_type = 0, _custom_acc = archivesNo, _time = DateTime.Now, _money = 500, _business_type = "YW-DWYSK-XJ", _business_detail = "预收款-现金" }));
            // The 300 settled in cash does not touch the prepayment.
            Settle(archivesNo, 300);
            // 120 paid out of the prepayment, recorded as _jsysk.
            Assert.StartsWith("成功,", HotelConnect.UpdateorAddHUnitAccount(new THUnitAccount { _custom_type = 0, _custom_acc = archivesNo, _time = DateTime.Now, _money = 120, _business_type = "YW-DWJS-YSK", _business_detail = "单位结算-预收款", _is_settle = 1 }));
            // QueryUMedi is given the unit's archive number as an intermediary code and finds the
            // unit. _custom_type 0 shows it is a unit.
            var unit = UserConnect.QueryUMedi(new TUMedi { _medi_code = archivesNo, _hotel_code = "H0001" }).Single();
            Assert.Equal(new object[] { "结算单单位" + archivesNo, (short)0, 500m }, new object[] { unit._medi_name, unit._custom_type, unit._yskxj });
            // Save then copies the look-up's 预收款 into the unit's row (as UnitAccountPrcessViewModel made it) and prints its 预收款余额
            var row = new Model.HotelModels.UnitAccountModel { _archives_no = archivesNo, _unit_name = unit._medi_name, _custom_type = 0 };
            // Copies the four prepayment figures from the look-up into the row, the ones _yskye is
            // worked out from.
            row._yskxj = unit._yskxj; row._yskyhk = unit._yskyhk; row._yskzp = unit._yskzp; row._jsysk = unit._jsysk;
            // 500 cash prepaid minus 120 used in settlement, with the bank and cheque figures at
            // zero, leaves 380.
            Assert.Equal(380m, row._yskye);
            // the 预收款单 prints the 预收款余额 of the unit list's row
            var list = new UnitAccountPrcessViewModel(null, null);
            list.Refresh(1, 10000);
            // The unit list's own row shows the same 380.
            Assert.Equal(380m, list.UnitAccountList.Single(r => r._archives_no == archivesNo)._yskye);
        }

        // 协议单位挂账查询 as UnitAccountQueryView makes its view-model: the unit name typed lists that unit's postings only
        [Fact]
        public void UnitAccountQueryListsTheNamedUnitsPostingsOnly()
        {
            var units = new List<string>();
            // One unit is named 查询单位 and one 别的单位, each with its own 100 hang posting.
            foreach (string prefix in new[] { "查询单位", "别的单位" })
            {
                string archivesNo = Model.WareHouseConnect.GetSerialNo("UNIT");
                Assert.Equal("成功", UserConnect.UpdateorAddUProtocolUnit(new TUProtocolUnit { _archives_no = archivesNo, _name = prefix + archivesNo }));
                Assert.StartsWith("成功,", HotelConnect.UpdateorAddHUnitAccount(new THUnitAccount { _custom_type = 0, _custom_acc = archivesNo, _time = DateTime.Now, _money = 100, _business_type = "YW-JS-GZ-DW", _business_detail = "挂账-单位", _is_settle = 0 }));
                units.Add(archivesNo);
            }
            // The unit name typed into the view-model filters the page. The other unit's name does
            // not contain this one.
            var vm = new UnitAccountQueryViewModel(null, null) { UnitName = "查询单位" + units[0] };
            vm.Refresh(Common.Constants.PageIndex, Common.Constants.Pagesize);
            // Single: only the named unit's posting is on the page.
            Assert.Equal(units[0], vm.Page.List.Single()._UnitAccount._custom_acc);
        }

        // 单位账套 (UnitAccountBookViewModel) and 中介账套 (MediAccountBookViewModel) searched by the book's unit: each open book
        // (as AddAccountBookWindowVM inserts it) lists with its unit's or intermediary's name, which 结账 hands to the settlement
        [Fact]
        public void AccountBookListsNameTheirUnitOrIntermediary()
        {
            string archivesNo = Model.WareHouseConnect.GetSerialNo("UNIT"), mediCode = Model.WareHouseConnect.GetSerialNo("MEDI");
            Assert.Equal("成功", UserConnect.UpdateorAddUProtocolUnit(new TUProtocolUnit { _archives_no = archivesNo, _name = "账套名单位" + archivesNo, _balance = 0 }));
            Assert.Equal("成功", UserConnect.UpdateorAddUMedi(new TUMedi { _medi_code = mediCode, _medi_name = "账套名中介" + mediCode, _custom_type = 1, _is_disable = 0 }, null));
            // CustomeType 1 marks the unit's book and 0 the intermediary's book.
            foreach (var book in new[] { new THAccountBook { ArchivesNo = archivesNo, CustomeType = 1 }, new THAccountBook { ArchivesNo = mediCode, CustomeType = 0 } })
            {
                // Both books are inserted unsettled (State "0") with a new ZT code and no hung
                // amount.
                book.AccountBookCode = SerialNoConnect.GetSerialNo(Common.Constants.ZT); book.AccountBookName = "账套名" + book.ArchivesNo; book.GuaMoeny = 0; book.HotelCode = "H0001"; book.Creater = "admin"; book.CreateTime = DateTime.Now; book.State = "0";
                Assert.True(HotelConnect.InsertHAccountBook(book));
            }
            var unitVm = new UnitAccountBookViewModel();
            Assert.True(SpinWait.SpinUntil(() => !unitVm.IsBusy, 30000));
            // Searches with the view-model's default state, the unit's code, no book name, page 1
            // of 20.
            unitVm.QuerySelect(unitVm.SelectedState, archivesNo, "", 1, 20);
            var mediVm = new MediAccountBookViewModel();
            Assert.True(SpinWait.SpinUntil(() => !mediVm.IsBusy, 30000));
            // The intermediary book is searched the same way, by the intermediary's code.
            mediVm.QuerySelect(mediVm.SelectedState, mediCode, "", 1, 20);
            // Both queries run in the background, so the test waits for both before reading the
            // lists.
            Assert.True(SpinWait.SpinUntil(() => !unitVm.IsBusy && !mediVm.IsBusy, 30000));
            // Each book lists under the name of the unit or intermediary behind its code.
            Assert.Equal(new[] { "账套名单位" + archivesNo, "账套名中介" + mediCode }, new[] { unitVm.AccSetManageList.Single().UnitName, mediVm.AccSetManageList.Single().UnitName });
        }

        // 中介收款查询 by 上月 and 本月: a receipt taken at noon on last month's final day is last month's, not this month's
        [Fact]
        public void IntermediaryReceiptOfLastMonthsFinalDayIsLastMonths()
        {
            string mediCode = Model.WareHouseConnect.GetSerialNo("MEDI");
            Assert.Equal("成功", UserConnect.UpdateorAddUMedi(new TUMedi { _medi_code = mediCode, _medi_name = "月末中介" + mediCode, _custom_type = 1, _is_disable = 0 }, null));
            // Goes back Day − 1 days to midnight on the 1st, then 12 hours more. On 15 March, for
            // example, it gives 1 March 00:00 and then noon on the last day of February.
            DateTime noon = DateTime.Now.Date.AddDays(1 - DateTime.Now.Day).AddHours(-12);
            // The receipt is dated that noon and saved settled.
            Assert.StartsWith("成功,", HotelConnect.UpdateorAddHUnitAccount(new THUnitAccount { _custom_type = 1, _custom_acc = mediCode, _time = noon, _business_type = "YW-DWJS-SK-XJ", _money = 80, _is_settle = 1, _business_detail = "YW-DWJS-SK-XJ" }));
            var vm = new IntermediarReceivablesQueryViewModel();
            Assert.True(SpinWait.SpinUntil(() => !vm.IsBusy, 30000));
            vm.BillIntermediaryCondition = vm.BillIntermediaryList.Single(m => m._medi_code == mediCode);
            var counts = new List<int>();
            foreach (string month in new[] { "上月", "本月" })
            {
                // 上月 is queried first, then 本月, each recording the number of rows found.
                vm.SelectedCostDate = month;
                vm.QueryCommand.Execute(null);
                Assert.True(SpinWait.SpinUntil(() => !vm.IsBusy, 30000));
                counts.Add(vm.ReceivablesModel.List.Count);
            }
            // The receipt falls in last month only: one row there and none this month.
            Assert.Equal(new[] { 1, 0 }, counts);
        }

        // AccountClearingVM.Save with 收款 and then 预收款 beyond the unit's prepayment: refused, and neither the book nor the cash line is kept
        [Fact]
        public void SettlementRefusedForShortPrepaymentKeepsNothing()
        {
            string archivesNo = Model.WareHouseConnect.GetSerialNo("UNIT");
            Assert.Equal("成功", UserConnect.UpdateorAddUProtocolUnit(new TUProtocolUnit { _archives_no = archivesNo, _name = "预收不足单位" + archivesNo, _balance = 0 }));
            // The unit has only 500 in prepayment.
            Assert.StartsWith("成功,", HotelConnect.UpdateorAddHUnitAccount(new THUnitAccount { _custom_type = 0, _custom_acc = archivesNo, _time = DateTime.Now, _money = 500, _business_type = "YW-DWYSK-XJ", _business_detail = "预收款-现金" }));
            // A 900 hang posting is left to settle.
            Assert.StartsWith("成功,", HotelConnect.UpdateorAddHUnitAccount(new THUnitAccount { _custom_type = 0, _custom_acc = archivesNo, _time = DateTime.Now, _money = 900, _business_type = "YW-JS-GZ-DW", _business_detail = "挂账-单位", _is_settle = 0 }));
            var pending = HotelConnect.SelectUnitAccount(new THUnitAccount { _custom_acc = archivesNo, _business_type = "YW-JS-GZ-DW", _is_settle = 0, _hotel_code = "H0001" }).Select(a => a._UnitAccount).ToList();
            var cash = new THUnitAccount { _custom_acc = archivesNo, _custom_type = 0, _business_type = "YW-DWJS-SK-XJ", _business_detail = "单位结算-现金", _money = 300, _is_settle = 1, _creater = "admin", _class_no = HotelConnect.SearchHShiftNo() };
            // 300 cash plus 600 from prepayment covers the 900, but the 600 is more than the 500
            // available.
            var prepaid = new THUnitAccount { _custom_acc = archivesNo, _custom_type = 0, _business_type = "YW-DWJS-YSK", _business_detail = "单位结算-预收款", _money = 600, _is_settle = 1, _creater = "admin", _class_no = cash._class_no };

            // The refusal comes back as a FaultException carrying "预收款额度不足". ThrowsAny also
            // accepts its subclasses.
            Assert.Contains("预收款额度不足", Assert.ThrowsAny<System.ServiceModel.FaultException>(() => HotelConnect.AccountsClear(pending, new List<THUnitAccount> { cash, prepaid })).Message);
            // No account book was kept for the unit.
            Assert.Empty(HotelConnect.SearchHAccountBook(new THAccountBook { ArchivesNo = archivesNo, HotelCode = "H0001" }, null).List);
            // The 300 cash line offered with the refused settlement was not kept either.
            Assert.Empty(HotelConnect.SelectUnitAccount(new THUnitAccount { _custom_acc = archivesNo, _business_type = "YW-DWJS-SK-XJ", _hotel_code = "H0001" }));
        }

        // 返佣方式 按消费 (arch mode 5, ratio 100|10): check-out posts the commission on the stay's consumption, not on what was paid for it
        [Fact]
        public void ConsumptionCommissionIsTakenOnTheConsumptionOnly()
        {
            string mediCode = Model.WareHouseConnect.GetSerialNo("MEDI");
            Assert.Equal("成功", UserConnect.UpdateorAddUMedi(new TUMedi { _medi_code = mediCode, _medi_name = "按消费中介" + mediCode, _custom_type = 1, _is_disable = 0, _attach_amount = -1, _arch_mode = 5, _ratio = "100|10" }, null));
            var room = RoomTests.NewRoom();
            TUCheckIn stay = CheckInTests.WalkIn(room, 268);
            stay._tuOrderField._medi_code = mediCode;
            // The intermediary is set on the order before check-in, and the first night is
            // charged.
            string orderNo = AccountTests.FirstNight(UserConnect.CheckInNew(CheckIntype.NORMALCHECKIN, null, null, null, new[] { stay }).OrderNoList.Single());
            // 268 is paid in cash, so payments and consumption together come to 536.
            AccountTests.CollectCash(orderNo, room, 268);
            var rela = UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = orderNo }).Single();
            // Check-out with the intermediary on the order posts the commission.
            Assert.Equal("退房成功", HotelConnect.SaveOut(new TUOrderRela { _rela_code = rela._rela_code, _group_mark = rela._group_mark },
                new TUOrder { _order_no = orderNo, _room_no = room._room_no, _room_code = room._room_code, _name = stay._tuGestField._name, _price = 268, _medi_code = mediCode },
                new Model.RoomService.TRRoom { _room_state_code = Common.Constants.OC }, new TUHistoryOrder { _roomcharge = 268, _other = 0 }));

            // Single: check-out posted one commission for the intermediary.
            var commission = HotelConnect.SelectUnitAccount(new THUnitAccount { _custom_acc = mediCode, _business_type = "YW-DWJS-FY", _hotel_code = "H0001" }).Single();
            // 26.8 is a tenth of the 268 consumed, not of the 536 consumed and paid. The float is
            // compared to two decimal places.
            Assert.Equal(26.8f, commission._UnitAccount._money.Value, 2);
        }
    }
}
