using DepotManagement.ViewModels;
using Model;
using Xunit;

namespace Hotel.Tests
{
    // 采购入库单：一行金额 = 数量 × 进价（两位小数），入库金额 = 各行之和 × 折扣率%
    public class DepotManagementRuleTests
    {
        [Fact]
        public void PurchaseLineIsQuantityTimesPriceAndTotalTakesTheRebate()
        {
            // The line amount is rounded to two places: 3 × 3.333 = 9.999, which becomes 10.
            Assert.Equal(10f, PutInGoodsViewModel.LineMoney(3, 3.333f));
            // 7 × 0.1234 = 0.8638, which rounds to 0.86.
            Assert.Equal(0.86f, PutInGoodsViewModel.LineMoney(7, 0.1234f));
            // A line with no quantity is worth 0.
            Assert.Equal(0f, PutInGoodsViewModel.LineMoney(null, 5f));
            var rows = new[] { new PutInGoods { _goods_num = 2, _in_price = 10f }, new PutInGoods { _goods_num = 3, _in_price = 3.333f } };
            // Each line is rounded before the sum: 20 + 10 = 30, and 85% of 30 is 25.5.
            Assert.Equal(25.5f, PutInGoodsViewModel.InMoney(rows, 85));
        }
    }
}
