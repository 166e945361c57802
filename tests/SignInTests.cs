using System.Linq;
using Model;
using Model.HotelService;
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
            // A wrong password gives null, not a user carrying a _result message. A separate
            // session id keeps the fixture's session untouched.
            Assert.Null(UserConnect.VerifySuccess("7002", "admin", "wrong"));
        }

        [Fact]
        public void RightsWindowShowsEachTabsTreeAndSavesTicks()
        {
            // OperatorRightsMaintenanceVM.QueryTab2BySelectList asks the role's rows whose remark is the tab's name; BindRolePerm
            // puts the rows with parent code 0 at the top and hangs the others under the row whose permission code they name
            var rows = Model.WareHouseConnect.SearchHRolePerm(new Model.HotelService.THRolePerm { _role_code = "R0001", _remark = "特殊权限" });
            // Rows whose parent code is "0" are tab headers; a tab's remark gives exactly one.
            var tab = Assert.Single(rows, p => p.ParentCode == "0");
            Assert.Equal("特殊权限", tab.PermName);
            // A child's ParentCode is the header row's _perm_code.
            var perm = Assert.Single(rows, p => p.ParentCode == tab._perm_code && p._perm_code == Common.Constants.TSQX0011);
            Assert.True(perm.IsSelected);
            Assert.Contains(Model.WareHouseConnect.SearchHRolePerm(new Model.HotelService.THRolePerm { _role_code = "R0001", _remark = "前台营业" }), p => p.ParentCode == "QTYY" && p._perm_code == Common.Constants.QTYY0010);
            // EditRoleHandle → UpdateandsaveRolePerm: a ticked row is saved back and is still ticked under its tab
            Assert.Equal(Common.Constants.SUCCESS, Model.WareHouseConnect.UpdateorAddHRolePerm(new Model.HotelService.THRolePerm { _id = perm._id, _role_code = "R0001", _perm_code = perm._perm_code, _is_link_role = 0, _creater = perm._creater }));
            Assert.Contains(Model.WareHouseConnect.SearchHRolePerm(new Model.HotelService.THRolePerm { _role_code = "R0001", _remark = "特殊权限" }), p => p._id == perm._id && p.ParentCode == tab._perm_code && p.IsSelected == true);
        }

        [Fact]
        public void RightsWindowListsAWholeTabForANewRoleAndTicksWhatItIsGranted()
        {
            // OperatorRightsMaintenanceVM on a new role: the tab lists every right of the tab, none ticked
            string roleCode = WareHouseConnect.GetSerialNo(Common.Constants.HJS);
            Assert.Equal("成功", WareHouseConnect.UpdateorAddHRole(new THRole { _role_name = RoomTests.Unique("前台"), _creater = "admin", _role_code = roleCode, _is_link_role = 0 }));
            var rows = WareHouseConnect.SearchHRolePerm(new THRolePerm { _role_code = roleCode, _remark = "特殊权限" });
            Assert.Contains(rows, p => p.ParentCode == "0" && p._perm_code == "TSQX" && p.PermName == "特殊权限");
            Assert.Contains(rows, p => p.ParentCode == "TSQX" && p._perm_code == Common.Constants.TSQX0011 && p.PermName == "改房态");
            Assert.DoesNotContain(rows, p => p.IsSelected == true);
            // UpdateandsaveRolePerm: the ticked row without id is granted and comes back ticked, with its id, under its tab
            Assert.Equal(Common.Constants.SUCCESS, WareHouseConnect.UpdateorAddHRolePerm(new THRolePerm { _role_code = roleCode, _perm_code = Common.Constants.TSQX0011, _is_link_role = 0, _creater = "admin" }));
            var ticked = Assert.Single(WareHouseConnect.SearchHRolePerm(new THRolePerm { _role_code = roleCode, _remark = "特殊权限" }), p => p.IsSelected == true);
            Assert.Equal(new[] { Common.Constants.TSQX0011, "TSQX" }, new[] { ticked._perm_code, ticked.ParentCode });
            Assert.NotNull(ticked._id);
        }

        [Fact]
        public void ChainRoleWindowListsEveryRightWithTheRolesTicks()
        {
            // LinkAddRoleVM.GetRolePermission (GetHRolePerm): a new role is offered every right of every tab, none ticked; the
            // shipped role sees its own rights ticked under their tabs
            var fresh = WareHouseConnect.GetHRolePerm(new THRolePerm { _role_code = WareHouseConnect.GetSerialNo(Common.Constants.HJS) });
            Assert.Contains(fresh, p => p.ParentCode == "0" && p._perm_code == "QTYY" && p.PermName == "前台营业");
            Assert.Contains(fresh, p => p.ParentCode == "TSQX" && p._perm_code == Common.Constants.TSQX0011 && p.IsSelected == false);
            Assert.DoesNotContain(fresh, p => p.IsSelected == true);
            Assert.Contains(WareHouseConnect.GetHRolePerm(new THRolePerm { _role_code = "R0001" }), p => p.ParentCode == "TSQX" && p._perm_code == Common.Constants.TSQX0011 && p.IsSelected == true);
        }

        [Fact]
        public void RoleTakenOffAnOperatorIsDeletedAndSavingAgainAddsNoSecondRow()
        {
            // AddUserVM.Save sends each role of the list with the role's own id: the shipped role ticked and saved twice, then unticked
            string userId = RoomTests.Unique("op");
            Assert.Equal("成功", WareHouseConnect.UpdateorAddHUser(new THUser { _user_id = userId, _name = "前台", _password = "1", _forbidden = 0, _hotel_code = "H0001" }));
            // This save carries the THRole row's _id as the user-role id.
            var userRole = new THUserRole { _id = WareHouseConnect.SearchHRole(new THRole { _role_code = "R0001" }).Single()._id, _user_id = userId, _role_code = "R0001", _is_link_role = 0, _creater = "admin", _hotel_code = "H0001" };
            WareHouseConnect.UpdateorAddHUserRole(userRole);
            WareHouseConnect.UpdateorAddHUserRole(userRole);
            // Saving the same object twice leaves one row.
            Assert.Single(WareHouseConnect.SearchHUserRole(new THUserRole { _user_id = userId }));
            Assert.Equal(Common.Constants.SUCCESS, WareHouseConnect.DeleteHUserRole(userRole));
            Assert.Empty(WareHouseConnect.SearchHUserRole(new THUserRole { _user_id = userId }));
            // OperatorRightsMaintenanceVM's delete of an operator still takes its roles off by their row ids
            WareHouseConnect.UpdateorAddHUserRole(userRole);
            Assert.Equal(Common.Constants.SUCCESS, WareHouseConnect.DeleteHUser(new THUser { _user_id = userId }));
            Assert.Empty(WareHouseConnect.SearchHUserRole(new THUserRole { _user_id = userId }));
        }

        [Fact]
        public void OperatorAddedInATypedDepartmentIsListedUnderItInTheTree()
        {
            // AddUserVM.Save with a department typed in: the department under 全部部门 ("0"), then the operator in it holding the role
            var dept = new THDept { _dept_name = RoomTests.Unique("前厅部"), _is_group_dept = 0, _dept_code = WareHouseConnect.GetSerialNo(Common.Constants.HBM), _parent_id = "0" };
            Assert.Equal("成功", WareHouseConnect.UpdateorAddHDept(dept));
            string userId = RoomTests.Unique("op");
            Assert.Equal("成功", WareHouseConnect.UpdateorAddHUser(new THUser { _user_id = userId, _name = "前台", _password = "1", _dept_code = dept._dept_code, _forbidden = 0, _isLink = 0, _hotel_code = "H0001" }));
            WareHouseConnect.UpdateorAddHUserRole(new THUserRole { _user_id = userId, _role_code = "R0001", _is_link_role = 0, _creater = "admin", _hotel_code = "H0001" });
            // OperatorRightsMaintenanceVM.Bind hangs each department under its parent, 全部部门 first; a click on one lists its operators
            var all = new HDepts { _dept_code = "0", _dept_name = "全部部门", _parent_id = "-1" };
            all.ThDeptses.Add(WareHouseConnect.SearchHDept(new THDept { _is_group_dept = 0 }).Single(d => d._parent_id == all._dept_code && d._dept_code == dept._dept_code));
            // The department is new, so the operator just added is the only one listed under it.
            Assert.Equal(userId, WareHouseConnect.QueryHUser(new THUser { _dept_code = all.ThDeptses.Single()._dept_code, _isLink = 0 }).Single()._user_id);
            Assert.Equal("R0001", WareHouseConnect.SearchHUserRole(new THUserRole { _user_id = userId }).Single()._role_code);
        }

        [Fact]
        public void NewOperatorGetsTheRightsOfTheRoleHeldAndTheHeldRoleIsNotDeleted()
        {
            // OperatorRightsMaintenanceVM: a role with one right; AddUserViewModel: an operator holding it
            string roleCode = WareHouseConnect.GetSerialNo(Common.Constants.HJS), userId = RoomTests.Unique("op");
            Assert.Equal("成功", WareHouseConnect.UpdateorAddHRole(new THRole { _role_name = RoomTests.Unique("收银"), _creater = "admin", _role_code = roleCode, _is_link_role = 0 }));
            WareHouseConnect.UpdateorAddHRolePerm(new THRolePerm { _role_code = roleCode, _perm_code = "M_QT", _is_link_role = 0, _creater = "admin" });
            // No hotel code is set here, unlike the other operators in these tests.
            Assert.Equal("成功", WareHouseConnect.UpdateorAddHUser(new THUser { _user_id = userId, _name = "收银员", _password = "1", _forbidden = 0 }));
            WareHouseConnect.UpdateorAddHUserRole(new THUserRole { _user_id = userId, _role_code = roleCode, _is_link_role = 0, _creater = "admin" });

            var role = WareHouseConnect.SearchHRole(new THRole { _role_code = roleCode }).Single();
            // DeleteHRole answers ERROR2 while an operator holds the role.
            Assert.Equal(Common.Constants.ERROR2, WareHouseConnect.DeleteHRole(new THRole { _id = role._id, _role_code = roleCode }));
            try
            {
                // The new operator's rights are exactly the held role's one right. Signing in
                // moves ServiceChannel.SessionId to 7003; the finally puts the fixture's session
                // back even if the assertion fails.
                Assert.Equal(new[] { "M_QT" }, UserConnect.VerifySuccess("7003", userId, "1")._rolePerms.Select(p => p._perm_code));
            }
            finally
            {
                ServiceChannel.SessionId = ServerFixture.SessionId;
            }
        }

        [Fact]
        public void HotelPickerPagesTheHotelsByName()
        {
            // SelectHotelVm.Refresh: the search text as the name, first page of the picker
            var page = new PageUtil { _pageIndex = 1, _pagesize = 10 };
            Assert.Equal("H0001", HotelConnect.SearchHHotelPage(new THHotel { _name = "演示" }, ref page).Single()._hotel_code);
            // Only H0001 matches 演示.
            Assert.Equal(1, page._totalCount);
            Assert.Empty(HotelConnect.SearchHHotelPage(new THHotel { _name = "无此酒店" }, ref page));
        }

        [Fact]
        public void ChainSeesItsGlobalParametersAndAddsABranchHotel()
        {
            // GlobalSettingVm.Refresh: the chain's global parameters
            Assert.Contains(HotelConnect.LS_SearchHSysConstant(new THSysConstant { _isLink = 1 }), c => c._code == "M_YHGL");
            // LS_AddHotelInfo_ViewModel: a new branch of the chain, its code made by the server
            string name = RoomTests.Unique("分店");
            // An empty _hotel_code makes the server generate the code, which starts with HOTEL.
            Assert.Equal("成功", WareHouseConnect.UpdateorAddHHotel(new THHotel { _name = name, _hotel_code = string.Empty, _link_code = "L0001", _client_num = 0 }));
            var page = new PageUtil { _pageIndex = 1, _pagesize = 10 };
            Assert.StartsWith("HOTEL", HotelConnect.SearchHHotelPage(new THHotel { _name = name }, ref page).Single()._hotel_code);
        }
    }
}
