/*
 * Checks AddIntermediaryViewModel.CheckAllInput on a view-model created without running its
 * constructor. CheckAllInput returns an empty string when the rebate setting fits its kind and an
 * error text when it does not.
 */
using System.Linq;
using System.Runtime.Serialization;
using CustomerManagement.ViewModel;
using Model.HotelService;
using Xunit;

namespace Hotel.Tests
{
    public class CustomerManagementRuleTests
    {
        // 中介返佣设置（AddIntermediaryViewModel.CheckAllInput）：“无”不得有后返比例（选“无”即清零）；按房费/间夜/消费/挂账额度
        // 须前、后返比例都大于 0；固定额、协议方式须后返比例大于 0；挂账额度为“无限制”“不允许挂账”或整数
        [Fact]
        public void RakeBackSettingNeedsRatiosOfItsKind()
        {
            // 构造函数要向服务取入住标准等：跳过，只给校验用到的字段
            var vm = (AddIntermediaryViewModel)FormatterServices.GetUninitializedObject(typeof(AddIntermediaryViewModel));
            // Only the fields CheckAllInput reads are set; every other field keeps its default
            // because the constructor never ran.
            vm._uMedi = new Model.UserService.TUMedi { _medi_name = "携程", _link_man = "张三", _mobile = "13800000000" };
            vm._MediTypeItem = new THSysConstant();
            vm._SelectStandard = new THStandard();
            vm._AttachItem = "无限制";
            const string bad = "返佣设置不合法";

            vm._back_ratio = 5;
            // Choosing "无" clears a back ratio of 5 to 0, and the check then passes.
            vm._RebateItem = vm._RebateList.First(r => r._RebateTitle == "无");
            Assert.Equal(0m, vm._back_ratio);
            Assert.Equal("", vm.CheckAllInput());

            vm._RebateItem = vm._RebateList.First(r => r._RebateTitle == "按房费");
            vm._ratio = 10;
            // Under 按房费 a front ratio of 10 alone fails, both ratios above 0 pass, and a front
            // ratio of 0 fails again.
            Assert.Equal(bad, vm.CheckAllInput());
            vm._back_ratio = 5;
            Assert.Equal("", vm.CheckAllInput());
            vm._ratio = 0;
            Assert.Equal(bad, vm.CheckAllInput());

            vm._RebateItem = vm._RebateList.First(r => r._RebateTitle == "固定额");
            // 固定额 looks only at the back ratio: it passes with the front ratio at 0 and fails once
            // the back ratio is 0.
            Assert.Equal("", vm.CheckAllInput());
            vm._back_ratio = 0;
            Assert.Equal(bad, vm.CheckAllInput());

            vm._back_ratio = 30;
            vm._AttachItem = "5000";
            Assert.Equal("", vm.CheckAllInput());
            vm._AttachItem = "5千";
            // "5千" is neither an integer nor one of the allowed words, so any non-empty message is
            // accepted.
            Assert.NotEqual("", vm.CheckAllInput());
        }
    }
}
