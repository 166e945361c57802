using Xunit;

namespace Hotel.Tests
{
    // The slips' print models (SettlementPrintModel, PrePaymentPrintModel …) write each amount with
    // Common.MoneyToString's capital-money text (大写), as the receipts show it. (The print models themselves
    // hold WPF image sources, which Mono can't load.)
    public class PrintModelTests
    {
        [Fact]
        public void AmountsAreWrittenInCapitalMoney()
        {
            // 1005.5: the empty 百 place is written as a single 零, and an amount that stops at 角
            // ends with 整.
            Assert.Equal("壹仟零伍元伍角整", Common.MoneyToString.GetCnString("1005.5"));
            // An amount that ends in 分 gets no closing 整.
            Assert.Equal("壹拾元零伍分", Common.MoneyToString.GetCnString("10.05"));
            Assert.Equal("壹拾亿零壹元壹角整", Common.MoneyToString.GetCnString("1000000001.10"));
            Assert.Equal("负叁元零壹分", Common.MoneyToString.GetCnString("-3.01"));
        }
    }
}
