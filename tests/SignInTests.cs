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
        public void RightsWindowListsTheRolesPermissionsPerTab()
        {
            // OperatorRightsMaintenanceVM.QueryTab2BySelectList: the role's permissions whose remark is the tab's name
            Assert.Contains(Model.WareHouseConnect.SearchHRolePerm(new Model.HotelService.THRolePerm { _role_code = "R0001", _remark = "前台营业" }), p => p._perm_code == Common.Constants.QTYY0010);
            Assert.Contains(Model.WareHouseConnect.SearchHRolePerm(new Model.HotelService.THRolePerm { _role_code = "R0001", _remark = "特殊权限" }), p => p._perm_code == Common.Constants.TSQX0011);
        }
    }
}
