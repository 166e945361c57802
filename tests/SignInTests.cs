using Model.ServiceConnect;
using Xunit;

namespace Hotel.Tests
{
    [Collection("Server")]
    public class SignInTests
    {
        readonly ServerFixture server;

        public SignInTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void OperatorSignsInAndTheLicenceCheckRefusesTheUnregisteredHotel()
        {
            Assert.Equal("admin", server.Operator._user_id);
            Assert.Equal("H0001", server.Operator._hotel_code);
            // the shipped hotel carries no register code: the check stays in force and refuses it
            Assert.Equal("注册码无效，请联系软件供应商！", server.Operator._result);
            Assert.Null(UserConnect.VerifySuccess("7002", "admin", "wrong"));
        }

        [Fact]
        public void RightsWindowShowsEachTabsTreeAndSavesTicks()
        {
            // OperatorRightsMaintenanceVM.QueryTab2BySelectList asks the role's rows whose remark is the tab's name; BindRolePerm
            // puts the rows with parent code 0 at the top and hangs the others under the row whose permission code they name
            var rows = Model.WareHouseConnect.SearchHRolePerm(new Model.HotelService.THRolePerm { _role_code = "R0001", _remark = "特殊权限" });
            var tab = Assert.Single(rows, p => p.ParentCode == "0");
            Assert.Equal("特殊权限", tab.PermName);
            var perm = Assert.Single(rows, p => p.ParentCode == tab._perm_code && p._perm_code == Common.Constants.TSQX0011);
            Assert.True(perm.IsSelected);
            Assert.Contains(Model.WareHouseConnect.SearchHRolePerm(new Model.HotelService.THRolePerm { _role_code = "R0001", _remark = "前台营业" }), p => p.ParentCode == "QTYY" && p._perm_code == Common.Constants.QTYY0010);
            // EditRoleHandle → UpdateandsaveRolePerm: a ticked row is saved back and is still ticked under its tab
            Assert.Equal(Common.Constants.SUCCESS, Model.WareHouseConnect.UpdateorAddHRolePerm(new Model.HotelService.THRolePerm { _id = perm._id, _role_code = "R0001", _perm_code = perm._perm_code, _is_link_role = 0, _creater = perm._creater }));
            Assert.Contains(Model.WareHouseConnect.SearchHRolePerm(new Model.HotelService.THRolePerm { _role_code = "R0001", _remark = "特殊权限" }), p => p._id == perm._id && p.ParentCode == tab._perm_code && p.IsSelected == true);
        }
    }
}
