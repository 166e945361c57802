using System;
using System.Linq;
using System.Runtime.Serialization;
using MemberManagement.ViewModel;
using Model.ServiceConnect;
using Model.UserService;
using Xunit;

namespace Hotel.Tests
{
    // Members and their cards (member management 081): save with the guest, find by card, recharge.
    [Collection("Server")]
    public class MemberTests
    {
        public MemberTests(ServerFixture server)
        {
        }

        internal static TUMember NewMember(out TUGuest guest)
        {
            string stamp = DateTime.Now.Ticks.ToString().Substring(8);
            guest = new TUGuest { _name = "会员" + stamp, _cert_type = "01", _cert_no = "3101" + stamp, _sex = 1, _mobile = "139" + stamp };
            // as AddAndEidtMemberVm.AddMember: the member carries its guest's name
            return new TUMember { _name = guest._name, _card_no = "VIP" + stamp, _member_type = "M01", _password = "123", _overage = 0, _total_recharge = 0, _present = 0, _total_money = 0, _consume_money = 0 };
        }

        // a member saved with its guest, its card read back and recharged with that much cash (the card as read before the recharge)
        internal static TUMember RechargedMember(float money)
        {
            TUGuest guest;
            long id = UserConnect.SaveUMemberAndUGuest(NewMember(out guest), guest);
            var card = UserConnect.SearchUMember(new TUMember { _id = id }).Single();
            UserConnect.SaveRecharge(card, money, 0, true);
            return card;
        }

        // CollectionVM (flag "#"): a member-card payment on the order, the member named by the order's member account number
        static string PayByCard(TUMember card, Model.RoomService.TRRoom room, string orderNo, float money)
        {
            return HotelConnect.CollectionHAccounts(new Model.HotelService.THAccounts
            {
                _no = orderNo, _room_no = room._room_no, _room_code = room._room_code, _money = money, _business_type = "YW-JS-SK-HYK", _business_detail = "会员卡收款",
                _payment_method = "ZFFS-HYK", _class_no = HotelConnect.SearchHShiftNo(), _custom_acc_no = card._acc_no, _creater = "admin", _num = 1
            }, new TUMember { _acc_no = card._acc_no });
        }

        // RichVM: a posting reversed in full ("1")
        static string ReverseInFull(Model.HotelService.THAccounts line)
        {
            return HotelConnect.RichHAccounts(new Model.HotelService.THAccounts
            {
                _id = line._id, _business_detail = "完全冲调-" + line._business_detail, _business_type = line._business_type, _class_no = HotelConnect.SearchHShiftNo(), _creater = "admin",
                _custom_acc_no = line._custom_acc_no, _no = line._no, _num = line._num, _payment_method = line._payment_method, _red = 1, _money = line._money, _room_no = line._room_no, _flag = "1", _info = "录错"
            }, "1", "录错");
        }

        [Fact]
        public void MemberIsSavedWithItsGuestAndFoundByCard()
        {
            TUGuest guest;
            var member = NewMember(out guest);
            long id = UserConnect.SaveUMemberAndUGuest(member, guest);
            Assert.True(id > 0);

            var found = UserConnect.SearchUMember(new TUMember { _card_no = member._card_no }).Single();
            Assert.Equal(id, found._id);
            Assert.Equal((short)1, found._member_state);
            Assert.StartsWith("HYA", found._acc_no);
            Assert.Equal("H0001", found._hotel_code);
            // the member's guest record carries the archives number the member points at
            var withGuest = UserConnect.QueryUMemberAndGuest(new TUMember { _id = id }).Single();
            Assert.Equal(guest._name, withGuest.TuGuest._name);
            Assert.Equal(guest._cert_no, withGuest.TuGuest._cert_no);
            Assert.Equal(found._archives_no, UserConnect.SearchUGuest(new TUGuest { _cert_no = guest._cert_no }).Single()._archives_no);
        }

        // 选择客户 on 会员 (CheckInNewVM's 客源, the member-card collection and deposit windows): the row found by card carries the member
        // account CollectionVM.GetVipData looks the card up by, and the archives number CheckInNewVM takes the guest from (type "1")
        [Fact]
        public void CustomerPickerListsMembersByCard()
        {
            var card = RechargedMember(100);
            var vm = new Common.CommonViewModel.SelectHYVm { SearchText = card._card_no };
            vm.SearchCommand.Execute(null);
            var row = vm.CustomerObc.Single();
            Assert.Equal(new[] { "1", card._member_type, card._card_no }, new[] { row.CustomerType, row.MemberType, row.CustormerOther });
            Assert.Equal(card._card_no, UserConnect.QueryUMember(new TUMember { _acc_no = row.CustomerCode }).Single()._card_no);
            Assert.Equal(card._name, UserConnect.SearchUGuest(new TUGuest { _archives_no = row.ArchivesNo }).Single()._name);
        }

        [Fact]
        public void SecondMemberOnTheSameCardAndMemberWithoutCardAreRefused()
        {
            TUGuest guest;
            var member = NewMember(out guest);
            Assert.True(UserConnect.SaveUMemberAndUGuest(member, guest) > 0);

            TUGuest other;
            NewMember(out other);
            other._cert_no += "9";
            var ex = Assert.ThrowsAny<Exception>(() => UserConnect.SaveUMemberAndUGuest(new TUMember { _card_no = member._card_no, _member_type = "M01" }, other));
            Assert.Contains("卡号", ex.Message);
            Assert.ThrowsAny<Exception>(() => UserConnect.SaveUMemberAndUGuest(new TUMember { _member_type = "M01" }, other));
            Assert.Single(UserConnect.SearchUMember(new TUMember { _card_no = member._card_no }));
        }

        [Fact]
        public void RechargeRaisesTheBalanceAndPostsTheMoneyToTheMemberAccount()
        {
            TUGuest guest;
            var member = NewMember(out guest);
            long id = UserConnect.SaveUMemberAndUGuest(member, guest);
            var card = UserConnect.SearchUMember(new TUMember { _card_no = member._card_no }).Single();

            var nos = UserConnect.SaveRecharge(card, 300, 50, true);
            Assert.Equal(2, nos.Count);
            Assert.True(nos.All(n => n > 0));

            var after = UserConnect.SearchUMember(new TUMember { _id = id }).Single();
            Assert.Equal(350f, after._overage);
            Assert.Equal(300f, after._total_recharge);
            Assert.Equal(50f, after._present);
            // recharge and gift are posted to the member's account in the open shift
            var posted = Model.ServiceConnect.HotelConnect.SearchHUnitAccount(new Model.HotelService.THUnitAccount { _custom_acc = after._acc_no });
            Assert.Equal(new[] { 50f, 300f }, posted.Select(a => a._money.Value).OrderBy(m => m));
            // filed under the codes the report and MemberCardConsumeVm (reprint, undo) look for: cash recharge and its gift
            Assert.Equal(new[] { Common.Constants.YWCZCODE, Common.Constants.YWCZZSCODE }, posted.OrderByDescending(a => a._money).Select(a => a._business_type));
            Assert.All(posted, a => Assert.Equal(HotelConnect.SearchHShiftNo(), a._class_no));
        }

        // 新增会员 (AddAndEidtMemberVm.AddMember) saves the member without money: its money starts at 0, so a recharge raises it
        [Fact]
        public void MemberSavedWithoutMoneyStartsAtZeroAndIsRecharged()
        {
            TUGuest guest;
            var member = NewMember(out guest);
            member._overage = member._consume_money = member._present = member._total_recharge = member._total_money = null;
            long id = UserConnect.SaveUMemberAndUGuest(member, guest);
            var card = UserConnect.SearchUMember(new TUMember { _id = id }).Single();
            Assert.Equal(new float?[] { 0, 0, 0, 0, 0 }, new[] { card._overage, card._consume_money, card._present, card._total_recharge, card._total_money });
            UserConnect.SaveRecharge(card, 300, 0, true);
            Assert.Equal(300f, UserConnect.SearchUMember(new TUMember { _id = id }).Single()._overage);
        }

        [Fact]
        public void MemberCardPaymentAtTheFrontDeskTakesTheMoneyOffTheCard()
        {
            var card = RechargedMember(100);
            long id = card._id.Value;
            var before = UserConnect.SearchUMember(new TUMember { _id = id }).Single();
            var room = RoomTests.NewRoom();
            string orderNo = CheckInTests.CheckIn(room, 268);

            Func<float, string> pay = money => PayByCard(card, room, orderNo, money);

            Assert.Equal(Common.Constants.SUCCESS, pay(80));
            var after = UserConnect.SearchUMember(new TUMember { _id = id }).Single();
            Assert.Equal(before._overage - 80, after._overage);
            Assert.Equal(before._consume_money - 80, after._consume_money);
            var line = HotelConnect.SearchHAccounts(new Model.HotelService.THAccounts { _no = orderNo, _business_type = "YW-JS-SK-HYK" }).Single();
            Assert.NotNull(line._consume_time);
            Assert.NotNull(line._create_time);

            Assert.ThrowsAny<Exception>(() => pay(500));
            Assert.Equal(after._overage, UserConnect.SearchUMember(new TUMember { _id = id }).Single()._overage);

            // the payment reversed in full gives the money back to the card
            Assert.Equal(Common.Constants.SUCCESS, ReverseInFull(line));
            Assert.Equal(before._overage, UserConnect.SearchUMember(new TUMember { _id = id }).Single()._overage);
        }

        // 会员卡消费查询 (LS_MemberCardConsume) as its view binds it: projects, then the date shortcuts whose first, 当天, runs the search
        // under the member types' 全部
        [Fact]
        public void CardConsumeQueryListsTodaysCardPaymentOnItsFirstShortcut()
        {
            var card = RechargedMember(100);
            var room = RoomTests.NewRoom();
            string orderNo = CheckInTests.CheckIn(room, 268);
            Assert.Equal(Common.Constants.SUCCESS, PayByCard(card, room, orderNo, 80));

            var vm = new LinkManagement.ViewModel.LS_MemberCardConsumeVm();
            Action settle = () => { do { System.Threading.Thread.Sleep(100); } while (vm.IsBusy); };
            settle();
            Assert.NotEmpty(vm.ProjectList);
            settle();
            Assert.Equal(Common.Constants.Orderdate1, vm._OrderDateList.First().OrderDate);
            settle();
            Assert.Equal(80f, vm.TMemberCardConsumes.Single(c => c._card_no == card._card_no)._money);
        }

        // 会员担保 at check-in (PayDepositCheckinVm opens VerifyPasswordCheckinVm): the stay's member account finds its member, an empty one none
        [Fact]
        public void GuaranteePasswordIsCheckedAgainstTheStaysOwnMemberOnly()
        {
            TUGuest guest;
            long id = UserConnect.SaveUMemberAndUGuest(NewMember(out guest), guest);
            string accNo = UserConnect.SearchUMember(new TUMember { _id = id }).Single()._acc_no;
            Assert.True(new CheckIn.ViewModel.VerifyPasswordCheckinVm(new Model.UserModels.AccountsOrder { _member_acc_no = accNo }) { Password = "123" }.OkClick());
            var none = new CheckIn.ViewModel.VerifyPasswordCheckinVm(new Model.UserModels.AccountsOrder { _member_acc_no = "" }) { Password = "123" };
            Assert.False(none.OkClick());
            Assert.Empty(none.MemberClientList);
        }

        // a member's stay (the member's account on the order) paid by card, checked out and the check-out taken back (OrderInquiryVm.RoolBackCheckOut)
        [Fact]
        public void CheckOutOfAMemberCardStayIsTakenBack()
        {
            var card = RechargedMember(500);
            long id = card._id.Value;
            var room = RoomTests.NewRoom();
            var checkIn = CheckInTests.WalkIn(room, 268);
            checkIn._tuOrderField._member_acc_no = card._acc_no;
            string orderNo = AccountTests.FirstNight(UserConnect.CheckInNew(CheckIntype.NORMALCHECKIN, null, null, null, new[] { checkIn }).OrderNoList.Single());
            Assert.Equal(Common.Constants.SUCCESS, PayByCard(card, room, orderNo, 268));
            var order = UserConnect.SearchUOrder(new TUOrder { _order_no = orderNo }).Single();
            var rela = UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = orderNo }).Single();
            Assert.Equal("退房成功", HotelConnect.SaveOut(new TUOrderRela { _rela_code = rela._rela_code, _group_mark = rela._group_mark },
                new TUOrder { _order_no = orderNo, _room_no = room._room_no, _room_code = room._room_code, _name = order._name, _price = order._price, _check_in_time = order._check_in_time, _due_check_out_time = order._due_check_out_time, _standard = order._standard, _member_acc_no = card._acc_no },
                new Model.RoomService.TRRoom { _room_state_code = Common.Constants.OC }, new TUHistoryOrder { _roomcharge = 268, _other = 0 }));

            Assert.True(HotelConnect.RoolBackCheckOutService(rela._rela_code, order, rela._group_mark));
            Assert.Single(UserConnect.SearchUOrder(new TUOrder { _order_no = orderNo }));
            Assert.Equal(0f, UserConnect.SearchUMember(new TUMember { _id = id }).Single()._freeze_money);
        }

        // PayDepositCheckinVm (IsMcard): a member's guarantee deposit freezes that much of the card's money
        [Fact]
        public void MemberGuaranteeFreezesTheCardsMoney()
        {
            var card = RechargedMember(500);
            long id = card._id.Value;
            var before = UserConnect.SearchUMember(new TUMember { _id = id }).Single();
            var room = RoomTests.NewRoom();
            string orderNo = CheckInTests.CheckIn(room, 268);

            Assert.Equal(Common.Constants.SUCCESS, HotelConnect.SaveYjAccounts(new Model.HotelService.THAccounts
            {
                _no = orderNo, _room_code = room._room_code, _room_no = room._room_no, _money = 200, _class_no = HotelConnect.SearchHShiftNo(), _creater = "admin",
                _serial_no = Model.WareHouseConnect.GetSerialNo(Common.Constants.YJ), _num = 1, _business_type = Common.Constants.YYXM_JS_YJ_HYDB,
                _business_detail = card._card_no + "会员担保", _payment_method = Common.Constants.ZFFS_HYK, _custom_acc_no = card._acc_no
            }));
            var after = UserConnect.SearchUMember(new TUMember { _id = id }).Single();
            Assert.Equal(200f, after._freeze_money);
            Assert.Equal(before._consume_money - 200, after._consume_money);
        }

        // 会员管理's 充值记录 tab (MainMemberViewModel.RechargeObc) first empties the member row's list, then lists the member's recharges (YW-CZ-SR-*) under YW-CZ
        [Fact]
        public void RechargeTabListsTheMembersRecharges()
        {
            var card = RechargedMember(100);
            var row = UserConnect.QueryUMemberList(new TUMember { _card_no = card._card_no }, new Model.HotelService.PageUtil { _pageIndex = 1, _pagesize = 10 }).List.Single();
            row.ThUnitAccountObc.Clear();
            row.ThUnitAccountObc = HotelConnect.LS_SearchHUnitAccount(new Model.HotelService.THUnitAccount { _custom_acc = row.TuMember._acc_no, _custom_type = (short)Model.HotelService.CustomType.VIP, _business_type = "YW-CZ" });
            Assert.Equal(new[] { 100f }, row.ThUnitAccountObc.Select(a => a._money.Value));
        }

        // 会员管理's toolbar 会员充值 (MainMember.RechargeButtonBase_OnClick opens MemberRecharge on a new MemberAndGuest): the card typed
        // into the 会员卡号 box and 查询 (GetMemberByCardNo) bring up that member
        [Fact]
        public void ToolbarRechargeFindsTheMemberByTheTypedCard()
        {
            TUGuest guest;
            var member = NewMember(out guest);
            long id = UserConnect.SaveUMemberAndUGuest(member, guest);
            // its constructor starts the card reader's thread through WPF's dispatcher, which Mono lacks: skipped; Init gives it the new MemberAndGuest
            var vm = (MemberRechargeViewModel)FormatterServices.GetUninitializedObject(typeof(MemberRechargeViewModel));
            vm.MemberAndGuest = new Model.UserModels.MemberAndGuest();
            vm.MemberAndGuest.TuMember._card_no = member._card_no;
            Assert.True(vm.GetMemberByCardNo());
            Assert.Equal(id, vm.MemberAndGuest.TuMember._id);
        }

        // 会员充值 (MemberRechargeViewModel.SaveRecharge) sends the member as it was read: recharged again from the card read before an
        // earlier recharge, the balance goes on from what the earlier one left
        [Fact]
        public void RechargeFromTheCardReadBeforeAnEarlierRechargeAddsToItsBalance()
        {
            var card = RechargedMember(100);
            UserConnect.SaveRecharge(card, 50, 0, true);
            var after = UserConnect.SearchUMember(new TUMember { _id = card._id }).Single();
            Assert.Equal(new float?[] { 150, 150 }, new[] { after._overage, after._total_recharge });
        }

        // 积分券 in the other-payment window (OtherVM) on a stay checked out meanwhile: the posting is refused, so the points taken off
        // the member's card on the member platform go back to it
        [Fact]
        public void PointsPaymentRefusedByTheAccountsGivesThePointsBack()
        {
            var room = RoomTests.NewRoom();
            string orderNo = AccountTests.CheckInAndFirstNight(room);
            AccountTests.CollectCash(orderNo, room, 268);
            var order = UserConnect.SearchUOrder(new TUOrder { _order_no = orderNo }).Single();
            var rela = UserConnect.SearchUOrderRela(new TUOrderRela { _order_no = orderNo }).Single();
            HotelConnect.SaveOut(new TUOrderRela { _rela_code = rela._rela_code, _group_mark = rela._group_mark },
                new TUOrder { _order_no = orderNo, _room_no = room._room_no, _room_code = room._room_code, _name = order._name, _price = order._price, _check_in_time = order._check_in_time, _due_check_out_time = order._due_check_out_time, _standard = order._standard },
                new Model.RoomService.TRRoom { _room_state_code = Common.Constants.OC }, new TUHistoryOrder { _roomcharge = 268, _other = 0 });
            string cardNo = RoomTests.Unique("JF"), store = Environment.GetEnvironmentVariable("BIGMEMBER_STORE");
            System.IO.File.AppendAllText(string.IsNullOrEmpty(store) ? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "bigmember.cards") : store, "\n" + cardNo + "\t0\t10000\n");
            var other = new Reception.ViewModel.OtherVM(new Model.UserModels.AccountsOrder { _order_no = orderNo, _room_no = room._room_no, _room_code = room._room_code, CardNo = cardNo, RemainPoint = 100, Zxf = 268 },
                null, new System.Collections.ObjectModel.ObservableCollection<Model.HotelModels.Accounts>()) { IsCheck = false, IsIntegrafailure = true };
            other.AddHAccounts._money = 50;
            var show = Common.Event.CustomShowMessage.ShowMessage;
            Common.Event.CustomShowMessage.ShowMessage = (sender, e) => { };
            try
            {
                Assert.False(other.SaveHandle(""));
            }
            finally
            {
                Common.Event.CustomShowMessage.ShowMessage = show;
            }
            Assert.Equal("10000", HotelConnect.GetMemCard(cardNo).Point);
        }

        // ThirdpartyService's card consumption (SaveConllection_thirds): each card found by its hotel and card number and paid off,
        // and a batch with one card refused (wrong password) takes nothing from the others
        [Fact]
        public void ThirdPartyBatchPaysEachCardOrNone()
        {
            var card = RechargedMember(100);
            var other = RechargedMember(100);
            Func<TUMember, float, string, TUMember> item = (c, money, password) => new TUMember
            {
                _hotel_code = c._hotel_code, _card_no = c._card_no, _source = "微信", _password = password, _thirdmoney = money, _thirdscore = 0,
                _thirdorder = "微信第三方挂账" + RoomTests.Unique("WX")
            };
            Func<TUMember[], string> batch = items => ServiceChannel.Call<Model.HotelService.IHAccounts, string>("HotelService", c => c.SaveConllection_thirds(items));
            Func<float?> money = () => UserConnect.SearchUMember(new TUMember { _id = card._id }).Single()._consume_money;
            float? before = money();

            Assert.Equal(Common.Constants.SUCCESS, batch(new[] { item(card, 30, "123") }));
            Assert.Equal(before - 30, money());
            Assert.ThrowsAny<Exception>(() => batch(new[] { item(card, 20, "123"), item(other, 20, "124") }));
            Assert.Equal(before - 30, money());
            Assert.Equal(new[] { 30f }, HotelConnect.SelectUnitAccount(new Model.HotelService.THUnitAccount { _custom_acc = card._acc_no, _business_type = "YW-JS-SK-HYK", _hotel_code = card._hotel_code }).Select(a => a._UnitAccount._money.Value));
        }

        // AccountManage's 删除会员 after the member paid by card: the payment is still reversed in full (RichVM), no card being left to refund
        [Fact]
        public void CardPaymentOfADeletedMemberIsStillReversed()
        {
            var card = RechargedMember(100);
            var room = RoomTests.NewRoom();
            string orderNo = CheckInTests.CheckIn(room, 268);
            Assert.Equal(Common.Constants.SUCCESS, PayByCard(card, room, orderNo, 80));
            Assert.Equal(Common.Constants.SUCCESS, ServiceChannel.Call<IUMemberService, string>("UserService", c => c.DeleteUMember(new TUMember { _id = card._id })));

            var line = HotelConnect.SearchHAccounts(new Model.HotelService.THAccounts { _no = orderNo, _business_type = "YW-JS-SK-HYK" }).Single();
            Assert.Equal(Common.Constants.SUCCESS, ReverseInFull(line));
            Assert.Equal(0f, HotelConnect.SearchHAccounts(new Model.HotelService.THAccounts { _no = orderNo, _business_type = "YW-JS-SK-HYK" }).Sum(a => a._money.Value));
        }
    }
}
