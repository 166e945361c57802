/*
 * Checks the market service's accrual and promotion rules by calling the service directly through
 * ServiceChannel. Keys are made unique with a tick-based suffix, so repeated runs against the same
 * server do not get "已存在" from an earlier run. The accrual test adds, finds, edits and deletes one
 * rule and checks that one type holds one rule. The promotion test adds a rule and checks that its
 * old type code cannot be defined twice.
 */
using System;
using System.Linq;
using Model.MarketService;
using Model.ServiceConnect;
using Xunit;

namespace Hotel.Tests
{
    // Member accrual (积分) and promotion (升级) rules of the market service, through the client's Model.MarketService proxies.
    [Collection("Server")]
    public class MarketTests
    {
        public MarketTests(ServerFixture server)
        {
        }

        /// <summary>
        /// Both helpers reach the same "MarketService" endpoint; only the contract type they call
        /// through differs.
        /// </summary>
        static TResult Accrule<TResult>(Func<IMAccruleService, TResult> call)
        {
            return ServiceChannel.Call("MarketService", call);
        }

        static TResult Promotion<TResult>(Func<IMPromotionruleService, TResult> call)
        {
            return ServiceChannel.Call("MarketService", call);
        }

        [Fact]
        public void AccrualRuleIsSavedFoundAndOneRulePerType()
        {
            // Ticks has 18 digits today, so Substring(10) keeps the last eight, which repeat every
            // 10^8 ticks (10 seconds).
            string type = "JF" + DateTime.Now.Ticks.ToString().Substring(10);
            Assert.Equal("成功", Accrule(c => c.UpdateorAddMAccrule(new TMAccrule { _accrulename = "每消费10元积1分", _accruletype = type, _daymoney = 10, _point = 1 })));

            var rule = Accrule(c => c.SearchMAccrule(new TMAccrule { _accruletype = type })).Single();
            Assert.Equal("每消费10元积1分", rule._accrulename);
            Assert.Equal(10d, rule._daymoney);
            // The hotel code was never sent, so the server fills it in itself.
            Assert.Equal("H0001", rule._hotel_code);
            // a second rule of the same type is refused
            Assert.Equal("已存在", Accrule(c => c.UpdateorAddMAccrule(new TMAccrule { _accrulename = "另一条", _accruletype = type, _daymoney = 5, _point = 1 })));
            // the rule itself is edited in place
            rule._point = 2;
            // The rule carries its _id, so it is updated in place rather than refused like the
            // second rule of its type.
            Assert.Equal("成功", Accrule(c => c.UpdateorAddMAccrule(rule)));
            Assert.Equal(2f, Accrule(c => c.SearchMAccrule(new TMAccrule { _id = rule._id })).Single()._point);
            Assert.Equal("成功", Accrule(c => c.DeleteMAccrule(new TMAccrule { _id = rule._id })));
            Assert.Empty(Accrule(c => c.SearchMAccrule(new TMAccrule { _accruletype = type })));
        }

        [Fact]
        public void PromotionRuleIsSavedFoundAndNotDefinedTwice()
        {
            string stamp = DateTime.Now.Ticks.ToString().Substring(10);
            var rule = new TMPromotionrule { _oldtypecode = "OLD" + stamp, _newtypecode = "NEW" + stamp };
            Assert.Equal("成功", Promotion(c => c.UpdateorAddMPromotionrule(rule)));

            var saved = Promotion(c => c.SearchMPromotionrule(new TMPromotionrule { _oldtypecode = rule._oldtypecode })).Single();
            Assert.Equal(rule._newtypecode, saved._newtypecode);
            // The operator was never sent either; the server records "admin".
            Assert.Equal("admin", saved._operater);
            Assert.Equal("已存在", Promotion(c => c.UpdateorAddMPromotionrule(new TMPromotionrule { _oldtypecode = rule._oldtypecode, _newtypecode = rule._newtypecode })));
        }
    }
}
