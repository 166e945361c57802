using System.Runtime.Serialization;
using LinkManagement.ViewModel;
using Model.HotelService;
using Xunit;

namespace Hotel.Tests
{
    public class LinkManagementRuleTests
    {
        // 酒店资料维护（LS_AddHotelInfo_ViewModel.IsValid）：名称、电话、区号都须填（空白不算），已保存后不得再次提交
        [Fact]
        public void HotelInfoNeedsNamePhoneAreaCodeAndSubmitsOnce()
        {
            // 构造函数要向服务取酒店资料：跳过
            var vm = (LS_AddHotelInfo_ViewModel)FormatterServices.GetUninitializedObject(typeof(LS_AddHotelInfo_ViewModel));
            vm.Confirm = true;
            vm.AddHotel = new THHotel { _name = "如家" };
            vm.TellPhone = "88886666";
            vm.AreaCode = "010";
            Assert.True(vm.IsValid);
            vm.AreaCode = " ";
            Assert.False(vm.IsValid);
            vm.AreaCode = "010";
            vm.AddHotel._name = "";
            Assert.False(vm.IsValid);
            vm.AddHotel._name = "如家";
            vm.Confirm = false;
            Assert.False(vm.IsValid);
        }
    }
}
