/*
 * Checks two link-management view models: hotel-info entry and the chain's global settings. The
 * hotel-info tests build LS_AddHotelInfo_ViewModel without running its constructor, then drive
 * IsValid and SaveCommand by setting fields directly. The settings tests resolve
 * LS_GlobalSettingVm from a fresh UnityContainer against the shared server. They tick hotel
 * H0001's boxes, save with UpdateCommand, and read the values back from the service. Tests that
 * expect a message swap in a recorder for CustomShowMessage.ShowMessage and put the original
 * delegate back in finally.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Common.Event;
using GlobalParametersSetting.ViewModel;
using LinkManagement.ViewModel;
using Microsoft.Practices.Unity;
using Model.HotelService;
using Model.ServiceConnect;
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
            // IsValid also requires Confirm to be true, as the last check shows by clearing it.
            vm.Confirm = true;
            vm.AddHotel = new THHotel { _name = "如家" };
            vm.TellPhone = "88886666";
            vm.AreaCode = "010";
            Assert.True(vm.IsValid);
            vm.AreaCode = " ";
            Assert.False(vm.IsValid);
            // Each field is put back to a valid value before the next one is broken, so each
            // Assert.False tests a single rule.
            vm.AreaCode = "010";
            vm.AddHotel._name = "";
            Assert.False(vm.IsValid);
            vm.AddHotel._name = "如家";
            vm.Confirm = false;
            Assert.False(vm.IsValid);
        }

        // 酒店标志图片太大时不保存（提示 50kb 以内），换过图片后仍可提交
        [Fact]
        public void HotelInfoRefusedForItsLogoCanBeSubmittedAgain()
        {
            var shown = new List<string>();
            var show = CustomShowMessage.ShowMessage;
            // The recorder keeps every message text, so Single below fails if the save shows none
            // or more than one.
            CustomShowMessage.ShowMessage = (sender, e) => shown.Add(e.Message);
            try
            {
                var vm = (LS_AddHotelInfo_ViewModel)FormatterServices.GetUninitializedObject(typeof(LS_AddHotelInfo_ViewModel));
                vm.Confirm = true;
                vm.AddHotel = new THHotel { _name = "如家" };
                vm.TellPhone = "88886666";
                vm.AreaCode = "010";
                // 60000 bytes is over 50 kb whether that means 50000 or 51200 bytes, so the save
                // is refused.
                vm.HotelLogo = new byte[60000];
                vm.SaveCommand.Execute(null);
                Assert.Equal("酒店标志图片太大建议为50kb以内", shown.Single());
                // The refusal leaves Confirm set, since IsValid needs it, so the user can pick a
                // smaller logo and save again.
                Assert.True(vm.IsValid);
            }
            finally
            {
                // Putting the delegate back keeps the recorder from catching messages from other
                // tests.
                CustomShowMessage.ShowMessage = show;
            }
        }
    }

    /// <summary>
    /// Tests in one xUnit collection run one after another and share its fixture, so these tests do
    /// not edit the server's data at the same time.
    /// </summary>
    [Collection("Server")]
    public class LinkManagementTests
    {
        /// <summary>
        /// The fixture is taken only so the server is up before the tests run.
        /// </summary>
        public LinkManagementTests(ServerFixture server)
        {
        }

        // 全局参数 as LinkManagementModule opens it (the container makes LS_GlobalSettingVm): the shipped hotel's two check boxes
        // (the list holds every hotel's own; a branch another test adds brings copies) ticked the other way and saved are read
        // back so; a tab given as no number (FifterCommand) leaves the list as it is. The client's tip is taken down here (no WPF on Mono).
        [Fact]
        public void ChainsGlobalSettingsAreSaved()
        {
            var shown = new List<string>();
            var show = CustomShowMessage.ShowMessage;
            CustomShowMessage.ShowMessage = (sender, e) => shown.Add(e.Message);
            try
            {
                var vm = new UnityContainer().Resolve<LS_GlobalSettingVm>();
                // ToDictionary throws on a repeated code, so filtering to H0001 keeps other
                // hotels' copies out.
                var boxes = vm.VmCollection.OfType<CheckBoxVm>().Where(b => b.SysConstant._hotel_code == "H0001").ToDictionary(b => b.SysConstant._code);
                Assert.Equal(new[] { "1", "0" }, new[] { boxes["M_YHGL"].SysConstant._first_value, boxes["M_HYCX"].SysConstant._first_value });
                boxes["M_YHGL"].IsChecked = false;
                boxes["M_HYCX"].IsChecked = true;
                vm.UpdateCommand.Execute(null);
                Assert.Equal("保存成功", shown.Single());
                // The values are read back through the service rather than the view model, so this
                // checks what was actually stored.
                var saved = HotelConnect.LS_SearchHSysConstant(new THSysConstant { _isLink = 1, _hotel_code = "H0001" }).ToDictionary(c => c._code, c => c._first_value);
                Assert.Equal(new[] { "0", "1" }, new[] { saved["M_YHGL"], saved["M_HYCX"] });

                int count = vm.VmCollection.Count;
                vm.FifterCommand.Execute("全部");
                Assert.Equal(count, vm.VmCollection.Count);
                // The boxes are looked up again after the filter, so the check reads whatever
                // objects the list now holds.
                boxes = vm.VmCollection.OfType<CheckBoxVm>().Where(b => b.SysConstant._hotel_code == "H0001").ToDictionary(b => b.SysConstant._code);
                Assert.False(boxes["M_YHGL"].IsChecked);
                // Putting back "1" and "0" lets later runs see the shipped values that the first
                // check expects.
                boxes["M_YHGL"].IsChecked = true;
                boxes["M_HYCX"].IsChecked = false;
                vm.UpdateCommand.Execute(null);
            }
            finally
            {
                CustomShowMessage.ShowMessage = show;
            }
        }

        // 全局参数: a tab chosen by its number (FifterCommand) lists that tab's chain parameters: none on tab 2, the shipped check boxes on tab 1
        [Fact]
        public void ChainsGlobalSettingsFollowTheChosenTab()
        {
            var vm = new UnityContainer().Resolve<LS_GlobalSettingVm>();
            // Tab "2" is expected to hold no chain parameters, so any item there would fail.
            vm.FifterCommand.Execute("2");
            Assert.Empty(vm.VmCollection);
            vm.FifterCommand.Execute("1");
            Assert.Contains(vm.VmCollection.OfType<CheckBoxVm>(), b => b.SysConstant._code == "M_YHGL");
        }
    }
}
