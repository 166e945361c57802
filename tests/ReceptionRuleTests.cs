/*
 * Checks how BusinessLogVm.GetBusinesstype turns a log category and optional small type into the
 * log query's filter code.
 */
using Reception.ViewModel;
using Xunit;

namespace Hotel.Tests
{
    public class ReceptionRuleTests
    {
        // 营业日志查询条件（BusinessLogVm.GetBusinesstype）：日志大类 → "Y<类别>"，小类 → "Y<类别>-<值>"，
        // 与 GetBusinesstypeByChinesse 解读的编码相同（Y1-1 取消预订）；"全部"不加条件（"0"）
        [Fact]
        public void LogFilterCodeIsCategoryAndSmallType()
        {
            // Both constructor arguments are null here; only the code mapping is exercised.
            var vm = new BusinessLogVm(null, null);
            Assert.Equal("Y1-1", vm.GetBusinesstype("预订日志", "取消预订"));
            Assert.Equal("Y1-2", vm.GetBusinesstype("预订日志", "修改预订"));
            // An empty or null small type gives the bare category code, such as "Y1" or "Y9".
            Assert.Equal("Y1", vm.GetBusinesstype("预订日志", ""));
            Assert.Equal("Y3-1", vm.GetBusinesstype("订单异动日志", "换房"));
            // Small-type values can start at 0.
            Assert.Equal("Y4-0", vm.GetBusinesstype("账务日志", "押金"));
            Assert.Equal("Y9", vm.GetBusinesstype("门锁日志", null));
            Assert.Equal("0", vm.GetBusinesstype("全部", ""));
        }
    }
}
