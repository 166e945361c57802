using System;
using System.Linq;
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
            Assert.All(posted, a => Assert.Equal(HotelConnect.SearchHShiftNo(), a._class_no));
        }
    }
}
